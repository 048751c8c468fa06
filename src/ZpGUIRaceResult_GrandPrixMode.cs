/*
 * Shows the grand prix standings after a career race. One rank slot per vehicle is spawned into a
 * grid, filled with cumulative points and records, and ordered by points, with the lower record
 * breaking ties. ShowResult first places the slots by the previous standings, then
 * CoroutineResultAction animates them. On the first track the points count up in place; on later
 * tracks CoroutineCombineResultAction loads the new scores, counts them up, re-sorts and tweens
 * each slot to its new row. Buttons and child colliders stay disabled while this runs, and the
 * Next, Retry and Exit handlers then continue the grand prix, replay the track, show the final
 * career result or leave to the world map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGUIRaceResult_GrandPrixMode : MonoBehaviour
{
    /// <summary>
    /// Number of decimal digits CoroutineDigitCount splits a value into, so values of up to 16
    /// digits are animated digit by digit.
    /// </summary>
    private const int m_ConstMaxDigit = 16;
    /// <summary>
    /// Delay in seconds between each step of the point count-up.
    /// </summary>
    private const float m_ConstDigitInterval = 0.01f;
    /// <summary>
    /// Factor the points label is scaled by while it counts, before it returns to its saved scale.
    /// </summary>
    private const float m_ConstActionScale = 1.35f;

    private const string m_CareerResultPrefabName = "prefabCareerModeResult";
    private const string m_PrefabCareerGrandPrix_GridContents = "prefabCareerGrandPrixResult_GridContents";

    public TweenPosition m_TweenPosTitle;
    public TweenPosition m_TweenPosResult;
    public UISprite m_spriteBG;
    public UIButton m_btnNext;
    public UIButton m_btnExit;
    public UILabel mLabel_Next;
    public UILabel mLabel_Exit;
    public ZpUIDraggablePanelEx mDragPanel_PlayerList;
    public UIGrid mGrid_PlayerSlot;
    /// <summary>
    /// Object handed to the career manager as the grand prix condition guide target in
    /// ShowConditionGuide.
    /// </summary>
    public GameObject m_objConditionGuideRoot;

    private List<ZpGUIRaceResultGrandPrixRankSlot> mList_RankSlot;				// 리스트내 순위 슬롯 순서는 고정되어 있으며 Index = 유저넘버이다.
    private List<ZpGUIRaceResultGrandPrixRankSlot> mList_SortRankSlot;				// 순위 슬롯을 순위별로 정렬한 슬롯 리스트
    private Vector3[] m_PlayerRankPos;			// 플레이어 수 갯수 만큼 생성될 순위의 위치좌표
    private GameObject m_objTitle;
    private GameObject m_objResult;

    /// <summary>
    /// Set by EVENT_RACE_RESULT; when true every slot's time shows the retired text, and a fourth
    /// place plays the fallback rank sound.
    /// </summary>
    private bool m_IsRetired;
    /// <summary>
    /// Condition message received through EVENT_UI_CAREER_CONDITIONINFO; when non-empty, the
    /// later-track sequence broadcasts it instead of showing the condition guide.
    /// </summary>
    private string m_strConditionInfo = string.Empty;
    /// <summary>
    /// Set once Next or Retry runs, so a repeated press of either returns early.
    /// </summary>
    private bool m_bEnd = false;

    /// <summary>
    /// Start positions of the title and result tweens, captured in Start before the tweens are
    /// destroyed, and used by CoroutineShowFinalResult to slide both back out.
    /// </summary>
    private Vector3 m_vHidePosTitle;
    private Vector3 m_vHidePosResult;

    /// <summary>
    /// Allocates one rank position per vehicle known to the game manager at this point, which fixes
    /// how many slots ShowResult spawns, and hides the panel until ShowResult activates it. The
    /// three listener names match the handler methods EVENT_RACE_RESULT,
    /// EVENT_UI_CAREER_CONDITIONINFO and ExitGrandPrixRace defined below.
    /// </summary>
    private void Awake()
    {
        mList_RankSlot = new List<ZpGUIRaceResultGrandPrixRankSlot>();
        mList_SortRankSlot = new List<ZpGUIRaceResultGrandPrixRankSlot>();
        m_PlayerRankPos = new Vector3[ZpGameGlobals.m_ScriptGM.m_dicVehicles.Count];

        m_spriteBG.alpha = 0.0f;
        HideResult();

        ZpEventListener.AddListener("EVENT_RACE_RESULT", this);
        ZpEventListener.AddListener("EVENT_UI_CAREER_CONDITIONINFO", this);
        ZpEventListener.AddListener("ExitGrandPrixRace", this);
    }

    private void Start()
    {
        // The tweens' from values must be read here, because CoroutineResultAction later destroys
        // both tween components; their game objects are cached for the same reason.
        m_vHidePosTitle = m_TweenPosTitle.from;
        m_vHidePosResult = m_TweenPosResult.from;

        m_objTitle = m_TweenPosTitle.gameObject;
        m_objResult = m_TweenPosResult.gameObject;

        int nCareerTrackIndex = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.GetCurrentTrackIndex();
        int nCareerTrackLength = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.GetTrackLength();
        // On the last track (current index + 1 equals the track count, e.g. index 3 of 4) the Next
        // label gets the last-track text instead of the normal continue text.
        ZpUIHelper.AutoUILabelResize(mLabel_Next, ZpGlobalText.Instance.GetString(nCareerTrackIndex + 1 == nCareerTrackLength ? "Grandprix_LastTrack_Result_Continue" : "Stop_Continue"), true);
        ZpUIHelper.AutoUILabelResize(mLabel_Exit, ZpGlobalText.Instance.GetString("Stop_Exit"), true);
    }

    private void OnDestroy()
    {
        // Drops every registration made in Awake so no event reaches a destroyed object.
        ZpEventListener.RemoveListener(this);
    }

    public void HideResult()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// 그랑프리 리슽트 창을 보여준다.
    /// </summary>
    public void ShowResult()
    {
        // Without a current career stage nothing is built and the panel stays hidden.
        CareerStageInfo careerinfo = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo;
        if (careerinfo == null)
        {
            return;
        }

        #region 그리드 컨텐츠 생성 및 순위 위치 좌표 연산
        // Spawns one slot prefab under the grid for each rank position; mList_RankSlot keeps them
        // in player slot order.
        for (int nIndex = 0; nIndex < m_PlayerRankPos.Length; ++nIndex)
        {
            GameObject RankSlotObject = zpPrefabLoadUtil.PrefabLoad(mGrid_PlayerSlot.transform.gameObject, zpPrefabLoadUtil.kPathGridContents + m_PrefabCareerGrandPrix_GridContents);
            ZpGUIRaceResultGrandPrixRankSlot ARankSlot = RankSlotObject.GetComponent<ZpGUIRaceResultGrandPrixRankSlot>();
            mList_RankSlot.Add(ARankSlot);
        }

        for (int nIndex = 0; nIndex < mList_RankSlot.Count; ++nIndex)
        {
            // Rows go downward by one cell height: with a cellHeight of 80, rank positions are y =
            // 0, -80, -160 and so on. mList_SortRankSlot starts as a copy in slot order and is
            // reordered by SortPlayerSlot.
            float nDragYMove = mGrid_PlayerSlot.cellHeight * -1.0f;
            m_PlayerRankPos[nIndex] = new Vector3(0.0f, nDragYMove * nIndex, 0.0f);
            mList_SortRankSlot.Add(mList_RankSlot[nIndex]);
        }
        #endregion

        #region 순위 슬롯 데이타 추가
        // Scores are keyed by player slot: Key is the cumulative point total and Value the record
        // used to break ties. This first fill with current totals only decides widget depths; the
        // values are overwritten with the previous totals below.
        Dictionary<int, KeyValuePair<int, float>> dicScoreResult = ZpSingleton<ZpCareerManager>.instance.GetGrandPrixConditionData().GetScoreResult();
        for (int nIndex = 0; nIndex < ZpGameGlobals.m_ScriptGM.m_dicVehicles.Count; ++nIndex)
        {
            ZpVehicleBase AVehicle = ZpGameGlobals.m_ScriptGM.m_dicVehicles[nIndex];
            ZpGUIRaceResultGrandPrixRankSlot ARankSlot = mList_RankSlot[AVehicle.m_PlayerSlot];

            ARankSlot.m_nPoint = dicScoreResult[AVehicle.m_PlayerSlot].Key;
            ARankSlot.m_fRecord = dicScoreResult[AVehicle.m_PlayerSlot].Value;
        }

        // 누적점수에 의한 정렬 및 리빌드
        SortPlayerSlot();
        mDragPanel_PlayerList.SetContentsCount();

        // 자식 UIWidget의 뎁스가 역순으로 정렬되어야 하므로 Sort-> SetContentsCount -> Depth의 순서로 실행되어야 한다.
        int nItemDepthMax = (mList_SortRankSlot.Count * 4) + 2;
        // Each slot gets a block of 4 depths, highest for the leader: with 8 slots, the first
        // sorted slot gets 34, the next 30, down to 6 for last place.
        foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
        {
            SortRankSlot.SetUIWidgetDepth(nItemDepthMax);
            nItemDepthMax -= 4;
        }
        #endregion
        #region Prev Slot 셋팅
        int nTrack = careerinfo.track.GetCurrentTrackIndex();
        int nTrackLength = careerinfo.track.GetTrackLength();
        Dictionary<int, KeyValuePair<int, float>> dicPrevScore = ZpSingleton<ZpCareerManager>.instance.GetGrandPrixConditionData().GetPrevScoreResult();

        // With no previous scores the method returns here, before the panel is activated or the
        // animation is started.
        if (dicPrevScore == null) return;

        // Second pass fills the visible fields. Local vehicles are flagged as the player slot,
        // which later decides the scroll target and the rank sound. AI pictures are chosen by the
        // vehicle's position in the vehicle dictionary, not by its player slot.
        for (int nIndex = 0; nIndex < ZpGameGlobals.m_ScriptGM.m_dicVehicles.Count; ++nIndex)
        {
            ZpVehicleBase AVehicle = ZpGameGlobals.m_ScriptGM.m_dicVehicles[nIndex];
            ZpGUIRaceResultGrandPrixRankSlot ARankSlot = mList_RankSlot[AVehicle.m_PlayerSlot];

            // 프로필 사진
            if (AVehicle.IsVehicleLocal())
            {
                ARankSlot.mb_PlayerUser = true;
                ARankSlot.SetPlayerPicture(AVehicle.m_ThumbnailIndex, AVehicle.m_Thumbnail);
            }
            else
            {
                ARankSlot.SetAIPicture(nIndex);
            }

            // 닉네임.	
            ARankSlot.m_Nicknames.text = AVehicle.m_NickName;

            // 기록 
            ARankSlot.m_Times.text = (m_IsRetired) ? ZpGlobalText.Instance.GetString("Ingame_Result_Retired") : ZpUtility.RecordTimeToString(AVehicle.m_FinalRecord);

            // 포인트
            ARankSlot.m_nPoint = dicPrevScore[AVehicle.m_PlayerSlot].Key;
            ARankSlot.m_fRecord = dicPrevScore[AVehicle.m_PlayerSlot].Value;
            // On the first track the label starts at "0" so the count-up in CoroutineResultAction
            // begins from zero; on later tracks it shows the previous total until
            // CoroutineCombineResultAction counts up to the new one.
            ARankSlot.m_Points.text = nTrack == 0 ? "0" : ZpUIHelper.GetValueToCommaNumber(ARankSlot.m_nPoint);
        }

        // 누적점수에 의한 정렬
        SortPlayerSlot();

        // nUserIndex ends as the 1-based rank of the last slot flagged as the local player, or 0
        // if none is flagged.
        int nUserIndex = 0;		// 유저 인덱스
        int nCountUpList = 0;
        foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
        {
            // Slots are placed directly at their previous-standing rows, and m_NewRank and m_Rank
            // both get the same 1-based rank.
            SortRankSlot.transform.localPosition = m_PlayerRankPos[nCountUpList];
            ZpGUIRaceResultGrandPrixRankSlot ARankSlot = SortRankSlot;
            ARankSlot.m_NewRank = ++nCountUpList;
            ARankSlot.m_Rank = ARankSlot.m_NewRank;

            // Names end in the 1-based rank, e.g. "_3" for third place.
            SortRankSlot.name = "prefabCareerGrandPrixResult_GridContents(Clone)_" + nCountUpList.ToString();

            if (SortRankSlot.mb_PlayerUser)
            {
                nUserIndex = nCountUpList;
            }
        }

        mGrid_PlayerSlot.Reposition();
        #endregion

        NGUITools.SetActive(gameObject, true);

        // Starts the animation with the player's rank in the previous standings as the scroll
        // target.
        StartCoroutine("CoroutineResultAction", nUserIndex);
    }

    /// <summary>
    /// 순위 화면의 누적점수의 의한 정렬기능을 수행한다.
    /// </summary>
    private void SortPlayerSlot()
    {
        // Orders by points, highest first; for equal points the lower m_fRecord comes first,
        // because negating S2.CompareTo(S1) gives ascending order. Example: 30 points/95.2 and 30
        // points/91.0 sort as 91.0 then 95.2, both after a 40-point slot.
        mList_SortRankSlot.Sort((ZpGUIRaceResultGrandPrixRankSlot S1, ZpGUIRaceResultGrandPrixRankSlot S2) =>
        {
            int nRet = S2.m_nPoint.CompareTo(S1.m_nPoint);
            if (nRet == 0)
            {
                nRet = -S2.m_fRecord.CompareTo(S1.m_fRecord);
            }
            return nRet;
        });
    }

    /// <summary>
    /// 순위화면 및 문제 보여주기의 대한 기능을 코루틴으로 수행한다.
    /// </summary>
    /// <param name="_nUserSlot">플레이어 순위</param>
    /// <returns>IEnumerator</returns>
    private IEnumerator CoroutineResultAction(int _nUserSlot)
    {
        // Set true for the whole sequence; it is reset to false only at the end of
        // CoroutineCombineResultAction on a non-final track.
        ZpGUIRaceResult_CareerMode.IsPlayingCareerResult = true;

        // 연출 중에는 버튼을 클릭할 수 없도록 설정
        SetButtonEnable(false);

        // Fades the background in over 0.4 s; the 0.8 s wait below lets it finish first.
        TweenAlpha.Begin(m_spriteBG.gameObject, 0.4f, 1.0f);

        CareerStageInfo careerinfo = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo;
        int nTrack = careerinfo.track.GetCurrentTrackIndex();
        int nTrackLength = careerinfo.track.GetTrackLength();
        yield return new WaitForSeconds(0.8f);

        // Snaps title and result to their shown positions and removes both tween components; the
        // hide positions were saved in Start.
        m_TweenPosTitle.transform.localPosition = m_TweenPosTitle.to;
        m_TweenPosResult.transform.localPosition = m_TweenPosResult.to;

        Destroy(m_TweenPosTitle);
        Destroy(m_TweenPosResult);

        // 랭킹 보여주기
        foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
        {
            // Slots animate in sorted order, 0.1 s apart.
            SortRankSlot.ShowAnimation();
            yield return new WaitForSeconds(0.1f);
        }


        // 내 현재 순위가 보이지 않을경우 드래그하여 보여주기 (순위 화면은 이전 누적점수에 의한 순위이다. )
        int nUserSlot = _nUserSlot;
        // _nUserSlot is a 1-based rank. If it is at or beyond the number of visible rows, the list
        // scrolls: with 5 visible rows, rank 5 scrolls to index 1 (equality adds one) and rank 7
        // to index 2.
        int nViewCount = mDragPanel_PlayerList.GetViewItemCount;
        if (nUserSlot >= nViewCount)
        {
            yield return StartCoroutine(mDragPanel_PlayerList.DragMovingForIndex(nUserSlot - nViewCount + ((nUserSlot == nViewCount) ? 1 : 0), 0.8f));
        }

        // First track: there is no earlier total to move from, so points count up in place and the
        // slots keep the order placed in ShowResult.
        if (nTrack == 0)
        {
            yield return new WaitForSeconds(0.2f);

            // 포인트 숫자소리와 더불어 애니메이션 실행.
            foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
            {
                yield return StartCoroutine(CoroutineDigitCount(SortRankSlot.m_nPoint, SortRankSlot.m_Points));
            }

            // 결과효과음
            PlayRankSound(nUserSlot);

            // 포인트 + 리본 아이콘
            foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
            {
                SortRankSlot.RankAnimation();
                yield return new WaitForSeconds(0.1f);
            }

            // The guide is checked against the rank placed in ShowResult.
            ShowConditionGuide(nUserSlot);

            // 연출 끝났으므로 다시 버튼을 클릭할 수 있도록 설정
            SetButtonEnable(true);

            // 첫 트랙에서 토스트 연출 후 마지막 트랙은 `다음`버튼이 비활성화 되어 있어야하므로 INGAME_UI의 버튼의 활성여부 설정과의 순서로 인하여 여기서 초기화
            if (nTrack + 1 == nTrackLength)
            {
                // On the last track only Exit is turned back off after SetButtonEnable(true), and
                // IsPlayingCareerResult stays true on this branch.
                m_btnExit.isEnabled = false;
            }
        }
        else
        {
            // Later tracks: the combined sequence counts to the new totals and moves the slots to
            // their new rows.
            yield return StartCoroutine("CoroutineCombineResultAction", nUserSlot);
        }
    }

    /// <summary>
    /// [GrandPrixMode_3] 순위화면 및 결과 UI보여주기 연출 -> 문제 보여주기 -> 문제 결과 보여주기
    /// </summary>
    /// <param name="_nUserSlot">플레이어 순위</param>
    /// <returns>IEnumerator</returns>
    private IEnumerator CoroutineCombineResultAction(int _nUserSlot)
    {
        // Pauses 2 s on the previous standings before updating them.
        yield return new WaitForSeconds(2.0f);

        CareerStageInfo careerinfo = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo;
        if (careerinfo == null)
            yield return null;
        int nTrack = careerinfo.track.GetCurrentTrackIndex();
        int nTrackLength = careerinfo.track.GetTrackLength();

        // 새로운 포인트 획득은 없지만 포인트 숫자가 증가하듯이 표현하여 게임이 진행되었가는 느낌을 준다.
        Dictionary<int, KeyValuePair<int, float>> dicScoreResult = ZpSingleton<ZpCareerManager>.instance.GetGrandPrixConditionData().GetScoreResult();
        // New scores are applied only when there is one for every vehicle; otherwise the slots
        // keep their previous totals and order but still go through the move and ribbon steps.
        if (dicScoreResult != null && dicScoreResult.Count == ZpGameGlobals.m_ScriptGM.m_dicVehicles.Count)
        {
            // 포인트 데이타 갱신후 출력
            for (int nIndex = 0; nIndex < ZpGameGlobals.m_ScriptGM.m_dicVehicles.Count; ++nIndex)
            {
                ZpVehicleBase AVehicle = ZpGameGlobals.m_ScriptGM.m_dicVehicles[nIndex];
                ZpGUIRaceResultGrandPrixRankSlot ARankSlot = mList_RankSlot[AVehicle.m_PlayerSlot];

                ARankSlot.m_nPoint = dicScoreResult[AVehicle.m_PlayerSlot].Key;
                ARankSlot.m_fRecord = dicScoreResult[AVehicle.m_PlayerSlot].Value;
            }

            // 포인트 숫자소리와 더불어 애니메이션 실행.
            foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
            {
                // Counts each label up from 0 to the slot's new total, one slot after another in
                // the previous order; sorting happens only after every label has counted.
                yield return StartCoroutine(CoroutineDigitCount(SortRankSlot.m_nPoint, SortRankSlot.m_Points));
            }
            SortPlayerSlot();
        }

        // 계산된 순위로 위치 이동
        int nRank = 0;            // 순위
        int nUserIndex = 0;		// 유저 인덱스 (리스트 이동을 하기 위하여 필요하다.)
        // Assigns 1-based new ranks in sorted order and tweens each slot from where it stands to
        // its new row over 1 s; each finished tween calls RefreshPanel.
        foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
        {
            SortRankSlot.m_NewRank = nRank + 1;
            Vector3 vPos = m_PlayerRankPos[nRank++];
            // Better ranks get a more negative z: with 8 slots, rank 1 moves to z -70 and rank 8
            // to z 0.
            vPos.z -= ((mList_SortRankSlot.Count - SortRankSlot.m_NewRank) * 10.0f);
            TweenPosition ATweenPos = TweenPosition.Begin(SortRankSlot.gameObject, 1.0f, vPos);
            ATweenPos.method = UITweener.Method.EaseInOut;
            ATweenPos.from = SortRankSlot.transform.localPosition;
            ATweenPos.eventReceiver = gameObject;
            ATweenPos.callWhenFinished = "RefreshPanel";
            if (SortRankSlot.mb_PlayerUser)
            {
                // nRank has already been incremented, so this is the player's 1-based new rank.
                nUserIndex = nRank;
            }

            // 연출후 이름을 순위대로 되돌려 놓음
            SortRankSlot.name = "prefabCareerGrandPrixResult_GridContents(Clone)_" + nRank.ToString();
        }

        // 순위 효과음 재생
        PlayRankSound(nUserIndex);

        int nMoveIndex = int.MinValue;
        int nViewCount = mDragPanel_PlayerList.GetViewItemCount;
        // Scrolls when the player moves from a visible row to one below the view, from below the
        // view back into it, or further down while already below it. Example: with 5 visible rows,
        // previous rank 3 and new rank 7 give move index 2, and a drop from 6 to 8 gives 3.
        if ((_nUserSlot <= nViewCount && nUserIndex > nViewCount)
            || (_nUserSlot >= nViewCount && nUserIndex < nViewCount)
            || (_nUserSlot >= nViewCount && nUserIndex >= nViewCount && nUserIndex > _nUserSlot))
        {
            nMoveIndex = nUserIndex - nViewCount;
        }
        if (nMoveIndex != int.MinValue)
        {
            // Started without waiting, so the scroll runs alongside the ribbon animations below.
            StartCoroutine(mDragPanel_PlayerList.DragMovingForIndex(nMoveIndex, 0.8f));
        }
        // A condition message received earlier takes the place of the condition guide.
        if (string.IsNullOrEmpty(m_strConditionInfo) == false)
        {
            ZpEventListener.Broadcast("EVENT_UI_CAREER_CONDITIONINFO_MESSAGE", m_strConditionInfo, true);
        }
        else
        {
            ShowConditionGuide(nUserIndex);
        }

        // 리본 아이콘
        foreach (ZpGUIRaceResultGrandPrixRankSlot SortRankSlot in mList_SortRankSlot)
        {
            SortRankSlot.RankAnimation();
            yield return new WaitForSeconds(0.1f);

            // When there was no scroll, the panel is refreshed after each ribbon step.
            if (nMoveIndex == int.MinValue)
            {
                mDragPanel_PlayerList.panel.RefreshForceChanged();
            }
        }

        // 연출 끝났으므로 다시 버튼을 클릭할 수 있도록 설정
        SetButtonEnable(true);

        // 첫 트랙에서 포인트 연출 후 마지막 트랙은 `다음`버튼이 비활성화 되어 있어야하므로 INGAME_UI의 버튼의 활성여부 설정과의 순서로 인하여 여기서 초기화
        if (nTrack + 1 == nTrackLength)
        {
            // On the final track Exit stays disabled and IsPlayingCareerResult remains true;
            // otherwise the flag is cleared here.
            m_btnExit.isEnabled = false;
        }
        else
        {
            // 연출 끝났으므로 그랑프리 결과창 활성화
            ZpGUIRaceResult_CareerMode.IsPlayingCareerResult = false;
        }

    }

    /// <summary>
    /// Runs from PressButton_Next on the last track. It slides the title and result back to the
    /// positions saved in Start, loads the career result screen under this panel's parent, fades
    /// the background, writes the race results, shows the career result and then destroys this
    /// panel. If the loaded object has no ZpGUIRaceResult_CareerMode, only the slide-out runs and
    /// this panel stays.
    /// </summary>
    private IEnumerator CoroutineShowFinalResult()
    {
        TweenPosition tweenPos = TweenPosition.Begin(m_objTitle, 0.4f, m_vHidePosTitle);
        tweenPos.method = UITweener.Method.EaseOut;

        tweenPos = TweenPosition.Begin(m_objResult, 0.4f, m_vHidePosResult);
        tweenPos.method = UITweener.Method.EaseOut;

        ZpGUIRaceResult_CareerMode careerResult = zpPrefabLoadUtil.PrefabLoad(transform.parent.gameObject, zpPrefabLoadUtil.kPathPrefabs + m_CareerResultPrefabName).GetComponent<ZpGUIRaceResult_CareerMode>();

        yield return new WaitForSeconds(0.1f);

        if (careerResult != null)
        {
            TweenAlpha.Begin(m_spriteBG.gameObject, 0.4f, 0.0f);

            yield return new WaitForSeconds(0.4f);

            ZpGameGlobals.m_ScriptGM.WriteRaceResults();
            careerResult.ShowResult();

            yield return new WaitForSeconds(0.1f);
            Destroy(gameObject);
        }
    }

    #region 이벤트 함수
    /// <summary>
    /// 레이스가 완료되면 이벤트를 받아 레이스 완료했는지 여부의 Ret를 받아둔다.
    /// </summary>
    /// <param name="InRecord">타임레코드</param>
    /// <param name="IsRetired">레이스 리타이어 여부</param>
    public void EVENT_RACE_RESULT(float InRecord, bool IsRetired)
    {
        m_IsRetired = IsRetired;
    }

    /// <summary>
    /// Called when each slot's position tween ends, forcing the drag panel to redraw around the
    /// moved slots.
    /// </summary>
    private void RefreshPanel()
    {
        mDragPanel_PlayerList.panel.RefreshForceChanged();
    }

    #endregion

    #region private 함수
    // 경쟁전 결과창의 순위 효과음
    private void PlayRankSound(int _nRank)
    {
        // Ranks 1 to 4 each map to their own sound value; anything else, including 0 and a retired
        // fourth place, uses the last value.
        SOUND_FX sound = (SOUND_FX)((_nRank == 1) ? 242 : (_nRank == 2) ? 243 : (_nRank == 3) ? 244 : (_nRank == 4 && !m_IsRetired) ? 245 : 246);

        // Nothing plays when no sound controller is set.
        if (ZpGameGlobals.m_ScriptSC)
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(sound);
    }

    /// <summary>
    /// 숫자카운팅 사운드 연출
    /// </summary>
    /// <param name="InValue">끝값</param>
    /// <param name="InLabel">숫자라벨</param>
    /// <returns>IEnumerator</returns>
    private IEnumerator CoroutineDigitCount(int InValue, UILabel InLabel)
    {
        // The label scales up by m_ConstActionScale while counting and back to this saved scale at
        // the end.
        Vector3 AScaleLocal = InLabel.transform.localScale;
        TweenScale ATween = TweenScale.Begin(InLabel.gameObject, 0.1f, AScaleLocal * m_ConstActionScale);

        int AValueTotal = InValue;
        if (InValue > 0)
        {
            // Splits the value into decimal digits, least significant first, then raises each
            // digit from 0 to its target in turn and rebuilds the displayed number after every
            // step. Example: 205 gives digits 5, 0, 2; the display runs 0 to 5, shows 5 again for
            // the zero digit, then 5, 105 and 205, where the total is reached.
            int[] ArrayDigit = new int[m_ConstMaxDigit];
            int[] ArrayDigitDisplay = new int[m_ConstMaxDigit];
            for (int Index = 0; Index < ArrayDigit.Length; ++Index)
            {
                ArrayDigit[Index] = InValue % 10;
                ArrayDigitDisplay[Index] = 0;

                InValue = InValue / 10;
            }

            for (int Index = 0; Index < ArrayDigit.Length; ++Index)
            {
                int ACountCurrent = 0;
                int ACountTarget = ArrayDigit[Index];
                while (ACountCurrent <= ACountTarget)
                {
                    ArrayDigitDisplay[Index] = ACountCurrent;
                    ACountCurrent += 1;

                    int ADigitSum = 0;
                    for (int IndexDigit = 0; IndexDigit < ArrayDigitDisplay.Length; ++IndexDigit)
                    {
                        int ADicimalCurrent = Mathf.RoundToInt(Mathf.Pow(10.0f, IndexDigit));
                        ADigitSum += (ADicimalCurrent * ArrayDigitDisplay[IndexDigit]);
                    }

                    InLabel.text = ZpUIHelper.GetValueToCommaNumber(ADigitSum);

                    // The break only ends this digit's loop; each remaining zero digit re-shows
                    // the total and breaks again without waiting.
                    if (ADigitSum == AValueTotal)
                        break;

                    yield return new WaitForSeconds(m_ConstDigitInterval);
                }
            }
        }
        else
        {
            // Zero and negative values are shown at once without counting.
            InLabel.text = ZpUIHelper.GetValueToCommaNumber(AValueTotal);
        }

        // A zero total still waits 0.2 s before the scale returns.
        if (AValueTotal == 0)
        {
            // 숫자 못올림
            yield return new WaitForSeconds(0.2f);
        }

        // 마지막에 ScaleLocal로 해상도에 상관없이 커지는 경우를 위해서 원래 값으로 스케일 복귀
        TweenScale.Begin(InLabel.gameObject, 0.1f, AScaleLocal * 1.0f);
    }

    #endregion

    /// <summary>
    /// 연출시 결과창 버튼을 연출이 끝날때 까지 조작 못 하도록 설정한다.
    /// </summary>
    /// <param name="_bEnable"></param>
    public void SetButtonEnable(bool _bEnable)
    {
        // Both buttons and every collider under this panel are toggled together, so no child
        // element takes clicks while the sequence runs.
        m_btnNext.isEnabled = _bEnable;
        m_btnExit.isEnabled = _bEnable;

        // 결과창 UI만 체크하면 되기 때문에 RootResult오브젝트 내부의 콜라이더를 모두 찾아 호출한다.
        Collider[] arrCollider = GetComponentsInChildren<Collider>();
        foreach (Collider collider in arrCollider)
        {
            if (collider != null)
            {
                collider.enabled = _bEnable;
            }
        }
    }

    /// <summary>
    /// 나의 순위가 그랑프리 조건 순위보다 낮으면 조건 가이드를 표시한다.
    /// </summary>
    /// <param name="_nMyRank">나의 순위</param>
    private void ShowConditionGuide(int _nMyRank)
    {
        // nDigitResult is the required rank for the grand prix condition. The guide shows only
        // when the player's rank number is larger: with a required 3, rank 5 shows it and rank 3
        // does not.
        int nDigitResult = ZpSingleton<ZpCareerManager>.instance.GetConditionValueForUseDesc(ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.getConditionFromType(ConditionType.GRAND_PRIX));
        if (nDigitResult < _nMyRank)
        {
            ZpSingleton<ZpCareerManager>.instance.AddCareerModeConditionTarget(ConditionType.GRAND_PRIX, new GameObject[] { m_objConditionGuideRoot });

            Dictionary<GameObject, List<ConditionType>> dicConditionGuideInfo = ZpSingleton<ZpCareerManager>.instance.GetCareerModeConditionGuideInfo(ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_GrandPrix(), false, false);
            ZpSingleton<ZpCareerManager>.instance.InstantiateCareerModeConditionGuide(GetComponentInChildren<Camera>(), dicConditionGuideInfo);

            List<ZpCareerMode_ConditionGuide> listCareerModeConditionGuide = ZpSingleton<ZpCareerManager>.instance.ShowCareerModeConditionGuide(true, ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_GrandPrix());

            if (listCareerModeConditionGuide != null)
            {
                for (int nIndex = 0; nIndex < listCareerModeConditionGuide.Count; ++nIndex)
                {
                    ZpCareerMode_ConditionGuide ACareerModeConditionGuide = listCareerModeConditionGuide[nIndex];
                    // Each guide's text is used as a format string and filled with the required
                    // rank.
                    ACareerModeConditionGuide.SetText(string.Format(ACareerModeConditionGuide.Text, nDigitResult));
                }
            }
        }
    }

    /// <summary>
    /// 그랑프리 레이스를 나간다.
    /// </summary>
    private void ExitGrandPrixRace()
    {
        // Clears any condition guides before leaving the race.
        if (ZpSingleton<ZpCareerManager>.instance != null)
        {
            ZpSingleton<ZpCareerManager>.instance.RemoveAllConditionGuide();
        }
        EndCareerRace();
    }
    /// <summary>
    /// 결과창의 조건 가이드 표시 메시지.
    /// </summary>
    /// <param name="_strConditionInfo">조건 메시지</param>
    private void EVENT_UI_CAREER_CONDITIONINFO(string _strConditionInfo)
    {
        m_strConditionInfo = _strConditionInfo;
    }

    #region Call Back
    /// <summary>
    /// GP 결과의 마지막 세이브포인트 선택창에서 '커리어의 월드맵으로 가기' 버튼 Call Back.
    /// </summary>
    private void PressButton_GoCareerWorld()
    {
        // 멀티 플레이
        if (ZpGameGlobals.OnMultiPlay())
        {
            // In multiplay only the reward-done message is sent, and only when a network object
            // exists.
            if (ZpGlobals.Network)
            {
                ZpGlobals.Network.SendTCP_Reward_Done();
            }
        }
        // 싱글 플레이
        else
        {
            // Single play clears the player's room before entering the career mode scene.
            ZpGlobals.PlayerM.ClearRoom();

            if (ZpGlobals.SceneM)
            {
                ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.CAREER_MODE);
            }
        }
    }

    /// <summary>
    /// 그랑프리 레이스가 종료된다.
    /// </summary>
    private void EndCareerRace()
    {
        // 솔로 레이스를 마지막 트랙 이외에서 종료하면 솔로 레이스결과를 서버로 전송한다.
        CareerTrack track = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track;
        // The current result is sent to the server only when leaving before the last track.
        if (track.GetCurrentTrackIndex() + 1 < track.GetTrackLength())
        {
            ZpGlobals.Network.SendTCP_CareerModeRaceEndResult(ZpSingleton<ZpCareerManager>.instance.CurrentPlayEpisodStage, ZpSingleton<ZpCareerManager>.instance.GetCurrentCareerResultCompletedList(true), 0, 0f, null);
        }

        // If the app is set to shut down, the connection is closed and a quit dialog without a
        // close button is shown instead of returning to the world map.
        if (ZpGlobals.SceneM && ZpGlobals.SceneM.m_WillAppShutdown)
        {
            if (ZpGlobals.Network)
            {
                ZpGlobals.Network.DisconnectTCP(false);
            }
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
            ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit, ZpGlobals.SceneM.m_WillAppShutdownMessage, ZpGlobalText.Instance.GetString("Notice"), string.Empty);
        }
        else
        {
            ZpEventListener.Broadcast("NET_CAREER_ENTER_WORLDMAP");
        }
    }

    private void PressButton_Next()
    {
        if (m_bEnd)
            return;

        if (ZpSingleton<ZpCareerManager>.instance != null)
        {
            ZpSingleton<ZpCareerManager>.instance.RemoveAllConditionGuide();
        }

        m_bEnd = true;
        CareerStageInfo careerinfo = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo;
        int nTrack = careerinfo.track.GetCurrentTrackIndex();
        int nTrackLength = careerinfo.track.GetTrackLength();

        // On the last track the final career result is shown; otherwise the room's track is set to
        // the next track before NextGameStart is broadcast.
        if (nTrack + 1 == nTrackLength)
        {
            StartCoroutine("CoroutineShowFinalResult");
        }
        else
        {
            // 다음 트랙으로 가기
            ZpRoomData AOriginalRoomData = ZpGlobals.PlayerM.GetRoomData();
            AOriginalRoomData.m_TrackID = careerinfo.track.GetNextTrackID();
            ZpEventListener.Broadcast("NextGameStart");
        }
    }

    private void PressButton_Retry()
    {
        if (m_bEnd)
            return;

        if (ZpSingleton<ZpCareerManager>.instance != null)
        {
            ZpSingleton<ZpCareerManager>.instance.RemoveAllConditionGuide();
        }

        // Because m_bEnd is set first, a second press returns early, so RedoAddCurrentScore runs
        // at most once per panel.
        m_bEnd = true;
        // 현재 점수는 없어저서는 안되므로 기본데이타로 되돌리는 Redo
        ZpSingleton<ZpCareerManager>.instance.GetGrandPrixConditionData().RedoAddCurrentScore();

        // 다시하기
        ZpEventListener.Broadcast("NextGameStart");
    }
    private void PressButton_Exit()
    {
        // Exit is not guarded by m_bEnd; it only opens a yes/no dialog whose callback name matches
        // the ExitGrandPrixRace event registered in Awake.
        ZpPopupDialogBase.m_bForceStartClickPos = true;
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ExitGrandPrixRace", null,
          ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_GrandPrix_out_Popup_Desc"), ZpGlobals.s_ScriptCSVGlobalText.GetString("MessageBoxDefaultTitle"), null);
    }
    #endregion
    private void Update()
    {
        // 드래그 패널 최상단에 렌더링되기 때문에 카메라의 depth가 나중에 변경될때 Clip영역에 포함된 3DGeometry의 Depth를 2회 호출해야하므로
        // 1회 호출 후 Clip영역내에 속함
        mDragPanel_PlayerList.transform.localPosition = mDragPanel_PlayerList.transform.localPosition;
    }
}
