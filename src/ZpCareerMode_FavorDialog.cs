/*
 * Drives the career-mode popup for unlocking the next episode by sliding one root between two
 * panels. The first panel shows accepted-favor slots, a countdown and a gold pay button; the
 * second holds a pageable friends list for sending favor requests. Network replies and row clicks
 * arrive as ZpEventListener events whose names match the handler methods here. Three collections
 * are kept in step: m_dicFriends maps dense row indices to friend parameters, m_dicFavorRequest
 * maps each listed uID to its check state, and m_listSelectedFavorRequest holds checked (row, uID)
 * pairs. A tab check sends a list request, and the reply rebuilds or extends the rows. A confirmed
 * send removes the sent rows and renumbers the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ZpCareerMode_FavorDialog : ZpPopupDialogBase
{
    #region Local variable

    /// <summary>
    /// Page size for the social friends list. Each social reply reads at most this many more source
    /// entries, and a row count that is an exact multiple of it means more pages may remain.
    /// </summary>
    private const int m_constFriendsListCountMax = 50;

    // Root Object
    public GameObject m_objMoveRoot;

    // Title
    public UILabel m_labelRemainTimeTitle;
    public UILabel m_labelRemainTime;
    
    // 1st Dialog
    public GameObject m_objFirtstDialogRoot;
    public UILabel m_labelShowFriendsListBtn;
    public UILabel m_labelPayBtn;
    public GameObject[] m_arrayFavorUserInfo;
    public GameObject[] m_arrayLockUserInfo;
    public UITexture[] m_arrayTextureAcceptFavor;
    public UILabel[] m_arrayLabelAcceptFavor;


    // 2nd Dialog
    public GameObject m_objSecondDialogRoot;
    public ZpUIDraggablePanelEx m_dragPanel;
    public UILabel m_labelSelectAllBtn;
    public UILabel m_labelShowPrevBtn;
    public UILabel m_labelRequestBtn;

    public ZpUICheckbox m_socialFriendsTabBtn;
    public ZpUICheckbox m_gameFriendsTabBtn;

    public ZpCareerMode_FavorInfoDialog m_favorInfoPopup;


    // Member variable
    private Dictionary<int, ZpParameter> m_dicFriends;
    /// <summary>
    /// Check state for each listed friend uID. Rows read it back when they are redrawn, so checks
    /// survive scrolling and page loads.
    /// </summary>
    private Dictionary<long, bool> m_dicFavorRequest;
    /// <summary>
    /// Checked (row index, uID) pairs in check order. Only the uIDs are sent; the row keys locate
    /// the rows to drop once the server confirms.
    /// </summary>
    private List<KeyValuePair<int, long>> m_listSelectedFavorRequest = new List<KeyValuePair<int, long>>();
    /// <summary>
    /// True while the friends panel is the one in view. It is set only after the slide-in finishes.
    /// </summary>
    private bool m_bShowFriendsDialog;
    /// <summary>
    /// True while the social tab's rows are loaded. It chooses which player-manager list is marked
    /// after a send, and whether a social reply appends a page or restarts.
    /// </summary>
    private bool m_bShowSocialFriendsTab;
    /// <summary>
    /// Select-all toggle. While it is on, rows appended later by a social page start checked and
    /// are added to the selection.
    /// </summary>
    private bool m_bAllSelect;
    private bool m_bReceivePacket = true;
    private bool m_bUpdateEnd;
    /// <summary>
    /// Set when a game friends list arrives and consumed by Update on the next frame.
    /// </summary>
    private bool m_bGameFriendListSet;
    /// <summary>
    /// Number of social friend entries already read into the list, skipped ones included.
    /// </summary>
    private int m_nSocialSourceIndex;
    /// <summary>
    /// Local x of the move root while the friends panel is shown. Divided by the drag panel's x
    /// scale, it also gives the clip offset used while the first panel is shown.
    /// </summary>
    private float m_fRootMovePos = -650f;

    #endregion

    #region Dialog initialize

    void Awake()
    {
        Initialize(true);

        // event 등록
        ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_SOCIALFRIENDSLIST.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_RECEIVE_GAMEFRIENDSLIST.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_CAREER_FAVOR_REFRESH_FRIENDSLIST.ToString(), this);
        ZpEventListener.AddListener("SelectFavorRequest", this);
        ZpEventListener.AddListener("SendPayOpenNextEpisod", this);
        ZpEventListener.AddListener("CloseFavorDialog", this);

        // The unlock price comes from the constant table, cast to int, and the pay button shows it
        // as plain digits.
        int nPrice = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("CareerNextEpisodeGoldOpenPrice");

        ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Title_Next_Episode_Unlock"), true);	
        ZpUIHelper.AutoUILabelResize(m_labelRemainTimeTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Next_Episode_Unlock_WatingTime"), true);
        ZpUIHelper.AutoUILabelResize(m_labelShowFriendsListBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Favor_Requst_Button"), true);
        ZpUIHelper.AutoUILabelResize(m_labelPayBtn, nPrice.ToString(), true);
        ZpUIHelper.AutoUILabelResize(m_labelSelectAllBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Favor_Allchoice_Button"), true);
        ZpUIHelper.AutoUILabelResize(m_labelShowPrevBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("PrevMenu_Btn_Cancel"), true);
        ZpUIHelper.AutoUILabelResize(m_labelRequestBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Requst_Button"), true);

        // The social type always ends as KAKAO, so the social tab label key is FriendGame_List_
        // followed by the name GetSocialName returns for it.
        SOCIAL_TYPE eSocialType = SOCIAL_TYPE.NONE;
        eSocialType = SOCIAL_TYPE.KAKAO;
        ZpUIHelper.AutoUILabelResize(m_socialFriendsTabBtn.nameLabel, ZpGlobalText.Instance.GetString("FriendGame_List_" + ZpGlobals.SocialM.GetSocialName(eSocialType)), true);
        ZpUIHelper.AutoUILabelResize(m_gameFriendsTabBtn.nameLabel, ZpGlobalText.Instance.GetString("FriendGame_List"), true);
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();

        // The dialog opens on the first panel, so the list's clip x starts at -650 divided by the
        // x scale, the same value the slide back to the first panel ends on.
        Vector4 v4PanelOriClipRange = m_dragPanel.panel.clipRange;
        v4PanelOriClipRange.x = m_fRootMovePos / m_dragPanel.transform.localScale.x;
        m_dragPanel.panel.clipRange = v4PanelOriClipRange;
    }

    void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Fills each favor slot. Slot i shows profile i when the array has one and otherwise shows its
    /// lock; a null array locks every slot. _lRemainTime is read as DateTime ticks of the unlock
    /// moment, not as a duration. With 3 profiles, an elapsed deadline or the test flag, the
    /// completion animation starts as well. The countdown always starts.
    /// </summary>
    public void InitializeAcceptListList(AldaRo.KMCareerFriendProfileInfo[] _arrayProfileInfo, long _lRemainTime)
    {
        if (ZpGlobals.GlobalGUIIsNull())
        {
            return;
        }

        for (int i = 0; i < m_arrayTextureAcceptFavor.Length; ++i)
        {            
            if (_arrayProfileInfo != null && i < _arrayProfileInfo.Length)
            {
                NGUITools.SetActiveSelf(m_arrayFavorUserInfo[i], true);
                NGUITools.SetActiveSelf(m_arrayLockUserInfo[i], false);

                m_arrayLabelAcceptFavor[i].enabled = true;

                AldaRo.KMCareerFriendProfileInfo ProfileInfo = _arrayProfileInfo[i];
                ZpGlobals.GlobalGUI.SetProfilePhoto(ProfileInfo.strProfileURL, ProfileInfo.byProfileIndex, ref m_arrayTextureAcceptFavor[i]);
                ZpUIHelper.AutoUILabelResize(m_arrayLabelAcceptFavor[i], ProfileInfo.strNickName, true);

                // Each shown profile is marked requested in the player manager, so
                // InitializeFriendsList and the list replies skip that friend.
                ZpPlayerManager.FriendProfileInfo friendInfo = ZpGlobals.PlayerM.GetFriendInfo(ProfileInfo.lUserUID);
                if (friendInfo != null)
                {
                    friendInfo.bRequestedFavor = true;
                }
            }
            else
            {
                NGUITools.SetActiveSelf(m_arrayFavorUserInfo[i], false);
                NGUITools.SetActiveSelf(m_arrayLockUserInfo[i], true);
                m_arrayLabelAcceptFavor[i].enabled = false;        
            }
        }

        System.TimeSpan remainTime = new System.DateTime(_lRemainTime).Subtract(ZpRealTime.NowRealTime());
        if ((_arrayProfileInfo != null && _arrayProfileInfo.Length == 3) || remainTime.Ticks <= 0 || ZpUITest.m_sbCareerTest )
        {
            StartCoroutine("CoroutineCompleteFavorAni", _arrayProfileInfo);
        }
        StartCoroutine("CoroutineRemainTime", _lRemainTime);
    }

    /// <summary>
    /// Builds the first page of social rows from the player manager's social list. Rows get dense
    /// keys from 0 and start unchecked. Friends already requested are skipped but still counted as
    /// read. Example: 130 social friends and an empty row map give nMin 50, so entries 0..49 are
    /// read and m_nSocialSourceIndex becomes 50; with none skipped that makes 50 rows, so
    /// m_bUpdateEnd stays false.
    /// </summary>
    void InitializeFriendsList()
    {
        if (ZpGlobals.PlayerManagerIsNull())
        {
            return;
        }

        List<ZpPlayerManager.FriendProfileInfo> socialFriendInfoList = new List<ZpPlayerManager.FriendProfileInfo>(ZpGlobals.PlayerM.SocialFriendsList.Values);
        if (m_dicFriends == null)
        {
            m_dicFriends = new Dictionary<int, ZpParameter>();
        }
        if (m_dicFavorRequest == null)
        {
            m_dicFavorRequest = new Dictionary<long, bool>();
        }

        int nMin = Mathf.Min(m_dicFriends.Count + m_constFriendsListCountMax, socialFriendInfoList.Count);
        // Keys restart at 0, so the row map must be empty here. In this class it runs only from
        // the slide-in, which is started right after ResetFriendsInfo.
        int index = 0;
        for (int i = 0; i < nMin; ++i)
        {
            ZpPlayerManager.FriendProfileInfo friendInfo = socialFriendInfoList[i];
            if (friendInfo.bRequestedFavor)
            {
                continue;
            }

            ZpParameter param = new ZpParameter(friendInfo);
            m_dicFriends.Add(index++, param);

            if (!m_dicFavorRequest.ContainsKey(friendInfo.uID))
            {
                m_dicFavorRequest.Add(friendInfo.uID, false);
            }
        }
        m_nSocialSourceIndex = nMin;
        AddListContents();
        m_bUpdateEnd = IsListUpdateEnd();
    }

    /// <summary>
    /// Row callback for the drag panel. It wraps the stored friend as (index, friend), the layout
    /// the row's Initialize reads, then restores the row's checkbox from m_dicFavorRequest through
    /// the forced path; an unknown uID reads as unchecked. The index must be a current key, which
    /// holds while keys stay dense from 0 to Count-1.
    /// </summary>
    void SetFriendsListContents(ZpUIDraggablePanelEx.GridContents _Contents, int index)
    {
        // 최초 50개를 설정하고 이후에는 50개씩을 추가해준다.
        if (m_dicFriends != null && m_dicFriends.Count > 0)
        {
            _Contents.index = index;
            if (_Contents.contents)
            {
                // 이벤트 관리를 상위에서 날려줄 것이기 때문에 BroadCast 하도록..
                ZpCareerMode_FavorDialogContents FavorDialogContents = _Contents.contents as ZpCareerMode_FavorDialogContents;
                ZpParameter param = new ZpParameter(index, m_dicFriends[index][0] as ZpPlayerManager.FriendProfileInfo);
                FavorDialogContents.Initialize(param);

                bool bChecked = false;
                m_dicFavorRequest.TryGetValue(FavorDialogContents.GetUID, out bChecked);
                FavorDialogContents.CheckFavorDialogContentsCheckButton(bChecked, true);
            }
        }
    }

    /// <summary>
    /// Rebinds the drag panel to the current row count with SetFriendsListContents as the row
    /// callback and start index 0, then resets its scroll position.
    /// </summary>
    void AddListContents()
    {
        m_dragPanel.Initialize(m_dicFriends.Count, new ZpUIDraggablePanelEx.delegateSetContents(SetFriendsListContents), 0);
        m_dragPanel.ResetPositionAndDragAmount();
    }

    /// <summary>
    /// Renumbers rows to dense keys 0..n-1 after removals, so row indices match panel positions
    /// again. Example: keys 0,2,3 left after removing 1 become 0,1,2, taken in the dictionary's
    /// enumeration order. Selected pairs still carry the old keys, so the caller clears the
    /// selection afterwards.
    /// </summary>
    void RefreshFriendsList()
    {
        ZpParameter[] arrayParam = new ZpParameter[m_dicFriends.Count];
        m_dicFriends.Values.CopyTo(arrayParam, 0);
        if (arrayParam != null && arrayParam.Length > 0)
        {
            m_dicFriends.Clear();
            for (int i = 0; i < arrayParam.Length; ++i)
            {
                m_dicFriends.Add(i, arrayParam[i]);
            }
        }
    }
    
    #endregion


    #region Coroutine
    /// <summary>
    /// Slides the move root to the friends panel over 0.2 s with buttons disabled and fills the
    /// first page while it moves. The panel is marked shown only after the slide ends.
    /// </summary>
    IEnumerator CoroutineShowFriendsList()
    {
        SetButtonEnable(false);
		// 이동 시간
		float fDuration = 0.2f;
        Vector3 vPos = m_objMoveRoot.transform.localPosition;
        vPos.x = m_fRootMovePos;
        TweenPosition tweenPos = TweenPosition.Begin(m_objMoveRoot, fDuration, vPos);
        tweenPos.method = UITweener.Method.EaseIn;

        InitializeFriendsList();

		Transform moveTransform = m_objMoveRoot.transform;
        UIPanel panel = m_dragPanel.panel;        
        float fScale = m_dragPanel.transform.localScale.x;
        float fRootMovePos = m_fRootMovePos / fScale;

        // The loop ends when the tween reaches vPos; Vector3 equality here is Unity's approximate
        // comparison.
        while (moveTransform.localPosition != vPos)
		{
            // 이동하면서 panel의 enable 범위도 같이 수정하여 자연스러운 연출을 해준다.
            Vector4 v4PanelClipRange = panel.clipRange;
            // Moves the clip window against the root's motion. With scale 1, x is -650 while the
            // root is at 0 and 0 once it reaches -650, so the clip window stays fixed on screen
            // while its parent slides.
            v4PanelClipRange.x = fRootMovePos - (moveTransform.localPosition.x / fScale);
            panel.clipRange = v4PanelClipRange;
            m_dragPanel.PanelOriClipRange = v4PanelClipRange;

			yield return null;
		}
				
        // Pins the clip x to its end value 0 and stores the same range as the panel's original
        // clip range.
        Vector4 q = panel.clipRange;
        q.x = 0f;
        panel.clipRange = q;
        m_dragPanel.PanelOriClipRange = q;

        yield return new WaitForSeconds(0.1f);
        SetButtonEnable(true);
        m_bShowFriendsDialog = true;
    }
    /// <summary>
    /// Reverse slide back to the first panel. It stops any list momentum first, and the clip x runs
    /// from 0 back to -650 divided by the scale.
    /// </summary>
    IEnumerator CoroutineShowFavorAcceptDialog()
    {
        SetButtonEnable(false);
        m_dragPanel.currentMomentum = Vector3.zero;
        // 이동 시간
        float fDuration = 0.2f;
        Vector3 vPos = m_objMoveRoot.transform.localPosition;
        vPos.x = 0f;
        TweenPosition tweenPos = TweenPosition.Begin(m_objMoveRoot, fDuration, vPos);
        tweenPos.method = UITweener.Method.EaseIn;


        Transform moveTransform = m_objMoveRoot.transform;
        UIPanel panel = m_dragPanel.panel;
        float fScale = m_dragPanel.transform.localScale.x;
        float fRootMovePos = m_fRootMovePos / fScale;

        while (moveTransform.localPosition != vPos)
        {
            // 이동하면서 panel의 enable 범위도 같이 수정하여 자연스러운 연출을 해준다.
            Vector4 v4PanelClipRange = panel.clipRange;
            v4PanelClipRange.x = fRootMovePos - (moveTransform.localPosition.x / fScale);
            panel.clipRange = v4PanelClipRange;
            m_dragPanel.PanelOriClipRange = v4PanelClipRange;

            yield return null;
        }
        
        Vector4 q = panel.clipRange;
        q.x = fRootMovePos;
        panel.clipRange = q;
        m_dragPanel.PanelOriClipRange = q;

        yield return new WaitForSeconds(0.1f);
        SetButtonEnable(true);
        m_bShowFriendsDialog = false;
    }
    /// <summary>
    /// Marks the next episode as openable and hands the accepted profiles to the player manager
    /// before any animation, then waits until the popup allows closing. With profiles, each lock
    /// slot up to the smaller of the two counts pops to 1.2 scale and back in turn, 0.3 s apart.
    /// With none, the countdown label blinks twice. It ends by closing through PressButton_Close,
    /// which also notifies career mode.
    /// </summary>
    IEnumerator CoroutineCompleteFavorAni(AldaRo.KMCareerFriendProfileInfo[] _arrayProfileInfo)
    {
        ZpCareerManager.SetCareerNewEpisodNoti(0);
        SetButtonEnable(false);

        ZpSingleton<ZpCareerManager>.instance.SetPossibleOpenNextEpisod();
        ZpGlobals.PlayerM.InitializeFavorRequestedInfo(_arrayProfileInfo);

        while(!IsClosePossible())
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        if (_arrayProfileInfo != null && _arrayProfileInfo.Length > 0)
        {
            for (int i = 0; i < _arrayProfileInfo.Length; ++i)
            {                
                if (i < m_arrayLockUserInfo.Length)
                {
                    TweenScale tweenScale = TweenScale.Begin(m_arrayLockUserInfo[i], 0.2f, Vector3.one * 1.2f);
                    tweenScale.method = UITweener.Method.EaseIn;
                    yield return new WaitForSeconds(0.3f);
                    tweenScale = TweenScale.Begin(m_arrayLockUserInfo[i], 0.1f, Vector3.one);
                    tweenScale.method = UITweener.Method.EaseOut;
                }
            }
        }            
        else
        {
            NGUITools.SetActive(m_labelRemainTime.gameObject, false);    
            yield return new WaitForSeconds(0.1f);
            NGUITools.SetActive(m_labelRemainTime.gameObject, true);
            yield return new WaitForSeconds(0.2f);
            NGUITools.SetActive(m_labelRemainTime.gameObject, false);
            yield return new WaitForSeconds(0.1f);
            NGUITools.SetActive(m_labelRemainTime.gameObject, true);     
        }
                  
        yield return new WaitForSeconds(0.5f);
        PressButton_Close();
    }    
    /// <summary>
    /// Refreshes the countdown once a second until the target time passes, then shows 00:00:00; a
    /// null label skips all of it. Example: 1 day 3 h left formats Remain_Reset_Day with 1, while 5
    /// h 4 m 3 s left shows 05:04:03.
    /// </summary>
    IEnumerator CoroutineRemainTime(long _lRemainTime)
    {
        if (m_labelRemainTime != null)
        {
            string strD_Day = ZpGlobalText.Instance.GetString("Remain_Reset_Day");
            string strRemainTime = string.Empty;

            System.DateTime refreshTime = new System.DateTime(_lRemainTime);
            while (true)
            {
                System.TimeSpan remainTime = refreshTime.Subtract(ZpRealTime.NowRealTime());
                if (remainTime.Ticks <= 0)
                {
                    break;
                }

                if (remainTime.Days > 0)
                {
                    strRemainTime = string.Format(strD_Day, remainTime.Days);
                }
                else
                {
                    strRemainTime = string.Format("{0:00}:{1:00}:{2:00}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
                }
                ZpUIHelper.AutoUILabelResize(m_labelRemainTime, strRemainTime, true);

                yield return new WaitForSeconds(1f);
            }
            
            ZpUIHelper.AutoUILabelResize(m_labelRemainTime, "00:00:00", true);
        }
    }
    #endregion

    /// <summary>
    /// Empties all three collections and the drag panel and rewinds paging, so the next list reply
    /// starts from source entry 0 with select-all off.
    /// </summary>
    void ResetFriendsInfo()
    {
        if (m_dicFriends != null)
        {
            m_dicFriends.Clear();
        }
        if (m_dicFavorRequest != null)
        {
            m_dicFavorRequest.Clear();
        }
        if (m_listSelectedFavorRequest != null)
        {
            m_listSelectedFavorRequest.Clear();
        }

        m_dragPanel.RemoveAll();

        m_bAllSelect = false;
        m_bReceivePacket = true;
        m_bUpdateEnd = false;
        m_nSocialSourceIndex = 0;
    }

    /// <summary>
    /// A row count that is not a multiple of 50 means the last page came back short. Example: 120
    /// rows leave 20 and end the list, while 100 rows leave 0 and do not. An empty list also counts
    /// as not ended.
    /// </summary>
    bool IsListUpdateEnd()
    {
        return !(m_dicFriends.Count % m_constFriendsListCountMax == 0);
    }


    #region Event Method
    /// <summary>
    /// Writes the second panel's local position back to itself one frame after a game friends list
    /// arrives, then clears the flag so this runs once.
    /// </summary>
    void Update()
    {
        // Game 친구리스트와 Social 친구리스트의 리스트상단에 위치하는 BUG 수정..
        if (m_bGameFriendListSet)
        {
            Vector3 v3Pos = m_objSecondDialogRoot.transform.localPosition;
            m_objSecondDialogRoot.transform.localPosition = v3Pos;
            m_bGameFriendListSet = false;
        }
    }

    /// <summary>
    /// Sends the uIDs of all checked pairs in check order. Nothing is sent when offline or with no
    /// selection, and the selection is cleared only when the refresh event arrives.
    /// </summary>
    void SendFavorRequestList()
    {
        if (ZpGlobals.UsingNetwork && m_listSelectedFavorRequest != null && m_listSelectedFavorRequest.Count > 0)
        {
            long[] arrayUserUID = new long[m_listSelectedFavorRequest.Count];
            for (int i = 0; i < m_listSelectedFavorRequest.Count; ++i)
            {
                arrayUserUID[i] = m_listSelectedFavorRequest[i].Value;
            }
            ZpGlobals.Network.SendTCP_CareerModeRequestFavor(arrayUserUID);
        }
    }

    /// <summary>
    /// Runs when the yes/no box, created with this event name, is confirmed. It asks the server to
    /// open stage 1 of the episode after the last opened one.
    /// </summary>
    void SendPayOpenNextEpisod()
    {
        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_CareerModeStageForcedOpen(ZpCareerManager.GetEpisodStageWithIndex(ZpSingleton<ZpCareerManager>.instance.LastOpenEpisod + 1, 1));
        }
    }

    /// <summary>
    /// Handles the server's confirmation of a favor send. Each selected uID that is still listed
    /// loses its check entry, its friend is marked requested in the social or game list according
    /// to the active tab, and its row is removed by its stored key. Keys are renumbered only after
    /// the loop, because every stored key refers to the numbering before any removal. A pair whose
    /// key is -1 removes no row.
    /// </summary>
    void NET_CAREER_FAVOR_REFRESH_FRIENDSLIST()
    {
        // 친구 관련 리스트 수정
        if (m_listSelectedFavorRequest != null && m_listSelectedFavorRequest.Count > 0 &&
            m_dicFavorRequest != null && m_dicFavorRequest.Count > 0)
        {
            for (int i = 0; i < m_listSelectedFavorRequest.Count; ++i)
            {
                long uID = m_listSelectedFavorRequest[i].Value;
                if (m_dicFavorRequest.ContainsKey(uID))
                {
                    m_dicFavorRequest.Remove(uID);

					ZpPlayerManager.FriendProfileInfo friendInfo = null;
					if (m_bShowSocialFriendsTab)
					{
						friendInfo = ZpGlobals.PlayerM.GetSocialFriendInfo(uID);
					}
					else
                    {
						friendInfo = ZpGlobals.PlayerM.GetGameFriendInfo(uID);
					}

					if (friendInfo != null)
                    {
                        friendInfo.bRequestedFavor = true;
                    }

                    if (m_dicFriends.ContainsKey(m_listSelectedFavorRequest[i].Key))
                    {
                        m_dicFriends.Remove(m_listSelectedFavorRequest[i].Key);
                    }
                }
            }
            // Rebinds from the top after renumbering. The selection is cleared last because its
            // row keys are now stale.
            RefreshFriendsList();
            AddListContents();

            m_dragPanel.ResetPositionAndDragAmount();

            m_listSelectedFavorRequest.Clear();
        }

    }

    /// <summary>
    /// Social list reply. If the friends panel is not shown yet, it restarts the rows and slides
    /// the panel in, and the slide fills the first page. Otherwise, a reply while the game tab was
    /// loaded restarts from entry 0, and a reply on the social tab appends the next page after the
    /// rows already present.
    /// </summary>
    void NET_RECEIVE_SOCIALFRIENDSLIST()
    {
        if (!m_bShowFriendsDialog)
        {
            ResetFriendsInfo();
            StartCoroutine("CoroutineShowFriendsList");
        }
        else
        {
            if (!m_bShowSocialFriendsTab)
            {
                ResetFriendsInfo();
            }
            else
            {
                m_bReceivePacket = true;
            }            

            List<ZpPlayerManager.FriendProfileInfo> socialFriendInfoList = new List<ZpPlayerManager.FriendProfileInfo>(ZpGlobals.PlayerM.SocialFriendsList.Values);
            if (socialFriendInfoList.Count < 1)
                return;

            // For example, 50 entries already read with 130 social friends gives nMin = 100, so
            // entries 50..99 are read.
            int nMin = Mathf.Min(m_nSocialSourceIndex + m_constFriendsListCountMax, socialFriendInfoList.Count);

            // New rows are keyed after the existing ones. nIndex, the last old row, is passed to
            // the panel as its start index: 50 rows before gives 49, and a restart gives -1.
            int nCount = m_dicFriends.Count;
            int nIndex = nCount - 1;
            for (int i = m_nSocialSourceIndex; i < nMin; ++i)
            {                
                ZpPlayerManager.FriendProfileInfo friendInfo = socialFriendInfoList[i];
                if (friendInfo.bRequestedFavor)
                {
                    continue;
                }
                
                ZpParameter param = new ZpParameter(friendInfo);
                m_dicFriends.Add(nCount++, param);

                if (!m_dicFavorRequest.ContainsKey(friendInfo.uID))
                {
                    // New uIDs inherit the select-all state. While it is on, each new row is also
                    // added to the selection with its own row key.
                    m_dicFavorRequest.Add(friendInfo.uID, m_bAllSelect);
                }

                if (m_bAllSelect)
                {
                    SelectFavorRequest(true, new KeyValuePair<int, long>(nCount - 1, friendInfo.uID));
                }
            }

            m_nSocialSourceIndex = nMin;
            m_dragPanel.Initialize(m_dicFriends.Count, new ZpUIDraggablePanelEx.delegateSetContents(SetFriendsListContents), nIndex);
            m_bUpdateEnd = IsListUpdateEnd();            
            m_bShowSocialFriendsTab = true;
        }
    }

    /// <summary>
    /// Game list reply. It always restarts the rows and loads every game friend at once with no
    /// paging, skipping already-requested ones and leaving the rest unchecked. An empty list
    /// returns with the panel left empty and the tab flag unchanged.
    /// </summary>
    void NET_RECEIVE_GAMEFRIENDSLIST()
    {
        ResetFriendsInfo();

        List<ZpPlayerManager.FriendProfileInfo> friendInfoList = new List<ZpPlayerManager.FriendProfileInfo>(ZpGlobals.PlayerM.GameFriendsList.Values);
        m_bGameFriendListSet = true;
        if (friendInfoList.Count < 1)
            return;
        
        int nIndex = 0;
        for (int i = 0; i < friendInfoList.Count; ++i)
        {
            ZpPlayerManager.FriendProfileInfo friendInfo = friendInfoList[i];
            if (friendInfo.bRequestedFavor)
            {
                continue;
            }

            ZpParameter param = new ZpParameter(friendInfo);
            m_dicFriends.Add(nIndex++, param);

            if (!m_dicFavorRequest.ContainsKey(friendInfo.uID))
            {
                m_dicFavorRequest.Add(friendInfo.uID, false);
            }
        }
        AddListContents();        
        m_bShowSocialFriendsTab = false;
    }

    /// <summary>
    /// Notifies career mode only when the base close goes ahead, and always reports false.
    /// </summary>
    public override bool PressButton_Close()
    {
        if (base.PressButton_Close())
        {
            ZpSingleton<ZpCareerManager>.instance.GetSetCareerMode.CloseFavorDialog();
        }
        return false;
    }

    /// <summary>
    /// Event handler. After clearing open message boxes, a forced close goes through
    /// PressButton_Close and notifies career mode, while an unforced one runs only the base close.
    /// </summary>
    void CloseFavorDialog(bool _bForced)
    {
        ZpEventListener.Broadcast("OnDestroyMessageBox");
        if (_bForced)
        {
            PressButton_Close();
        }
        else
        {
            base.PressButton_Close();
        }
    }

    /// <summary>
    /// Sets the check state for a known uID and keeps each pair in the selection at most once: the
    /// pair is removed, then re-added only when checked. Pairs compare by both row key and uID, so
    /// an uncheck must carry the same row key the check used.
    /// </summary>
    void SelectFavorRequest(bool _bCheck, KeyValuePair<int, long> _info)
    {
        if (m_dicFavorRequest.ContainsKey(_info.Value))
        {
            m_dicFavorRequest[_info.Value] = _bCheck;
        }

        m_listSelectedFavorRequest.Remove(_info);
        if (_bCheck)
        {
            m_listSelectedFavorRequest.Add(_info);
        }
    }
    
    /// <summary>
    /// Toggles select-all for visible rows through the broadcast, then for every known uID. Pair
    /// keys here are the row indices of each uID.
    /// </summary>
    void PressButton_AllSelect()
    {
        m_bAllSelect = !m_bAllSelect;
        ZpEventListener.Broadcast("CheckFavorDialogContentsCheckButton", m_bAllSelect, false);

        long[] arrayUID = new long[m_dicFavorRequest.Count];
        m_dicFavorRequest.Keys.CopyTo(arrayUID, 0);
        for (int i = 0; i < arrayUID.Length; ++i)
        {            
            // Looking up the row key makes these pairs equal to the ones added by row clicks, so
            // toggling off removes them.
            SelectFavorRequest(m_bAllSelect, new KeyValuePair<int, long>(GetFriendRowKey(arrayUID[i]), arrayUID[i]));
        }
    }

    /// <summary>
    /// Linear search for the row holding a uID; returns -1 when no row does.
    /// </summary>
    private int GetFriendRowKey(long _uID)
    {
        foreach (KeyValuePair<int, ZpParameter> pair in m_dicFriends)
        {
            ZpPlayerManager.FriendProfileInfo friendInfo = pair.Value[0] as ZpPlayerManager.FriendProfileInfo;
            if (friendInfo != null && friendInfo.uID == _uID)
            {
                return pair.Key;
            }
        }
        return -1;
    }

    void PressButton_FriendsListOpen()
    {
        // Set first so that PressCheckBtn_SocialFriendsTab sends its request even though the
        // friends panel is not shown yet.
        m_bShowSocialFriendsTab = true;
		// 기존 버튼이 켜져 있다면 "AsyncGetSocial" 패킷이 보내지지 않음.
		// 꺼져있을 때만 켜지고 Send 패킷도 보내지도록..
		if (m_socialFriendsTabBtn.isChecked)
		{
			PressCheckBtn_SocialFriendsTab(true);
		}
		else
        {
			m_socialFriendsTabBtn.isChecked = true;
		}

        // 카카오톡 친구리스트의 정보를 받지 못한 유저에게는 추가지급 불가.
        if (!ZpGlobals.PlayerM.isFavorInviteKakaoEnable)
        {
            m_socialFriendsTabBtn.gameObject.SetActive(false);
            m_gameFriendsTabBtn.isChecked = true;
        }
    }

    void PressButton_MoveShowPrevDialog()
    {
        StartCoroutine("CoroutineShowFavorAcceptDialog");
    }

    /// <summary>
    /// Shows a yes/no box with the price only when CheckEnoughCash passes. The box carries the
    /// event name SendPayOpenNextEpisod, which this dialog listens for.
    /// </summary>
    void PressButton_PayOpenNextEpisod()
    {
        if (ZpGlobals.GlobalGUIIsNull())
            return;

        int nPrice = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("CareerNextEpisodeGoldOpenPrice");
        if (ZpItemUtil.CheckEnoughCash(nPrice, true))
        {
            ZpPopupDialogBase.m_bForceStartClickPos = true;

            string strPayEpisodeText = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_Buy_Confim_Text"), nPrice);		
        
            GameObject obj = ZpGlobals.GlobalGUI.CreateDialog(
                ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                "SendPayOpenNextEpisod", string.Empty,
                strPayEpisodeText,
                ZpGlobals.s_ScriptCSVGlobalText.GetString("Title_Next_Episode_Unlock"),
                null);

            if (obj != null)
            {                
                ZpMessageBox msgBox = obj.GetComponent<ZpMessageBox>();
                if (msgBox != null)
                {
                    msgBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null, ZpUtility.ConvertToString(ZpMessageBox.ICON_NAME.icon_star_up), null, ZpUtility.ConvertToString(nPrice)));
                }    
            }
        }
    }

    void PressButton_SendRequestFavor()
    {
        SendFavorRequestList();
    }

    /// <summary>
    /// Only a check sends, and only while the friends panel is shown or the social flag is set;
    /// unchecking does nothing.
    /// </summary>
    void PressCheckBtn_SocialFriendsTab(bool _bCheck)
    {
        if (_bCheck)
        {
            if (m_bShowFriendsDialog || m_bShowSocialFriendsTab)
            {
                if (ZpGlobals.UsingNetwork)
                {
                    ZpGlobals.Network.SendTCP_GetSocialFriendsList(ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd, null);
                }
            }            
        }
    }

    /// <summary>
    /// Only a check requests the game list. The rows are rebuilt when the game friends list event
    /// arrives.
    /// </summary>
    void PressCheckBtn_GameFriendsTab(bool _bCheck)
    {
        if (_bCheck)
        {
            if (ZpGlobals.UsingNetwork)
            {
                ZpGlobals.Network.SendTCP_GetGameFriendsList(true);
            }
        }
    }

    /// <summary>
    /// Places the info popup at the pressed button, converting its world position into this
    /// dialog's local space.
    /// </summary>
    void PressButton_FavorInfoPopup(GameObject _objBtn)
    {
        m_favorInfoPopup.ShowPopup(transform.InverseTransformPoint(_objBtn.transform.position));
    }
    #endregion
}
