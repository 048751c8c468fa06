/*
 * Loads daily reward rows into app, a map from day number to one reward per user type, and looks
 * up a reward by day and user type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a day with a reward ID; RegisterData creates it with new tagDailyRewardInfo() and sets
/// both fields itself.
/// </summary>
public struct tagDailyRewardInfo
{
    public int m_nDayCount;     // 일차
    public int m_nRewardID;     // 보상 ID
    public tagDailyRewardInfo(int _nDay, int _nRewardID)
    {
        m_nDayCount = -1;
        m_nRewardID = 0;
    }
}

public class ZpCSVDailyRewardInfo : ZpCSVLoadBase<Dictionary<int, Dictionary<USER_TYPE, tagDailyRewardInfo>>>
{
    #region PUBLIC_FUNC
    /// <summary>
    /// Returns false when the day or the user type is missing; in both cases rewardInfo comes back
    /// with both fields zero.
    /// </summary>
    public bool TryGetValue( int _iDayCount, USER_TYPE _userType, out tagDailyRewardInfo rewardInfo )
    {
        Dictionary<USER_TYPE, tagDailyRewardInfo> dailyReward;

        if (app.TryGetValue(_iDayCount, out dailyReward ) )
        {
            return dailyReward.TryGetValue( _userType, out rewardInfo );
        }

        rewardInfo = new tagDailyRewardInfo();
        return false;
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_DailyReward");
        RegisterData("cs_DailyReward", csv.text);
    }
    #endregion

    #region PRIVATE_INTERNAL_FUNC

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<int, Dictionary<USER_TYPE, tagDailyRewardInfo>>();


        for (int i = 1; i < Info_Row; ++i)
        {
            // Each row gives three rewards, read in column order White, Black, AStep (normal, new
            // and returning user), all with the same day.
            Dictionary<USER_TYPE, tagDailyRewardInfo> listReward = new Dictionary<USER_TYPE, tagDailyRewardInfo>();

            int nDay                = parser.getInt();
            tagDailyRewardInfo stSaveData;

            // tagDailyRewardInfo is a struct, so each Add stores a copy. Reusing stSaveData and
            // changing only m_nRewardID therefore gives the three entries the same day and their
            // own reward IDs.
            stSaveData              = new tagDailyRewardInfo();
            stSaveData.m_nDayCount  = nDay;

            stSaveData.m_nRewardID  = parser.getInt();
            listReward.Add(USER_TYPE.E_NORMAL_USER, stSaveData);

            stSaveData.m_nRewardID  = parser.getInt();
            listReward.Add(USER_TYPE.E_NEW_USER, stSaveData);

            stSaveData.m_nRewardID = parser.getInt();
            listReward.Add(USER_TYPE.E_RETURN_USER, stSaveData);

            // A repeated day makes Add throw.
            app.Add(nDay, listReward);
        }

        isLoaded = true;
        return true;
    }
    #endregion
}
