/*
 * Runs the bottom lobby menu: localized button labels, notice badges for mission, achievement,
 * league and friend requests, tutorial highlights, and buttons that open dialogs, stores or
 * scenes. Awake fixes the slide positions, registers event handlers, sets the labels and turns the
 * notices off. The Start coroutine then waits until the menu is shown before switching notices on
 * from the player's flags. InitializeMenu reruns that coroutine through RefreshUI, and network or
 * tutorial events update single notices or name the button to highlight.
 */
using UnityEngine;
using System.Collections;

public class ZpLobby_MenuBottom : ZpMoveMenuUI
{
    public UILabel m_labelChatting;
    public UILabel m_labelAchievement;
    public UILabel m_labelIllustrated;

    public UILabel m_labelRanking;
    public UILabel m_labelGarage;
    public UILabel m_labelFriendsBtn;

    public UILabel m_labelLeagueHelper;


    public GameObject m_objTalkNoti = null;
    public GameObject m_objIllustratedBookNoti = null;
    public GameObject m_objMission = null;
    public GameObject m_objAchievement = null;
    public GameObject m_objNoticeFriends = null;
    public GameObject m_objLeagueNew = null;

    /// <summary>
    /// The indices line up with the notice arrays built in Start and with GetNoticeObj. Friends is
    /// 4, League is 5, and END is 6, which serves as the array length and the loop bound.
    /// </summary>
    public enum eLobbyNoticeMenu
    {
        Talk = 0,
        IllustratedBook = 1,
        Mission = 2,
        Achivement = 3,
        Friends,
        League,
        END,
    };

    public GameObject m_obtAchiBtn = null;
    public GameObject m_obtGarageBtn = null;
    public GameObject m_objItemGachaBtn = null;
    public GameObject m_objPaintGachaBtn = null;
    public GameObject m_objSPlayBtn = null;
    public GameObject m_objMPlayBtn = null;



    protected void Awake()
    {
        m_ShowPos = transform.localPosition;
        // The hidden x is the widget width plus 20 to the right, so a 500-wide menu hides at x =
        // 520 with y and z unchanged.
        m_HidePos = new Vector3(NGUIMath.CalculateRelativeWidgetBounds(transform).size.x + 20, m_ShowPos.y, m_ShowPos.z);
        SetIgnoreTimeScale(false);

        // The enum's ToString gives the member name, which matches the handler method below.
        ZpEventListener.AddListener(NETEVENT.NET_NEWREQUEST_FRIEND_NOTICE.ToString(), this);


        // The notice listener is added only when the four notice objects that IsUseNotice checks
        // are all assigned.
        if (IsUseNotice())
            ZpEventListener.AddListener("ActiveLobbyMenuNotice", this);

        // The tutorial highlight handler is registered when the play tutorial can still run, or
        // when the scene manager forces tutorials on.
        if (ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.PLAY_TUTORIAL))
        {
            ZpEventListener.AddListener(E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this);
        }
        else if (ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE)
        {
            ZpEventListener.AddListener(E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this);
        }



        ZpUIHelper.AutoUILabelResize(m_labelChatting, ZpGlobals.s_ScriptCSVGlobalText.GetString("Chatting_TaskTitle"), true);
        ZpUIHelper.AutoUILabelResize(m_labelAchievement, ZpGlobals.s_ScriptCSVGlobalText.GetString("Achievement_TaskTitle"), true);
        ZpUIHelper.AutoUILabelResize(m_labelIllustrated, ZpGlobals.s_ScriptCSVGlobalText.GetString("IllustratedBook_TaskTitle"), true);


        ZpUIHelper.AutoUILabelResize(m_labelRanking, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_TaskTitle"), true);
        ZpUIHelper.AutoUILabelResize(m_labelGarage, ZpGlobals.s_ScriptCSVGlobalText.GetString("Garage_TaskTitle"), true);
        ZpUIHelper.AutoUILabelResize(m_labelFriendsBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("TaskbarFriends"), true);

        ZpUIHelper.AutoUILabelResize(m_labelLeagueHelper, ZpGlobals.s_ScriptCSVGlobalText.GetString("Lobby_League_BtsHelp"), true);

        for (int i = 0; i < (int)eLobbyNoticeMenu.END; ++i)
            NGUITools.SetActiveSelf(GetNoticeObj((eLobbyNoticeMenu)i), false);
    }

