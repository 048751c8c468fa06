/*
 * Runs the social-invite tab of the friends dialog. It lists platform friends who can be invited,
 * shows the player's invite total, and lays out reward tiers from the friend-invite reward table
 * with a fill gauge toward the last tier. Awake sets the fixed texts and captures the two tier
 * colours before InitializeTabMenu recolours the labels through SetRewardItem. SetRewardItem also
 * records MaxInviteCount, which the gauge needs. Each invite result from the network refreshes the
 * count label and gauge and, when PlayerM allows it, marks reached tiers complete.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ZpFriendTabMenu_InviteSocialFriends : ZpFriendTabMenuBasis
{
    //
    public ZpFriendsInviteRewardItem[] m_ArrayRewardItem;
    public UILabel[] m_ArrayRewardCount;
    //
    public UILabel m_LabelInviteInfoDesc1;
    public UILabel m_LabelInviteInfoDesc2;
    public UILabel m_LabelInviteCount;
    public UILabel m_LabelInviteCountOutLine;

    public UILabel m_LabelInviteDesc;

    public UILabel m_LabelFriendsNone;

    public UISprite m_Spr_Invite_Gauge;

    /// <summary>
    /// Invite count of the last tier SetRewardItem processed. It is the gauge's denominator and
    /// stays 0 until InitializeTabMenu has run.
    /// </summary>
    int MaxInviteCount = 0;

    Color m_enableInviteCountColor;
    Color m_disableInviteCountColor;

    protected override void InitTabBaseInfoWithAwake()
    {
        base.InitTabBaseInfoWithAwake();

        // The handler of the same name below only runs through this subscription, and it is what
        // updates the count, tiers and gauge after an invite.
        ZpEventListener.AddListener(NETEVENT.NET_FRIEND_APP_INVITE_RESULT.ToString(), this);

        m_nTabMenuType = (int)ZpFriendsListDialog.eFriendTabMenuType.InviteSocialFriend;

        SetLabelTextWithKey(m_LabelInviteInfoDesc1, "InvateFriend_Explanation1");
        SetLabelTextWithKey(m_LabelInviteInfoDesc2, "InvateFriend_Explanation2");

        SetLabelTextWithKey(m_LabelInviteDesc, "Friends_Invite_Reward_Info");

        SetInviteFriendsCountLabel();

        // Read the designed colours here, in Awake. Once SetRewardItem has run, these labels hold
        // computed colours instead.
        m_enableInviteCountColor = m_ArrayRewardCount[0].color;
        m_disableInviteCountColor = m_ArrayRewardCount[m_ArrayRewardCount.Length - 1].color;
    }

    public void SetSocialInfo(SOCIAL_TYPE _type)
    {
        SetTabMenuTitle(ZpGlobalText.Instance.GetString("Friend_List_" + ZpGlobals.SocialM.GetSocialName(_type)));

        // For KAKAO, when PlayerM has friend-tab inviting turned off, both the tab's check button
        // and the tab itself are hidden.
        if (_type == SOCIAL_TYPE.KAKAO && ZpGlobals.PlayerM.isFriendTapInviteKakao == false)
        {
            m_checkBtn.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }
	}

    public override bool InitializeTabMenu<T>(List<T> _contentsList)
    {
        bool bSuccess = base.InitializeTabMenu<T>(_contentsList);
        // Tiers must be laid out before the gauge is drawn, because SetRewardItem is what sets
        // MaxInviteCount.
        SetRewardItem(ZpGlobals.PlayerM.TotalInviteCount);
        InviteGauge();
        return bSuccess;
    }

    protected override DelegateAddContentsList GetDelegateAddContentsList(int _nContentsIndex)
    {
        int nIndex = _nContentsIndex;

        switch (nIndex)
        {
            case 0:
            default:
                break;
        }

        return AddInviteSocialFriendsList;
    }

    /// <summary>
    /// Keeps only SocialFriendInfo entries and keys them by platform ID, so a repeated ID keeps its
    /// first entry. The sort value is the message-block flag.
    /// </summary>
    void AddInviteSocialFriendsList(ArrayList _contentsList, ref Dictionary<object, ZpParameter> _dicContents, ref List<KeyValuePair<object, object>> _sortList, int _nContentsIndex)
    {
        if (_contentsList != null && _dicContents != null)
        {
            if (_contentsList.Count == 0)
            {
                NGUITools.SetActiveSelf(m_LabelFriendsNone.gameObject, true);
                SetLabelTextWithKey(m_LabelFriendsNone, "Friend_Invite_Nobody");
            }
            else
            {
                NGUITools.SetActiveSelf(m_LabelFriendsNone.gameObject, false);
            }

            for (int i = 0; i < _contentsList.Count; i++)
            {
                ZpPlayerManager.SocialFriendInfo playerInfo = _contentsList[i] as ZpPlayerManager.SocialFriendInfo;
                if (playerInfo != null)
                {
                    ZpParameter parameter = new ZpParameter(playerInfo);

                    if (playerInfo != null)
                    {
                        if (_dicContents.ContainsKey(playerInfo.m_strPlatformID) == false)
                        {
                            _dicContents.Add(playerInfo.m_strPlatformID, parameter);

                            if (_sortList != null)
                            {
                                _sortList.Add(new KeyValuePair<object, object>(playerInfo.m_strPlatformID, playerInfo.m_bMessageBlock));
                            }
                        }
                    }
                }
            }

            CurrentSortStandard = DefaultSortStandard;
            SortDefaultStandard(_sortList);
        }
    }

    /// <summary>
    /// Unblocked friends sort first: false against true returns -1. Equal flags return 0, so no
    /// further ordering is applied.
    /// </summary>
    protected override int CompareItem(KeyValuePair<object, object> _lValue, KeyValuePair<object, object> _rValue)
    {
        int sortDelta = 1;

        bool lhsBlock = (bool)_lValue.Value;
        bool rhsBlock = (bool)_rValue.Value;

        if (lhsBlock == true && rhsBlock == false)
            return 1 * sortDelta;
        else if (lhsBlock == false && rhsBlock == true)
            return -1 * sortDelta;

        return 0;
    }

    #region ### Reward ###
    /// <summary>
    /// Skips the table's first entry, then fills one slot per remaining entry. With a count of 7
    /// and tiers 5, 10 and 20, slot 0 is enabled with label 1 reading 5; slots 1 and 2 get the
    /// disabled colour, and MaxInviteCount ends at 20. The loop stops once every slot is filled.
    /// </summary>
    void SetRewardItem(int currentInviteCount)
    {
        int ArrayCount = -1;

        //보상 기본값 초기화
        m_ArrayRewardCount[0].text = string.Format("{0}{1}", 0, ZpGlobals.s_ScriptCSVGlobalText.GetString("Personal"));
        m_ArrayRewardCount[0].color = m_enableInviteCountColor;

        foreach (KeyValuePair<int, tagFriendInviteRewardInfo> item in ZpGlobals.s_ScriptCSVDataPool.IfFriendInviteRewardInfo.GetData())
        {
            if (ArrayCount < 0)
            {
                ArrayCount++;
                continue;
            }

            tagFriendInviteRewardInfo friendInviteRewardInfo = item.Value;

            bool enableReward = (friendInviteRewardInfo.inviteCount <= currentInviteCount);

            m_ArrayRewardItem[ArrayCount++].Initialize(friendInviteRewardInfo.inviteCount, friendInviteRewardInfo.rewardId, enableReward);
            m_ArrayRewardCount[ArrayCount].text = string.Format("{0}{1}", friendInviteRewardInfo.inviteCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("Personal"));
            m_ArrayRewardCount[ArrayCount].color = (enableReward == true) ? m_enableInviteCountColor : m_disableInviteCountColor;

            MaxInviteCount = friendInviteRewardInfo.inviteCount;

            if (ArrayCount >= m_ArrayRewardItem.Length)
                break;
        }
    }

    /// <summary>
    /// Walks the same tiers as SetRewardItem and sets each slot's complete state. Every reached
    /// tier raises its own popup with the current total, so three reached tiers show three popups.
    /// </summary>
    void CheckRewardComplete(int currentInviteCount)
    {
        int ArrayCount = -1;

        foreach (KeyValuePair<int, tagFriendInviteRewardInfo> item in ZpGlobals.s_ScriptCSVDataPool.IfFriendInviteRewardInfo.GetData())
        {
            if (ArrayCount < 0)
            {
                ArrayCount++;
                continue;
            }

            tagFriendInviteRewardInfo friendInviteRewardInfo = item.Value;

            bool enableReward = (friendInviteRewardInfo.inviteCount <= currentInviteCount);

            m_ArrayRewardItem[ArrayCount++].SetComplete(enableReward);

            if (enableReward == true)
            {
                ZpGlobals.GlobalGUI.CreateTweetBox(string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Reward_Invite_Result_Message"), currentInviteCount), 3f);
            }

            if (ArrayCount >= m_ArrayRewardItem.Length)
                break;
        }
    }
    #endregion

    #region ### Etc ###
    void SetInviteFriendsCountLabel()
    {
        string InviteInfo = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Friends_Invite_Current_Count"), ZpGlobals.PlayerM.TotalInviteCount);
        SetLabelText(m_LabelInviteCount, InviteInfo);
        SetLabelText(m_LabelInviteCountOutLine, InviteInfo);
    }
    #endregion

    #region ### EventFunc(NetWork) ###
    /// <summary>
    /// The daily count argument is not read. Everything is recomputed from
    /// PlayerM.TotalInviteCount.
    /// </summary>
    void NET_FRIEND_APP_INVITE_RESULT(int _nDailyInviteCount)
    {
        SetInviteFriendsCountLabel();

        if (ZpGlobals.PlayerM.isInviteInfoEnable)
            CheckRewardComplete(ZpGlobals.PlayerM.TotalInviteCount);

        InviteGauge();
    }

    void InviteGauge()
    {
        // Fill is the invite total over the top tier's count: 6 invites against a top tier of 20
        // gives 0.3.
        float fly = (float)ZpGlobals.PlayerM.TotalInviteCount / (float)(MaxInviteCount);

        m_Spr_Invite_Gauge.fillAmount = fly;
    }
    #endregion
}
