/*
 * Runs the lobby screen of the main menu. Show slides the right, left and bottom sub-menus in from
 * their hide positions and fades the centre in, then after a delay ChangeMenu builds the avatar
 * models, initialises the sub-menus and checks the smart popup. Awake and Initialize register this
 * object with ZpEventListener under event names that match handler methods here, so most work
 * starts from broadcasts and server results. CoroutineStartLobbyPopup queues the entry popups,
 * then runs a chain of server checks that waits on the shared IsWaitReceive flag and ends in
 * PopupCheck_End. Popup instances are cached in fields so most of them are only created once while
 * they exist.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ZpLobby : ZpMenuBase
{
    /// <summary>
    /// Daily limit for the weekly ranking preview request: PopupCheck_WeeklyInformation compares
    /// the per-day count stored in PlayerPrefs against this value.
    /// </summary>
    const int MAX_COUNT_SHOW_WEEKLY_RANKING_POPUP = 3;

	/// <summary>
	/// The right, left and bottom menus slide between their m_HidePos and m_ShowPos; the centre
	/// menu only fades in and out.
	/// </summary>
	public ZpLobby_MenuCenter	m_centerMenu;
	public ZpLobby_MenuRight	m_rightMenu;
	public ZpLobby_MenuLeft		m_leftMenu;
	public ZpLobby_MenuBottom m_bottomMenu;
    
	/// <summary>
	/// Badge for career favor or new-episode notices; hidden in Awake and driven by
	/// ShowNoticeEffect and CoroutineNoticeEffect.
	/// </summary>
	public GameObject	m_objNoticeFavor;
#region	//=== Prefab Name define ===
	/// <summary>
	/// Prefab names appended to zpPrefabLoadUtil.kPathPopPrefabs when the matching popup is loaded.
	/// </summary>
	const string kNameOptionWindow = "prefabOptionWindow";
    const string kNameWeeklyRank = "prefebLobbyWeeklyRankingEventDialog";
	const string kNameMagicBox = "prefabMagicBox";
	const string kNameDailyMission = "prefabDailyMission";
    const string kNameAchievement = "prefabAchievement";
    const string kNameRanking = "prefabRanking";
    const string kNameLeagueDialog = "prefabLeagueDialog";
    const string kNameLeagueInfo = "prefabLeagueFriendTier";
    const string kNameLeagueCompensation = "prefabLeagueCompensation";
#endregion

	/// <summary>
	/// Cached popup instances; handlers such as PressButtonOption, NET_MAGICBOX_DIALOG_OPEN and
	/// OnShowRanking load a prefab only while the field is null, so a repeated press does not stack
	/// a second copy.
	/// </summary>
	[HideInInspector]
    public ZpMagicBoxNew MagicBox;
    [HideInInspector]
    public ZpAchievement Achievement;
    [HideInInspector]
    public ZpMissionDialog MissionDialog;
	[HideInInspector]
	public ZpRanking_Friends Ranking;
    [HideInInspector]
    public ZpLobby_OptionWindow OptionWindow;
    [HideInInspector]
    public ZpLobby_Profile Profile;
    [HideInInspector]
    public ZpLeagueDialog League;
    public GameObject prefebLobbyWeeklyRankingEventDialog;
    /// <summary>
    /// Non-null while the weekly ranking dialog is open; PressButtonWeeklyRankingEvent toggles it
    /// and HideAllDialog destroys it.
    /// </summary>
    GameObject m_WeeklyRankingEventDialogInstance;

    GameObject m_WaitingCircle;

    bool m_bOpenSkillEffect;
	/// <summary>
	/// Set by NET_CAREER_NEWREQUEST_FAVOR_NOTICE and read through IsExistNewFavorRequest.
	/// </summary>
	bool		m_bExistNewFavorNoti;

	public GameObject Button_Invite;
	public ZpEvent_NRateReward  m_NRateRewardEvent;
   

    /// <summary>
    /// PlayerPrefs keys for the weekly ranking preview: how many times it was checked today, and
    /// which day of the month that count belongs to.
    /// </summary>
    readonly string _COUNT_SHOW_WEEKLY_RANKING_POPUP_ = "_COUNT_WEEKLY_POPUP_";
    readonly string _DAILY_SHOW_WEEKLY_RANKING_POPUP_ = "_DAILY_WEEKLY_POPUP_";

    //! 보여지는 딜레이~
    float m_fShowDelay;

    /// <summary>
    /// Set true after a popup-chain request is sent and cleared by
    /// NET_LOGIN_CONTINUE_REQUEST_RESULT; the chain coroutines poll it each frame.
    /// </summary>
    bool IsWaitReceive = false;
    /// <summary>
    /// Static, so the welcome voice plays only the first time ChangeMenu runs after the tutorial,
    /// not on every return to the lobby.
    /// </summary>
    static bool IsAccessForVoiceSound = true;

    protected override bool HideAllDialog()
    {
        bool ret = false;
        // The weekly ranking dialog is destroyed here before the base class hides the rest; the
        // method returns the base class result.
        if (m_WeeklyRankingEventDialogInstance)
        {
            GameObject.Destroy(m_WeeklyRankingEventDialogInstance);
            ret = true;
        }
        ret = base.HideAllDialog();

        return ret;
    }
  

    /// <summary>
    /// Delayed by m_fShowDelay so menu setup happens while the slide-in tweens run rather than in
    /// the same frame as Show.
    /// </summary>
    IEnumerator ChangeMenu()
    {
        yield return new WaitForSeconds(m_fShowDelay);
        Initialize();
        UpdateModelViewPosition();

        // Needs the main-menu tutorial to be finished; the static flag is then cleared so the line
        // is not repeated.
        if (ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu && IsAccessForVoiceSound)
        {
            ZpSoundControlManager.PlaySoundOnShot("Welcome_03");
            ZpSoundControlManager.SetCurrentPlaySound();
            IsAccessForVoiceSound = false;
        }

        // 스마트 팝업의 오픈 조건을 확인한다.
        SmartPopUpOpen();

        ZpGlobals.PlayerM.CharacterSkillLockView = false;

        // 랭킹등급변동확인안내 띄우기를 정지시킨다.
        ZpGlobals.PlayerM.ShowRankingChangePopupView = false;

        // 이벤트 성공 유무 확인 띄우기를 정지시킨다.
        ZpGlobals.PlayerM.UserPlayEventView = false;
    }

    public void Show(bool _isShow)
    {
        // Repeated calls with the current active state do nothing, so tweens and callbacks are not
        // started twice.
        if (_isShow == ZpUtility.GetActive(gameObject))
        {
            return;
        }

        if (_isShow)
        {
            // Activated first because StartCoroutine below cannot run on an inactive object, and
            // the tweens need visible targets.
            NGUITools.SetActive(gameObject, _isShow);

            // 위치를 초기화 한다.
            m_rightMenu.transform.localPosition = m_rightMenu.m_HidePos;
            m_leftMenu.transform.localPosition = m_leftMenu.m_HidePos;
            m_bottomMenu.transform.localPosition = m_bottomMenu.m_HidePos;

            //! 애니메이션 시간
			float fDuration = MainMenuScene.m_fDuration;           
            // The taskbar is animated in only when there is no previous menu (prevState NULL);
            // from other menus it is left as it is.
            if(MainMenuScene.prevState == ZpMainMenuScene.MENU.NULL)
            {
                ZpTaskBar.TaskBar().Show(_isShow, fDuration, m_fShowDelay);
                ZpTaskBar.TaskBar().SetButtonEnable(true);
            }

			// When the right menu's tween ends it calls LobbyShowEnd on this object; the bottom
			// menu calls CloseUpgrade on the main menu scene.
			m_rightMenu.Show(_isShow, fDuration, m_fShowDelay, m_rightMenu.gameObject, gameObject, "LobbyShowEnd");
			m_leftMenu.Show(_isShow, fDuration, m_fShowDelay);
			m_bottomMenu.Show(_isShow, fDuration, m_fShowDelay, m_bottomMenu.gameObject, MainMenuScene.gameObject, "CloseUpgrade");
            m_centerMenu.FadeIn(null, fDuration, m_fShowDelay);

            // Show 이벤트와 같은 타이밍으로 보여지지 않도록 한다.
            StartCoroutine("ChangeMenu");
            // Set after ChangeMenu has started, so the first Show uses the field's start value (0
            // unless set elsewhere) for the tweens and ChangeMenu, and every later Show uses 0.4
            // seconds.
            m_fShowDelay = 0.4f;

			// While the global GUI reports this event as not ended, its state is requested from
			// the server; once ended, the event widget is hidden.
			if ( !ZpGlobals.GlobalGUI.NRateEventEnd )
			{
				// Offline there is no server to ask.
				if ( ZpGlobals.UsingNetwork )
					ZpGlobals.Network.SendTCP_RqGameRewardEvent();
			}
			else
			{
				m_NRateRewardEvent.Hide();
			}
        }
        else
        {
            // Hiding uses the scene's hide delay; the bottom menu calls Hide on this object when
            // its tween ends, so the lobby stays active until the slide-out finishes.
            float fDuration = MainMenuScene.m_fDuration;
            float _fDelay = MainMenuScene.m_fHideDelay;
            ZpTaskBar.TaskBar().Show(_isShow, fDuration, _fDelay);
            m_rightMenu.Show(_isShow, fDuration, _fDelay);
            m_leftMenu.Show(_isShow, fDuration, _fDelay);
			m_bottomMenu.Show(_isShow, fDuration, _fDelay, m_bottomMenu.gameObject, gameObject, "Hide");
            m_centerMenu.FadeOut(null, fDuration, 0.0f);
        }
    }

    //! Model View에 보내질 position 들
    void UpdateModelViewPosition()
    {
        // Each Vector3 pair is {show position, hide position} for its menu, along with the centre
        // menu's moving object.
        MainMenuScene.SetModelViewMoveObject(m_bottomMenu.gameObject, m_rightMenu.gameObject, m_leftMenu.gameObject,
                                    new Vector3[2] { m_bottomMenu.m_ShowPos, m_bottomMenu.m_HidePos },
                                    new Vector3[2] { m_rightMenu.m_ShowPos, m_rightMenu.m_HidePos },
                                    new Vector3[2] { m_leftMenu.m_ShowPos, m_leftMenu.m_HidePos },
                                    new GameObject[1] { m_centerMenu.m_objMove });
    }

	/// <summary>
	/// Callback for the end of the right menu's show tween: refreshes the notice list and, when
	/// online, asks the server about new posts, friend requests and career favor requests.
	/// </summary>
	void LobbyShowEnd() 
	{ 
		ZpEventListener.Broadcast("RefreshWholeNoticeMessageList");

        if (ZpGlobals.UsingNetwork)
		{
            ZpGlobals.Network.SendTCP_Post_NewCheck();
            ZpGlobals.Network.SendTCP_NewFriendRequestCheck();
            ZpGlobals.Network.SendTCP_CareerModeNewFavorRequestCheck();
		}
	}

    /// <summary>
    /// Runs as the bottom menu's hide callback. It tells the taskbar which menu comes next, shows
    /// it again, releases the right menu, deactivates the lobby, fades the scene and stops the
    /// 60-second favor poll.
    /// </summary>
    void Hide()
    {
        //! 다음에 Task Bar를 어떤 형태로 보여줄지 알려준다
        ZpTaskBar.TaskBar().SetReplacingForMenuType(MainMenuScene.menuState);
        ZpTaskBar.TaskBar().Show(true, MainMenuScene.m_fDuration, MainMenuScene.m_fHideDelay);
        ZpTaskBar.TaskBar().SetButtonEnable(true);

		m_rightMenu.ReleaseMenu();
        NGUITools.SetActive(gameObject, false); //! 게임 쪽에서도 쓰이므로 컴포넌트의 Show/Hide 처리가 강제되어야한다., 그렇지 않으면 play or stop 이 유지될수도 있기 때문이다.
        MainMenuScene.FadeOut(MainMenuScene.m_fFadeOutDelay, MainMenuScene.m_fFadeDuration);

        StopCoroutine("CoroutineCareerNewFavorAskCheck");
    }

	public void TaskUI_Refresh()
	{
		ZpTaskBar.TaskBar().TaskBar_RefreshUI( false );
    }

    /// <summary>
    /// Defers the vehicle-only pose change to the end of the frame in which Initialize created the
    /// lobby models.
    /// </summary>
    IEnumerator OnChangePose_VehicleOnly()
    {
        yield return new WaitForEndOfFrame();
        StopCoroutine("OnChangePose_VehicleOnly");
        ZpSingleton<ZpAvatar>.instance.OnChangePoseVehicleOnly(BMVehiclePartsType.BODY);
    }

    /// <summary>
    /// Runs once per Show from ChangeMenu. It registers the listeners needed while the lobby is
    /// shown, rebuilds the avatar, points the model camera at the lobby, and initialises the
    /// taskbar and the three side menus.
    /// </summary>
    void Initialize()
    {
		ZpEventListener.AddListener( "SetShowableDailyRewardDlg", this );
        ZpEventListener.AddListener("PressButtonWeeklyRankingEvent", this);
		ZpEventListener.AddListener( NETEVENT.NET_DAILYMISSION_SHOW.ToString(), this );
		ZpEventListener.AddListener( "MissionShowStep", this );
		

        //! 캐릭터 세팅
        CreateLobbyModels();

		ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Lobby);
        SetModelViewTarget();

        // When returning from the store or tuning shop the pose is left unchanged.
        if (ZpMainMenuScene.MENU.STORE != MainMenuScene.prevState && ZpMainMenuScene.MENU.TUNING_SHOP != MainMenuScene.prevState)
        {
            StartCoroutine("OnChangePose_VehicleOnly");
        }

		TaskUI_Refresh();
		m_rightMenu.InitializeMenu();
		m_leftMenu.InitializeMenu();
		m_bottomMenu.InitializeMenu();
    }

    /// <summary>
    /// Uses the default costume for the current avatar type unless the inventory's current-avatar
    /// dictionary has an item for that type, in which case that item's id is used.
    /// </summary>
    void CreateLobbyModels()
    {
        int[] equip				= ZpInventory.Instance.GetCurrnetVehiclePartsArray();
        BMAvatarClass  kType	= ZpInventory.Instance.getCurrentAvatarType;
        int COSTUME_ITEM_ID		= ZpInventory.Instance.GetDefaultCostume(kType);
		AldaRo.KMUserItem kResult			= new AldaRo.KMUserItem();
		if( ZpInventory.Instance.getCurrentAvatarValue.TryGetValue(kType, out kResult) )
		{
			COSTUME_ITEM_ID = kResult.itemId;
		}
        ZpSingleton<ZpAvatar>.instance.CreateModels(equip, kType, COSTUME_ITEM_ID, false);
    }

    /// <summary>
    /// Timeout guard: if the waiting circle still exists after 15 seconds, an error is logged and
    /// it is destroyed.
    /// </summary>
    IEnumerator WaitingCircle_Destroy_Self()
    {
        yield return new WaitForSeconds(15.0f);
        if (null != m_WaitingCircle)
        {
            ZpLog.Error(ZpLog.E_Category.UI, "Call WaitingCircle_Destroy_Self - error WaitingCircle_Destory ");
            Destroy(m_WaitingCircle);
            m_WaitingCircle = null;
        }
    }

    public ZpLobby_Profile getProfile()
    {
        return Profile;
    }

    /// <summary>
    /// Calls base.Awake first, then registers the listeners that stay for the life of this object,
    /// unlike the per-show ones in Initialize.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();

		ZpEventListener.AddListener(NETEVENT.NET_ROOM_GOTO_WAITING.ToString(), this);

        ZpEventListener.AddListener("PressButtonOption", this);
		ZpEventListener.AddListener( "GoMyRoom", this );
        ZpEventListener.AddListener( "GoStore", this );
        ZpEventListener.AddListener( "GoTuningShop", this);
		ZpEventListener.AddListener( "OnShowAchievement", this );
        ZpEventListener.AddListener("OnShowLeagueDialog", this); 
        ZpEventListener.AddListener("OnShowLeagueFriends", this); 
        ZpEventListener.AddListener( "OnShowDailyMission", this );
		ZpEventListener.AddListener( "OnShowRanking", this );
        ZpEventListener.AddListener("PressButton_MyProfile", this);
        ZpEventListener.AddListener("Season1UserPopup", this);
        ZpEventListener.AddListener("ConfimMoveAcountToSeason2", this);
		ZpEventListener.AddListener("SetRankingTrackRewardInfo", this);
        ZpEventListener.AddListener("NotMoveAcountToSeason2", this);
        ZpEventListener.AddListener(NETEVENT.NET_LOGIN_CONTINUE_REQUEST_RESULT.ToString(), this);
        ZpEventListener.AddListener("UpdateModelViewPosition", this);
        
        ZpEventListener.AddListener( NETEVENT.NET_MAGICBOX_DIALOG_OPEN.ToString(), this );
		ZpEventListener.AddListener( "ShowMagicBox", this );

        ZpEventListener.AddListener("InitializePopupEvent", this);

        ZpEventListener.AddListener(NETEVENT.NET_CAREER_NEWREQUEST_FAVOR_NOTICE.ToString(), this);
        ZpEventListener.AddListener("TOTAL_ACHIEVEMENT_START_ACTIVE", this);
        ZpEventListener.AddListener(NETEVENT.NET_REQUEST_USERINFO.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_PERIOD_ITEM_DELETE.ToString(), this);
		ZpEventListener.AddListener("OnNoticePeriodItemBuyComplete", this);
        ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_SOCIALFRIENDSLIST.ToString(), this);

        ZpEventListener.AddListener("OnShowLeagueCompensation", this);

        ZpEventListener.AddListener("OnLeagueRewardRc", this);

        ZpEventListener.AddListener("OnShowPenaltyPopup", this);


        // MainMenuScene must be set here, because Show, Hide and Initialize all read it.
        MainMenuScene = ZpGlobals.SceneM.MainMenuScene.gameObject.GetComponent<ZpMainMenuScene>();

        m_strModelViewCallFunction = "SetLobbyModelViewTarget";

        NGUITools.SetActiveSelf(m_objNoticeFavor,false);

        // When ZpUITest.m_sbCareerTest is set, the career new-episode notice value is reset to 0
        // at startup.
        if (ZpUITest.m_sbCareerTest)
        {
            ZpCareerManager.SetCareerNewEpisodNoti(0);
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the target itself and skips inactive children, so only
    /// active widgets change alpha.
    /// </summary>
    void SetUIWidgetAlpha(GameObject target, float alpha)
    {
        UIWidget[] widgets = target.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            widget.alpha = alpha;
        }
    }

    /// <summary>
    /// Slides everything out using the scene hide delay and fades the global GUI, but with no
    /// bottom-menu callback, so Hide is not called and the lobby stays active.
    /// </summary>
    protected override void HideMenuForEnterScene(float _fDuration)
    {
        float fDelay = MainMenuScene.m_fHideDelay;
        ZpTaskBar.TaskBar().Show(false, _fDuration, fDelay);
        m_rightMenu.Show(false, _fDuration, fDelay);
        m_leftMenu.Show(false, _fDuration, fDelay);
		m_bottomMenu.Show(false, _fDuration, fDelay);
        //! 레디 버튼 바뀌는 거 너무 빨라서 어색함 수정함
        if ( !ZpGlobals.GlobalGUIIsNull() )
        {
            ZpGlobals.GlobalGUI.FadeOut(_fDuration);
        }
    }

    public bool IsOpenSkillEffect()
    {
        return m_bOpenSkillEffect;
    }

    /// <summary>
    /// Ignored while the lobby is inactive; parameter 0 is the item uid, unboxed as long and passed
    /// to the coroutine by name.
    /// </summary>
    void NET_OPEN_HIDDEN_SKILL_RESULT(ZpParameter _param)
    {
        if (ZpUtility.GetActive(gameObject))
        {
            long itemUid = (long)_param[0];
            StartCoroutine("CoroutineOpenHiddenSkill", itemUid);
        }
    }

    IEnumerator CoroutineOpenHiddenSkill(long _itemUid)
    {
        m_bOpenSkillEffect = true;

        m_bOpenSkillEffect = false;

        // Lets listeners turn the item upgrade buttons back on.
        ZpEventListener.Broadcast("SetItemUpgradeBtnsEnable", true);

        yield return null;
    }

	/// <summary>
	/// Touches every UIButton and ZpUIButton under the lobby plus the UIButtonMessage below each
	/// one, then the side buttons. Buttons under inactive children are not found by
	/// GetComponentsInChildren and keep their state.
	/// </summary>
	public void SetButtonEnable(bool _bEnable)
	{
		UIButton[] buttonArr = GetComponentsInChildren<UIButton>();
		for(int i = 0; i < buttonArr.Length; i++)
		{
			buttonArr[i].isEnabled = _bEnable;
			UIButtonMessage message = buttonArr[i].GetComponentInChildren<UIButtonMessage>();
			message.enabled = _bEnable;
		}

		ZpUIButton[] zbuttonArr = GetComponentsInChildren<ZpUIButton>();
		for(int i = 0; i < zbuttonArr.Length; i++)
		{
			zbuttonArr[i].isEnabled = _bEnable;
			UIButtonMessage message = zbuttonArr[i].GetComponentInChildren<UIButtonMessage>();
			message.enabled = _bEnable;
		}

		SetEnableSideButton( _bEnable );
	}

    /// <summary>
    /// Stops any running copy first, so two lobby popup passes never run at the same time.
    /// </summary>
    public void InitLobbyPopup()
    {
        StopCoroutine("CoroutineStartLobbyPopup");
        StartCoroutine("CoroutineStartLobbyPopup");
    }

	/// <summary>
	/// Runs only online and with a popup manager. It queues the entry popups through broadcasts,
	/// starts the server check chain, shows the first queued popup, and after the taskbar is fully
	/// shown it may open the store review view.
	/// </summary>
	IEnumerator CoroutineStartLobbyPopup()
	{
		if(ZpGlobals.UsingNetwork && !ZpGlobals.PopUpDialogManagerIsNull())
		{
            #region 7일 출석
            // A saved 7-day attendance entry for this user takes priority: the branch is empty, so
            // the daily attendance popup is skipped entirely.
            if (ZpPlayerPrefs.IsSameSaveUserUID(PropertyString._7DAY_REWARD_SHOW_POPUP_DAYCOUNT) == true)
            {
            }
            #endregion

            #region 일일출석 : 7일 출석이 우선 순위가 높음.
            else if (ZpPlayerPrefs.IsSameSaveUserUID(PropertyString._DAILY_REWARD_SHOW_POPUP_DAYCOUNT) == true)
            {
                // A stored day count of 0 (the default when nothing is saved) queues nothing.
                int nDay = PlayerPrefs.GetInt(PropertyString._DAILY_REWARD_SHOW_POPUP_DAYCOUNT, 0);
                // The reward type is saved as an int and cast back through byte; when nothing is
                // saved it falls back to a normal user.
                USER_TYPE eRewardType = (USER_TYPE)(byte)PlayerPrefs.GetInt(PropertyString._DAILY_REWARD_SHOW_POPUP_REWARDTYPE, (byte)USER_TYPE.E_NORMAL_USER);
                if (nDay > 0)
                {
                    // Each IsContainPopup check keeps a popup type from being queued twice when
                    // this coroutine runs again.
                    if (!ZpSingleton<ZpPopUpDialogManager>.instance.IsContainPopup(ZpPopUpDialogManager.POPUP_TYPE.DAILY_REWARD))
                    {
                        // 저장된 내용으로 팝업을 생성한다.
                        ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_DAILY_REWARD.ToString(), new ZpParameter(nDay, eRewardType, ZpGlobals.PlayerM.DailyRewardIDs));
                    }

                    if (!ZpSingleton<ZpPopUpDialogManager>.instance.IsContainPopup(ZpPopUpDialogManager.POPUP_TYPE.RANKING_FRIENDS_POPUP))
                    {
                        ZpEventListener.Broadcast("RANKING_FRIENDS_POPUP");
                    }
                }
            }
            #endregion

            if (ZpGlobals.PlayerM.IsDailyComplete)
            {
                ZpEventListener.Broadcast("POPUPMANAGER_ADD_DAILY_MISSION_COMPLETE");
            }

            if (ZpGlobals.PlayerM.VIPGradeChange != 0)
            {
                // After the notice is broadcast with the current grade, the VIP info is replaced
                // with the stored previous info.
                ZpEventListener.Broadcast("VIP_GRADE_CHANGE_NOTICE", ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade);
                ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPPrevInfo;
            }

            // A smart popup with an open count of 0 is shown on entry here; non-zero counts go
            // through SmartPopUpOpen's counter instead.
            if (ZpGlobals.PlayerM.isSmartPopupEnable && ZpGlobals.PlayerM.isSmartPopupOpenCount == 0
                && ZpGlobals.PlayerM.SmartPopIndex != eSmartPopUpInfo.NONE
                && !ZpSingleton<ZpPopUpDialogManager>.instance.IsContainPopup(ZpPopUpDialogManager.POPUP_TYPE.SMART_POPUP))
            {
                ZpEventListener.Broadcast("SMART_POPUP");
            }

            if (ZpGlobals.PlayerM.trasfer_reward != null && ZpGlobals.PlayerM.trasfer_reward[0] > 0)
            {
                ZpEventListener.Broadcast("TRANSFER_REWARD_1");
            }

            if (ZpGlobals.PlayerM.trasfer_reward_star > 0)
            {
                ZpEventListener.Broadcast("TRANSFER_REWARD_2");
            }

            if (ZpGlobals.PlayerM.CashGuide != 0 && !ZpSingleton<ZpPopUpDialogManager>.instance.IsContainPopup(ZpPopUpDialogManager.POPUP_TYPE.CASHGUIDE_POPUP))
            {
                ZpEventListener.Broadcast(ZpPopUpDialogManager.POPUP_TYPE.CASHGUIDE_POPUP.ToString());
            }

            // Local checks, each of which broadcasts a request to queue its popup when its
            // condition holds.
            PopupCheck_FirstBuy();
            PopupCheck_ReturnToGame();
            PopupCheck_Recommended();
            PopupCheck_FriendInvite();
            PopupCheck_WeeklyInformation();
            // The server's checks (weekly rank reward, school transfer) run on in turn and end the
            // request list (PopupCheck_End).
            StartCoroutine("PopupCheck_WeeklyRankReward");

            // Runs right away while the server chain continues; PopupCheck_End asks for the next
            // popup again when the chain finishes.
            ZpGlobals.GlobalGUI.ShowNextPopupDialog();

            // Waits one frame at a time until the taskbar has finished appearing before the review
            // view can open.
            while (!ZpTaskBar.TaskBar().IsShowState())
            {
                yield return null;
            }

            Debug.Log("ShowGameReviewView isReviewDisplayed - " + ZpUtility.ConvertToString(ZpGlobals.PlayerM.isReviewDisplayed));
            Debug.Log("ShowGameReviewView isReviewMarketEnable - " + ZpUtility.ConvertToString(ZpGlobals.PlayerM.isReviewMarketEnable));

            if (ZpGlobals.PlayerM.isReviewDisplayed && ZpGlobals.PlayerM.isReviewMarketEnable)
            {
                Debug.Log("ShowGameReviewView");
                // Cleared before the view opens so the review is offered once; only the REWARDED
                // state sends the reward and review-done requests.
                ZpGlobals.PlayerM.isReviewDisplayed = false;
                NMUiView.ShowGameReviewView(new NMUiView.ShowViewDelegate((NMUiViewState viewState) =>
                {
                    Debug.Log("[Callback] OnShowGameReviewView : " + viewState);
                    if (viewState == NMUiViewState.OPENED)
                    {
                        Debug.Log("@@@@ Game review view is opened.");
                    }
                    else if (viewState == NMUiViewState.FAILED)
                    {
                        Debug.Log("@@@@ Game review view is failed.");
                    }
                    else if (viewState == NMUiViewState.CLOSED)
                    {
                        Debug.Log("@@@@ Game review view is closed.");
                    }
                    else if (viewState == NMUiViewState.REWARDED)
                    {
                        Debug.Log("@@@@ Rewarded.");
                        ZpGlobals.Network.SendTcp_AddReward_postToSender();
                        ZpGlobals.Network.SendTCP_Review_Done(true);
                    }
                }));
            }
        }
    }

    void PopupCheck_FirstBuy()
    {
        // Only the day of the month is stored (1 to 31), and the check runs once per change of
        // that number: stored 14 and today 15 runs the check and stores 15.
        int nDay = PlayerPrefs.GetInt(PropertyString._INDUCE_FIRST_BUY_DAY_);
        if (nDay != ZpRealTime.NowRealTime().Day)
        {
            // Needs no first purchase yet, the feature enabled and at least 3 plays; the day is
            // saved even when this fails, so a failed check is not retried that day.
            if (!ZpGlobals.PlayerM.IsFirstBuy && ZpGlobals.PlayerM.isFirstBuyEnable && ZpGlobals.PlayerM.PlayCount >= 3)
            {
                ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_INDUCE_FIRST_BUY.ToString());
            }
            PlayerPrefs.SetInt(PropertyString._INDUCE_FIRST_BUY_DAY_, ZpRealTime.NowRealTime().Day);
            PlayerPrefs.Save();
        }
    }

    void PopupCheck_ReturnToGame()
    {
        // RequestInfoList holds request codes from the server as shorts; PopupCheck_End clears it
        // when the chain ends.
        if (ZpGlobals.PlayerM.RequestInfoList.Contains((short)RequestType.REQUEST_RETURN_EVENT_POPUP))
        {
            ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_RETURN_TO_GAME.ToString());
        }
    }

    void PopupCheck_Recommended()
    {
        if (ZpApplicationTxt.recommanded_package_enable)
        {
            ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_RECOMMENDED.ToString());
        }
    }

    void PopupCheck_FriendInvite()
    {
        // Same day-of-month gate as PopupCheck_FirstBuy, but the invite popup has no further
        // condition.
        int nDay = PlayerPrefs.GetInt(PropertyString._INDUCE_FRIEND_INVITE_DAY_);
        if (nDay != ZpRealTime.NowRealTime().Day)
        {
            ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_INDUCE_INVITE.ToString());
            PlayerPrefs.SetInt(PropertyString._INDUCE_FRIEND_INVITE_DAY_, ZpRealTime.NowRealTime().Day);
            PlayerPrefs.Save();
        }
    }

    void PopupCheck_WeeklyInformation()
    {
        int weeklyRankingPopupShowDay = PlayerPrefs.GetInt(_DAILY_SHOW_WEEKLY_RANKING_POPUP_);
        int weeklyRankingPopupShowCount = PlayerPrefs.GetInt(_COUNT_SHOW_WEEKLY_RANKING_POPUP_);

        // On the first run both stored values default to 0, and 0 never equals a day of the month,
        // so the count starts fresh.
        if (ZpRealTime.NowRealTime().Day != weeklyRankingPopupShowDay)
        {
            weeklyRankingPopupShowDay = ZpRealTime.NowRealTime().Day;
            weeklyRankingPopupShowCount = 0;
        }

        // Example: stored day 15 with count 2 on the 15th queues the preview and saves 3; the next
        // call sees 3, queues nothing and saves 4; on the 16th the count resets and the preview is
        // queued again.
        if (weeklyRankingPopupShowCount < MAX_COUNT_SHOW_WEEKLY_RANKING_POPUP)
        {            
            ZpEventListener.Broadcast(NETEVENT.NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD_PREVIEW.ToString());
        }

        weeklyRankingPopupShowCount++;

        PlayerPrefs.SetInt(_COUNT_SHOW_WEEKLY_RANKING_POPUP_, weeklyRankingPopupShowCount);
        PlayerPrefs.SetInt(_DAILY_SHOW_WEEKLY_RANKING_POPUP_, weeklyRankingPopupShowDay);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// When the server asked for a weekly rank update, sends it and waits until
    /// NET_LOGIN_CONTINUE_REQUEST_RESULT clears IsWaitReceive; otherwise moves straight on to the
    /// school transfer check.
    /// </summary>
    IEnumerator PopupCheck_WeeklyRankReward()
    {
        if (ZpGlobals.PlayerM.RequestInfoList.Contains((short)RequestType.REQUEST_WEEKLY_RANK))
        {
            ZpGlobals.Network.SendTCP_WeeklyRankUpdate();
            IsWaitReceive = true;
        }

        // There is no timeout: the chain stays here, and PopupCheck_End does not run, until the
        // result event arrives.
        while (IsWaitReceive)
        {
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine("PopupCheck_SchoolTransfer");
    }

    /// <summary>
    /// Same send-and-wait pattern as the weekly rank step, and it finishes the chain by calling
    /// PopupCheck_End.
    /// </summary>
    IEnumerator PopupCheck_SchoolTransfer()
    {
        if (ZpGlobals.PlayerM.RequestInfoList.Contains((short)RequestType.REQUEST_SCHOOL_TRANSFER))
        {
            ZpGlobals.Network.SendTCP_SchoolCompetition_Transfer_Progress();
            IsWaitReceive = true;
        }

        while (IsWaitReceive)
        {
            yield return new WaitForEndOfFrame();
        }

        PopupCheck_End();
    }

    /// <summary>
    /// Clearing RequestInfoList keeps the server-requested popups from firing again on the next
    /// lobby entry; the next popup is shown only once the main-menu tutorial is finished.
    /// </summary>
    void PopupCheck_End()
    {
        ZpGlobals.PlayerM.RequestInfoList.Clear();
        ZpGlobals.isAccessFirst = false;

        if (!ZpGlobals.PopUpDialogManagerIsNull() && ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu)
        {
            ZpGlobals.PopUpDialogManager.SHOW_NEXT_POPUP_DIALOG();
        }
    }

    void NET_LOGIN_CONTINUE_REQUEST_RESULT()
    {
        IsWaitReceive = false;
    }

    void OnShowAchievement()
    {
        // Loads a new achievement prefab on every call; unlike the option window there is no check
        // for an existing instance.
        GameObject go = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameAchievement);

        Achievement = go.GetComponent<ZpAchievement>();
    }

    void OnShowPenaltyPopup(int Point, byte Mode)
    {
        // The mode arrives as a byte. Only LEAGUE_ITEM and LEAGUE_SPEED have a name; any other
        // mode logs an error and formats with an empty name.
        SolleNixMode eMode = (SolleNixMode)Mode;
        string modeText = string.Empty;
        switch(eMode)
        {
            case SolleNixMode.LEAGUE_ITEM:
                modeText = ZpGlobalText.Instance.GetString("League_Main2_Item");
                break;
            case SolleNixMode.LEAGUE_SPEED:
                modeText = ZpGlobalText.Instance.GetString("League_Main2_Speed");
                break;

            default:
                modeText = string.Empty;
                Debug.LogError("OnShowPenaltyPopup ERROR!!");
                break;
        }

        string body = ZpGlobalText.Instance.GetString("League_PenaltyText");
        // The mode name is format argument 0 and Point is argument 1 of the localized penalty
        // text.
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, String.Format(body,modeText, Point), ZpGlobalText.Instance.GetString("League_PenaltyTitleText"), string.Empty);
    }

    void OnShowLeagueCompensation(SolleNixMode mode)
    {
        GameObject go = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameLeagueCompensation);
        ZpLeagueRewardPopup popup = go.GetComponent<ZpLeagueRewardPopup>();
        popup.Init();
    }

    /// <summary>
    /// A UID of 0 means the local player; the local player's UID requests the player's own league
    /// dialog info, and any other UID requests that friend's league info.
    /// </summary>
    public void SendLeagueDialog(long UID = 0)
    {
        if (UID == 0)
            UID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID;

        if (UID == ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID)
        {
            ZpGlobals.Network.SendTCP_UserLeagueDialogInfo();
        }
        else
        {
            ZpGlobals.Network.SendTCP_UserLeagueFriendsInfo(UID);
        }
    }

    void OnShowLeagueFriends(AldaRo.KMLeagueInfo[] info,string NickName, string ProfileImageURL, int ProfileIndex, byte Level)
    {
        GameObject go = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameLeagueInfo);

        ZpLeagueInfoPopup LeagueInfo = go.GetComponent<ZpLeagueInfoPopup>();
        // Stops if the loaded prefab has no ZpLeagueInfoPopup component.
        if (null == LeagueInfo)
            return;

        LeagueInfo.SetLeagueInfo(NickName, Level, ProfileImageURL, ProfileIndex,  info);
    }

    void OnShowLeagueDialog(AldaRo.KMLeagueInfo[] info, byte LeagueRewardState)
    {
        ZpLeagueHelper.eDiglogMine isMine;
        ZpLeagueDialog leagueDlg = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameLeagueDialog).GetComponent<ZpLeagueDialog>();

        // When a profile dialog exists and no league dialog has been stored yet, the dialog opens
        // in the Double layout; otherwise it opens as Mine. Either way League points at the new
        // dialog.
        if(null!=Profile && League == null)
        {
            isMine = ZpLeagueHelper.eDiglogMine.Double;
            League = leagueDlg;
        }
        else
        {
            isMine = ZpLeagueHelper.eDiglogMine.Mine;
            League = leagueDlg;
        }

        // The reward state arrives as a byte and is cast to KMLeagueRewardState.
        leagueDlg.Initialize(info, (KMLeagueRewardState)LeagueRewardState, isMine);
    }

    void OnLeagueRewardRc()
    {
        // Forwards the reward result only when a league dialog is stored.
        if(League != null)
            League.SetLeagueRewardRc();
            
    }

    /// <summary>
    /// Only sends the request; the dialog itself is built by MissionShowStep or
    /// NET_DAILYMISSION_SHOW, which Initialize registers.
    /// </summary>
    void OnShowDailyMission()
    {
        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_RequestMissionList();
        }        
    }

    /// <summary>
    /// Builds the mission dialog from the player manager's dictionaries, copying their values in
    /// enumeration order into arrays sized by each dictionary's Count.
    /// </summary>
    void MissionShowStep()
    {
        GameObject pMissionObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameDailyMission);
        if (null == pMissionObj)
        {
            return;
        }

        MissionDialog = pMissionObj.GetComponent<ZpMissionDialog>();
        if (null == MissionDialog)
        {
            return;
        }
        AldaRo.KMMissionInfo[] kMissionInfoArr = new AldaRo.KMMissionInfo[ZpGlobals.PlayerM.MissionInfoArrayData.Count];
        AldaRo.KMMissionRewardInfo[] kMissionRewardInfoArr = new AldaRo.KMMissionRewardInfo[ZpGlobals.PlayerM.MissionRewardInfoArrayData.Count];

        int nCount = 0;
        foreach (KeyValuePair<int, AldaRo.KMMissionInfo> pair in ZpGlobals.PlayerM.MissionInfoArrayData)
        {
            kMissionInfoArr[nCount] = pair.Value;
            nCount++;
        }

        nCount = 0;
        foreach (KeyValuePair<int, AldaRo.KMMissionRewardInfo> pair in ZpGlobals.PlayerM.MissionRewardInfoArrayData)
        {
            kMissionRewardInfoArr[nCount] = pair.Value;
            nCount++;
        }

        MissionDialog.InitMission(kMissionInfoArr, kMissionRewardInfoArr);
    }

    /// <summary>
    /// Same as MissionShowStep, but with the mission arrays passed in by the network event.
    /// </summary>
    void NET_DAILYMISSION_SHOW(AldaRo.KMMissionInfo[] _ArrMissionInfo, AldaRo.KMMissionRewardInfo[] _ArrMissionRewardInfo)
    {
        GameObject pMissionObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameDailyMission);
        if (null == pMissionObj)
        {
            return;
        }

        MissionDialog = pMissionObj.GetComponent<ZpMissionDialog>();
        if (null == MissionDialog)
        {
            return;
        }

        MissionDialog.InitMission(_ArrMissionInfo, _ArrMissionRewardInfo);
    }

    /// <summary>
    /// On success with a ranking dialog that exists but is inactive, clears the friend ranking and
    /// requests the social friend list. On failure: with no dialog the ranking base info is reset,
    /// an active dialog is closed through its button handler, and an inactive one is destroyed.
    /// Success with a missing or active dialog does nothing.
    /// </summary>
    void SetRankingTrackRewardInfo(bool _bSuccess)
    {
		if(_bSuccess && null != Ranking && !NGUITools.GetActive(Ranking.gameObject))
		{
			ZpGlobals.PlayerM.ClearFriendsRankingInfo();
			ZpGlobals.Network.SendTCP_GetSocialFriendsList(true);
		}
		else if(!_bSuccess)
		{
			if(Ranking == null)
				ZpGlobals.PlayerM.RankingBaseInfo = new tagRankingBaseInfo(0, null);
			else if(NGUITools.GetActive(Ranking.gameObject))
				Ranking.PressButton_Close();
            else
                 Destroy(Ranking.gameObject);
		}	
    }

	void NET_RECEIVE_SOCIALFRIENDSLIST()
	{
		// Asks for the ITEM-mode friend ranking only while a ranking dialog exists.
		if( Ranking != null )
			ZpGlobals.Network.SendTCP_RqFriendsRankingList(SolleNixMode.ITEM, 0, 0);
	}

	/// <summary>
	/// Online only. With _bShow it creates the ranking dialog once, then either requests fresh
	/// track data when the refresh time has passed or fills the dialog from the cached info and
	/// requests the friend list. Without _bShow it closes or destroys an existing dialog.
	/// </summary>
	void OnShowRanking(bool _bShow, string _strCall)
	{
        if (ZpGlobals.UsingNetwork)
        { 
            if(_bShow)
            {
			    GameObject pRankObj = null;
			    if(null == Ranking)
			    {
                    pRankObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameRanking);
                    Ranking = pRankObj.GetComponent<ZpRanking_Friends>();

				    if(null != Ranking)
				    {
                        Ranking.SetCallFunction( _strCall ); 
				   }   
			    }

                if (IsNeedUpdateRankingInfo())
                {
                    ZpGlobals.Network.SendTCP_RqRankingTrackListWithRewardInfo();
                }
                else
                {
                    if (null != Ranking)
                    {
                        Ranking.InitializeRanking(ZpGlobals.PlayerM.RankingBaseInfo);
                    }
                    ZpGlobals.Network.SendTCP_GetSocialFriendsList(true);
                }
            }
            else
			if(null != Ranking)
			{
				if(NGUITools.GetActive(Ranking.gameObject))
					Ranking.PressButton_Close();
                else
                    Destroy(Ranking.gameObject);
			}
        }
	}

    /// <summary>
    /// True once the current real-time ticks reach the cached refreshRankingTimeTick; a tick value
    /// at or before now always forces a refresh.
    /// </summary>
    public bool IsNeedUpdateRankingInfo()
    {
        if(ZpRealTime.NowRealTime().Ticks >= ZpGlobals.PlayerM.RankingBaseInfo.refreshRankingTimeTick)
        {
            return true;
        }

        return false;
    }

    void NET_MAGICBOX_DIALOG_OPEN()
    {
        // Loaded and initialised only while no magic box is stored.
        if (null == MagicBox)
        {
            GameObject go = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameMagicBox);
            MagicBox = go.GetComponent<ZpMagicBoxNew>();

			MagicBox.Initialize();
		}
    }
    
	public void ShowMagicBox()
	{
		if(ZpGlobals.UsingNetwork)
            NET_MAGICBOX_DIALOG_OPEN();
		else
			NET_MAGICBOX_DIALOG_OPEN();
	}
	
	/// <summary>
	/// Ignored while a profile dialog is open. The main user's own info also refreshes the lobby
	/// profile. A friends dialog in search mode receives the result as a search hit and no profile
	/// is created; in every other case a profile dialog opens.
	/// </summary>
	void NET_REQUEST_USERINFO(ZpPlayerManager.ZpSocialUser _Info)
    {
		if( Profile != null )
			return;

        //! #유저프로필업데이트 mainuser 일경우 즉시 갱신해주도록 처치
        if(_Info.m_UserInfo.m_UserUID == ZpGlobals.PlayerM.GetUserUID())
        {
            ZpEventListener.Broadcast("UpdateUserLobbyProfileInfo");
        }

        if(MainMenuScene.FriendsDialog == null)
        {
            Profile = ZpGlobals.GlobalGUI.CreateProfileDialog(_Info);
        }
        else if(MainMenuScene.FriendsDialog.SearchMode == true)
        {
            MainMenuScene.FriendsDialog.SearchFriend(_Info);
        }
        else
        {
            Profile = ZpGlobals.GlobalGUI.CreateProfileDialog(_Info);
        }
    }

    /// <summary>
    /// Models are rebuilt only while the lobby is active in the hierarchy.
    /// </summary>
    void OnNoticePeriodItemBuyComplete()
    {
		if( gameObject.activeInHierarchy )
        	CreateLobbyModels();
    }

    void NET_PERIOD_ITEM_DELETE(bool isRestoreModel)
    {
		// Also needs isRestoreModel, so a deletion that doesn't affect the model leaves it as it
		// is.
		if( gameObject.activeInHierarchy && isRestoreModel )
        	CreateLobbyModels();
    }

	/// <summary>
	/// The favor flag is true only when both arguments are true. The badge shows when _bNew is
	/// true; otherwise it falls back to the career new-episode notice. Example: _bNew false,
	/// _bFavor true gives flag false and bShow from IsExistCareerNewEpisodNoti.
	/// </summary>
	void NET_CAREER_NEWREQUEST_FAVOR_NOTICE(bool _bNew, bool _bFavor)
	{
		m_bExistNewFavorNoti = _bFavor ? _bNew : false;

		bool bShow = (false == _bNew) ? ZpCareerManager.IsExistCareerNewEpisodNoti() : _bNew;
		ShowNoticeEffect( m_objNoticeFavor, bShow );

        // Restarting the poll resets its 60-second wait from this notice.
        StopCoroutine("CoroutineCareerNewFavorAskCheck");
        StartCoroutine("CoroutineCareerNewFavorAskCheck");
	}

	/// <summary>
	/// A hide request always deactivates the badge. A show request animates it only when the model
	/// view camera is not active, the scene is LOAD_MAIN with a main menu, and the previous menu
	/// was not channel or game mode select; otherwise the badge keeps its current state.
	/// </summary>
	void ShowNoticeEffect( GameObject _NoticeObj, bool _bShow )
	{
		if( _bShow && ZpCameraManager.GetCamera != ZpCameraManager.eCameraList.MODELVIEW )
		{
			if (   ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.LOAD_MAIN
                && (bool)ZpGlobals.SceneM.MainMenuScene
                && ZpGlobals.SceneM.MainMenuScene.prevState != ZpMainMenuScene.MENU.CHANNEL_SELECT  &&  ZpGlobals.SceneM.MainMenuScene.prevState != ZpMainMenuScene.MENU.GAMEMODE_SELECT)
			{
				StopCoroutine( "CoroutineNoticeEffect" );
				StartCoroutine( "CoroutineNoticeEffect", _NoticeObj );
			}
		}
		else
			NGUITools.SetActive( _NoticeObj, false );
	}

	/// <summary>
	/// Starts a 0.1-second alpha tween; the optional function name is called on this object when
	/// the tween ends.
	/// </summary>
	void SetNoticeSpriteEffect( GameObject _Go, float _fAlpha, string _Function = null )
	{
		TweenAlpha ta = TweenAlpha.Begin( _Go, 0.1f, _fAlpha );
		ta.eventReceiver     = gameObject;
		ta.callWhenFinished  = _Function;
	}

	/// <summary>
	/// Waits for the bottom menu to finish showing. A hidden badge pops in with a 0.4-second bounce
	/// from zero scale, then waits 0.5 seconds; an already visible one waits 0.3 seconds. It then
	/// blinks 0, 1, 0, 1 with 0.15-second gaps, each longer than the 0.1-second tween, and ends
	/// fully visible.
	/// </summary>
	IEnumerator CoroutineNoticeEffect( GameObject _Go )
	{
		while( m_bottomMenu.IsShowState() == false ) yield return new WaitForEndOfFrame();

		if( NGUITools.GetActive( _Go ) == false )
		{
			NGUITools.SetActive( _Go, true );
			TweenScale ts = TweenScale.Begin( _Go, 0.4f, Vector3.one );
			ts.from   = Vector3.zero;
			ts.method = UITweener.Method.BounceIn;
			yield return new WaitForSeconds(0.5f);
		}
		else
			yield return new WaitForSeconds(0.3f);

		float fDelay = 0.15f;
		SetNoticeSpriteEffect( _Go, 0.0f );
		yield return new WaitForSeconds(fDelay);
		SetNoticeSpriteEffect( _Go, 1.0f );
		yield return new WaitForSeconds(fDelay);
		SetNoticeSpriteEffect( _Go, 0.0f );
		yield return new WaitForSeconds(fDelay);
		SetNoticeSpriteEffect( _Go, 1.0f );
	}

    /// <summary>
    /// Online, re-sends the career favor check every 60 seconds until Hide stops it or a new notice
    /// restarts it; offline the coroutine ends at once.
    /// </summary>
    IEnumerator CoroutineCareerNewFavorAskCheck()
    {
        if (ZpGlobals.UsingNetwork)
        {
            while (true)
            {
                yield return new WaitForSeconds(60.0f);
                ZpGlobals.Network.SendTCP_CareerModeNewFavorRequestCheck();
            }
        }
    }

    public bool IsExistNewFavorRequest()
    {
        return m_bExistNewFavorNoti;
    }

    void Season1UserPopup()
    {
        // Yes broadcasts ConfimMoveAcountToSeason2 and No broadcasts NotMoveAcountToSeason2; both
        // are registered in Awake and send true or false to the server.
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfimMoveAcountToSeason2", "NotMoveAcountToSeason2", ZpGlobalText.Instance.GetString("MoveAcountSeason2desc"), ZpGlobalText.Instance.GetString("MoveAcountSeason2Title"), null);
    }

    void ConfimMoveAcountToSeason2()
    {
        Debug.LogError("yes");
        ZpGlobals.Network.SendTCP_MoveToSeason2(true);
    }

    void NotMoveAcountToSeason2()
    {
        Debug.LogError("no");
        ZpGlobals.Network.SendTCP_MoveToSeason2(false);
    }

    #region 인게임
    /// <summary>
    /// In-game version of Show with a fixed 0.2-second duration, a 0.1-second delay and no end
    /// callbacks: hiding leaves the lobby active, and the taskbar is not touched.
    /// </summary>
    public void ShowMenuHide(bool _isShow)
    {
        if (_isShow)
        {
            NGUITools.SetActive(gameObject, _isShow);

            // 위치를 초기화 한다.
            m_rightMenu.transform.localPosition = m_rightMenu.m_HidePos;
            m_leftMenu.transform.localPosition = m_leftMenu.m_HidePos;
            m_bottomMenu.transform.localPosition = m_bottomMenu.m_HidePos;

            m_rightMenu.Show(_isShow, 0.2f, 0.1f, null);
            m_leftMenu.Show(_isShow, 0.2f, 0.1f);
            m_bottomMenu.Show(_isShow, 0.2f, 0.1f, null);
        }
        else
        {
            m_rightMenu.Show(_isShow, 0.2f, 0.1f);
            m_leftMenu.Show(_isShow, 0.2f, 0.1f);
            m_bottomMenu.Show(_isShow, 0.2f, 0.1f);
        }
    }
    
    /// <summary>
    /// Taskbar-only half of Show; it appears only when there is no previous menu and uses
    /// m_fShowDelay, while hiding uses the scene's hide delay.
    /// </summary>
    public void ShowMenuTaskBar(bool _isShow)
    {
        if (_isShow)
        {
            //! 애니메이션 시간
            float fDuration = MainMenuScene.m_fDuration;
            if (ZpMainMenuScene.MENU.NULL == MainMenuScene.prevState)
            {
                ZpTaskBar.TaskBar().Show(_isShow, fDuration, m_fShowDelay);
                ZpTaskBar.TaskBar().SetButtonEnable(true);
            }
        }
        else
        {
            float fDuration = MainMenuScene.m_fDuration;
            float _fDelay = MainMenuScene.m_fHideDelay;
            ZpTaskBar.TaskBar().Show(_isShow, fDuration, _fDelay);
        }
    }
    #endregion

    void PressButtonGoMyRoom()
	{
        // An open item upgrade panel is closed before the menu state changes; the store button
        // below does the same.
        if (null != MainMenuScene.ItemUpgrade)
        {
            if (ZpUtility.GetActive(MainMenuScene.ItemUpgrade.gameObject))
            {
                MainMenuScene.ItemUpgrade.Show(false);
            }
        }

		MainMenuScene.SetMenuState( ZpMainMenuScene.MENU.MYROOM );
	}
	
	void PressButtonGoStore()
	{
        if (null != MainMenuScene.ItemUpgrade)
        {
            if (ZpUtility.GetActive(MainMenuScene.ItemUpgrade.gameObject))
            {
                MainMenuScene.ItemUpgrade.Show(false);
            }
        }

		MainMenuScene.SetMenuState( ZpMainMenuScene.MENU.STORE );
	}
 
    void PressButtonGoTuningShop()
    {
        MainMenuScene.SetMenuState( ZpMainMenuScene.MENU.TUNING_SHOP );
        // The tuning shop GUI is shown only after the menu state has switched.
        MainMenuScene.GUITuningShop.Show(true);
    }

    void PressButtonGoMultiGameModeSelect()
    {
        // Unity's bool conversion also treats a destroyed scene component as missing.
        if (MainMenuScene)
            MainMenuScene.ShowChannelSelect(true);
    }

    void PressButtonGoSingleGameModeSelect()
    {
        if (MainMenuScene)
            MainMenuScene.ShowGameModeSelect(true);
    }

    void PressButtonOption()
    {
        // Created and initialised with this lobby only once while the window is stored.
        if (null == OptionWindow)
        {
            GameObject go = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameOptionWindow);
            OptionWindow = go.GetComponent<ZpLobby_OptionWindow>();
            OptionWindow.Initialize(this);
        }
    }

    void PressButtonWeeklyRankingEvent()
    {
        // Opens the dialog when none exists and destroys it otherwise. Since the field itself is
        // not set to null here, the next press relies on Unity's destroyed-object null check.
        if (m_WeeklyRankingEventDialogInstance == null)
        {
            m_WeeklyRankingEventDialogInstance = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameWeeklyRank);
        }
        else
        {
            Destroy(m_WeeklyRankingEventDialogInstance);
        }
    }

    void PressButton_MyProfile()
    {
        // Offline there is no server to ask for the profile.
        if (ZpGlobals.UsingNetwork)
            ZpGlobals.Network.SendTCP_GetUserProfileInfo(ZpGlobals.PlayerM.GetUserUID());
    }

    #region SmartPopUp

    /// <summary>
    /// Counts lobby shows toward the smart popup. It is skipped before the tutorial ends, while a
    /// main-menu tutorial runs, and for an open count of 0, which CoroutineStartLobbyPopup handles.
    /// Example: with an open count of 3 the popup is requested on the third show, and the counter
    /// is not reset here.
    /// </summary>
    void SmartPopUpOpen()
    {
        if (!ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu)
            return;

        if (ZpGlobals.TutorialSystem != null && ZpGlobals.TutorialSystem.IsProgressingTutorialInMainMenu())
            return;

        if (ZpGlobals.PlayerM.isSmartPopupOpenCount == 0)
            return;

        // Counted even when the smart popup is disabled.
        ZpGlobals.PlayerM.SmartPopReadyCount++;

        if (ZpGlobals.PlayerM.isSmartPopupEnable)
        {
            if (ZpGlobals.PlayerM.SmartPopReadyCount >= ZpGlobals.PlayerM.isSmartPopupOpenCount)
            {
                if (ZpGlobals.PlayerM.SmartPopIndex != eSmartPopUpInfo.NONE && !ZpSingleton<ZpPopUpDialogManager>.instance.IsContainPopup( ZpPopUpDialogManager.POPUP_TYPE.SMART_POPUP ))
                {
                    ZpEventListener.Broadcast("SMART_POPUP");

                    // Shows the popup right away instead of waiting for the entry popup pass.
                    ZpGlobals.GlobalGUI.ShowNextPopupDialog();
                }
            }
        }
        
    }
    #endregion
}