    /// <summary>
    /// When notices are in use, this coroutine yields one frame at a time until IsShowState reports
    /// the menu shown, so the notice effects start on a visible menu.
    /// </summary>
    IEnumerator Start()
    {
        if(IsUseNotice())
        {
            while(IsShowState() == false)
            {
                yield return null;
            }

            // Talk, IllustratedBook and Friends always get 0 here, while Mission, Achivement and
            // League take the player's new flags. For example, isMissionNew true gives flag 1 and
            // possible true at index 2, so the mission notice turns on.
            int[] arrayNotiFlag = new int[(int)eLobbyNoticeMenu.END]
            { 
                0,
                0,
                ZpGlobals.PlayerM.isMissionNew ? 1 : 0,
                ZpGlobals.PlayerM.isAchivementNew ? 1 : 0,
                0,
                ZpGlobals.PlayerM.isLeagueNew ? 1 : 0
            };
            // This array holds the same conditions as the flag array, so a notice is enabled
            // exactly when its player flag is true.
            bool[] arrayNotiPossible = new bool[(int)eLobbyNoticeMenu.END] { false, false, ZpGlobals.PlayerM.isMissionNew, ZpGlobals.PlayerM.isAchivementNew, false, ZpGlobals.PlayerM.isLeagueNew };
            
            for (int i = 0; i < (int)eLobbyNoticeMenu.END; ++i)
            {
                if (i >= arrayNotiFlag.Length)
                    break;

                ActiveLobbyMenuNotice((eLobbyNoticeMenu)i, ((arrayNotiPossible[i] == true) ? (arrayNotiFlag[i] == 1) : false));
            }

            // The flag is cleared before the channel select opens, so this jump happens once per
            // set flag rather than on every rerun of Start.
            if (ZpGlobals.PlayerM.LobbyGameChannelView)
            {
                ZpGlobals.PlayerM.LobbyGameChannelView = false;
                PressButton_GoMultiGameModeSelect();

            }
        }
    }

