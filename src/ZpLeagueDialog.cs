/*
 * Drives the league dialog: it shows the player's item-league and speed-league standing, the daily
 * and weekly rewards with their countdowns, and a scrollable ranking list that can be browsed by
 * tab, class and tier. Rank lists are cached per tab, class and tier in the static m_LeagueParam,
 * and are requested from the server only when the cached list is empty. CheckRankParamList sets
 * IsNetLock before a request, and NETLeagueRankListInfo clears it when the reply arrives, so the
 * button handlers ignore input in between. Initialize must run first: it stores the two league
 * records that nearly every later step reads, and it ends by opening the player's own item-league
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRo;
public class ZpLeagueDialog : ZpLeagueHelper
{
    /// <summary>
    /// Highest tier number inside a class; within a class, tier numbers run from FIRST_TIER up to
    /// this value.
    /// </summary>
    private const int LOWEST_TIER = 5;

    private List<string> m_ClassName;
    /// <summary>
    /// Static, so the selected tab, list type, current class and tier, cache and lock are shared by
    /// every dialog instance and persist after it is destroyed.
    /// </summary>
    private static eLeagueDialogTab m_DialogTab;
    private static eLeagueList m_typeLeagueList;
    [HideInInspector]
    private AldaRo.KMLeagueInfo[] m_LeagueMyInfo;
    /// <summary>
    /// Known top ("king") class and tier for each tab, indexed by (int)m_DialogTab; 0 means not yet
    /// learned from a server reply.
    /// </summary>
    private int[] m_NowLeagueKingClass = new int[9];
    private int[] m_NowLeagueKingTear = new int[9];
    public static KMListLeagueInfo[] m_LeagueRankList;
    private List<ZpParameter> m_NowLeagueRankParam;
    public static float Timer_Minute = 1f;
    /// <summary>
    /// Cache of ranking rows keyed by tab, then class, then tier, built once by Init and emptied by
    /// SetClearDicLeagueHUNDRED.
    /// </summary>
    public static Dictionary<eLeagueDialogTab, Dictionary<KMLeagueClass, Dictionary<KMLeagueTier, List<ZpParameter>>>> m_LeagueParam
        = new Dictionary<eLeagueDialogTab, Dictionary<KMLeagueClass, Dictionary<KMLeagueTier, List<ZpParameter>>>>();

    public static int m_NowLeagueClass = (int)KMLeagueClass.BRONZE_CLASS;
    public static int m_NowLeagueTier = LOWEST_TIER;
    public static bool IsNetLock = false;
    #region InspectorValue
    public GameObject m_DayRewardObj;
    public GameObject m_ButtonTimerFinish;
    public UISprite m_SpriteTimerFinish;
    public UILabel m_LabelTimerFinish;
    public UITexture m_SpriteCompensation;
    public UILabel m_LabelCompensation;
    public GameObject m_ObjCompensation;
    public UILabel m_LabelRewardDayNoneClass;

    public GameObject m_WeekRewardObj;
    public UILabel m_LabelTitleWeekComp;
    public UILabel m_LabelTitleWeekDayer;
    public UITexture[] m_TextureWeekComp;
    public UILabel[] m_LabelWeekComp;
    public UILabel m_LabelRewardWeekNoneClass;

    public UISprite m_SpriteBG;

    public UILabel m_LabelDetailTierView;
    public UILabel m_LabelTimerText;
    public UILabel m_LabelTimer;
    public UILabel[] m_LabelInfoClassTitle;

    public UITexture[] m_TextureInfoTabClass;
    public UILabel[] m_LabelInfoClassNone;
    public UILabel m_LabeliClassAndTear;
    public UILabel m_LabeliPoint;
    public UILabel m_LabeliWLPercent;
    public UILabel m_LabelsClassAndTear;
    public UILabel m_LabelsPoint;
    public UILabel m_LabelsWLPercent;

    // 하단 리스트 부분
    public UILabel m_LabelLClassAndTear;
    public UILabel[] m_LabelMainTab;
    public UILabel[] m_LabelGameModTab;
    public UISprite[] m_SpriteGameModTab;
    public GameObject[] m_ButtenTierUpDown;
    public ZpUIDraggablePanelEx m_DragPanel;
    public GameObject m_ClassNoneListObj;
    public UILabel m_LbClassNoneList;
    #endregion
    #region Privater
    /// <summary>
    /// Reward id for the player's highest class and tier, resolved in Initialize and shown by
    /// SetCompensationInfo.
    /// </summary>
    private int ImegeRewardID;

    private eDiglogMine IsMine;
    /// <summary>
    /// Next local midnight, the target of the countdown drawn in Update.
    /// </summary>
    private System.DateTime m_Timer;
    private string m_Timerstr;
    private string strTier;
    private eReward IsReceiveReward;
    #endregion

    #region Awake, Update, OnDestroy
    void Awake()
    {
        // This is a one-argument overload, not the three-argument Initialize below.
        Initialize(true);
        ZpGlobals.PlayerM.isLeagueNew = false;
        // 리그 타이머 업데이트 시작
        ZpGlobals.GlobalGUI.StartLeagueTimer();
    }

    void Update()
    {
        // Only the popup types that set up m_Timer in CheckPopupTypeForTimer draw the countdown.
        if (IsMine != eDiglogMine.None)
        {
            // Only hours, minutes and seconds are printed, so a gap of a day or more would lose
            // its days; m_Timer is at most one day ahead, so this normally stays within 00:00:00
            // to 24:00:00.
            System.TimeSpan ts3 = m_Timer.Subtract(IfnowTime);

            string nowTime = string.Format(m_Timerstr + " {0:D2}:{1:D2}:{2:D2}",
                                              ts3.Hours, ts3.Minutes, ts3.Seconds);
            NGUI_LabelResize(m_LabelTimer, nowTime);
        }
    }

    private void OnDestroy()
    {
        // Unity's bool conversion on the object skips the call when the global GUI is already
        // destroyed, for example during scene teardown.
        if (ZpGlobals.GlobalGUI)
            ZpGlobals.GlobalGUI.StopLeagueTimer();
    }
    #endregion

    /// <summary>
    /// Steps run in a fixed order. Later steps read m_LeagueMyInfo, IsMine and the reward state set
    /// by earlier ones, and SetTab must run before OnMineLeague so that the class-name table and
    /// tier text exist before SetDragPanel calls SetTireLabel.
    /// </summary>
    public void Initialize(AldaRo.KMLeagueInfo[] info, KMLeagueRewardState LeagueRewardState, eDiglogMine IsMine)
    {
        m_LeagueMyInfo = info;
        SetPlayerMClassTier();

        // Resetting the tab to NONE ensures the later SetPanel(LEAGUE_ITEM) does not return early
        // because the tab looks already selected.
        m_DialogTab = eLeagueDialogTab.NONE;
        m_typeLeagueList = eLeagueList.None;

        this.IsMine = IsMine;

        // Uses the player's highest class and tier, not the current ones.
        ImegeRewardID = Ifcsv.GetNowRewardID(IfPlayerM.GetMaxClass(), IfPlayerM.GetMaxTier());
        SetReceiveRewardType(LeagueRewardState);
        CheckPopupForZ();
        CheckPopupTypeForTimer();

        CheckClassAndTier();
        Init();
        SetRewardButton();
        SetTab();

        SetComp();

        OnMineLeague();
    }

    /// <summary>
    /// Builds the cache keys once; the Count check makes repeated calls no-ops, so the cached lists
    /// survive across dialogs until they are explicitly cleared.
    /// </summary>
    public static void Init()
    {
        // Init Dictionary
        if (m_LeagueParam.Count == 0)
        {
            // Creates one entry for each tab value from LEAGUE_ITEM up to, but not including, END.
            for (int Tab = (int)eLeagueDialogTab.LEAGUE_ITEM; Tab < (int)eLeagueDialogTab.END; Tab++)
                m_LeagueParam.Add((eLeagueDialogTab)Tab, new Dictionary<KMLeagueClass, Dictionary<KMLeagueTier, List<ZpParameter>>>());
            foreach (var _tab in m_LeagueParam)
            {
                for (ushort Class = (ushort)KMLeagueClass.BRONZE_CLASS; Class < (ushort)KMLeagueClass.MAX; Class++)
                {
                    KMLeagueClass Klass = (KMLeagueClass)Class;
                    _tab.Value.Add((KMLeagueClass)Class, new Dictionary<KMLeagueTier, List<ZpParameter>>());
                    if (Klass >= KMLeagueClass.MAX)
                    {
                        KMLeagueTier Tier = KMLeagueTier.MAX;
                        _tab.Value[Klass].Add(Tier, new List<ZpParameter>());
                    }
                    else if (Klass >= KMLeagueClass.MASTER_CLASS)
                    {
                        KMLeagueTier Tier = KMLeagueTier.FIRST_TIER;
                        _tab.Value[Klass].Add(Tier, new List<ZpParameter>());

                    }
                    else
                    {
                        // Classes below master get one bucket for each tier from FIRST_TIER up to
                        // MAX, exclusive.
                        for (ushort Tier = (ushort)KMLeagueTier.FIRST_TIER; Tier < (ushort)KMLeagueTier.MAX; Tier++)
                        {
                            KMLeagueTier iTier = (KMLeagueTier)Tier;
                            _tab.Value[Klass].Add(iTier, new List<ZpParameter>());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts down to the weekly reset on the coming Monday at 10:00, and updates the label once a
    /// second until it reaches zero.
    /// </summary>
    System.Collections.IEnumerator CoroutineRemainTime()
    {
        string strD_Day = ZpGlobalText.Instance.GetString("Ranking_Reset_Day");
        string strRemainTime = string.Empty;
        System.DateTime refreshTime = ZpRealTime.NowRealTime();
        int dayweek = (int)refreshTime.DayOfWeek;
        // DayOfWeek runs from Sunday = 0 to Saturday = 6, so this gives the days until Monday. For
        // example, Sunday gives 8 % 7 = 1, Monday gives 0, and Wednesday gives 5.
        dayweek = (8 - dayweek) % 7;
        dayweek = Mathf.Abs(dayweek);
        System.DateTime TempTime = new System.DateTime(ZpRealTime.NowRealTime().Year,
                                                  ZpRealTime.NowRealTime().Month,
                                                  ZpRealTime.NowRealTime().Day);
        TempTime = TempTime.AddDays(dayweek);
        TempTime = TempTime.AddHours(10);
        // If today is Monday and 10:00 has already passed, the target moves to the following
        // Monday. For example, Monday 11:00 targets next Monday 10:00, and Wednesday 15:00 gives 4
        // days 19 hours remaining.
        if (TempTime <= refreshTime)
            TempTime = TempTime.AddDays(7);

        while (true)
        {
            System.TimeSpan ts3 = TempTime.Subtract(ZpRealTime.NowRealTime());

            // With a day or more left, the localized "Ranking_Reset_Day" format receives days,
            // hours and minutes; otherwise the label shows HH:MM:SS.
            if (ts3.Days > 0)
                strRemainTime = string.Format(strD_Day, ts3.Days, ts3.Hours, ts3.Minutes);
            else
                strRemainTime = string.Format("{0:00}:{1:00}:{2:00}", ts3.Hours, ts3.Minutes, ts3.Seconds);

            // When the target is reached, the label shows 00:00:00 and the coroutine ends; it does
            // not reschedule itself.
            if (ts3.TotalSeconds <= 0)
            {
                ZpUIHelper.AutoUILabelResize(m_LabelTitleWeekDayer, string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0), true);
                break;
            }

            ZpUIHelper.AutoUILabelResize(m_LabelTitleWeekDayer, strRemainTime, true);
            yield return new WaitForSeconds(1.0f);
        }
    }

    void SetComp()
    {
        // Stopping by name first ensures that calling SetComp again restarts the countdown instead
        // of running two loops; the string form of StopCoroutine only stops coroutines started by
        // name.
        StopCoroutine("CoroutineRemainTime");
        StartCoroutine("CoroutineRemainTime");

        ZpUIHelper.AutoUILabelResize(m_LabelTitleWeekComp, ZpGlobalText.Instance.GetString("Compensation_League_WeekRankRewrd"), true);

        ZpCSVLeague Info = ZpCSVDataPool.Instance.IfLeague;
        int NowClass       = ZpGlobals.PlayerM.LeagueInfos.GetMaxClass();
        // A class or tier of 0 means unranked, and falls back to bronze at tier LOWEST_TIER so
        // that a reward preview is still shown.
        NowClass           = NowClass == 0 ? (int)KMLeagueClass.BRONZE_CLASS : NowClass;
        int NowTier        = ZpGlobals.PlayerM.LeagueInfos.GetMaxTier();
        NowTier            = NowTier == 0 ? LOWEST_TIER : NowTier;
        int[] RewardList   = Info.GetLeagueWeekReward(NowClass, NowTier);

        // RewardList must have at least as many entries as m_LabelWeekComp, and m_TextureWeekComp
        // is walked in parallel; only the first item of each reward is displayed.
        for (int i = 0; i < m_LabelWeekComp.Length; i++)
        {
            ItemUIInfo[] iteminfo = ZpItemUtil.GetItemUIInfoWithReward(RewardList[i]);
            m_TextureWeekComp[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(iteminfo[0].iconPath);
            ZpUIHelper.AutoUILabelResize(m_LabelWeekComp[i], iteminfo[0].name, true);
        }
    }

    /// <summary>
    /// Empties every cached list but keeps the keys, so the next CheckRankParamList finds an empty
    /// list and asks the server again.
    /// </summary>
    public static void SetClearDicLeagueHUNDRED()
    {
        if (m_LeagueParam.Count == 0)
            return;
        foreach (var _tab in m_LeagueParam)
        {
            foreach (var iClass in _tab.Value)
            {
                foreach (var iTear in iClass.Value)
                {
                    iTear.Value.Clear();
                }
            }
        }
    }

    /// <summary>
    /// With _class or _tier left at -1, it uses the current static class and tier; with both given,
    /// it also sets m_DialogTab to _dialogtab as a side effect.
    /// </summary>
    public static List<ZpParameter> GetDicLeagueHUNDRED(eLeagueDialogTab _dialogtab = eLeagueDialogTab.END, int _class = -1, int _tier = -1)
    {
        int Class, Tier;
        if ((_class == -1) || (_tier == -1))
        {
            #region check value
            Class = m_NowLeagueClass;
            Tier = m_NowLeagueTier;
            // Class 0 or tier 0 (unranked), a class above CHALLENGER_CLASS, or a tier at or beyond
            // MAX yields null without touching the cache.
            if ((Class == 0) || (Tier == 0) ||
                (Class > (int)KMLeagueClass.CHALLENGER_CLASS) ||
                (Tier >= (int)KMLeagueTier.MAX))
                return null;
            #endregion
        }
        else
        {
            #region
            if ((_class == 0) || (_tier == 0) ||
                (_class > (int)KMLeagueClass.CHALLENGER_CLASS) ||
                (_tier >= (int)KMLeagueTier.MAX))
                return null;
            Class = _class;
            Tier = _tier;
            m_DialogTab = _dialogtab;
            #endregion
        }
        List<ZpParameter> ListParameter;
        // Tab and class are read with the indexer, so they must be keys built by Init; only the
        // tier uses TryGetValue. _dialogtab END means use the current m_DialogTab.
        m_LeagueParam[_dialogtab == eLeagueDialogTab.END ? m_DialogTab : _dialogtab][(KMLeagueClass)Class].TryGetValue((KMLeagueTier)Tier, out ListParameter);
        // For example, MASTER_CLASS with tier 2 has no bucket, so an error is logged and null is
        // returned.
        if (ListParameter == null)
        {
            #region
            Debug.LogError(string.Empty + m_typeLeagueList.ToString() + "-" + m_DialogTab.ToString() + "-" + Class + "-" + Tier);
            #endregion
        }
        return ListParameter;
    }

    private void SetPlayerMClassTier()
    {
        IfPlayerM.LItemClass = m_LeagueMyInfo[0].CurrentClass;
        IfPlayerM.LItemTier = m_LeagueMyInfo[0].CurrentTier;
        IfPlayerM.LSpeedClass = m_LeagueMyInfo[1].CurrentClass;
        IfPlayerM.LSpeedTier = m_LeagueMyInfo[1].CurrentTier;
    }

    /// <summary>
    /// Hides the compensation object first; SetRewardButton shows it again only for the Finish
    /// state. NONE and MAX leave IsReceiveReward unchanged.
    /// </summary>
    private void SetReceiveRewardType(KMLeagueRewardState LeagueRewardState)
    {
        NGUI_ObjActive(m_ObjCompensation, false);
        switch (LeagueRewardState)
        {
            case KMLeagueRewardState.NONE:
                break;
            case KMLeagueRewardState.IMPOSSIBLE_PROVIDE:
                IsReceiveReward = eReward.None;
                break;
            case KMLeagueRewardState.POSSIBLE_PROVIDE:
                IsReceiveReward = eReward.Active;
                break;
            case KMLeagueRewardState.COMPLETE_PROVIDE:
                IsReceiveReward = eReward.Finish;
                break;
            case KMLeagueRewardState.MAX:
                break;
            default:
                break;
        }
    }

    private void CheckPopupForZ()
    {
        // None moves the popup 3 units back on z and hides its background, Double only hides the
        // background, and Mine keeps both.
        switch (IsMine)
        {
            case eDiglogMine.None:
                Vector3 localPos = transform.position;
                localPos.z -= 3;
                transform.position = localPos;
                m_SpriteBG.alpha = 0;
                break;
            case eDiglogMine.Mine:
                break;
            case eDiglogMine.Double:
                m_SpriteBG.alpha = 0;
                break;
            default:
                break;
        }
    }

    private void CheckPopupTypeForTimer()
    {
        if (IsMine != eDiglogMine.None)
        {
            m_Timer = ZpRealTime.NowRealTime();
            // Subtracting the current hour, minute and second and then adding a day gives the next
            // midnight; milliseconds are not cleared.
            m_Timer = m_Timer.AddHours(-m_Timer.Hour);
            m_Timer = m_Timer.AddMinutes(-m_Timer.Minute);
            m_Timer = m_Timer.AddSeconds(-m_Timer.Second);
            m_Timer = m_Timer.AddDays(1);
            m_Timerstr = Ifcsv.GetTextIndexData("League_Main_LastAccessHour");
            NGUI_LabelResize(m_LabelTimerText, Ifcsv.GetTextIndexData("League_Main_Explain"));

            // Registers this dialog for "OnTargetInfo", which is handled by OnTargetInfo below.
            ZpEventListener.AddListener("OnTargetInfo", this);
            NGUI_ObjActive(m_LabelTimer.transform.parent.gameObject, true);
        }
        else
        {
            NGUI_ObjActive(m_LabelTimer.transform.parent.gameObject, false);
        }
    }

    private void CheckClassAndTier()
    {
        #region Check Aleady Gameplay League Game
        // Only when both leagues are unranked are the daily and weekly reward blocks replaced by
        // the "no class" text.
        if ((m_LeagueMyInfo[0].CurrentClass == 0) && (m_LeagueMyInfo[1].CurrentClass == 0))
        {
            NGUI_ObjActive(m_DayRewardObj.gameObject, false);
            NGUI_ObjActive(m_WeekRewardObj.gameObject, false);
            NGUI_ObjActive(m_LabelRewardDayNoneClass.gameObject, true);
            NGUI_ObjActive(m_LabelRewardWeekNoneClass.gameObject, true);
            NGUI_LabelResize(m_LabelRewardDayNoneClass, ZpGlobalText.Instance.GetString("LeagueDiaLog_Reward_NoneClass"));
            NGUI_LabelResize(m_LabelRewardWeekNoneClass, ZpGlobalText.Instance.GetString("LeagueDiaLog_Reward_NoneClass"));

        }
        else
        {
            NGUI_ObjActive(m_LabelRewardDayNoneClass.gameObject, false);
            NGUI_ObjActive(m_LabelRewardWeekNoneClass.gameObject, false);
            NGUI_ObjActive(m_DayRewardObj.gameObject, true);
            NGUI_ObjActive(m_WeekRewardObj.gameObject, true);
        }

        #endregion
        // m_LeagueMyInfo is walked in parallel with the tab texture and "none" label arrays, so
        // those arrays need at least as many entries.
        for (int i = 0; i < m_LeagueMyInfo.Length; i++)
        {
            if (m_LeagueMyInfo[i].CurrentClass == 0)
            {
                NGUI_ObjActive(m_TextureInfoTabClass[i].gameObject, false);
                NGUI_ObjActive(m_LabelInfoClassNone[i].gameObject, true);
            }
            else
            {
                NGUI_ObjActive(m_TextureInfoTabClass[i].gameObject, true);
                NGUI_ObjActive(m_LabelInfoClassNone[i].gameObject, false);
            }
        }
    }

/// <summary>
/// Public entry that switches the reward button to the claimed state.
/// </summary>
public void SetLeagueRewardRc()
{
    IsReceiveReward = eReward.Finish;
    SetRewardButton();
}
private void SetRewardButton()
{
    // None shows the timer label, Active shows the claim button, and Finish shows the claimed
    // button together with the compensation item.
    switch (IsReceiveReward)
    {
        case eReward.None:
            NGUI_ObjActive(m_ButtonTimerFinish, false);
            NGUI_ObjActive(m_LabelTimer.gameObject, true);
            NGUI_ObjActive(m_ObjCompensation, false);
            break;
        case eReward.Active:
            NGUI_ObjActive(m_ButtonTimerFinish, true);
            NGUI_ObjActive(m_LabelTimer.gameObject, false);
            NGUI_ObjActive(m_ObjCompensation, false);
            m_SpriteTimerFinish.spriteName = "button_bg_ok";
            NGUI_LabelResize(m_LabelTimerFinish, Ifcsv.GetTextIndexData("GetItem"));
            m_LabelTimerFinish.color = bcolorsa;
            break;
        case eReward.Finish:
            NGUI_ObjActive(m_ButtonTimerFinish, true);
            NGUI_ObjActive(m_LabelTimer.gameObject, false);
            NGUI_ObjActive(m_ObjCompensation, true);
            m_SpriteTimerFinish.spriteName = "button_bg_cancel";
            NGUI_LabelResize(m_LabelTimerFinish, Ifcsv.GetTextIndexData("GetItemFinish"));
            m_LabelTimerFinish.color = bcolorsu;
            break;
        default:
            break;
    }
}

/// <summary>
/// Returns a win rate from 0 to 100; for example, 3 wins and 1 loss give 3 / 4 * 100 = 75. No games
/// at all returns 0 instead of dividing by zero.
/// </summary>
private float GetPercent(float WinCount, float LoseCount)
{
    // 승률 계산
    if ((WinCount == 0) && (LoseCount == 0))
        return 0;
    return WinCount / (WinCount + LoseCount) * 100;
}

private void SetInfoLabel()
{
    KMLeagueClass cl;
    float WinCount = m_LeagueMyInfo[0].WinCount;
    float LoseCount = m_LeagueMyInfo[0].LoseCount;
    int current = m_LeagueMyInfo[0].RatingPoint;
    #region 라벨 설정
    NGUI_LabelResize(m_LabelInfoClassTitle[0], Ifcsv.GetTextIndexData("League_Main2_Item"));
    NGUI_LabelResize(m_LabelInfoClassTitle[1], Ifcsv.GetTextIndexData("League_Main2_Speed"));
    NGUI_LabelResize(m_LabelTitle, Ifcsv.GetTextIndexData("League_Main_Title"));
    // m_ClassName is later indexed directly by the numeric class value, so it needs an entry for
    // every class number that is shown.
    m_ClassName = Ifcsv.GetTextIndexDataClass();
    strTier = Ifcsv.GetTextIndexData("League_Tier");
    NGUI_LabelResize(m_LabelGameModTab[0], Ifcsv.GetTextIndexData("League_Main2_Item"));
    NGUI_LabelResize(m_LabelGameModTab[1], Ifcsv.GetTextIndexData("League_Main2_Speed"));
    NGUI_LabelResize(m_LabelMainTab[0], Ifcsv.GetTextIndexData("League_Main_TabName01"));
    NGUI_LabelResize(m_LabelMainTab[1], Ifcsv.GetTextIndexData("League_Main_TabName02"));
    NGUI_LabelResize(m_LabelDetailTierView, Ifcsv.GetTextIndexData("League_DetailTierView"));
    NGUI_LabelResize(m_LbClassNoneList, Ifcsv.GetTextIndexData("League_Class_None"));
    #endregion
    float percent;
    #region 아이템 리그 랭크 라벨 변경
    if (m_LeagueMyInfo[0].CurrentClass == 0)
    {
        NGUI_ObjActive(m_LabeliClassAndTear.gameObject, false);
        NGUI_ObjActive(m_LabeliPoint.gameObject, false);
        NGUI_ObjActive(m_LabeliWLPercent.gameObject, false);

        // An unranked item league writes the "no class" text into both league slots, not only the
        // item slot.
        for (int k = 0; k < 2; k++)
            NGUI_LabelResize(m_LabelInfoClassNone[k], string.Format(Ifcsv.GetTextIndexData("GameMode_League_Class_None")));
    }
    else
    {
        NGUI_ObjActive(m_LabeliClassAndTear.gameObject, true);
        NGUI_ObjActive(m_LabeliPoint.gameObject, true);
        NGUI_ObjActive(m_LabeliWLPercent.gameObject, true);

        cl = (KMLeagueClass)m_LeagueMyInfo[0].CurrentClass;
        var Tear = GetTierString(cl, 0);
        NGUI_LabelResize(m_LabeliClassAndTear, string.Format("{0} {1}", m_ClassName[(int)cl], Tear));
        NGUI_LabelResize(m_LabeliPoint, string.Format(Ifcsv.GetTextIndexData("League_Info_Point"), current));
        percent = GetPercent(WinCount, LoseCount);
        NGUI_LabelResize(m_LabeliWLPercent, string.Format(Ifcsv.GetTextIndexData("League_Main_TheNumberofWins"), percent));
    }
    #endregion
    #region 스피드 리그 랭크 라벨 변경
    if (m_LeagueMyInfo[1].CurrentClass == 0)
    {
        NGUI_ObjActive(m_LabelsClassAndTear.gameObject, false);
        NGUI_ObjActive(m_LabelsPoint.gameObject, false);
        NGUI_ObjActive(m_LabelsWLPercent.gameObject, false);

        for (int k = 0; k < 2; k++)
            NGUI_LabelResize(m_LabelInfoClassNone[k], string.Format(Ifcsv.GetTextIndexData("GameMode_League_Class_None")));
    }
    else
    {
        NGUI_ObjActive(m_LabelsClassAndTear.gameObject, true);
        NGUI_ObjActive(m_LabelsPoint.gameObject, true);
        NGUI_ObjActive(m_LabelsWLPercent.gameObject, true);

        // Win, loss and rating values are reloaded from the speed-league record, so this block
        // does not depend on the item-league values read above.
        WinCount = m_LeagueMyInfo[1].WinCount;
        LoseCount = m_LeagueMyInfo[1].LoseCount;
        current = m_LeagueMyInfo[1].RatingPoint;
        cl = (KMLeagueClass)m_LeagueMyInfo[1].CurrentClass;
        string Tear = GetTierString(cl, 1);
        NGUI_LabelResize(m_LabelsClassAndTear, string.Format("{0} {1}", m_ClassName[(int)cl], Tear));
        NGUI_LabelResize(m_LabelsPoint, string.Format(Ifcsv.GetTextIndexData("League_Info_Point"), current));
        percent = GetPercent(WinCount, LoseCount);
        NGUI_LabelResize(m_LabelsWLPercent, string.Format(Ifcsv.GetTextIndexData("League_Main_TheNumberofWins"), percent));
    }
    #endregion
}

/// <summary>
/// Master and challenger have no tier text; other classes get the tier number followed by the tier
/// word, for example 3 followed by the "League_Tier" text.
/// </summary>
private string GetTierString(KMLeagueClass cla, int LeagueMode)
{
    string Tear;
    switch (cla)
    {
        case KMLeagueClass.MASTER_CLASS:
        case KMLeagueClass.CHALLENGER_CLASS:
            Tear = string.Empty;
            break;
        default:
            Tear = m_LeagueMyInfo[LeagueMode].CurrentTier + Ifcsv.GetTextIndexData("League_Tier");
            break;
    }
    return Tear;
}
private void SetInfoSprite()
{
    SetInfoTabClassTexture();
    SetCompensationInfo();
}

/// <summary>
/// IsAlready true means the cached list is already filled, so it is not rebuilt from
/// m_LeagueRankList. The player's row is found by matching the nickname.
/// </summary>
private void SetDragPanel(bool IsAlready = false)
{
    string myNickName = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName;
    int MyRank = 0;
    int CountRank = 1;

    List<ZpParameter> _list = GetDicLeagueHUNDRED();

    // Fills an empty cached list from the last server reply, numbering rows from 1 in reply order.
    if ((false == IsAlready) && (_list != null) && (_list.Count <= 0))
    {
        foreach (AldaRo.KMListLeagueInfo _info in m_LeagueRankList)
        {
            ZpParameter _param = new ZpParameter(_info, CountRank);
            _list.Add(_param);
            if (_info.NickName == myNickName)
                MyRank = CountRank;
            CountRank++;
        }
    }

    // An invalid class or tier gives no cache bucket; an empty list is then shown without being
    // cached.
    if (_list == null)
        _list = new List<ZpParameter>();
    m_NowLeagueRankParam = _list;

    // When the list came from the cache, the rank is taken from this scan, which counts from 1.
    if (MyRank <= 0)
    {
        if (m_NowLeagueRankParam != null)
        {
            foreach (ZpParameter _param in m_NowLeagueRankParam)
            {
                AldaRo.KMListLeagueInfo _info = _param[0] as AldaRo.KMListLeagueInfo;
                if (_info.NickName == myNickName)
                    MyRank = CountRank;
                CountRank++;
            }
        }
    }

    // The panel creates rows on demand through SetLeagueListContents, which reads
    // m_NowLeagueRankParam, so that field must be set before this call.
    m_DragPanel.Initialize(_list.Count, SetLeagueListContents);
    // Ranks 1 and 2 leave the panel where it is; any lower rank scrolls to its zero-based row
    // index.
    if (MyRank > 2)
        StartCoroutine(m_DragPanel.DragMovingForIndex(MyRank - 1, 0.001f));

    SetTireLabel();
    SetLeaguePanelType();
    SetTierUpDownActive();
}

public static List<ZpParameter> GetDragPanel(eLeagueDialogTab _mode, int _class, int _tier)
{
    List<ZpParameter> _list = GetDicLeagueHUNDRED(_mode, _class, _tier);
    return _list;
}

/// <summary>
/// Static path to store a reply into the cache for the current tab without a dialog instance; an
/// existing non-empty list is left as it is.
/// </summary>
public static void SetLeagueGameModeList(KMListLeagueInfo[] netList, int _class, int _tier)
{
    m_LeagueRankList = netList;
    List<ZpParameter> _list = GetDicLeagueHUNDRED(m_DialogTab, _class, _tier);
    #region if
    if ((m_LeagueRankList == null) || (_list == null))
        return;
    #endregion
    string myNickName = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName;
    int MyRank = 0;
    int CountRank = 1;

    if ((_list != null) && (_list.Count <= 0))
    {

        foreach (AldaRo.KMListLeagueInfo _info in m_LeagueRankList)
        {
            ZpParameter _param = new ZpParameter(_info, CountRank);
            _list.Add(_param);
            if (_info.NickName == myNickName)
                MyRank = CountRank;
            CountRank++;
        }
    }
}

private void ReSetDragPanel()
{
    m_DragPanel.RemoveAll();
}
/// <summary>
/// Called by the drag panel for each visible cell; the index must be below the count passed to
/// Initialize.
/// </summary>
private void SetLeagueListContents(ZpUIDraggablePanelEx.GridContents _Contents, int index)
{
    _Contents.index = index;
    if (_Contents.contents)
    {
        _Contents.contents.Initialize(m_NowLeagueRankParam[index]);
    }
}

private void SetLabelActive(UISprite spr, string name)
{
    spr.spriteName = name;
}

/// <summary>
/// The selected tab label gets acolorsa and the "btn_leag_off" sprite; the other gets acolorsu and
/// "btn_leag_on".
/// </summary>
private void SetLeaguePanelType()
{
    // 리그 탭 색 넣기
    m_LabelGameModTab[0].color = m_DialogTab == eLeagueDialogTab.LEAGUE_ITEM ? acolorsa : acolorsu;
    m_LabelGameModTab[1].color = m_DialogTab == eLeagueDialogTab.LEAGUE_SPEED ? acolorsa : acolorsu;

    SetLabelActive(m_SpriteGameModTab[0], m_DialogTab == eLeagueDialogTab.LEAGUE_ITEM ? "btn_leag_off" : "btn_leag_on");
    SetLabelActive(m_SpriteGameModTab[1], m_DialogTab == eLeagueDialogTab.LEAGUE_SPEED ? "btn_leag_off" : "btn_leag_on");

    // In the ranker view, class 0 means no top class is known yet, so the list is cleared and the
    // "no class" placeholder is shown.
    if (m_typeLeagueList == eLeagueList.Ranker)
    {
        if (m_NowLeagueClass == 0)
        {
            ReSetDragPanel();
            NGUI_ObjActive(m_ClassNoneListObj, true);
            NGUI_ObjActive(m_LabelLClassAndTear.gameObject, false);
        }
        else
        {
            NGUI_ObjActive(m_ClassNoneListObj, false);
            NGUI_ObjActive(m_LabelLClassAndTear.gameObject, true);
        }
    }
    else
    {
        switch (m_DialogTab)
        {
            case eLeagueDialogTab.LEAGUE_ITEM:
                {
                    // In the player's own view, an unranked league hides the class label and shows
                    // both tier buttons.
                    if (m_LeagueMyInfo[0].CurrentClass == 0)
                    { NGUI_ObjActive(m_LabelLClassAndTear.gameObject, false); ResetTierButton(); }
                    else NGUI_ObjActive(m_LabelLClassAndTear.gameObject, true);
                }
                break;
            case eLeagueDialogTab.LEAGUE_SPEED:
                {
                    if (m_LeagueMyInfo[1].CurrentClass == 0)
                    { NGUI_ObjActive(m_LabelLClassAndTear.gameObject, false); ResetTierButton(); }
                    else NGUI_ObjActive(m_LabelLClassAndTear.gameObject, true);
                }
                break;
            default:
                break;
        }
    }
}

/// <summary>
/// IsUpDown false adds 1 to the tier number and true subtracts 1; out-of-range results are then
/// corrected according to the governing class.
/// </summary>
private void SetTierUpDown(bool IsUpDown)
{
    NGUI_ObjActive(m_LabelLClassAndTear.gameObject, false);

    // 리그 랭킹 탭
    KMLeagueClass klass = (KMLeagueClass)m_NowLeagueClass;

    m_NowLeagueTier += IsUpDown ? -1 : 1;

    // 리그 그외 탭
    int _mode = m_DialogTab == eLeagueDialogTab.LEAGUE_ITEM ? 0 : 1;
    // The governing class is the player's own class in the Mine view and the known top class of
    // the tab in the Ranker view.
    int type = m_typeLeagueList == eLeagueList.Mine ?
               m_LeagueMyInfo[_mode].CurrentClass :
               m_NowLeagueKingClass[(int)m_DialogTab];
    if (type >= (int)KMLeagueClass.MASTER_CLASS)
    {
        switch (klass)
        {
            case KMLeagueClass.MASTER_CLASS:
            case KMLeagueClass.CHALLENGER_CLASS:
                // Between master and challenger, IsUpDown true moves the class up by one and false
                // moves it down; the tier is always FIRST_TIER, and the class is capped at
                // CHALLENGER_CLASS.
                m_NowLeagueClass += IsUpDown ? 1 : -1;
                if (m_NowLeagueClass > (int)KMLeagueClass.CHALLENGER_CLASS)
                {
                    m_NowLeagueClass = (int)KMLeagueClass.CHALLENGER_CLASS;
                    m_NowLeagueTier = (int)KMLeagueTier.FIRST_TIER;
                }
                m_NowLeagueTier = (int)KMLeagueTier.FIRST_TIER;
                break;
            default: //(Bronze ~ Diamond)
                // Stepping past LOWEST_TIER goes to FIRST_TIER of the class below, and stepping
                // before FIRST_TIER goes to LOWEST_TIER of the class above.
                if (m_NowLeagueTier > LOWEST_TIER)
                {
                    m_NowLeagueTier = (int)KMLeagueTier.FIRST_TIER;
                    m_NowLeagueClass--;
                }
                else if (m_NowLeagueTier < (int)KMLeagueTier.FIRST_TIER)
                {
                    m_NowLeagueTier = LOWEST_TIER;
                    m_NowLeagueClass++;
                }
                // Browsing here cannot go below diamond. For example, diamond tier 5 with IsUpDown
                // false becomes tier 6, then tier 1 of the class below, and is then clamped back
                // to diamond tier 5.
                if (m_NowLeagueClass >= (int)KMLeagueClass.MASTER_CLASS)
                    m_NowLeagueTier = (int)KMLeagueTier.FIRST_TIER;
                else if (m_NowLeagueClass < (int)KMLeagueClass.DIA_CLASS)
                {
                    m_NowLeagueClass = (int)KMLeagueClass.DIA_CLASS;
                    m_NowLeagueTier = LOWEST_TIER;
                }
                break;
        }

    }
    else if (m_NowLeagueTier > LOWEST_TIER)
        m_NowLeagueTier += !IsUpDown ? -1 : 1;
    else if (m_NowLeagueTier < (int)KMLeagueTier.FIRST_TIER)
        m_NowLeagueTier += !IsUpDown ? -1 : 1;

    // The governing class is passed on so that the buttons are judged by the same class as the
    // step.
    SetTierUpDownActive(type);

    CheckRankParamList();
}

/// <summary>
/// With the default of -1, the governing class is looked up the same way as in SetTierUpDown.
/// </summary>
private void SetTierUpDownActive(int nowclass = -1)
{
    int type = 0;
    if (nowclass == -1)
    {
        int _mode = m_DialogTab == eLeagueDialogTab.LEAGUE_ITEM ? 0 : 1;
        type = m_typeLeagueList == eLeagueList.Mine ?
                m_LeagueMyInfo[_mode].CurrentClass :
                m_NowLeagueKingClass[(int)m_DialogTab];
    }
    else
    {
        type = nowclass;
    }

    KMLeagueClass cl = (KMLeagueClass)m_NowLeagueClass;
    if (type >= (int)KMLeagueClass.MASTER_CLASS)
    {
        switch (cl)
        {
            case KMLeagueClass.MASTER_CLASS:
            case KMLeagueClass.CHALLENGER_CLASS:
                // At the top class, the first tier button is hidden, because the step would exceed
                // CHALLENGER_CLASS.
                if (m_NowLeagueClass + 1 > (int)KMLeagueClass.CHALLENGER_CLASS)
                {
                    SetTierButtonUnActive(true);
                    return;
                }
                ResetTierButton();
                break;
            case KMLeagueClass.DIA_CLASS:
                // At diamond tier LOWEST_TIER, the second button is hidden, matching the diamond
                // floor set in SetTierUpDown.
                if ((m_NowLeagueClass - 1) < (int)KMLeagueClass.DIA_CLASS &&
                    (m_NowLeagueTier == LOWEST_TIER))
                {
                    SetTierButtonUnActive(false);
                    return;
                }
                ResetTierButton();
                break;
            default:
                ResetTierButton();
                break;
        }
    }
    else if (m_NowLeagueTier >= LOWEST_TIER)
    {
        SetTierButtonUnActive(false);
    }
    else if (m_NowLeagueTier <= (int)KMLeagueTier.FIRST_TIER)
    {
        SetTierButtonUnActive(true);
    }
    else
    {
        if (((m_NowLeagueClass - 1 < (int)KMLeagueClass.BRONZE_CLASS) &&
             (m_NowLeagueTier + 1 > LOWEST_TIER)))
        {
            SetTierButtonUnActive(true);
            return;
        }
        ResetTierButton();
    }
}

/// <summary>
/// IsUD true hides button 0 and shows button 1; false does the reverse.
/// </summary>
private void SetTierButtonUnActive(bool IsUD)
{
    NGUI_ObjActive(m_ButtenTierUpDown[0].gameObject, IsUD == true ? false : true);
    NGUI_ObjActive(m_ButtenTierUpDown[1].gameObject, IsUD == true ? true : false);
}

private void ResetTierButton()
{
    NGUI_ObjActive(m_ButtenTierUpDown[0].gameObject, true);
    NGUI_ObjActive(m_ButtenTierUpDown[1].gameObject, true);
}

void SetTireLabel()
{
    string Tear;
    // Master, challenger and class 0 show the class name only; lower classes append " / ", the
    // tier number and the tier word.
    if (m_NowLeagueClass >= (int)KMLeagueClass.MASTER_CLASS || m_NowLeagueClass == 0)
        Tear = string.Empty;
    else
        Tear = " / " + m_NowLeagueTier + strTier;

    string klasstring = m_ClassName[m_NowLeagueClass];
    NGUI_LabelResize(m_LabelLClassAndTear, string.Format("{0}{1}", klasstring, Tear));
}

/// <summary>
/// Either shows the cached list at once, or sends a request and leaves IsNetLock set until
/// NETLeagueRankListInfo handles the reply.
/// </summary>
private void CheckRankParamList()
{
    // In the Mine view, class 0 means the player is unranked in this league, so no list is
    // requested.
    if ((m_NowLeagueClass == 0) &&
        (m_typeLeagueList != eLeagueList.Ranker))
    {
        ReSetDragPanel();
        NGUI_ObjActive(m_ClassNoneListObj, true);
        return;
    }
    else
        NGUI_ObjActive(m_ClassNoneListObj, false);
    IsNetLock = true;
    if (m_typeLeagueList == eLeagueList.Ranker)
    {
        int _mode = (int)m_DialogTab;
        // When the top class of this tab is still unknown, the request is sent with MAX for both
        // class and tier, and the reply then records the actual class and tier.
        if (m_NowLeagueKingClass[_mode] == 0)
            Ifnet.SendTCP_LeagueUserList((byte)m_DialogTab, (byte)(KMLeagueClass.MAX), (byte)(KMLeagueTier.MAX));
        else
        {
            List<ZpParameter> _list = GetDicLeagueHUNDRED();
            if (_list != null)
            {
                if (_list.Count == 0)
                {
                    Ifnet.SendTCP_LeagueUserList((byte)m_DialogTab,
                                                (byte)m_NowLeagueClass,
                                                (byte)m_NowLeagueTier);
                }
                else
                {
                    // A cached hit is shown without any network round trip, so the lock is
                    // released here.
                    SetDragPanel(true);
                    IsNetLock = false;
                }
            }
        }
    }
    else
    {
        List<ZpParameter> _list = GetDicLeagueHUNDRED();
        if (_list != null)
        {
            if (_list.Count == 0)
            {
                Ifnet.SendTCP_LeagueUserList((byte)m_DialogTab,
                                            (byte)m_NowLeagueClass,
                                            (byte)m_NowLeagueTier);
            }
            else
            {
                SetDragPanel(true);
                IsNetLock = false;
            }
        }
    }
}

/// <summary>
/// Unranked leagues keep their texture hidden, as CheckClassAndTier set it; others load an icon
/// chosen by class and tier.
/// </summary>
private void SetInfoTabClassTexture()
{
    for (int i = 0; i < m_LeagueMyInfo.Length; i++)
    {
        if (m_LeagueMyInfo[i].CurrentClass == 0)
            continue;
        KMLeagueClass eClass = (KMLeagueClass)m_LeagueMyInfo[i].CurrentClass;
        int imageRankTear = m_LeagueMyInfo[i].CurrentTier;

        string path = string.Format("{0}{1}", IMGClass_ROOT_PATH, Ifcsv.GetSystemIconName((byte)eClass, imageRankTear));
        m_TextureInfoTabClass[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
    }
}

/// <summary>
/// Returns early when the tab is unchanged, so callers that must force a reload first set
/// m_DialogTab to NONE.
/// </summary>
private void SetPanel(eLeagueDialogTab type)
{
    if (m_DialogTab == type)
        return;

    m_DialogTab = type;
    int selecttype = type == eLeagueDialogTab.LEAGUE_ITEM ? 0 : 1;
    if (m_typeLeagueList == eLeagueList.Mine)
    {
        m_NowLeagueClass = m_LeagueMyInfo[selecttype].CurrentClass;
        m_NowLeagueTier = m_LeagueMyInfo[selecttype].CurrentTier;
    }
    else
    {
        // If the top class of this tab is unknown, the current class and tier are kept until the
        // server reply supplies them.
        int _mode = (int)m_DialogTab;
        if (m_NowLeagueKingClass[_mode] != 0)
        {
            m_NowLeagueClass = m_NowLeagueKingClass[_mode];
            m_NowLeagueTier = m_NowLeagueKingTear[_mode];
        }
    }
    SetLeaguePanelType();

    CheckRankParamList();
}

private void SetTab()
{
    // SetInfoLabel reads m_DialogTab, and resetting it here keeps the later SetPanel from
    // returning early.
    m_DialogTab = eLeagueDialogTab.NONE;
    SetInfoLabel();
    SetInfoSprite();
}

private void SetCompensationInfo()
{
    ItemUIInfo[] info = ZpItemUtil.GetItemUIInfoWithReward(ImegeRewardID);
    m_SpriteCompensation.mainTexture = ZpGlobals.AssetM.LoadIconTexture(info[0].iconPath);
    NGUI_LabelResize(m_LabelCompensation, info[0].name);
}

/// <summary>
/// Server reply for a rank list; cla and tier identify the bucket that the reply was sent for.
/// </summary>
public void NETLeagueRankListInfo(AldaRo.KMListLeagueInfo[] netList, byte cla, byte tier)
{
    m_LeagueRankList = netList;

    #region TCP player
    if (m_typeLeagueList == eLeagueList.Ranker)
    {
        int _mode = (int)(m_DialogTab);
        // The first reply for a tab in the ranker view stores its class and tier as that tab's top
        // class and also makes them current.
        if (m_NowLeagueKingClass[_mode] == 0)
        {
            m_NowLeagueClass = m_NowLeagueKingClass[_mode] = cla;
            m_NowLeagueTier = m_NowLeagueKingTear[_mode] = tier;
        }
    }
    #endregion

    // IsAlready is false, so the reply fills the current cache bucket if it is empty.
    SetDragPanel();
    IsNetLock = false;
}
#region button
private void OnMineLeague()
{
    if (IsNetLock)
        return;

    // Switching list type resets the tab, so that SetPanel reloads even when the same tab stays
    // selected.
    if (m_typeLeagueList != eLeagueList.Mine)
        m_DialogTab = eLeagueDialogTab.NONE;
    m_typeLeagueList = eLeagueList.Mine;
    OnItemPanel();
}

private void OnRankerLeague()
{
    // king
    if (IsNetLock)
        return;

    if (m_typeLeagueList != eLeagueList.Ranker)
        m_DialogTab = eLeagueDialogTab.NONE;
    m_typeLeagueList = eLeagueList.Ranker;
    // The ranker view always opens on the item tab, using that tab's known top class and tier when
    // one exists.
    int _mode = (int)eLeagueDialogTab.LEAGUE_ITEM;
    if (m_NowLeagueKingClass[_mode] != 0)
    {
        m_NowLeagueClass = m_NowLeagueKingClass[_mode];
        m_NowLeagueTier = m_NowLeagueKingTear[_mode];
    }

    OnItemPanel();
}

private void OnItemPanel()
{
    if (IsNetLock == false)
        SetPanel(eLeagueDialogTab.LEAGUE_ITEM);
}

private void OnSpeedPanel()
{
    if (IsNetLock == false)
        SetPanel(eLeagueDialogTab.LEAGUE_SPEED);
}

private void OnInfoProfile()
{
    if (IsNetLock)
        return;
    ZpEventListener.Broadcast("PressButton_MyProfile");
}

public override bool PressButton_Close()
{
    CloseStartAction();
    CloseTweenAlphaScale(GetHidePos());

    return true;
}

/// <summary>
/// Ignored while a request is pending or when no class is selected; otherwise it adds 1 to the tier
/// number through SetTierUpDown.
/// </summary>
private void OnTearUp()
{
    if (IsNetLock)
        return;
    if (m_NowLeagueClass == 0)
        return;
    SetTierUpDown(false);
}

/// <summary>
/// Same guards as OnTearUp; it subtracts 1 from the tier number.
/// </summary>
private void OnTearDown()
{
    if (IsNetLock)
        return;
    if (m_NowLeagueClass == 0)
        return;
    SetTierUpDown(true);
}

/// <summary>
/// Handler for the "OnTargetInfo" event registered in CheckPopupTypeForTimer; it asks the server
/// for that user's league info.
/// </summary>
private void OnTargetInfo(long TagetUID)
{
    if (IsNetLock)
        return;

    Ifnet.SendTCP_UserLeagueFriendsInfo(TagetUID);
}

private void OnHelpFromPay()
{
    ZpEventListener.Broadcast("OnShowLeagueCompensation", SolleNixMode.LEAGUE_ITEM);
}

private void OnRewardBtn()
{
    // The request is sent in both the None and Active states; only Finish blocks it.
    if (IsReceiveReward != eReward.Finish)
    {
        ZpGlobals.Network.SendTCP_UserLeagueReward();
    }
}

private void OnShowLeagueTier()
{
    ZpEventListener.Broadcast("ShowLeagueTier");
}
#endregion
}
