/*
 * Shows a mission popup with daily, weekly and monthly tabs, filled from server mission and
 * all-clear reward data. InitMission groups each server mission under the schedule type read from
 * the CSV mission table and records one all-clear reward per schedule. The tab handlers then
 * rebuild the grid with one slot prefab per mission of the chosen schedule. Each rebuild also
 * refreshes that tab's new-mission badge, completion percentage, reward icon, and reset countdown
 * or remaining-day text. A once-per-second coroutine counts down to the end of the day and closes
 * the popup when time runs out, and a tutorial listener highlights parts of the first three slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ZpMissionDialog : ZpPopupDialogBase
{
    private const string m_DailyPrefab_GridSlotName   = "PrefabDailyMission_GridSlot";
    private const string m_WeeklyPrefab_GridSlotName  = "PrefabWeeklyMission_GridSlot";
    private const string m_MonthlyPrefab_GridSlotName = "PrefabMonthlyMission_GridSlot";

    public UILabel mLabel_DailyMissionTitle = null;
    public UILabel mLabel_WeeklyMissionTitle = null;
    public UILabel mLabel_MonthlyMissionTitle = null;
    public UILabel mLabel_MissionDesc = null;

    public UILabel mLabel_TotalRewardItemName = null;
    public UILabel mLabel_TotalRewardPercent = null;

    public UILabel mLabel_RemainMissionTitle = null;
    public UILabel mLabel_RemainMissionTime = null;

    public UISprite[] mArrSprite_NewMission = null;

    public UISprite mSprite_TotalRewardProgress = null;
    public UITexture mTex_TotalRewardIcon = null;

    public ZpUIDraggablePanelEx mDragPanel_MissionList = null;
    public UIGrid mGrid_MissionList = null;

    public GameObject mObj_RemainTimeRoot = null;

    /// <summary>
    /// Holds the slot components in the grid for the current tab, in the order they were added; the
    /// list is cleared on every rebuild.
    /// </summary>
    List< ZpMissionGridSlotItem > CurrentList = null;

    /// <summary>
    /// Holds the server missions keyed by the schedule type from the CSV table, and one schedule
    /// can hold several missions.
    /// </summary>
    Zp.Util.Multimap<MISSION_SCHEDULE_TYPE, AldaRo.KMMissionInfo> MissionInfo = null;
    /// <summary>
    /// Holds the all-clear reward ID per schedule type; a later entry for the same schedule
    /// replaces the earlier one.
    /// </summary>
    Dictionary < MISSION_SCHEDULE_TYPE, int > TotalRewardInfo = null;

    /// <summary>
    /// Counts presses per schedule tab, indexed by the schedule type's integer value, and
    /// UpdateNewMission reads it to decide when a badge is cleared.
    /// </summary>
    int[] CheckPress = null; 

    void Awake()
    {
        base.Initialize(true);

        CurrentList = new List<ZpMissionGridSlotItem>();
        MissionInfo = new global::Zp.Util.Multimap<MISSION_SCHEDULE_TYPE, AldaRo.KMMissionInfo>();

        TotalRewardInfo = new Dictionary< MISSION_SCHEDULE_TYPE , int>();

        CheckPress = new int[ 4 ]; 

        // Subscribes to the tutorial highlight request, which is delivered to
        // REQUEST_MANUAL_HIGHLIGHT_UILIST below.
        ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this);

        m_LabelTitle.text = ZpGlobalText.Instance.GetString("DailyMissionTitle");
        mLabel_DailyMissionTitle.text = ZpGlobalText.Instance.GetString("DailyMission_TaskTitle");
        mLabel_WeeklyMissionTitle.text = ZpGlobalText.Instance.GetString("WeeklyMission_TaskTitle");
        mLabel_MonthlyMissionTitle.text = ZpGlobalText.Instance.GetString("MonthlyMission_TaskTitle");

        mLabel_MissionDesc.text = m_LabelTitle.text + ZpGlobalText.Instance.GetString("Mission_Description");

        mLabel_RemainMissionTitle.text = ZpGlobalText.Instance.GetString("dailymission_Remain_Over_Time");
    }

    protected override void ShowEndAction()
    {
        // After the show animation, this broadcasts UpdateDailyMissionInfo and starts the lobby
        // mission tutorial without the flag that PressButton_ShowManual passes.
        ZpEventListener.Broadcast("UpdateDailyMissionInfo");

        ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_LOBBY_DAILYMISSION, false);
    }

    protected override void Close()
    {
        base.Close();

        if ( ZpGlobals.SceneM != null && ZpGlobals.SceneM.MainMenuScene != null )
        {
            ZpGlobals.SceneM.MainMenuScene.Lobby.MissionDialog = null;
        }
    }

    //////////////////////////////////////////////////////////////////////////

    public void InitMission(AldaRo.KMMissionInfo[] _ArrMission, AldaRo.KMMissionRewardInfo[] _ArrMissionRewardInfo)
    {
        // Server missions with no CSV entry are logged and skipped, so they never appear in any
        // tab.
        if (_ArrMission != null)
        {
            for (int i = 0; i < _ArrMission.Length; ++i)
            {
                AldaRo.KMMissionInfo NetMissionInfo = _ArrMission[i];
                tagMissionInfo csvMissionInfo = ZpGlobals.s_ScriptCSVDataPool.IfMissionInfo.GetMissionInfo(NetMissionInfo.MissionID);

                if (!csvMissionInfo.IsValidValue())
                {
                    ZpLog.Normal(ZpLog.E_Category.UI, "AldaRo.KMMissionInfo is not Exist CSV File.");
                    continue;
                }
                MissionInfo.Add(csvMissionInfo.eScheduleID, NetMissionInfo);
            }
        }

        if (_ArrMissionRewardInfo != null)
        {
            for (int i = 0; i < _ArrMissionRewardInfo.Length; ++i)
            {
                AldaRo.KMMissionRewardInfo NetRewardInfo = _ArrMissionRewardInfo[i];

                // A reward is kept only if the CSV all-clear table contains that schedule and
                // reward pair.
                if (!ZpGlobals.s_ScriptCSVDataPool.IfMissionAllClearRewardInfo.IsContainRewardInfo(NetRewardInfo.ScheduleID, NetRewardInfo.RewardID))
                {
                    ZpLog.Normal(ZpLog.E_Category.UI, "MissionTotalRewardData is not Exist CSV File.");
                    continue;
                }
                TotalRewardInfo[(MISSION_SCHEDULE_TYPE)NetRewardInfo.ScheduleID] = NetRewardInfo.RewardID;
            }
        }

        // Receiving the data clears the player's new-mission flag and turns off the mission notice
        // on the lobby menu.
        ZpGlobals.PlayerM.isMissionNew = false;
        ZpEventListener.Broadcast("ActiveLobbyMenuNotice", ZpLobby_MenuBottom.eLobbyNoticeMenu.Mission, false);

        // Stopping first keeps only one countdown running when InitMission is called again.
        StopCoroutine("CoroutineRemainTime");
        StartCoroutine("CoroutineRemainTime");
    }

    //////////////////////////////////////////////////////////////////////////

    void AddMissionList( AldaRo.KMMissionInfo _DailyMission, MISSION_SCHEDULE_TYPE _MissionType)
    {
        string strMissionPath = string.Empty;

        // Only the three known schedule types have a slot prefab, and any other type adds nothing.
        switch (_MissionType)
        {
            case MISSION_SCHEDULE_TYPE.DAILY_MISSION:
                {
                    strMissionPath = m_DailyPrefab_GridSlotName;
                }
                break;
            case MISSION_SCHEDULE_TYPE.WEEKLY_MISSION:
                {
                    strMissionPath = m_WeeklyPrefab_GridSlotName;
                }
                break;
            case MISSION_SCHEDULE_TYPE.MONTHLY_MISSION:
                {
                    strMissionPath = m_MonthlyPrefab_GridSlotName;
                }
                break;
        }

        if(string.Empty == strMissionPath)
        {
            return;
        }

        // The slot is created as a child of the grid so that Reposition places it with the others.
        GameObject Prefab_MissionGridSlot = zpPrefabLoadUtil.PrefabLoad(mGrid_MissionList.gameObject, zpPrefabLoadUtil.kPathGridContents + strMissionPath);

        ZpMissionGridSlotItem MissionDlg = Prefab_MissionGridSlot.GetComponent< ZpMissionGridSlotItem > ();
        if (null == MissionDlg)
        {
            return;
        }

        // The grid is laid out again after every slot, and the slot joins CurrentList only once
        // its data is set.
        MissionDlg.InitDailyMission(_DailyMission);
        mGrid_MissionList.Reposition();

        CurrentList.Add(MissionDlg);
    }

    //////////////////////////////////////////////////////////////////////////

    void DeleteMissionList()
    {
        CurrentList.Clear();

        // Children are gathered into an array first because detaching them changes the child
        // indices.
        int nChidCount = mGrid_MissionList.transform.childCount;
        Transform[] arrChildren = new Transform[nChidCount];

        for (int nIndex = 0; nIndex < nChidCount; ++nIndex)
        {
            Transform ChildTransform = mGrid_MissionList.transform.GetChild(nIndex);
            if (null == ChildTransform)
            {
                continue;
            }

            arrChildren[nIndex] = ChildTransform;
        }

        // Unity defers Destroy until the end of the frame, so the children are detached first to
        // keep the following Reposition from laying them out.
        mGrid_MissionList.transform.DetachChildren();

        for (int nIndex = 0; nIndex < arrChildren.Length; ++nIndex)
        {
            Destroy(arrChildren[nIndex].gameObject);
        }

        mGrid_MissionList.Reposition();
    }

    //////////////////////////////////////////////////////////////////////////

    IEnumerator CoroutineRemainTime()
    {
        while (true)
        {           
            // Computes the time left until 23:59:59 of the current real-time day, e.g. at 18:30:00
            // it shows 05:29:59.
            System.TimeSpan RemainTime = System.TimeSpan.Parse("23:59:59") - ZpRealTime.NowRealTime().TimeOfDay; 

            ZpUIHelper.AutoUILabelResize(mLabel_RemainMissionTime, string.Format("{0:00}:{1:00}:{2:00}", RemainTime.Hours, RemainTime.Minutes, RemainTime.Seconds), true);

            // At or after 23:59:59 the remaining time is zero or negative, so the popup closes and
            // the countdown stops.
            if (RemainTime.TotalSeconds <= 0 )
            {
                PressButton_Close();
                break;
            }

            yield return new WaitForSeconds(1);
        }
    }

    //////////////////////////////////////////////////////////////////////////   

    void    UpdateMissionList( MISSION_SCHEDULE_TYPE _MissionType )
    {
        // Rebuilds the grid from scratch for the chosen schedule, then updates the badge and the
        // totals, which read the new CurrentList.
        DeleteMissionList();

        foreach (AldaRo.KMMissionInfo MissionInfoElement in MissionInfo[_MissionType])
        {
            AddMissionList(MissionInfoElement, _MissionType);
        }

        UpdateNewMission(_MissionType);
        UpdateTotalRewardItem(_MissionType);

        if (mDragPanel_MissionList != null)
        {
            // Scrolls the rebuilt list back to the top.
            mDragPanel_MissionList.SetDragAmount(0.0f, 0.0f, false);
        }
    }

    //////////////////////////////////////////////////////////////////////////

    void    UpdateNewMission(MISSION_SCHEDULE_TYPE _MissionType)
    {
        // The badge flag is stored in PlayerPrefs under a per-schedule key, and a missing key
        // reads as 0, which hides the badge.
        string strCheckFlag = "_NEW_MISSION_CHECK";
        string MissionFalg = strCheckFlag + "_" + _MissionType.ToString();

        int nNewMissionCheckFlag = PlayerPrefs.GetInt(MissionFalg);

        bool bEnable = false;
        if (0 < nNewMissionCheckFlag)
        {
            // The handlers increment the press count before this runs, so the first press shows
            // the badge. The second press clears the stored flag and hides the badge until that
            // flag becomes positive again.
            if ( 2 <= CheckPress[ (int)_MissionType] )
            {
                bEnable = false;
                PlayerPrefs.SetInt(MissionFalg, 0);
                PlayerPrefs.Save();
            }
            else
            {
                bEnable = true;
            }
        }

        // Badge sprites are indexed one below the schedule type's integer value.
        int index = ((int)_MissionType) - 1;

        NGUITools.SetActive(mArrSprite_NewMission[index].gameObject, bEnable);
    }

    //////////////////////////////////////////////////////////////////////////

    void    UpdateTotalRewardItem(MISSION_SCHEDULE_TYPE _MissionType)
    {
        int nCompelete_Num = 0;
        int nTotalMission_Num = 0;
        float fPercent_CompleteMission = 0f;
        float fPercentToInt = 0f;

        // Counts the slots whose mission has reached its condition.
        foreach (ZpMissionGridSlotItem MissionDlg in CurrentList)
        {
            if( false == MissionDlg.MissionCompleted )
            {
                continue;
            }

            ++nCompelete_Num;
        }

      
        nTotalMission_Num = CurrentList.Count;

        if (0 >= nCompelete_Num)
        {
            mLabel_TotalRewardPercent.text = string.Format(ZpGlobalText.Instance.GetString("Percent2String"), 0);
        }
        else
        {
            // The completed count is capped at the list size so the percentage never passes 100.
            if (nCompelete_Num > nTotalMission_Num)
            {
                nCompelete_Num = nTotalMission_Num;

            }
            // For example, 3 of 4 missions complete gives 0.75, which is shown as 75 and used as
            // the progress fill.
            fPercent_CompleteMission = ((float)nCompelete_Num / (float)nTotalMission_Num);
            fPercentToInt = fPercent_CompleteMission * 100f;

            mLabel_TotalRewardPercent.text = string.Format(ZpGlobalText.Instance.GetString("Percent2String"), (int)fPercentToInt);
        }
        // Without a reward entry for this schedule, the reward name, icon and progress fill keep
        // their previous values.
        if (TotalRewardInfo.Count == 0)
        {
            return;
        }

        int nRewardID;
        if (!TotalRewardInfo.TryGetValue(_MissionType, out nRewardID))
        {
            return;
        }

        ItemUIInfo[] arrItemUIInfo = ZpItemUtil.GetItemUIInfoWithReward(nRewardID);
        if (arrItemUIInfo == null)
        {
            return;
        }

        // Only the first reward entry is shown.
        ZpUIHelper.AutoUILabelResize(mLabel_TotalRewardItemName, arrItemUIInfo[0].name, true);
        mTex_TotalRewardIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(arrItemUIInfo[0].iconPath);
        mSprite_TotalRewardProgress.fillAmount = fPercent_CompleteMission;
    }

    //////////////////////////////////////////////////////////////////////////

    void    PressBtn_DailyMission( )
    {
        // Counts this tab press for the badge rule before the list is rebuilt.
        ++CheckPress[(int)MISSION_SCHEDULE_TYPE.DAILY_MISSION];

        UpdateMissionList( MISSION_SCHEDULE_TYPE.DAILY_MISSION );
        mLabel_MissionDesc.text = mLabel_DailyMissionTitle.text + ZpGlobalText.Instance.GetString("Mission_Description");

        // The daily tab always restarts the live end-of-day countdown.
        StopCoroutine("CoroutineRemainTime");
        StartCoroutine("CoroutineRemainTime");
    }

    //////////////////////////////////////////////////////////////////////////

    void    PressBtn_WeeklyMission( )
    {
        ++CheckPress[(int)MISSION_SCHEDULE_TYPE.WEEKLY_MISSION];

        UpdateMissionList( MISSION_SCHEDULE_TYPE.WEEKLY_MISSION );

        StopCoroutine("CoroutineRemainTime");
        // On Sunday (DayOfWeek 0) the live countdown runs. On other days the label shows 7 minus
        // the weekday, e.g. Wednesday (3) shows 4 days.
        if ((int)ZpRealTime.NowRealTime().DayOfWeek == 0)
        {
            StartCoroutine("CoroutineRemainTime");
        }
        else
        {
            int nRemainMissionDay = 7 - (int)ZpRealTime.NowRealTime().DayOfWeek;
            string strMissionResetDate = string.Format(ZpGlobalText.Instance.GetString("Mission_RemainDay"), nRemainMissionDay);

            ZpUIHelper.AutoUILabelResize(mLabel_RemainMissionTime, strMissionResetDate, true);
        }
        mLabel_MissionDesc.text = mLabel_WeeklyMissionTitle.text + ZpGlobalText.Instance.GetString("Mission_Description");
    }

    //////////////////////////////////////////////////////////////////////////

    void    PressBtn_MonthlyMission( )
    {
        ++CheckPress[(int)MISSION_SCHEDULE_TYPE.MONTHLY_MISSION];

        UpdateMissionList( MISSION_SCHEDULE_TYPE.MONTHLY_MISSION );

        StopCoroutine("CoroutineRemainTime");

        // Computes the days left in the month, e.g. day 28 of a 30-day month gives 2. On the last
        // day the result is 0 and the live countdown runs instead.
        int nRemainMissionDay = System.DateTime.DaysInMonth(ZpRealTime.NowRealTime().Year, ZpRealTime.NowRealTime().Month) - ZpRealTime.NowRealTime().Day;
        if (nRemainMissionDay == 0)
        {
            StartCoroutine("CoroutineRemainTime");
        }
        else
        {
            string strMissionResetDate = string.Format(ZpGlobalText.Instance.GetString("Mission_RemainDay"), nRemainMissionDay);
            
            ZpUIHelper.AutoUILabelResize(mLabel_RemainMissionTime, strMissionResetDate, true);
        }

        mLabel_MissionDesc.text = mLabel_MonthlyMissionTitle.text + ZpGlobalText.Instance.GetString("Mission_Description");
    }


    //////////////////////////////////////////////////////////////////////////

    // 이벤트 스크립트.
    void PressButton_ShowManual()
    {
        // Starts the lobby mission tutorial with true, unlike the automatic start in
        // ShowEndAction.
        ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_LOBBY_DAILYMISSION, true);
    }

    //////////////////////////////////////////////////////////////////////////

    // 이벤트 리스너.    
    void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
    {
        // Step 1 scrolls the list to the top and highlights parts of the first three slots; with
        // fewer than three entries it highlights none.
        switch (_eManualType)
        {
            case eTutorial_ManualType.MANUAL_LOBBY_DAILYMISSION:
                {
                    switch (_nStep)
                    {
                        case 1:
                            {
                                if (mDragPanel_MissionList != null)
                                {
                                    mDragPanel_MissionList.SetDragAmount(0.0f, 0.0f, false);
                                }

                                if (CurrentList.Count < 3) break;
                                ZpGlobals.TutorialSystem.SendManualHighLightUIlist(mObj_RemainTimeRoot,
                                                                                    CurrentList[0].mLabel_Condition.gameObject,
                                                                                    CurrentList[2].mLabel_ConditionCount.gameObject,
                                                                                    CurrentList[1].mObj_RewardRoot);
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
        }
    }
}