    public void InitializeMenu()
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        // Starting by string name reruns the whole Start coroutine, including the wait for the
        // shown state.
        StartCoroutine("Start");
    }


 
    bool IsUseNotice()
    {
        // The friend and league notice objects are not part of this check, and
        // ActiveLobbyMenuNotice skips either one when it is null.
        return (m_objTalkNoti != null && m_objIllustratedBookNoti != null && m_objMission != null && m_objAchievement != null);
    }
    
    void ActiveLobbyMenuNotice(eLobbyNoticeMenu _type, bool _bEnable)
    {
        GameObject objActive = GetNoticeObj(_type);
        if (objActive == null)
            return;

        ZpUIHelper.ShowNoticeEffect(this, objActive, _bEnable);
    }

    GameObject GetNoticeObj(eLobbyNoticeMenu _type)
    {
        switch(_type)
        {
            case eLobbyNoticeMenu.Talk:             return m_objTalkNoti;
            case eLobbyNoticeMenu.IllustratedBook:  return m_objIllustratedBookNoti;
            case eLobbyNoticeMenu.Friends:          return m_objNoticeFriends;
            case eLobbyNoticeMenu.Mission:          return m_objMission;
            case eLobbyNoticeMenu.Achivement:       return m_objAchievement;
            case eLobbyNoticeMenu.League:           return m_objLeagueNew;
        }

        return null;
    }

    /// <summary>
    /// The step object is unboxed into the step enum for the given tutorial type, so a value of an
    /// unrelated type throws InvalidCastException.
    /// </summary>
    void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST(eTutorialInorderProgressType _eTutorialType, object _step)
    {
        switch (_eTutorialType)
        {
            case eTutorialInorderProgressType.INORDER_PROGRESS_GACHASTORE:
                {
                    ZpTutorial_GACHASTORE.E_Step step = (ZpTutorial_GACHASTORE.E_Step)_step;
                    if (step == ZpTutorial_GACHASTORE.E_Step.START)
                    {
                        ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist(m_objItemGachaBtn);
                    }
                }
                break;
            case eTutorialInorderProgressType.INORDER_PROGRESS_PLAY:
                {
                    // START and TOTAL_PLAY_TWO highlight the single-play button and TOTAL_PLAY_ONE
                    // highlights the multiplayer button; other steps highlight nothing.
                    switch ((ZpTutorial_PLAY.E_Step)_step)
                    {
                        case ZpTutorial_PLAY.E_Step.START:
                            ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist(m_objSPlayBtn);
                            break;
                        case ZpTutorial_PLAY.E_Step.TOTAL_PLAY_ONE:
                            ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist(m_objMPlayBtn);
                            break;
                        case ZpTutorial_PLAY.E_Step.TOTAL_PLAY_TWO:
                            ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist(m_objSPlayBtn);
                            break;
                    }
                }
                break;
        }
    }

    // 신규 친구신청 있음
    void NET_NEWREQUEST_FRIEND_NOTICE(bool _bNew, int _nCount)
    {
        // Only the flag drives the badge; the request count is ignored.
        ActiveLobbyMenuNotice(eLobbyNoticeMenu.Friends, _bNew);
    }

    // 리그 신청 있음
    void NET_NEWREQUEST_LEAGUE_NOTICE(bool _bNew, int _nCount)
    {
        ActiveLobbyMenuNotice(eLobbyNoticeMenu.League, _bNew);
    }
    #region 버튼함수
    void PressButton_MyProfile()
    {
        ZpGlobals.Network.SendTCP_GetUserProfileInfo(ZpGlobals.PlayerM.GetUserUID());
    }

    void PressButton_Talk()
    {
    }

    void PressButton_Achievement()
    {
        ZpEventListener.Broadcast("OnShowAchievement");
    }

    void PressButton_IllustratedBook()
    {
		ZpPopupDialogBase.m_bForceStartClickPos = true;

		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("WaitForUpdate"), string.Empty, string.Empty);

		// Stopping first means repeated taps restart the one-second wait instead of queuing
		// several URL openings.
		StopCoroutine("StartCafeURL");
		StartCoroutine("StartCafeURL");
    }

	IEnumerator StartCafeURL()
	{
		// WaitForSeconds follows Time.timeScale, so this delay stretches when the game is slowed.
		yield return new WaitForSeconds(1);
		string strURL = ZpGlobalURL.Instance.GetURL("IllustratedBookURL");
		Application.OpenURL(strURL);

		yield return null;
	}

    void PressButton_Ranking()
    {
        ZpEventListener.Broadcast("OnShowRanking", true, string.Empty);
    }

    void PressButtonFriend()
    {
        ZpEventListener.Broadcast("ShowFriendsDialog");
    }

    void PressButton_Store()
    {
        ZpItemGachaInappStorePopup ScriptPopup = ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.ItemGacha);
    }

    void PressButton_SpecialStore()
    {
        ZpSpecialStorePopup ScriptPopup = ZpGlobals.GlobalGUI.ShowSpecailStorePopup(ZpSpecialStorePopup.eShopTabMenuType.Characters);
    }

    void PressButton_Garage()
    {
        if (ZpGlobals.SceneM.MainMenuScene != null)
        {
            // The menu state changes to MYROOM before the garage scene is pushed, and both steps
            // are skipped when no main menu scene exists.
            ZpGlobals.SceneM.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.MYROOM);
            ZpSceneStackManager.mInst.PushScene(ZpSceneManager.RMScene.MAIN_GARAGE);
        }
    }


    void PressButton_GoMultiGameModeSelect()
    {
        if (ZpGlobals.SceneM.MainMenuScene != null)
        {
            ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(true);
        }

        // This runs even when no main menu scene exists to open the channel select.
        ZpGlobals.PlayerM.CashGuideInit();
    }

    void PressButton_GoSingleGameModeSelect()
    {
        if (ZpGlobals.SceneM.MainMenuScene != null)
        {
            ZpGlobals.SceneM.MainMenuScene.ShowGameModeSelect(true);
        }
    }
    #endregion
}
