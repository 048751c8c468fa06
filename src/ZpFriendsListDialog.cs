/*
 * Runs the friends popup, which holds four tabs: social friends, game friends, social invites and
 * game friend requests. Tab switching arrives through the InitializeFriendsTabMenu event, which
 * records the previous and current tab and then either asks the server for a list or fills a tab
 * from data already held. Network results come back through handlers named after the registered
 * events and are forwarded to the matching tab. The uid set by SetRequestUID is shared state read
 * by the accept, cancel and delete handlers, so it must be set before each of those responses
 * arrives. On start, a coroutine swaps the task bar to the friend menu and reopens the last-viewed
 * tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 친구 리스트 다이얼로그 컨트롤
/// </summary>
public class ZpFriendsListDialog : ZpPopupDialogBase
{
    /// <summary>
    /// Values double as integer tab ids; Max stands for no tab selected.
    /// </summary>
    public enum eFriendTabMenuType
    {
        SocialFriends,
        GameFriends,
        InviteSocialFriend,
        RequestGameFriend,
        Max
    }

    [SerializeField]
    public ZpFriendTabMenu_SocialFriends m_socialFriends;

    [SerializeField]
    public ZpFriendTabMenu_GameFriends m_gameFriends;

    [SerializeField]
    public ZpFriendTabMenu_InviteSocialFriends m_inviteSocialFriends;

    [SerializeField]
    public ZpFriendTabMenu_RequestGameFriend m_requestGameFriend;

    private long m_RequestUID = 0;
    private long m_DeleteFriendUID = 0;     //  친구 수락시 삭제될 유저 uID
    private bool m_bSearch = false;          //  검색 중인지 체크
    private bool mb_KaKaoFriendMode = false; //  카카오 블럭을 불렀는지 체크.
    private bool mb_DeleteFirend = false;   // 친구 삭제를 누른 것인지 체크.

    /// <summary>
    /// Max in both fields means no tab is open; StartActionWithStart resets them to it.
    /// </summary>
    eFriendTabMenuType m_eCurrentTabMenuType = eFriendTabMenuType.Max;
    eFriendTabMenuType m_ePrevTabMenuType = eFriendTabMenuType.Max;

    public bool SearchMode
    {
        get { return m_bSearch; }
        set { m_bSearch = value; }
    }

    /// <summary>
    /// 카카오로 초대 가능한 모드 설정.
    /// </summary>
    public bool KaKAoFriendMode
    {
        get { return mb_KaKaoFriendMode; }
        set { mb_KaKaoFriendMode = value; }
    }
    void Awake()
    {
        Initialize(true);

        // Each of the ten names registered here matches a method of this class.
        ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_SHOW_FRIENDS_POPUP.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_RESPONSE_FRIEND.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_CANCEL_REQUEST_FRIEND.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_NEWREQUEST_FRIEND_NOTICE.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_DELETE_FRIEND.ToString(), this);

        ZpEventListener.AddListener("InitializeFriendsTabMenu", this);
        ZpEventListener.AddListener("ReleasePrevTabMenu", this);
        ZpEventListener.AddListener("SendRemoveFriend", this);
        ZpEventListener.AddListener("SetTaskButtonEvent", this);
        ZpEventListener.AddListener("SetRequestUID", this);


		m_LabelTitle.text = ZpGlobalText.Instance.GetString("Invite_popup_Title");
 
        // All four tab objects are switched on here; SetSocialInfo can later hide the social tab
        // again.
        NGUITools.SetActiveSelf(m_socialFriends.gameObject, true);
        NGUITools.SetActiveSelf(m_gameFriends.gameObject, true);
        NGUITools.SetActiveSelf(m_inviteSocialFriends.gameObject, true);
        NGUITools.SetActiveSelf(m_requestGameFriend.gameObject, true);
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();

		m_bSearch = false;
		m_socialFriends.SetSocialInfo(SOCIAL_TYPE.KAKAO);
        m_inviteSocialFriends.SetSocialInfo(SOCIAL_TYPE.KAKAO);

        // Sets the previous-tab field to each type from GameFriends through Max and releases it;
        // Max matches no case, and the social tab is outside this range.
        for (int i = (int)eFriendTabMenuType.GameFriends; i <= (int)eFriendTabMenuType.Max; ++i)
        {
            m_ePrevTabMenuType = (eFriendTabMenuType)i;
            ReleasePrevTabMenu();
        }
        
        // Both fields reset to Max so the next tab request is never ignored as a repeat of the
        // current one.
        m_eCurrentTabMenuType = eFriendTabMenuType.Max;
        m_ePrevTabMenuType = m_eCurrentTabMenuType;

        // 게임모드 선택 버튼을 Show하면서 초기화 시킴
        StartCoroutine(CoroutineShowHideGameModeSelect(true, 0.2f));

    }


    protected override void Close()
    {
        // Before closing, the server is asked to check for new friend requests and the task bar
        // returns to lobby mode; afterwards the scene's reference to this dialog is cleared.
        ZpGlobals.Network.SendTCP_NewFriendRequestCheck();
        ZpTaskBar.TaskBar().SetReplacingForMenuType(ZpMainMenuScene.MENU.LOBBY);

        base.Close();

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
            ZpGlobals.SceneM.MainMenuScene.FriendsDialog = null;
        }
    }

    void SetRequestUID(long _UID)
    {
        m_RequestUID = _UID;
    }

    void ReleasePrevTabMenu()
    {
        // Releases only the tab named by m_ePrevTabMenuType, which InitializeFriendsTabMenu sets;
        // leaving the request tab also ends search mode.
        switch (m_ePrevTabMenuType)
        {
            case eFriendTabMenuType.SocialFriends:
                {
                    m_socialFriends.Release();
                }
                break;
            case eFriendTabMenuType.GameFriends:
                {
                    m_gameFriends.Release();
                }
                break;
            case eFriendTabMenuType.InviteSocialFriend:
                {
                    m_inviteSocialFriends.Release();
                }
                break;
            case eFriendTabMenuType.RequestGameFriend:
                {
                    m_bSearch = false;
                    m_requestGameFriend.Release();
                }
                break;
        }
    }

    void InitializeFriendsTabMenu(bool _bCheck, int _nTabType)
    {

		if (_bCheck)
		{
            // With _bCheck false nothing happens. Picking the tab already open returns early,
            // except for Max: if GameFriends is open, asking for GameFriends again is ignored,
            // while Max always gets through and selects no tab.
            if ((eFriendTabMenuType)_nTabType != eFriendTabMenuType.Max && m_eCurrentTabMenuType == (eFriendTabMenuType)_nTabType)
            {
                return;
            }


            // The previous tab is saved before the switch so a later ReleasePrevTabMenu frees the
            // tab being left.
            m_ePrevTabMenuType = m_eCurrentTabMenuType;
			m_eCurrentTabMenuType = (eFriendTabMenuType)_nTabType;

			switch (m_eCurrentTabMenuType)
			{
				case eFriendTabMenuType.SocialFriends:
					{
						// An uninitialized social tab is filled by the server reply, which the tab
						// handles through its own list event; an initialized tab is rebuilt from
						// friends already held. Without network use, an uninitialized tab stays
						// empty.
						if (m_socialFriends.IsInitializeTab() == false)
						{
                            if (ZpGlobals.UsingNetwork)
                            {
                                // 패킷 수신이 설정 되어 있지 않을 경우 요청
                                ZpGlobals.Network.SendTCP_GetSocialFriendsList(true, null);
                            }
						}
						else
						{
							m_socialFriends.InitializeTabMenu<ZpPlayerManager.FriendProfileInfo>(m_socialFriends.GetSocialFriendsList());
						}
					}
					break;

				case eFriendTabMenuType.GameFriends:
					{
                        // Every tab other than the social one turns Kakao friend mode off.
                        mb_KaKaoFriendMode = false;

                        if (ZpGlobals.UsingNetwork)
                        {
                            ZpGlobals.Network.SendTCP_GetGameFriendsList(true);
                        }
					}
					break;

				case eFriendTabMenuType.InviteSocialFriend:
					{
						// 소셜 친구 리스트는 따로 Request 하지 않는다.
                        mb_KaKaoFriendMode = false;
						// The invite tab reads the player's friend data directly, with no request.
						m_inviteSocialFriends.InitializeTabMenu<ZpPlayerManager.SocialFriendInfo>(ZpGlobals.PlayerM.Friends);
					}
					break;

				case eFriendTabMenuType.RequestGameFriend:
                    {
                        mb_KaKaoFriendMode = false;

                        if (ZpGlobals.UsingNetwork)
                        {
                            // 내가 신청한 리스트를 우선 요청 하는 것으로 한다.
                            m_requestGameFriend.m_FriendType = ZpFriendTabMenu_RequestGameFriend.eRequestFriendType.REQUESTLIST;
                            // The request tab is put in its sent-requests mode before the list is
                            // requested, and NET_NEWREQUEST_FRIEND_NOTICE checks that mode later.
                            ZpGlobals.Network.SendTCP_GetFriendsRequestList(m_requestGameFriend.IsInitializeTab());
                        }
                    }
                    break;
            }

        }

    }

    void ShowFriendsDialog()
    {
        ZpEventListener.Broadcast("ShowFriendsDialog");
    }

    public override bool PressButton_Close()
    {
        // The lobby menu is shown, task bar buttons disabled and channel select hidden before the
        // base close; the tweet box closes only if the base close returns true.
        ZpGlobals.SceneM.MainMenuScene.Lobby.ShowMenuHide(true);
        ZpTaskBar.TaskBar().SetButtonEnable(false);


        if ( ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
            ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(false);
        }

        if (base.PressButton_Close())
        {
            ZpGlobals.GlobalGUI.CloseTweetBox();
            return true;
        }
        return false;
    }

    void NET_RECEIVE_SHOW_FRIENDS_POPUP(int _nGameFriendsCount, int _nRequestCount, bool _bNewRequest)
    {
        // Opening the popup checks the social tab first and activates the dialog if it was
        // inactive.
        m_socialFriends.CheckTab(true);

		if (NGUITools.GetActive(gameObject) == false)
		{
			NGUITools.SetActiveSelf(gameObject, true);
		}

        m_gameFriends.SetCountInLabel(_nGameFriendsCount);
        m_requestGameFriend.SetCountInLabel(_nRequestCount);

        // 확인 하지 않은 친구 신청이 있을 경우
        if (_nRequestCount > 0 && _bNewRequest)
        {
            // The new-notice effect needs both a nonzero request count and the new flag; for
            // example, 3 requests with the flag false turns it off.
            m_requestGameFriend.ShowNewNoticeIconEffectUseDefaultSprite(true,true);
        }
        else
        {
            m_requestGameFriend.ShowNewNoticeIconEffectUseDefaultSprite(false, false);
        }
    }

    /// <summary>
    /// 신청 보낼 유저를 검색해 온다.
    /// </summary>
    /// <param name="_info"></param>
    public void SearchFriend(ZpPlayerManager.ZpSocialUser _info)
    {
        // Search results are applied only while the request tab is open; the user becomes a
        // one-item recommendation list, with level and profile index cast to byte and state
        // derived from the logout tick.
        if (m_eCurrentTabMenuType != eFriendTabMenuType.RequestGameFriend)
        {
            return;
        }

        m_bSearch = false;

        AldaRo.KMRecommendPlayerInfo searchUserInfo = new AldaRo.KMRecommendPlayerInfo();
        searchUserInfo.UserUID = _info.m_UserInfo.m_UserUID;
        searchUserInfo.Nickname = _info.m_UserInfo.m_NickName;
        searchUserInfo.Level = (byte)_info.m_UserInfo.m_Level;
        searchUserInfo.ProfileImageURL = _info.m_ProfileInfo.m_ProfileURL;
        searchUserInfo.ProfileImageIndex = (byte)_info.m_ProfileInfo.m_ProfileIndex;
        searchUserInfo.LogoutTick = _info.m_UserInfo.m_LogoutTick;
        searchUserInfo.CurrentState = (short)ZpUtility.GetPlayerState(searchUserInfo.LogoutTick);

        List<AldaRo.KMRecommendPlayerInfo> _list = new List<AldaRo.KMRecommendPlayerInfo>();
        _list.Add(searchUserInfo);

        m_requestGameFriend.SetSearchPlayerList(_list);
    }

    /// <summary>
    /// 관리중인 PlayerList 에서 친구 리스트를 삭제한다.
    /// </summary>
    /// <param name="_contents"></param>
    public void SetDeleteFriendContents(AldaRo.KMSocialProfile _contents)
    {
        m_requestGameFriend.SetDeleteRecommendContents(_contents);
    }

    void NET_RESPONSE_FRIEND(int _nFriendsListCount,bool _bSuccess)
    {
        // The request is removed from the request list whether or not the server succeeded; only
        // success adds it to game friends along with the new count.
        AldaRo.KMSocialProfile KMData = m_requestGameFriend.RemoveFriendInRequestList(m_RequestUID);

        if (_bSuccess)
        {
			m_gameFriends.UpdateFriendsList(_nFriendsListCount, m_RequestUID, KMData);
        }
    }

    void NET_CANCEL_REQUEST_FRIEND()
    {
        // Uses the uid from the last SetRequestUID.
        m_requestGameFriend.RemoveFriendInRequestWaitingList(m_RequestUID);
    }

    void NET_DELETE_FRIEND(bool _bSuccess)
    {
        // 친구 삭제을 누른 경우.
        if(mb_DeleteFirend)
        {
            // After a delete armed by RequestRemoveFriend, the stored uid is removed and the flag
            // cleared, then m_RequestUID is removed as well; otherwise only m_RequestUID is
            // removed. Through SendRemoveFriend both uids are the same.
            m_gameFriends.DeleteFriend(m_DeleteFriendUID);
            m_DeleteFriendUID = 0;
            mb_DeleteFirend = false;
            m_gameFriends.DeleteFriend(m_RequestUID);
        }
        else
        {
            m_gameFriends.DeleteFriend(m_RequestUID);
        }
        
        ZpLog.Warning(ZpLog.E_Category.Friends, "[Friends] Receive Remove Friend");
    }

    void NET_NEWREQUEST_FRIEND_NOTICE(bool _bNew, int _nCount)
    {
        // A notice with _bNew false changes nothing. While the sent-requests list is open it is
        // fetched again, since the notice does not say who sent the request; otherwise only the
        // count and notice icon update.
        if (_bNew)
        {
            // 현재 누구의 친구 신청이 왔는지 모르기 때문에,
            // 한줄로 정보를 한번 더 요청한다.
            if ( m_eCurrentTabMenuType == eFriendTabMenuType.RequestGameFriend &&
                 (int)m_requestGameFriend.m_FriendType == (int)ZpFriendTabMenu_RequestGameFriend.eRequestFriendType.REQUESTLIST)
            {
                if (ZpGlobals.UsingNetwork)
                {
                    ZpGlobals.Network.SendTCP_GetFriendsRequestList(m_requestGameFriend.IsInitializeTab());
                }
            }
            else
            {
                m_requestGameFriend.SetCountInLabel(_nCount);
                m_requestGameFriend.ShowNewNoticeIconEffectUseDefaultSprite(_bNew);
            }
        }
    }

    public void RequestRemoveFriend(long uId)
    {
        // Only records the uid and arms the flag read by NET_DELETE_FRIEND; no request is sent
        // here.
        mb_DeleteFirend = true;
        m_DeleteFriendUID = uId;
    }

    void SendRemoveFriend()
    {
        RequestRemoveFriend(m_RequestUID);
    }

    private IEnumerator CoroutineShowHideGameModeSelect(bool bMenu, float _fDuration)
    {
        // The task bar hides over _fDuration seconds, 0.2 when called from start, then returns in
        // friend-menu mode with its buttons enabled.
        ZpGlobals.SceneM.MainMenuScene.Lobby.ShowMenuHide(bMenu);
        ZpTaskBar.TaskBar().Show(false, _fDuration);
        yield return new WaitForSeconds(_fDuration);

        ZpTaskBar.TaskBar().SetReplacingForMenuType(ZpMainMenuScene.MENU.FRIEND);
        ZpTaskBar.TaskBar().Show(true, _fDuration);
        ZpTaskBar.TaskBar().SetButtonEnable(true);

        // FriendTapFrist에 의해 마지막으로 본 탭을 열도록 이동.
        switch(ZpGlobals.PlayerM.FriendTapFrist)
        {
            // Reopens the tab stored in the player's FriendTapFrist value; any value outside the
            // four tabs falls back to social friends.
            case (int)eFriendTabMenuType.SocialFriends:
                m_socialFriends.CheckTab(true);
                break;
            case (int)eFriendTabMenuType.GameFriends:
                m_gameFriends.CheckTab(true);
                break;
            case (int)eFriendTabMenuType.InviteSocialFriend:
                m_inviteSocialFriends.CheckTab(true);
                break;
            case (int)eFriendTabMenuType.RequestGameFriend:
                m_requestGameFriend.CheckTab(true);
                break;
            default:
                m_socialFriends.CheckTab(true);
                break;
        }
    }

    void SetTaskButtonEvent()
    {
        // The close button is bound by method name to PressButton_Close.
        ZpTaskBar.TaskBar().SetCloseButtonEvent(gameObject, "PressButton_Close");
    }

}
