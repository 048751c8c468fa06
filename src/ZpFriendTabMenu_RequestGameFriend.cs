/*
 * Runs the friend-request tab, which keeps three content lists: requests received, requests sent
 * and still pending, and recommended players. Two child tabs switch m_FriendType and ask the
 * server for their list. The matching network handler accepts a reply only while that child tab is
 * selected. Recommendations are requested one frame after initialization and stay loaded until
 * Release. A search temporarily replaces the recommended list, and a coroutine restores the
 * earlier list once the search list empties. When a friend request succeeds, the player given to
 * SetDeleteRecommendContents moves from the recommended list to the pending list, so that call has
 * to come first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ZpFriendTabMenu_RequestGameFriend : ZpFriendTabMenuBasis
{
    public UILabel m_LabelRequestCount;

    public UILabel m_LabelFriendsNone;
    public UILabel m_LabelEnJoyFriendsNone;

    public ZpFriendSearch m_FriendsSearch;
    public ZpUICheckbox m_QuiesceCheckBtn;

    /// <summary>
    /// Starts at END, which matches neither child tab, so the first click on either tab passes the
    /// already-selected check and sends its request.
    /// </summary>
    eRequestFriendType FriendTypes = eRequestFriendType.END;
    public eRequestFriendType m_FriendType
    {
        get { return FriendTypes; }
        set { FriendTypes = value; }
    }

    /// <summary>
    /// Values 0 and 1 equal eContentsIndex.REQUEST_LIST and REQUEST_WAITING_LIST, so a child tab
    /// index doubles as its content list index.
    /// </summary>
    public enum eRequestFriendType : int
    {
        REQUESTLIST = 0,
        REQUESTWAITINGLIST,
        END,
    }

    enum eContentsIndex : int
    {
        REQUEST_LIST = 0,
        REQUEST_WAITING_LIST,
        RECOMMENDED_LIST,
        END,
    }

    /// <summary>
    /// Sort value for recommended players; CompareItem casts every sort value to this struct.
    /// </summary>
    struct tagRecommendedPlayerSortInfo
    {
        public int nLevel;
        public long logOutTick;

        public tagRecommendedPlayerSortInfo(int _nLevel, long _logOutTick)
        {
            nLevel = _nLevel;
            logOutTick = _logOutTick;
        }
    }

    /// <summary>
    /// Set when a pending list arrives and not cleared in this class, so later visits to that child
    /// tab redraw the held list instead of asking the server again.
    /// </summary>
    bool m_bReceiveRequestWaitingList = false;  // 요청대기중 친구 리스트 받았다고 체크
    /// <summary>
    /// Set by InitializeRecommend and cleared by Release. While it is false, initialization and
    /// each received-request refresh schedule a recommendation request.
    /// </summary>
    bool m_bInitRecommended = false;    // 추천 친구 리스트 초기화
    /// <summary>
    /// Held until a NET_ADD_FRIEND event moves the player, and cleared only once removal from the
    /// recommended list succeeds.
    /// </summary>
    AldaRo.KMSocialProfile m_deleteRecommendedPlayer = null;    // 추천친구 리스트에서 삭제시킬 플레이어 정보

    #region ### TabMenu UI Init ###
    protected override void InitTabBaseInfoWithAwake()
    {
        base.InitTabBaseInfoWithAwake();

        ZpEventListener.AddListener(NETEVENT.NET_SET_IS_ACCEPT_FRIEND_REQUEST.ToString(), this);

        ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_FRIENDS_SENDREQUEST_WAITINGLIST.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_FRIENDS_REQUESTLIST.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_RECOMMEND_FRIEND_REQUESTLIST.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_ADD_FRIEND.ToString(), this);

        // 탭 클릭 이벤트 설정
        ZpEventListener.AddListener("OnRequestFriendsListTab", this);

        m_nTabMenuType = (int)ZpFriendsListDialog.eFriendTabMenuType.RequestGameFriend;
        SetTabMenuTitle(ZpGlobalText.Instance.GetString("Friend_ApplyList"));

        // string.Format writes the enum member's name, so the keys end in REQUESTLIST and
        // REQUESTWAITINGLIST.
        for (int i = 0; i < (int)eRequestFriendType.END; i++)
            SetChildTabMenuTitleWithKey(i, string.Format("FRIENDS_REQUEST_CHILD_TAB_NAME_{0}", (eRequestFriendType)i));

        m_LabelRequestCount.text = string.Empty;

        UILabel checkBtnLabel = m_QuiesceCheckBtn.GetComponentInChildren<UILabel>();
        if (checkBtnLabel != null)
            checkBtnLabel.text = ZpGlobalText.Instance.GetString("Friend_Unsubscribe");

        // A zero scale hides the new-request icon without deactivating its object.
        if (m_spriteNewNotice != null)
            m_spriteNewNotice.transform.localScale = Vector3.zero;
    }

    public override bool InitializeTabMenu<T>(List<T> _contentsList)
    {
        if (m_bInitRecommended == false)
        {
            // Stopping by name first keeps at most one pending send coroutine running.
            StopCoroutine("CoroutineSendRecommendFriendsRequestList");
            StartCoroutine("CoroutineSendRecommendFriendsRequestList");
        }

        m_FriendsSearch.Initialize();

        if (ZpGlobals.PlayerManagerIsNull() == false)
        {
            // The checkbox means requests are refused, so it holds the inverse of the stored
            // accept flag.
            m_QuiesceCheckBtn.isChecked = !ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_IsAcceptFriendRequest;
        }

        // 친구 신청 받기 탭 기본 선택 //
        ZpUICheckbox childTabCheckBtn = GetChildTabMenuCheckBtn((int)eContentsIndex.REQUEST_LIST);
        if (childTabCheckBtn != null)
        {
            childTabCheckBtn.isChecked = true;
        }

        return base.InitializeTabMenu<T>(_contentsList);
    }

    public override void Release()
    {
        // Stops any pending restore of the recommended list and resets m_bInitRecommended, so the
        // next InitializeTabMenu requests recommendations again.
        StopCoroutine("CoroutineMaintainRecommendedList");

        m_bInitRecommended = false;

        m_FriendsSearch.Release();

        base.Release();
    }
    #endregion

    #region ### Contents Control ###
    protected override void ClearContentsWithRelease()
    {
        // Clears only the received and recommended lists. The pending list stays, which matches
        // m_bReceiveRequestWaitingList remaining set.
        ClearContents(true, (int)eContentsIndex.REQUEST_LIST);
        ClearContents(true, (int)eContentsIndex.RECOMMENDED_LIST);
    }

    protected override bool SetContentsList<T>(List<T> _contentsList, int _nContentsIndex = 0, int _nFocus = 0)
    {
        // The list's drag panel delegate is reset before the base class refills it.
        SetDragPanelContentsDelegate(null, _nContentsIndex);
        return base.SetContentsList<T>(_contentsList, _nContentsIndex, _nFocus);
    }

    protected override DelegateAddContentsList GetDelegateAddContentsList(int _nContentsIndex)
    {
        switch ((eContentsIndex)_nContentsIndex)
        {
            case eContentsIndex.REQUEST_LIST: // 받은 요청
            case eContentsIndex.REQUEST_WAITING_LIST: // 보낸 요청
            default:
                return AddRequestGameFriendsList;

            case eContentsIndex.RECOMMENDED_LIST: // 친구 지망
                return AddRecommendedPlayerList;
        }
    }

    /// <summary>
    /// Fills either request list from KMSocialProfile entries. Each image URL is decrypted in
    /// place; if that throws, the error is logged and the stored value is kept. The parameter is {
    /// profile, bReceived }, with bReceived true only for the received list; RemoveFriend reads
    /// element 0. For a UID already present, the entry and its sort pair are replaced.
    /// </summary>
    void AddRequestGameFriendsList(ArrayList _contentsList, ref Dictionary<object, ZpParameter> _dicContents, ref List<KeyValuePair<object, object>> _sortList, int _nContentsIndex)
    {
        if (_contentsList != null && _dicContents != null)
        {
            bool bReceived = (_nContentsIndex == (int)eContentsIndex.REQUEST_LIST);

            for (int i = 0; i < _contentsList.Count; i++)
            {
                AldaRo.KMSocialProfile playerInfo = _contentsList[i] as AldaRo.KMSocialProfile;
                if (playerInfo != null)
                {
                    try
                    {
                        playerInfo.profileImgURL = NorlaNix.ACECryptor.Decrypt(playerInfo.profileImgURL, "0123456789abcdef");
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                        Debug.LogError(e.StackTrace);
                    }

                    ZpParameter parameter = new ZpParameter(new object[] { playerInfo, bReceived });
                    if (_dicContents.ContainsKey(playerInfo.UserUID) == true)
                    {
                        _dicContents[playerInfo.UserUID] = parameter;

                        if (_sortList != null)
                        {
                            for(int j = 0; j < _sortList.Count;j++)
                            {
                                if ((long)(_sortList[j].Key) == playerInfo.UserUID)
                                {
                                    _sortList[j] = new KeyValuePair<object, object>(playerInfo.UserUID, new tagSortStandardData(playerInfo.logoutTicks, playerInfo.name));
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        _dicContents.Add(playerInfo.UserUID, parameter);
                    }

                    if (_sortList != null)
                    {
                        _sortList.Add(new KeyValuePair<object, object>(playerInfo.UserUID, new tagSortStandardData(playerInfo.logoutTicks, playerInfo.name)));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the recommended list, ignoring decryption failures, and stores level and logout tick
    /// as the sort value. Dictionary.Add throws on a repeated UID, so each fill must start from a
    /// cleared list, as InitializeRecommend does.
    /// </summary>
    void AddRecommendedPlayerList(ArrayList _contentsList, ref Dictionary<object, ZpParameter> _dicContents, ref List<KeyValuePair<object, object>> _sortList, int _nContentsIndex)
    {
        if (_contentsList != null && _dicContents != null)
        {
            for (int i = 0; i < _contentsList.Count; i++)
            {
                AldaRo.KMRecommendPlayerInfo playerInfo = _contentsList[i] as AldaRo.KMRecommendPlayerInfo;
                if (playerInfo != null)
                {
                    try
                    {
                        playerInfo.ProfileImageURL = NorlaNix.ACECryptor.Decrypt(playerInfo.ProfileImageURL, "0123456789abcdef");
                    }
                    catch (Exception)
                    {
                    }
                    _dicContents.Add(playerInfo.UserUID, new ZpParameter(playerInfo));

                    if (_sortList != null)
                    {
                        _sortList.Add(new KeyValuePair<object, object>(playerInfo.UserUID, new tagRecommendedPlayerSortInfo(playerInfo.Level, playerInfo.LogoutTick)));
                    }
                }
            }

            CurrentSortStandard = DefaultSortStandard;
            SortDefaultStandard(_sortList);
        }
    }

    /// <summary>
    /// Sorts by level ascending: level 8 against 15 returns -1, so 8 comes first. Only equal levels
    /// reach the logout-tick comparison. A sort value of another type makes the cast throw.
    /// </summary>
    protected override int CompareItem(KeyValuePair<object, object> _lValue, KeyValuePair<object, object> _rValue)
    {
        tagRecommendedPlayerSortInfo lValueSortInfo = (tagRecommendedPlayerSortInfo)(_lValue.Value);
        tagRecommendedPlayerSortInfo rValueSortInfo = (tagRecommendedPlayerSortInfo)(_rValue.Value);


        int nCompareLevelValue = lValueSortInfo.nLevel.CompareTo(rValueSortInfo.nLevel);
        if (nCompareLevelValue == 0)
        {
            // 레벨이 같다면 접속 시간이 최근인 순으로 정렬
            return ZpUtility.CompareItemAccessTimeStandard(lValueSortInfo.logOutTick, rValueSortInfo.logOutTick, true);
        }

        return nCompareLevelValue;
    }

    protected override void UpdateTabInfo(int _nContentsIndex = 0, int _nCheckedChildTabIndex = 0)
    {
        base.UpdateTabInfo(_nContentsIndex, _nCheckedChildTabIndex);

        int nCount = GetContentsCount(_nContentsIndex);

        UILabel Content = null;

        // Only the two request lists update the count label; the recommended list uses its own
        // empty label. Any other index leaves Content null, and no label is touched.
        switch ((eContentsIndex)_nContentsIndex)
        {
            case eContentsIndex.REQUEST_LIST:
            case eContentsIndex.REQUEST_WAITING_LIST:
                SetCountInLabel(nCount, -1, null);
                Content = m_LabelFriendsNone;
                break;
            case eContentsIndex.RECOMMENDED_LIST:
                Content = m_LabelEnJoyFriendsNone;
                break;
        }

        FriendCheckForUIAcive(Content, nCount, (eContentsIndex)_nContentsIndex);
    }

    /// <summary>
    /// The label argument is ignored; counts always go to m_LabelRequestCount.
    /// </summary>
    public override void SetCountInLabel(int _nCount, int _nMaxCount = -1, UILabel _label = null)
    {
        base.SetCountInLabel(_nCount, _nMaxCount, m_LabelRequestCount);
    }
    #endregion

    #region ### EtcFunc ###
    /// <summary>
    /// A count of zero or below shows the list's nobody message, and a positive count hides the
    /// label. A null label does nothing.
    /// </summary>
    void FriendCheckForUIAcive(UILabel _Labels, int _nCount, eContentsIndex _eContentsType)
    {
        if (_Labels != null)
        {
            if (_nCount <= 0)
            {
                NGUITools.SetActiveSelf(_Labels.gameObject, true);

                string sKey = string.Empty;
                switch (_eContentsType)
                {
                    case eContentsIndex.REQUEST_LIST:
                        sKey = "Friend_ApplyList_Nobody1";
                        break;
                    case eContentsIndex.REQUEST_WAITING_LIST:
                        sKey = "Friend_ApplyList_Nobody2";
                        break;
                    case eContentsIndex.RECOMMENDED_LIST:
                        sKey = "Friend_ApplyList_Nobody3";
                        break;
                    default:
                        Debug.LogError("친구 Type 오류!");
                        break;
                }

                SetLabelTextWithKey(_Labels, sKey);
            }
            else
            {
                NGUITools.SetActiveSelf(_Labels.gameObject, false);
            }
        }
    }
    #endregion

    #region ### DeleteFunc ###
    /// <summary>
    /// Returns null when the list is empty or the UID is absent. Otherwise it reads the profile
    /// from element 0 before removing the entry and refreshing the grid.
    /// </summary>
    AldaRo.KMSocialProfile RemoveFriend(long _requestUID, int _nContentsIndex)
    {
        if (GetContentsCount(_nContentsIndex) == 0)
            return null;

        AldaRo.KMSocialProfile playerInfo = null;
        ZpParameter param;
        
        if(GetContents(_requestUID, out param, _nContentsIndex) == true)
        {
            playerInfo = param[0] as AldaRo.KMSocialProfile;

            RemoveContentsAndRefreshDragPanelGridContents(_requestUID, _nContentsIndex);
        }

        return playerInfo;
    }

    /// <summary>
    /// 친구 신청 받기 탭에서, 친구를 삭제한다.
    /// - 삭제 후 상대 정보가 반환된다.
    /// </summary>
    public AldaRo.KMSocialProfile RemoveFriendInRequestList(long _requestUID)
    {
        return RemoveFriend(_requestUID, (int)eContentsIndex.REQUEST_LIST);
    }


    /// <summary>
    /// 친구 신청 대기 탭에서, 친구를 삭제한다.
    /// - 삭제 후 상대 정보가 반환된다.
    /// </summary>
    public AldaRo.KMSocialProfile RemoveFriendInRequestWaitingList(long _requestUID)
    {
        return RemoveFriend(_requestUID, (int)eContentsIndex.REQUEST_WAITING_LIST);
    }
    #endregion

    #region ### SearchFunc ###
    /// <summary>
    /// 검색
    /// </summary>
    public void InitializeRecommend(List<AldaRo.KMRecommendPlayerInfo> _contentsList)
    {
        // Setting the flag stops further recommendation requests while this list is loaded.
        // Clearing must come before the fill, because the add uses Dictionary.Add.
        m_bInitRecommended = true;
        ClearContents(true, (int)eContentsIndex.RECOMMENDED_LIST);
        SetContentsList<AldaRo.KMRecommendPlayerInfo>(_contentsList, (int)eContentsIndex.RECOMMENDED_LIST);
    }

    public void SetDeleteRecommendContents(AldaRo.KMSocialProfile _playerInfo)
    {
        m_deleteRecommendedPlayer = _playerInfo;
    }

    /// <summary>
    /// 현재 추천 목록에서 가리키고 있는 친구를 추천 목록 리스트에서 삭제하고 
    /// 친구 신청 대기 목록으로 추가시킨다.
    /// </summary>
    void DeleteRecommendListAndAddRequestWaitingList()
    {
        // Nothing moves unless SetDeleteRecommendContents ran first. The player is stored with
        // bReceived false, like other sent requests.
        if (m_deleteRecommendedPlayer == null)
            return;

        // 전역에 친구 신청 대기 목록을 가지고 있으므로, 실제 보여질 쪽 만 실행
        if (m_FriendType == eRequestFriendType.REQUESTWAITINGLIST)
        {
            AddContentsAndUpdateDraggablePanelEx(m_deleteRecommendedPlayer.UserUID, new object[] { m_deleteRecommendedPlayer, false }, 
                                                    new KeyValuePair<object, object>(m_deleteRecommendedPlayer.UserUID, new tagSortStandardData(m_deleteRecommendedPlayer.logoutTicks, m_deleteRecommendedPlayer.name))
                                                    , null, (int)eContentsIndex.REQUEST_WAITING_LIST);
        }
        else 
        {
            // When the pending tab is hidden, only the data is added; the panel shows it once that
            // tab is opened.
            AddContents(m_deleteRecommendedPlayer.UserUID, new object[] { m_deleteRecommendedPlayer, false }, 
                        new KeyValuePair<object, object>(m_deleteRecommendedPlayer.UserUID, new tagSortStandardData(m_deleteRecommendedPlayer.logoutTicks, m_deleteRecommendedPlayer.name)), 
                        null, (int)eContentsIndex.REQUEST_WAITING_LIST);
        }

        // 추천리스트에서만 삭제
        if (RemoveContentsAndRefreshDragPanelGridContents(m_deleteRecommendedPlayer.UserUID, (int)eContentsIndex.RECOMMENDED_LIST) == true)
        {
            // If the player is not found in the recommended list, it stays pending for the next
            // NET_ADD_FRIEND.
            m_deleteRecommendedPlayer = null;
        }
    }

    IEnumerator CoroutineSendRecommendFriendsRequestList()
    {
        // Sends after one frame; the reply arrives as NET_RECEIVE_RECOMMEND_FRIEND_REQUESTLIST and
        // loads through InitializeRecommend.
        yield return null;
        ZpGlobals.Network.SendTCP_GetRecommendFriendsRequestList();

    }
    #endregion

    #region ### SetSearchList ###
    /// <summary>
    /// 검색한 친구 목록을 추천 친구 수정 기능을 잠시 멈추고 실행한다.
    /// </summary>
    public void SetSearchPlayerList(List<AldaRo.KMRecommendPlayerInfo> _searchList)
    {
        // StartCoroutine runs the coroutine up to its first yield immediately, so the current
        // recommendations are captured before InitializeRecommend loads the search results. When
        // no recommendations are showing, no restore is scheduled.
        StopCoroutine("CoroutineMaintainRecommendedList");

        if (GetContentsCount((int)eContentsIndex.RECOMMENDED_LIST) > 0)
        {
            StartCoroutine("CoroutineMaintainRecommendedList");
        }

        InitializeRecommend(_searchList);
    }

    IEnumerator CoroutineMaintainRecommendedList()
    {
        List<AldaRo.KMRecommendPlayerInfo> recommendedList = GetOriginalContentsList<AldaRo.KMRecommendPlayerInfo>((int)eContentsIndex.RECOMMENDED_LIST);
        if (recommendedList == null ||
            recommendedList.Count == 0)
        {
            yield break;
        }

        // Waits while search results are shown. Once the recommended count reaches zero, the saved
        // list is reloaded at the end of that frame; an empty search does this one frame later.
        while (GetContentsCount((int)eContentsIndex.RECOMMENDED_LIST) > 0)
        {
            yield return null;
        }

        yield return new WaitForEndOfFrame();
        InitializeRecommend(recommendedList);
    }
    #endregion

    #region ### EventFunc(NetWork) ###
    /// <summary>
    /// Failure callback sent with the accept-option request. It runs the result handler as a
    /// failure, which reverts the checkbox.
    /// </summary>
    void FailedSetIsAcceptFriendRequest()
    {
        NET_SET_IS_ACCEPT_FRIEND_REQUEST(false);
    }
    void NET_SET_IS_ACCEPT_FRIEND_REQUEST(bool _bSuccess)
    {
        // Re-enables the checkbox that PressButton_SetIsAcceptOption disabled. On failure the
        // toggle flips back, and either way the accept flag is stored as the checkbox's inverse.
        m_QuiesceCheckBtn.enabled = true;

        if (_bSuccess == false)
            m_QuiesceCheckBtn.isChecked = !m_QuiesceCheckBtn.isChecked;

        if (ZpGlobals.PlayerManagerIsNull() == false)
        {
            ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_IsAcceptFriendRequest = !m_QuiesceCheckBtn.isChecked;
        }
    }

    void NET_RECEIVE_FRIENDS_REQUESTLIST(ZpParameter _Params)
    {
        // Ignored unless the received child tab is selected and the parameter is non-empty.
        // Element 0 holds a KMSocialProfile array.
        if (m_FriendType == eRequestFriendType.REQUESTLIST && _Params != null && _Params.Length() > 0)
        {
            ZpEventListener.Broadcast(NETEVENT.NET_NEWREQUEST_FRIEND_NOTICE.ToString(), false, 0);
            ShowNewNoticeIconEffectUseDefaultSprite(false, false);
            if (IsInitializeTab() == false)
            {
                InitializeTabMenu<AldaRo.KMSocialProfile>(new List<AldaRo.KMSocialProfile>(_Params[0] as AldaRo.KMSocialProfile[])); // 여기서 추천 리스트도 초기화 시켜준다.
            }
            else
            {
                ClearContents(true, (int)eContentsIndex.REQUEST_LIST);
                SetContentsList<AldaRo.KMSocialProfile>(new List<AldaRo.KMSocialProfile>(_Params[0] as AldaRo.KMSocialProfile[]), (int)eContentsIndex.REQUEST_LIST);

                if (m_bInitRecommended == false)
                {
                    StopCoroutine("CoroutineSendRecommendFriendsRequestList");
                    StartCoroutine("CoroutineSendRecommendFriendsRequestList");
                }
            }

        }
    }

    void NET_RECEIVE_FRIENDS_SENDREQUEST_WAITINGLIST(ZpParameter _Params)
    {
        if (m_FriendType == eRequestFriendType.REQUESTWAITINGLIST && _Params != null && _Params.Length() > 0)
        {
            m_bReceiveRequestWaitingList = true;    // 요청대기중인 친구 리스트 받음
            int nContentIndex = (int)eContentsIndex.REQUEST_WAITING_LIST;

            // Before the tab's first initialization, the list is filled without clearing.
            if (IsInitializeTab() == true)
                ClearContents(true, nContentIndex);
            SetContentsList<AldaRo.KMSocialProfile>(new List<AldaRo.KMSocialProfile>(_Params[0] as AldaRo.KMSocialProfile[]), nContentIndex);
        }
    }

    void NET_RECEIVE_RECOMMEND_FRIEND_REQUESTLIST(ZpParameter _Params)
    {
        // Accepted whichever child tab is selected.
        if (_Params != null && _Params.Length() > 0)
        {
            InitializeRecommend(new List<AldaRo.KMRecommendPlayerInfo>(_Params[0] as AldaRo.KMRecommendPlayerInfo[]));
        }
    }

    void NET_ADD_FRIEND()
    {
        DeleteRecommendListAndAddRequestWaitingList();
    }
    #endregion

    #region ### EventFunc(Event) ###

    void OnRequestFriendsListTab(bool _bCheck, int _nTabType)
    {
        switch ((eRequestFriendType)_nTabType)
        {
            case eRequestFriendType.REQUESTLIST:
                PressCheckButton_ReceiveRequestTab(_bCheck);
                break;
            case eRequestFriendType.REQUESTWAITINGLIST:
                PressCheckButton_SendRequestWaitingTab(_bCheck);
                break;
        }
    }

    /// <summary>
    /// 친구 신청 받기 서브 탭 클릭
    /// </summary>
    public void PressCheckButton_ReceiveRequestTab(bool _bCheck)
    {
        // Uncheck events and clicks on the already selected tab are ignored. The type is set
        // before sending so the reply handler accepts the list; without network the type still
        // changes, but nothing is sent.
        if (_bCheck == false || m_FriendType == eRequestFriendType.REQUESTLIST)
            return;

        m_FriendType = eRequestFriendType.REQUESTLIST;
        if (ZpGlobals.UsingNetwork == true)
        {
            ZpGlobals.Network.SendTCP_GetFriendsRequestList(false);
        }
    }

    /// <summary>
    /// 친구 신청 대기 서브 탭 클릭
    /// </summary>
    void PressCheckButton_SendRequestWaitingTab(bool _bCheck)
    {
        if (_bCheck == false || m_FriendType == eRequestFriendType.REQUESTWAITINGLIST)
            return;

        m_FriendType = eRequestFriendType.REQUESTWAITINGLIST;
        if (ZpGlobals.UsingNetwork == true)
        {
            // Only the first visit asks the server; later visits redraw the pending list already
            // held.
            if (m_bReceiveRequestWaitingList == false)
                ZpGlobals.Network.SendTCP_GetFriendsSendRequestWaitingList(false);
            else
                RefreshDraggablePanelEx(null, (int)eContentsIndex.REQUEST_WAITING_LIST);
        }
    }

    void PressButton_SetIsAcceptOption()
    {
        if (ZpGlobals.UsingNetwork == true)
        {
            // The checkbox stays disabled until the result handler or the failure callback runs.
            // The accept value sent is the checkbox's inverse.
            m_QuiesceCheckBtn.enabled = false;
            Action action = FailedSetIsAcceptFriendRequest;
            ZpGlobals.Network.SendTCP_SetIsAcceptAddFriendOption(!m_QuiesceCheckBtn.isChecked, action);
        }
    }
    #endregion
}
