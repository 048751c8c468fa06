/*
 * Shows the player's friend ranking popup with two tabs: an item-mode list under the fixed track
 * key 0, and a speed-mode list for a track picked from a popup. Tab presses, track picks and drags
 * past the list edge go through SendRqRankingList. It either sends a network request or, when the
 * lobby reports stale ranking data, requests a refresh and redraws from cached data. The
 * NET_RANKLIST_* handlers build the row list and call RefreshUI, which fills the rank summary,
 * reward tiers, current reward and countdown. The shared flags m_bStart, m_bReceivePacket and
 * m_bWaitingUpdateRanking gate first-time setup, overlapping requests and refresh retries.
 */
using AldaRo;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ZpRanking_Friends : ZpPopupDialogBase
{
    /// <summary>
    /// Sentinel meaning no focus row. GetMyRankIndex returns it when the player has no index on the
    /// selected track.
    /// </summary>
    public const int NONE_FOCUS_INDEX = -1;
    /// <summary>
    /// A UserRank equal to this value means the player has no record, so the summary shows the
    /// no-record text instead of a rank number.
    /// </summary>
    private const int NONE_RANKING_INFO = 0;

    /// <summary>
    /// Compared against the goods type read from the item DB. Value 2 picks the gold suffix and
    /// value 3 the star suffix, and any other type adds no suffix.
    /// </summary>
    private enum SpriteNameRewardPriceType
    {
        ranking_gold = 2,
        ranking_star,
    }

    /// <summary>
    /// Key of the item-mode entry in m_dicTrackRewardInfo. InitializeTrackList skips keys that are
    /// not positive, so this entry never appears in the speed-mode track popup.
    /// </summary>
    private const int ITEMMODE_TRACKID = 0;

    /// <summary>
    /// Passed as the count argument to the PlayerM list builders in both NET_RANKLIST_* handlers.
    /// </summary>
    private const int MAX_UPDATE_RANKING_COUNT = 100;

    public UILabel m_labelRemainTimeTitle;                  // 남은 기간
    public UILabel m_labelRemainTime;                       // 남은 시간
    public UILabel m_labelRankingDesc;                      // 설명 문구    
    /// <summary>
    /// DateTime tick value of the next ranking reset, copied in InitializeRanking and counted down
    /// by CoroutineRemainTime.
    /// </summary>
    private long m_refreshRankingTimeTick;                  // 랭킹갱신 시간
    //1. 친구 랭킹
    public UILabel m_labelCurrentMyRankingTitle;            // 현재 내 등수
    public UILabel m_labelCurrentMyRankingNumber;			// 현재 내 등수 숫자
    public UILabel m_labelCurrentMyNoRank;					// 기록 없음
    public UILabel m_labelPlayedFriendsCountTitle;          // 내 친구 수
    public UILabel m_labelPlayedFriendsCount;               // 내 친구 수(Text)
    public UILabel m_labelPlayedFriendsCountNumber;         // 내 친구 수 숫자
    public UILabel m_labelCurrentMyRewardTitle;             // 현재 내가 획득할 수 있는 보상
    public UILabel m_labelCurrentMyRewardName;              // 보상 이름 (50 IP)
    public UILabel m_labelCurrentMyRewardNoItem;			// 보상 없음
    public UILabel m_LabelCurrentMyRewardTotal;             // 보상 합계
    public UITexture m_textureCurrentMyRewardItem;          // Icon
    public UILabel m_labelRewardInfoTitle;                  // 주간 보상
    public UILabel m_labelRewardPlayedFriendsCount;         // 플레이 한 친구 수
    /// <summary>
    /// Reward tier slots. SetRankingRewardInfo fills slot i with tier i+1 and hides slots that have
    /// no tier, and SetMyCurrentRward only searches the active slots.
    /// </summary>
    public ZpRanking_RewardInfo[] m_arrayRewardInfo;        // 순위별 이라벨
    public ZpUICheckbox m_checkBoxItemModeRankTab;          // 아이템 랭킹 탭 버튼 
    public ZpUICheckbox m_checkBoxSpeedModeRankTab;         // 스피드랭킹 탭 버튼
    public UILabel m_labelRankingTypeExplanation;           // 스피드랭킹/아이템랭킹 탭에 따른 설명        
    public UILabel m_labelTrackListTile;                    // 놀이터 목록
    public ZpRanking_PopupListTracks m_popupListTracks;     // 놀이터 팝업리스트                        
    public UILabel m_Label_AllTrack;      
    // 각 트랙별 보상정보 리스트
    private Dictionary<int, tagRankingTrackRewardInfo> m_dicTrackRewardInfo;

    // 스피드 게임을 랭킹 정보를 처음으로 받을때 세팅할 디폴트 시작 trackID
    private int m_nDefaultTrackID = 0;
    // 상단 팝업에 목록으로써, 스피드 게임 랭킹 정보의 trackID가 실시간 변경되는 변수이다.
    private int m_nSelectedTrackID = 0;

    /// <summary>
    /// Scrolling list of friend rows. It is rebuilt from m_rankingList in SetRankingList, and its
    /// drag end triggers paging in OnDragFinished.
    /// </summary>
    public ZpUIDraggablePanelEx m_dragPanelEx;              // 랭킹 리스트
    public GameObject m_objEmptyRankRoot;                   // 랭킹 정보 없을 때 랭킹 리스트 부모
    public UILabel m_labelEmptyRankInfo;                    // 랭킹 정보 없다.는 안내문구    

    public GameObject m_objMyRankInfoRoot;
    public GameObject m_objRewardListRoot;
    private Vector3 m_vMyRankOriPos;
    private Vector3 m_vMyRankOriScale;

    public GameObject[] go_TrackBtnBg;
    private bool m_bButtonTrackBg = false;                    // 트랙리스트 버튼 bg image애니메이션
    
    /// <summary>
    /// NONE until a ranking packet is applied. SetRankingTrackRewardInfo resets it to NONE so that
    /// the tab handler it calls does not return early on the same-tab check.
    /// </summary>
    private SolleNixMode m_eRankingMode = SolleNixMode.NONE;    // 스피드랭킹 or 아이템랭킹
    /// <summary>
    /// Rows currently shown. Each ZpParameter wraps one tagRankingProfileInfo together with the
    /// player's own rank index.
    /// </summary>
    private List<ZpParameter> m_rankingList = new List<ZpParameter>();
    /// <summary>
    /// Number of rows the ranking can hold: played friends plus one for the player when
    /// GetMyRankIndex is not -1. It caps downward paging in CoroutineDragFinished.
    /// </summary>
    private int m_nTotalRankingList = 0;

    // 타 유저 랭킹 FocusIndex
    private int m_nFocusIndex = NONE_FOCUS_INDEX;

    /// <summary>
    /// Makes InitializeRanking run only once. SetRankingTrackRewardInfo clears it after a
    /// successful refresh so the base info is read again.
    /// </summary>
    private bool m_bStart = false;

    // Request rankingList refresh control variable
    private bool m_bRefreshRankingList = true;          // Request Packet includes FocusIndexValue
    /// <summary>
    /// False from the moment a request is sent until a NET_RANKLIST_* handler runs. While it is
    /// false, tab presses and drag paging are ignored, so requests do not overlap.
    /// </summary>
    private bool m_bReceivePacket = true;               // Is the receipt of the ranking list?
    /// <summary>
    /// True while CoroutineRefreshRankingInfo is waiting to retry. SendRqRefreshRankingInfo sends
    /// nothing in that time, so only one refresh request is pending.
    /// </summary>
    private bool m_bWaitingUpdateRanking = false;       // 서버 업데이트 이전에 갱신시도를 하면 실패가 반환되기 때문에 갱신딜레이를 구해야 합니다.

    // 랭킹 갱신 요청 후 다시 갱신 요청 콜백
    private string m_strCallFunction = string.Empty;

    /// <summary>
    /// Positive track keys and their display names, built in the same order by InitializeTrackList
    /// and passed as parallel arrays to the popup in SetReAddItemList.
    /// </summary>
    private List<int> m_trackIDList = new List<int>();
    private List<string> m_trackNameList = new List<string>();

    /// <summary>
    /// Registers for the ranking packets, the tutorial highlight request and the popup's track
    /// selection events, sets the static labels, and starts hidden. NET_RANKLIST_ITEMMODE makes the
    /// popup visible later.
    /// </summary>
    private void Awake()
    {
        Initialize(true);
        ZpEventListener.AddListener(NETEVENT.NET_RANKLIST_ITEMMODE.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_RANKLIST_SPEEDMODE.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this);
        // The popup's selection callback name is set to this same string in InitializeTrackList,
        // so a track pick arrives at SelecteTrackRanking.
        ZpEventListener.AddListener("SelecteTrackRanking", this);
        ZpEventListener.AddListener("SelecteTrackRankingChageBg", this);
       
        ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_TaskTitle"));//'랭킹
        ZpUIHelper.AutoUILabelResize(m_labelRemainTimeTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Event_Name"));
        ZpUIHelper.AutoUILabelResize(m_labelRankingDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Desc"));
        ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRankingTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Present_Ranking"));
        ZpUIHelper.AutoUILabelResize(m_labelPlayedFriendsCountTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Present_Friends"));
        ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRewardTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Present_Reward"));
        ZpUIHelper.AutoUILabelResize(m_labelRewardInfoTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Weekly_Reward"));
        ZpUIHelper.AutoUILabelResize(m_labelRewardPlayedFriendsCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_RewardCount_PlayedFriendsCount"));
        ZpUIHelper.AutoUILabelResize(m_checkBoxItemModeRankTab.nameLabel, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Item_Ranking"));
        ZpUIHelper.AutoUILabelResize(m_checkBoxSpeedModeRankTab.nameLabel, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Speed_Ranking"));
        ZpUIHelper.AutoUILabelResize(m_labelTrackListTile, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Weekly_Track"));
        ZpUIHelper.AutoUILabelResize(m_Label_AllTrack, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_All_Track"));                
        ZpUIHelper.AutoUILabelResize(m_labelPlayedFriendsCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("Personal"));         // 명
        ZpUIHelper.AutoUILabelResize(m_labelCurrentMyNoRank, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Rank_Norecord"));         // 기록없음
        ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRewardNoItem, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Rank_Norecord"));   // 기록없음
        ZpUIHelper.AutoUILabelResize(m_labelEmptyRankInfo, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Rank_Norecord"));         // 기록없음

        // Drag completion drives paging, so the handler must be attached before any list is shown.
        m_dragPanelEx.onDragFinished = OnDragFinished;
        m_bButtonTrackBg = false;

        // The popup stays inactive until the first item-mode ranking is applied.
        NGUITools.SetActiveSelf(gameObject, false);
    }

    /// <summary>
    /// Broadcasts the event name stored by SetCallFunction when the popup is destroyed. Nothing is
    /// broadcast if none was stored.
    /// </summary>
    private void OnDestroy()
    {
        if (!string.IsNullOrEmpty(m_strCallFunction))
        {
            ZpEventListener.Broadcast(m_strCallFunction);
        }

        base.OnDestroy();        
    }

    /// <summary>
    /// Registers the refresh result listener on every enable, separately from the listeners set
    /// once in Awake.
    /// </summary>
    void OnEnable()
    {
        ZpEventListener.AddListener("SetRankingTrackRewardInfo", this);
        base.OnEnable();
    }

  

    protected override void ShowEndAction()
    {
        ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_LOBBY_RANKING);
    }

    /// <summary>
    /// Stops the countdown, drag and retry coroutines before closing, then clears the lobby's
    /// reference to this popup if the main menu scene exists.
    /// </summary>
    protected override void Close()
    {
        StopAllCoroutines();
        base.Close();

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
            ZpGlobals.SceneM.MainMenuScene.Lobby.Ranking = null;
        }
    }

    /// <summary>
    /// Copies the reset time and per-track reward table from the base info and resets selection,
    /// focus and track lists. The m_bStart guard means only the first call after start or after a
    /// successful refresh has any effect, although both packet handlers call it.
    /// </summary>
    public void InitializeRanking(tagRankingBaseInfo _rankingInfo)
    {        
        if (m_bStart) return;        
        m_bStart = true;

        m_refreshRankingTimeTick = _rankingInfo.refreshRankingTimeTick;
        m_dicTrackRewardInfo = _rankingInfo.dicTrackRewardInfo;

        m_nFocusIndex = ZpRanking_Friends.NONE_FOCUS_INDEX;

        // Selection starts on the item-mode key. The speed tab later switches it to
        // m_nDefaultTrackID.
        m_nSelectedTrackID = ZpRanking_Friends.ITEMMODE_TRACKID;

        m_bRefreshRankingList = true;
        m_dragPanelEx.m_eFocusStartViewPos = UIDraggablePanel.eViewPosition.HIGHT;

        m_trackIDList.Clear();
        m_trackNameList.Clear();
    }

    /// <summary>
    /// A null or empty argument is ignored and keeps any name stored earlier.
    /// </summary>
    public void SetCallFunction(string _strCall = null)
    {
        if (!string.IsNullOrEmpty(_strCall))
        {
            m_strCallFunction = _strCall;
        }
    }

    /// <summary>
    /// 친구 랭킹창 UI 세팅
    /// </summary>
    private void RefreshUI(int _nMyRank, int _nPlayedFirendsCount)
    {
        // Runs first because SetMyRankingInfo sets m_nTotalRankingList, and SetRankingRewardInfo
        // must run before SetMyCurrentRward because the reward search skips inactive tier slots.
        SetMyRankingInfo(_nMyRank, _nPlayedFirendsCount);
        SetRankingTypeExplanation(m_eRankingMode);
        SetTrackList(m_eRankingMode);
        tagRankingTrackRewardInfo rewardInfo;
        if (TryGetRewardInfoList(m_nSelectedTrackID, out rewardInfo))
        {
            SetRankingRewardInfo(rewardInfo.rewardInfoList);
            SetMyCurrentRward(_nMyRank, _nPlayedFirendsCount);
        }

        // Restarting the countdown on each refresh keeps a single timer running with the current
        // reset time.
        StopCoroutine("CoroutineRemainTime");
        StartCoroutine("CoroutineRemainTime", m_refreshRankingTimeTick);
    }

    /// <summary>
    /// TrackID 리스트 정보 찾아 반환
    /// </summary>
    private bool TryGetRewardInfoList(int _nTrackID, out tagRankingTrackRewardInfo _rewardInfo)
    {
        // Throws if InitializeRanking has not stored a dictionary yet. A track with no entry
        // returns false, and RefreshUI then leaves the reward panels unchanged.
        return m_dicTrackRewardInfo.TryGetValue(_nTrackID, out _rewardInfo);
    }

    /// <summary>
    /// 내 랭킹 정보 출력
    /// </summary>
    private void SetMyRankingInfo(int _nMyRank, int _nPlayedFirendsCount)
    {
        // Example: 7 played friends and a rank index other than -1 gives 8; with index -1 it stays
        // 7.
        m_nTotalRankingList = _nPlayedFirendsCount + ((ZpGlobals.PlayerM.GetMyRankIndex(m_nSelectedTrackID) == NONE_FOCUS_INDEX) ? 0 : 1);
        
        // Both branches build a title of the form "label (value)". With rank 3 the value is 3
        // followed by the grade text, and with rank 0 it is the no-record text.
        if (_nMyRank == NONE_RANKING_INFO)
        {
            // 등수
            string strCurrentMyRank = ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Present_Ranking") +" "
                + "(" + ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Rank_Norecord") + ")";
            ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRankingTitle, strCurrentMyRank);

            NGUITools.SetActiveSelf(m_labelCurrentMyNoRank.gameObject, false);
            NGUITools.SetActiveSelf(m_labelCurrentMyRankingNumber.gameObject, false);
        }
        else
        {
            string strCurrentMyRank = ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Present_Ranking") + " "
                + "(" + _nMyRank.ToString()
                + ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Grade") + ")";
            ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRankingTitle, strCurrentMyRank);
            
            NGUITools.SetActiveSelf(m_labelCurrentMyNoRank.gameObject, false);
            NGUITools.SetActiveSelf(m_labelCurrentMyRankingNumber.gameObject, false);
        }

        // 플레이한 친구수
        ZpUIHelper.AutoUILabelResize(m_labelPlayedFriendsCountNumber, _nPlayedFirendsCount
            + " " + ZpGlobals.s_ScriptCSVGlobalText.GetString("Personal"));

    }

    /// <summary>
    /// 현재 내가 획득 할 수 있는 보상 
    /// </summary>
    private void SetMyCurrentRward(int _nMyRank, int _nPlayedFirendsCount)
    {
        ItemUIInfo itemInfo = null;
        // Takes the first active tier slot that returns a reward for the given rank. The search
        // stops there, so tier order decides which reward is used when tier ranges overlap.
        for (int i = 0; i < m_arrayRewardInfo.Length; ++i)
        {            
            if (NGUITools.GetActive(m_arrayRewardInfo[i].gameObject) == false) continue;
            itemInfo = m_arrayRewardInfo[i].GetRewardItemInfo(_nMyRank);
            if (itemInfo != null) break;
        }

        // A rank that matches a tier shows that reward and its total. Otherwise the branch below
        // shows the no-record compensation item.
        if (itemInfo != null)
        {
            // 아이콘 설정
            SetMyRewardItem(itemInfo.iconPath);

            NGUITools.SetActiveSelf(m_labelCurrentMyRewardName.gameObject, true);
            NGUITools.SetActiveSelf(m_labelCurrentMyRewardNoItem.gameObject, false);
            NGUITools.SetActiveSelf(m_LabelCurrentMyRewardTotal.gameObject, true);
            NGUITools.SetActiveSelf(m_labelCurrentMyRewardTitle.gameObject, true);

            // 아이템 이름
            string strRewardCount = itemInfo.name;
            string _priceTypeStr = string.Empty;
            // Only goods rewards get a quantity-and-currency name. For other reward types
            // _priceTypeStr stays empty, so the total below has no suffix.
            if (itemInfo.rewardType == RewardType.REWARD_GOODS)
            {
                StringBuilder strBuilder = new StringBuilder(ZpUIHelper.GetValueToCommaNumber(itemInfo.quantity));
                // The goods type from the item DB is cast straight to the enum, and values other
                // than 2 and 3 match neither branch.
                SpriteNameRewardPriceType priceType = (SpriteNameRewardPriceType)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemInfo.itemID, KEY_ITEMDB.i_GoodsType);
                if (priceType == SpriteNameRewardPriceType.ranking_gold)
                {
                    // The gold suffix is prefixed with a space and the star suffix is not, giving,
                    // for example, "1,000 Gold" versus "1,000Star" built from those texts.
                    _priceTypeStr = " " + ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Gold");
                }
                else if (priceType == SpriteNameRewardPriceType.ranking_star)
                {
                    _priceTypeStr = ZpGlobals.s_ScriptCSVGlobalText.GetString("Star");
                }
                strBuilder.Append(_priceTypeStr);
                strRewardCount = strBuilder.ToString();
                ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRewardName, strRewardCount);
            }

            // 보상 합계
            int nGoodsRewardLimitCount = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("Ranking_Reward_FriendsCount_Max");
            // The total is the per-friend quantity times the played friend count clamped to at
            // least 1 and at most the configured limit. Example: quantity 50, 12 friends and a
            // limit of 10 give 500, and 0 friends still give 50.
            int nSumTotalRewardCount = itemInfo.quantity * Mathf.Clamp(_nPlayedFirendsCount, 1, nGoodsRewardLimitCount);
            StringBuilder strBuilder2 = new StringBuilder(ZpUIHelper.GetValueToCommaNumber(nSumTotalRewardCount));
            strBuilder2.Append(_priceTypeStr);
            ZpUIHelper.AutoUILabelResize(m_LabelCurrentMyRewardTotal, strBuilder2.ToString());
        }
        else
        {
            // 기록없음시 기록 실패보상으로 데이터변경
            ItemUIInfo[] ItemInfoArr = ZpItemUtil.GetItemUIInfoWithReward(ZpConst.NOTHING_RWARD_ID);

            // Only the first item of the compensation reward is shown. If the reward has no items,
            // the reward panel is left as it was.
            if (ItemInfoArr != null && ItemInfoArr.Length > 0)
            {
                ItemUIInfo ItemInfo = ItemInfoArr[0];

                itemInfo = ItemInfo;
                

                if (itemInfo != null)
                {
                    // 아이콘 설정
                    SetMyRewardItem(itemInfo.iconPath);


                    //기록 실패 보상 을 출력
                    ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRewardNoItem, ZpGlobals.s_ScriptCSVGlobalText.GetString("RANKING_NOT_RECORD_indemnity"));
                    // The amount is shown as a fixed zero gold label, and the total and title are
                    // hidden.
                    ZpUIHelper.AutoUILabelResize(m_labelCurrentMyRewardName, "0 " + ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Gold"));

                    NGUITools.SetActiveSelf(m_labelCurrentMyRewardNoItem.gameObject, true);
                    NGUITools.SetActiveSelf(m_labelCurrentMyRewardTitle.gameObject, false);
                    NGUITools.SetActiveSelf(m_LabelCurrentMyRewardTotal.gameObject, false);
                }
                
            }
        }

    }

    private void SetRankingRewardInfo(List<tagRankingRewardInfo> _rewardInfoList)
    {
        if (_rewardInfoList == null)
        {
            return;
        }

        // Example: with 3 tiers and 5 slots, slots 0 to 2 show tiers 1 to 3 and slots 3 and 4 are
        // hidden. A null list leaves every slot unchanged.
        for (int i = 0; i < m_arrayRewardInfo.Length; i++)
        {
            if (i < _rewardInfoList.Count)
            {
                NGUITools.SetActiveSelf(m_arrayRewardInfo[i].gameObject, true);
                m_arrayRewardInfo[i].SetRankingRewardInfo(i + 1, _rewardInfoList[i].nRewardID, _rewardInfoList[i].nMinRank, _rewardInfoList[i].nMaxRank);
            }
            else
            {
                NGUITools.SetActiveSelf(m_arrayRewardInfo[i].gameObject, false);
            }
        }
    }

    private void SetRankingTypeExplanation(SolleNixMode _eGameMode)
    {
        // Text is drawn again on every refresh, so the explanation can change each time the UI
        // updates.
        ZpUIHelper.AutoUILabelResize(m_labelRankingTypeExplanation, ZpGlobals.s_ScriptCSVDataPool.IfRankingRewardInfo.GetRandomExplanation(_eGameMode));
    }

    /// <summary>
    /// 스피드 모드일때 놀이터 리스트 설정
    /// </summary>
    private void SetTrackList(SolleNixMode _eGameMode)
    {
        // The track popup is built only in item mode while no default speed track has been chosen.
        // After that, the popup label is just set to the current selection.
        if (m_nDefaultTrackID == ZpRanking_Friends.ITEMMODE_TRACKID && _eGameMode == SolleNixMode.ITEM)
        {
            InitializeTrackList();
        }
        else
        {
            // Item mode labels the selection as all tracks, and speed mode uses the item DB name
            // of the selected track.
            string strSelectedTrackName = (_eGameMode == SolleNixMode.ITEM) ?
                ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_All_Track") //전체 놀이터
                : (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_nSelectedTrackID, KEY_ITEMDB.s_Name.ToString());

            // Keeps only the text before the first '['. For example, "Name[tag]" becomes "Name",
            // and a name with no '[' is unchanged.
            strSelectedTrackName = strSelectedTrackName.Split('[')[0];

            m_popupListTracks.SelectCondition(m_nSelectedTrackID, strSelectedTrackName);
        }
        // The track popup can be seen and used only in speed mode, and the separate all-tracks
        // label is always hidden.
        m_popupListTracks.m_btnTrackList.isEnabled = (_eGameMode == SolleNixMode.SPEED);
        m_popupListTracks.gameObject.SetActive(_eGameMode == SolleNixMode.SPEED);
        m_Label_AllTrack.gameObject.SetActive(false);
    }

    /// <summary>
    /// 팝업 리스트 초기 세팅
    /// </summary>
    private void InitializeTrackList()
    {
        // Appends to the track lists without clearing them, so it relies on InitializeRanking
        // having cleared them. Key 0 is skipped because it is the item-mode entry.
        foreach (int key in m_dicTrackRewardInfo.Keys)
        {
            if (key > 0)
            {
                m_trackIDList.Add(key);
                string name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(key, KEY_ITEMDB.s_Name.ToString());
                name = name.Split('[')[0];
                m_trackNameList.Add(name);
                // The first positive key found becomes the default speed track, and only while no
                // default has been set, so later calls keep the earlier choice.
                if (m_trackNameList.Count == 1 && m_nDefaultTrackID == 0)
                {
                    m_nDefaultTrackID = key;
                }
            }
        }

        // Fills the popup from the lists and points its selection callback at SelecteTrackRanking.
        // The current-condition label is reset to its default scale and all-tracks text.
        SetReAddItemList();
        m_popupListTracks.SetCallFunction = "SelecteTrackRanking";
        m_popupListTracks.txt_current_condition.transform.localScale = m_popupListTracks.GetDefaultCurrentConditionScale;
        ZpUIHelper.AutoUILabelResize(m_popupListTracks.txt_current_condition, ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_All_Track"));
    }

    /// <summary>
    /// 트랙 선택
    /// </summary>
    private void SelecteTrackRanking(int _nType, int _nTrackID)
    {
        // Resets any background changes made for the track button before handling the selection.
        SelecteTrackRankingChageBg(true);
        // Picks are ignored outside speed mode and when the same track is picked again, so no
        // duplicate request is sent.
        if (m_eRankingMode == SolleNixMode.SPEED && m_nSelectedTrackID != _nTrackID)
        {            
            m_bRefreshRankingList = true;
            m_nSelectedTrackID = _nTrackID;
            m_nFocusIndex = ZpRanking_Friends.NONE_FOCUS_INDEX;
            m_dragPanelEx.m_eFocusStartViewPos = UIDraggablePanel.eViewPosition.HIGHT;

            SetReAddItemList();
            // Asks for the new track's list from the top, with focus index 0, and with the view
            // anchored at the top.
            SendRqRankingList(m_eRankingMode, 0, m_nSelectedTrackID);
        }
    }

    private void SetRankingList(List<tagRankingProfileInfo> _friendsRankingList, int _nMyRankingIndex, int _nFocusIndex)
    {
        if (_friendsRankingList == null)
        {
            return;
        }

        //  Clear ContentData
        ClearRankingList();
        // The list is cleared first, so each response replaces the shown rows. A null input
        // returns early and keeps the old rows.
        for( int i = 0; i < _friendsRankingList.Count; ++i)
        {
            ZpParameter rankingInfo = new ZpParameter(_friendsRankingList[i], _nMyRankingIndex);
            m_rankingList.Add(rankingInfo);
        }

        // 포커스 위치 결정 
        if (_nMyRankingIndex == _nFocusIndex)   // 내 위치
        {
            // When the focus row is the player's own index, the view centres on it. Otherwise the
            // anchor chosen by the caller stays in place.
            m_dragPanelEx.m_eFocusStartViewPos = UIDraggablePanel.eViewPosition.MIDDLE;
        }
      
        // UIDraggablePanel 이 Init 할때 ZpUIDraggablePanelEx.delegateSetContent가 불리고
        // 객체 하나를 넘겨 주는데 그 객체에 IsHideEmptyChild(bool) = true 에 따른 false는 타이밍이 안 맞아 활성화 되지 않고 false된 채로 리턴된다.  
        // 찾아본 결과, Warp함수를 이용하며 타이밍을 맞추는 방법을 사용한다
        // Warp 함수는 좌표에 따라 컨텐츠들이 지워졌다 새로 생성될 수 있어 총 객체 최대 는 (갯수 * 2)개 까지는 생성 될 수 있다.
        // 이런 문제점을 방지하기 위해 직접 초기화 시킨다. 

        Vector3 originalScale = m_objMove.transform.localScale;
        // The scale of m_objMove is set to one only while the panel builds its items, and the
        // saved scale is put back right after.
        m_objMove.transform.localScale = Vector3.one;
        m_dragPanelEx.Initialize(m_rankingList.Count, SetRankingListElement, _nFocusIndex);

        m_objMove.transform.localScale = originalScale;
        
        // The empty-ranking message is shown only when no rows were built.
        NGUITools.SetActiveSelf(m_objEmptyRankRoot, (m_rankingList.Count < 1));

    }

    void SetRankingListElement(ZpUIDraggablePanelEx.GridContents _contents, int _nIndex)
    {
        // Rows are filled lazily by the panel. A row whose content object is missing is left as it
        // is.
        if (m_rankingList != null && m_rankingList.Count > 0 && _contents.contents != null)
        {
            _contents.contents.Initialize(m_rankingList[_nIndex]);
        }
    }

    private void ClearRankingList()
    {
        m_rankingList.Clear();
    }

    private tagRankingProfileInfo GetRankingInfo(int _nIndex)
    {
        // The index is clamped into the list, so passing m_rankingList.Count returns the last row.
        // The cast expects the profile as element 0 of the ZpParameter.
        return (tagRankingProfileInfo)m_rankingList[Mathf.Clamp(_nIndex, 0, m_rankingList.Count - 1)][0];
    }

    void SetMyRewardItem(string _strPath)
    {
        m_textureCurrentMyRewardItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(_strPath);
        // The icon is hidden when the texture fails to load.
        if ( m_textureCurrentMyRewardItem.mainTexture == null )
        {
            NGUITools.SetActiveSelf(m_textureCurrentMyRewardItem.gameObject, false);
        }
    }

    private void SendRqRankingList(SolleNixMode _eGameMode, int _nStandardRanking, int _nTrackID)
    {
        // Cancels any pending drag paging so it cannot fire a second request after this one.
        StopCoroutine("CoroutineDragFinished");

        if (ZpGlobals.UsingNetwork)
        {
            // With current ranking data, the list request is sent and m_bReceivePacket stays false
            // until the matching response handler runs.
            if (!IsNeedUpdateRankingInfo())
            {
                m_bReceivePacket = false;
                m_bWaitingUpdateRanking = false;
                ZpGlobals.Network.SendTCP_RqFriendsRankingList(_eGameMode, _nStandardRanking, _nTrackID);
            }
            else
            {
                // With stale data, a refresh is requested instead, and the current mode's handler
                // is called with null so the list is redrawn from cached data at once.
                SendRqRefreshRankingInfo();
                if (_eGameMode == SolleNixMode.ITEM)
                {
                    NET_RANKLIST_ITEMMODE(null);
                }
                else
                {
                    NET_RANKLIST_SPEEDMODE(null);
                }
            }
        }
    }

    /// <summary>
    /// 랭킹 리프레시 요청
    /// </summary>
    private void SendRqRefreshRankingInfo()
    {
        // Skipped while a retry is already scheduled, because CoroutineRefreshRankingInfo sends
        // its own request when it finishes waiting.
        if (!m_bWaitingUpdateRanking)
        {
            ZpGlobals.Network.SendTCP_RqRankingTrackListWithRewardInfo();
        }
    }

    private void OnDragFinished(UIDraggablePanel _dragPanel)
    {
        // A non-zero y offset means the list was dragged past its top or bottom edge, and the sign
        // tells which edge.
        Vector3 constraint = m_dragPanelEx.panel.CalculateConstrainOffset(m_dragPanelEx.bounds.min, m_dragPanelEx.bounds.max);

        // Paging starts only when no request is pending and the network is in use.
        if (m_bReceivePacket && ZpGlobals.UsingNetwork && constraint.y != 0)
        {            
            StopCoroutine("CoroutineDragFinished");
            StartCoroutine("CoroutineDragFinished", constraint.y);
        }
    }

    /// <summary>
    /// 업데이트에 따라 변경되었는지 여부 반환
    /// </summary>
    private bool IsNeedUpdateRankingInfo()
    {
        return ZpGlobals.SceneM.MainMenuScene.Lobby.IsNeedUpdateRankingInfo();
    }
    
    // 드래그가 끝난 후에 불러지는 코루틴
    private IEnumerator CoroutineDragFinished(float _fConstraint)
    {
        // Waits until the drag momentum has run out so the request is not sent while the list is
        // still moving.
        while (m_dragPanelEx.currentMomentum.magnitude > 0.0f)
        {
            yield return null;
        }

        if (_fConstraint > 0.0f)            //Move to up 드래그
        {
            m_dragPanelEx.m_eFocusStartViewPos = UIDraggablePanel.eViewPosition.HIGHT;
            // Paging up focuses one rank above the first shown row, but never below 1. Example: a
            // first row of index 101 gives 100, and index 1 gives 1.
            m_nFocusIndex = Mathf.Max(1, GetRankingInfo(0).nIndex - 1);
            SendRqRankingList(m_eRankingMode, m_nFocusIndex, m_nSelectedTrackID);
        }
        else if (_fConstraint < 0.0f)       // 아래 드래그
        {
            m_dragPanelEx.m_eFocusStartViewPos = UIDraggablePanel.eViewPosition.LOW;
            // Paging down focuses on the last shown row's index, capped at m_nTotalRankingList.
            m_nFocusIndex = Mathf.Min(GetRankingInfo(m_rankingList.Count).nIndex, m_nTotalRankingList);
            SendRqRankingList(m_eRankingMode, m_nFocusIndex, m_nSelectedTrackID);
        }
    }

    private IEnumerator CoroutineRemainTime(long _refreshTick)
    {
        string strD_Day = ZpGlobalText.Instance.GetString("Ranking_Reset_Day");
        string strRemainTime = string.Empty;
        // The stored value is read as DateTime ticks and compared against ZpRealTime.NowRealTime
        // once per second.
        System.DateTime refreshTime = new System.DateTime(_refreshTick);

        while (true)
        {
            System.TimeSpan ts = refreshTime.Subtract(ZpRealTime.NowRealTime());//차이 남은 TIME

            // At least one whole day left uses the localized day format with days, hours and
            // minutes. Example: 2 days 3 h 4 min passes 2, 3, 4.
            if (ts.Days > 0)
            {
                strRemainTime = string.Format(strD_Day, ts.Days, ts.Hours, ts.Minutes);
            }
            else
            {
                // Under a day the display is hh:mm:ss, for example 05:07:09.
                strRemainTime = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
            }

            // Once the reset time has passed, the display is fixed at 00:00:00, a refresh is
            // requested, and the timer ends. RefreshUI starts it again.
            if (ts.TotalSeconds <= 0)
            {
                ZpUIHelper.AutoUILabelResize(m_labelRemainTime, string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0));
                SendRqRefreshRankingInfo();
                break;
            }

            ZpUIHelper.AutoUILabelResize(m_labelRemainTime, strRemainTime);

            yield return new WaitForSeconds(1.0f);
        }
    }

    private IEnumerator CoroutineRefreshRankingInfo()
    {
        ZpLog.Normal(ZpLog.E_Category.Ranking, "** Ranking refresh waiting - false"); 
        // Setting this flag first blocks SendRqRefreshRankingInfo while the 5-second wait runs.
        // SetRankingTrackRewardInfo clears it when the result arrives.
        m_bWaitingUpdateRanking = true;
        yield return new WaitForSeconds(5f);
        ZpGlobals.Network.SendTCP_RqRankingTrackListWithRewardInfo();

    }

    /// <summary>
    /// 친구 아이템모드 랭킹 정보 수신
    /// </summary>
    private void NET_RANKLIST_ITEMMODE(PacketCSRsSocialItemRaceRank _rankInfo)
    {
        // The first response triggers the one-time setup. Later calls do nothing because of
        // m_bStart.
        InitializeRanking(ZpGlobals.PlayerM.RankingBaseInfo);

        // The popup becomes visible here, when the first item-mode ranking is applied.
        NGUITools.SetActiveSelf(gameObject, true);

        m_bReceivePacket = true;
        m_eRankingMode = SolleNixMode.ITEM;
        // Item mode always uses the fixed key, so the item list and its cached UI info share the
        // same track ID.
        m_nSelectedTrackID = ZpRanking_Friends.ITEMMODE_TRACKID;

        SocialItemRank[] socialRankingInfo = _rankInfo != null ? _rankInfo.ItemRankList : null;
        SocialRankUIInfo socialRankingUiInfo = _rankInfo != null ? _rankInfo.UIInfo : null;

        // A null packet, as sent by SendRqRankingList on stale data, or an empty list falls back
        // to cached UI info. If none is cached, a new empty SocialRankUIInfo is used so the fields
        // below can still be read.
        if (socialRankingInfo == null || socialRankingInfo.Length < 1)
        {
            socialRankingUiInfo = ZpGlobals.PlayerM.GetFriendsRankingUIinfo(m_nSelectedTrackID);
            if (socialRankingUiInfo == null)
            {
                socialRankingUiInfo = (_rankInfo != null) ? _rankInfo.UIInfo : null;
            }

            if (socialRankingUiInfo == null)
            {
                socialRankingUiInfo = new SocialRankUIInfo();
            }
        }
        else
        {
            // Only non-empty responses update the cached UI info that RefreshUI reads below.
            ZpGlobals.PlayerM.SetFriendsRankingUIinfo(m_nSelectedTrackID, socialRankingUiInfo);
        }

        // Filled by the list builder through ref and passed to SetRankingList as the focus index.
        // It stays -1 when the builder does not change it.
        int gotoRankingInfo = -1;
        List<tagRankingProfileInfo> friendsRankingList
            = ZpGlobals.PlayerM.SetSocialFriendsItemModeRankingList(m_nSelectedTrackID, socialRankingInfo, m_nFocusIndex, -1,
            MAX_UPDATE_RANKING_COUNT, socialRankingUiInfo.PlayCount + ((socialRankingUiInfo.UserRank < 1) ? 0 : 1), ref gotoRankingInfo);

        SetRankingList(friendsRankingList, ZpGlobals.PlayerM.GetMyRankIndex(m_nSelectedTrackID), gotoRankingInfo);

        // The UI info is read back from the cache so the summary uses the stored value, either
        // just saved or from an earlier response.
        socialRankingUiInfo = ZpGlobals.PlayerM.GetFriendsRankingUIinfo(m_nSelectedTrackID);
        RefreshUI(socialRankingUiInfo.UserRank, socialRankingUiInfo.PlayCount);

        ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking played friends count - " + m_nTotalRankingList);
        // Clearing this marks the request as handled. It is set true again before each new
        // request.
        m_bRefreshRankingList = false;
    }

    /// <summary>
    /// 친구 스피드모드 랭킹 정보 수신
    /// </summary>
    private void NET_RANKLIST_SPEEDMODE(PacketCSRsSocialSpeedRaceRank _rankInfo)
    {
        // Unlike the item handler, this one keeps m_nSelectedTrackID, so the list is built for the
        // track picked in the popup.
        InitializeRanking(ZpGlobals.PlayerM.RankingBaseInfo);

        m_bReceivePacket = true;
        m_eRankingMode = SolleNixMode.SPEED;

        m_popupListTracks.DeActiveList(true);

        SocialSpeedRank[] socialRankingInfo = _rankInfo != null ? _rankInfo.SpeedRankList : null;
        SocialRankUIInfo socialRankingUiInfo = _rankInfo != null ? _rankInfo.UIInfo : null;

        // Uses the same cache fallback as the item handler, keyed by the selected speed track.
        if (socialRankingInfo == null || socialRankingInfo.Length < 1)
        {
            socialRankingUiInfo = ZpGlobals.PlayerM.GetFriendsRankingUIinfo(m_nSelectedTrackID);
            if (socialRankingUiInfo == null)
            {
                socialRankingUiInfo = (_rankInfo != null) ? _rankInfo.UIInfo : null;
            }

            if (socialRankingUiInfo == null)
            {
                socialRankingUiInfo = new SocialRankUIInfo();
            }
        }
        else
        {
            ZpGlobals.PlayerM.SetFriendsRankingUIinfo(m_nSelectedTrackID, socialRankingUiInfo);
        }

        int gotoRankingInfo = -1;
        List<tagRankingProfileInfo> friendsRankingList
            = ZpGlobals.PlayerM.SetSocialFriendsSpeedModeRankingList(m_nSelectedTrackID, socialRankingInfo, m_nFocusIndex, -1,
            MAX_UPDATE_RANKING_COUNT, socialRankingUiInfo.PlayCount + ((socialRankingUiInfo.UserRank < 1) ? 0 : 1), ref gotoRankingInfo);

        SetRankingList(friendsRankingList, ZpGlobals.PlayerM.GetMyRankIndex(m_nSelectedTrackID), gotoRankingInfo);

        socialRankingUiInfo = ZpGlobals.PlayerM.GetFriendsRankingUIinfo(m_nSelectedTrackID);
        RefreshUI(socialRankingUiInfo.UserRank, socialRankingUiInfo.PlayCount);

        ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking played friends count - " + m_nTotalRankingList);
        m_bRefreshRankingList = false;
    }

    private void SetRankingTrackRewardInfo(bool _bSuccess)
    {
        // The result listener cancels any pending retry before deciding what to do with it.
        StopCoroutine("CoroutineRefreshRankingInfo");
        m_bWaitingUpdateRanking = false;

        // A refresh counts only if it succeeded and the lobby no longer reports stale data.
        // Otherwise another attempt is made after 5 seconds.
        if (_bSuccess && !IsNeedUpdateRankingInfo())
        {
            ZpLog.Normal(ZpLog.E_Category.Ranking, "## Ranking refresh success - true");
            // Cached friend rankings are cleared and m_bStart is reset so that InitializeRanking
            // reads the new base info and clears the track lists.
            ZpGlobals.PlayerM.ClearFriendsRankingInfo();
            m_bStart = false;

            InitializeRanking(ZpGlobals.PlayerM.RankingBaseInfo);
            // 트랙 리스트 초기화
            m_nDefaultTrackID = 0;            
            // m_nDefaultTrackID is reset to 0 first so the rebuilt list chooses a new default
            // track.
            InitializeTrackList();

            // The mode is reset to NONE so the tab handler's same-mode check passes and the active
            // tab reloads from the refreshed data.
            SolleNixMode tempMode = m_eRankingMode;
            m_eRankingMode = SolleNixMode.NONE;

            if (tempMode == SolleNixMode.ITEM)
            {
                PressButton_ItemModeTab();
            }
            else
            {
                PressButton_SpeedModeTab();
            }
        }
        else
        {
            // Retries after the 5-second wait in CoroutineRefreshRankingInfo.
            StartCoroutine("CoroutineRefreshRankingInfo");
        }
    }

    private void PressButton_ItemModeTab()
    {
        // Ignored while a request is pending or when item mode is already shown.
        if (!m_bReceivePacket) return;

        if(m_eRankingMode == SolleNixMode.ITEM) return;

        m_checkBoxItemModeRankTab.isChecked = true;

        if (ZpGlobals.UsingNetwork)
        {
            m_bRefreshRankingList = true;
            m_nFocusIndex = ZpRanking_Friends.NONE_FOCUS_INDEX;
            m_dragPanelEx.m_eFocusStartViewPos = UIDraggablePanel.eViewPosition.HIGHT;
            // Item mode always requests the fixed key from the top of the list.
            SendRqRankingList(SolleNixMode.ITEM, 0, ZpRanking_Friends.ITEMMODE_TRACKID);
        }
    }

    /// <summary>
    /// 스피드모드 랭킹탭 버튼 클릭
    /// </summary>
    private void PressButton_SpeedModeTab()
    {
        if (!m_bReceivePacket) return;

        // Ignored while a request is pending or when speed mode is already shown.
        if(m_eRankingMode == SolleNixMode.SPEED) return;

        m_checkBoxSpeedModeRankTab.isChecked = true;

        if (ZpGlobals.UsingNetwork)
        {
            m_bRefreshRankingList = true;
            // Switching to speed mode always starts at the default track, not at the last track
            // picked.
            m_nSelectedTrackID = m_nDefaultTrackID;
            m_nFocusIndex = ZpRanking_Friends.NONE_FOCUS_INDEX;
            m_dragPanelEx.m_eFocusStartViewPos = UIDraggablePanel.eViewPosition.HIGHT;

            // The popup is rebuilt before the request so its selection matches the default track.
            SetReAddItemList();
            SendRqRankingList(SolleNixMode.SPEED, 0, m_nDefaultTrackID);
        }
        
    }

    private void SetReAddItemList()
    {
        // Passes the parallel ID and name lists, the current selection and the row prefab name to
        // the popup.
        m_popupListTracks.InitPopupTrackList(m_nSelectedTrackID, m_trackIDList.ToArray(), m_trackNameList.ToArray(), "PrefabRanking_TrackPopupListItem");
    }    
    private void ButtenTrackRanking()
    {
        SelecteTrackRankingChageBg(m_bButtonTrackBg);
        
    }
    void SelecteTrackRankingChageBg(bool b_on)
    {
    }

    #region Tutorial
    private void PressButton_ShowManual()
    {        
        // Restarts the ranking manual with an extra true argument. ShowEndAction starts the same
        // manual without it.
        ZpGlobals.TutorialSystem.StartTutorial_Manual(eTutorial_ManualType.MANUAL_LOBBY_RANKING, true);
    }

    private void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
    {
        if (_eManualType == eTutorial_ManualType.MANUAL_LOBBY_RANKING)
        {
            // Only the ranking manual's steps 1 and 2 are handled, and other manuals or steps are
            // ignored.
            switch (_nStep)
            {
                case 1:
                    // Both tab checkboxes are switched into highlight state only while their
                    // shared parent is sent, then switched back, keeping their checked state.
                    m_checkBoxItemModeRankTab.SetHighLightUIInfo(true, m_checkBoxItemModeRankTab.isChecked);
                    m_checkBoxSpeedModeRankTab.SetHighLightUIInfo(true, m_checkBoxSpeedModeRankTab.isChecked);

                    ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[] { m_checkBoxItemModeRankTab.transform.parent.gameObject });

                    m_checkBoxItemModeRankTab.SetHighLightUIInfo(false, m_checkBoxItemModeRankTab.isChecked);
                    m_checkBoxSpeedModeRankTab.SetHighLightUIInfo(false, m_checkBoxSpeedModeRankTab.isChecked);
                    break;

                // Step 2 highlights the countdown area, the player's rank block and the reward
                // list together.
                case 2:
                    ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[] {
                   m_labelRemainTimeTitle.transform.parent.gameObject, m_objMyRankInfoRoot, m_objRewardListRoot});
                    break;
            }
        }
    }
    #endregion
}
