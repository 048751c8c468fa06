/*
 * Loads friend-invite reward rows into app keyed by invite count, and returns the reward for a
 * count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 친구 초대 보상 정보
/// </summary>
public class ZpCSVFriendInviteRewardInfo : ZpCSVLoadBase<Dictionary<int, tagFriendInviteRewardInfo>>
{
    /// <summary>
    /// Returns the stored dictionary itself, so callers that change it change the table.
    /// </summary>
    public Dictionary<int, tagFriendInviteRewardInfo> GetData()
    {
        return app;
    }

    /// <summary>
    /// Needs an exact invite count; any count without its own row gives 0.
    /// </summary>
    public int GetRewardId(int inviteCount)
    {
        if (app.ContainsKey(inviteCount))
        {
            return app[inviteCount].rewardId;
        }

        return 0;
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_FriendsInviteRewardInfo");
        RegisterData("cs_FriendsInviteRewardInfo", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<int, tagFriendInviteRewardInfo>();

        for (int i = 1; i < Info_Row; ++i)
        {
            tagFriendInviteRewardInfo tagFriendInviteRewardInfo = new tagFriendInviteRewardInfo();

            // Each int.Parse is paired with a getTok call whose result is dropped; non-numeric
            // text throws.
            tagFriendInviteRewardInfo.inviteCount = int.Parse(parser.getTok(0));
            parser.getTok(0);

            tagFriendInviteRewardInfo.rewardId = int.Parse(parser.getTok(0));
            parser.getTok(0);

            // A repeated invite count makes Add throw.
            app.Add(tagFriendInviteRewardInfo.inviteCount, tagFriendInviteRewardInfo);
        }

        isLoaded = true;
        return true;
    }
}
