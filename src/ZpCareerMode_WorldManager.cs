using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps one map and one moving-object manager per episode, keyed by 1-based episode number. It
/// runs the focused episode's cloud and balloon coroutines and forwards stage calls to the stage
/// manager.
/// </summary>
public class ZpCareerMode_WorldManager : MonoBehaviour
{
    /// <summary>
    /// Seconds. This is the upper bound of the random start delay and also the fixed respawn delay.
    /// </summary>
    private const int m_nMoveMapObjDelay = 5;
    /// <summary>
    /// Coroutines are started by name, so prefix plus episode must equal a method name. For
    /// example, episode 2 gives "CoroutineMapObjMove_Episod_2".
    /// </summary>
    private const string m_strCoroutineMapObjMove = "CoroutineMapObjMove_Episod_";
    /// <summary>
    /// The episode number is appended. For example, episode 1 loads "prefabCareer_WorldMapObj_EP1".
    /// </summary>
    private const string m_strWorldObjPrefabName = "prefabCareer_WorldMapObj_EP";

    public ZpCareerMode_Player m_Player = null;
    public ZpCareerMode_StageManager m_StageMng = null;
    public ZpCareerMode_ReuseMapScroll m_MapScroll = null;
    public GameObject m_MapMovingObjParent = null;

    private bool m_bStartCareerMode = false;
    private bool m_bAddWorldMap = false;
    private int m_nFocusEpisod = 0;

    private List<ZpParameter> m_ListWorldMapInfo = new List<ZpParameter>();
    private Dictionary<int, ZpCareerMode_WorldMap> m_DicWorldMap = new Dictionary<int, ZpCareerMode_WorldMap>();
    private Dictionary<int, ZpCareerMode_WorldMapObjManager> m_DicMapObjMng = new Dictionary<int, ZpCareerMode_WorldMapObjManager>();

    /// <summary>
    /// Number of preset paths per type. Types missing here are moved with path count 0.
    /// </summary>
    private Dictionary<ZpCareerMode_WorldMapMoveObj.eMapObjType, int> m_DicMapObjMaxPathCount = new Dictionary<ZpCareerMode_WorldMapMoveObj.eMapObjType, int>();
    // 회전 테스트
    private float[] m_arrayMapObjMoveDuration = new float[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.NONE];

    private void Awake()
    {
        // These event names equal method names on this class. All of them are removed in
        // OnDestroy.
        ZpEventListener.AddListener("AddPlayerInWorldMap", this);
        ZpEventListener.AddListener("RemoveLastAddWorldMap", this);
        ZpEventListener.AddListener("MoveObjectInEpisod", this);

        m_DicMapObjMaxPathCount.Add(ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD, 2);
        m_DicMapObjMaxPathCount.Add(ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON, 3);

        // 회전 테스트
        for (int i = 0; i < (int)ZpCareerMode_WorldMapMoveObj.eMapObjType.NONE; ++i)
        {
            // Indexed by the enum's int value. Only CLOUD and BALLOON get durations; every other
            // slot stays 0.
            switch ((ZpCareerMode_WorldMapMoveObj.eMapObjType)i)
            {
                case ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD:
                    m_arrayMapObjMoveDuration[i] = 120.0f;
                    break;
                case ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON:
                    m_arrayMapObjMoveDuration[i] = 80.0f;
                    break;
            }
        }
        // Runs in Awake so the scroll and its contents exist before Start positions them.
        Initialize();
    }

    /// <summary>
    /// Positions the object managers created so far. It then polls each fixed step until
    /// SetIsCareerModeStart(true), and only after that starts the focus coroutines.
    /// </summary>
    private IEnumerator Start()
    {
        // 맵의 위치 설정
        foreach (int episod in m_DicWorldMap.Keys)
        {
            SetMapObjPosition(episod);
        }

        // Wait Throw SetIsCareerModeStart
        while (!m_bStartCareerMode) yield return new WaitForFixedUpdate();

        // m_nGetFocus is a zero-based index; SetFocusEpisod turns it into an episode number.
        SetFocusEpisod(m_MapScroll.m_nGetFocus);
    }

    private void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    #region public Method
    /// <summary>
    /// world map init
    /// </summary>
    public void Initialize()
    {
        // The moving-object parent is aligned with the scroll grid, so managers placed at a map's
        // localPosition overlay that map.
        m_MapMovingObjParent.transform.localPosition = m_MapScroll.m_Grid.transform.localPosition;

        // create asset manager.
        if (ZpGlobals.AssetManagerIsNull())
            gameObject.AddComponent<ZpAssetManager>();

        // init map scroll
        int maxEpisodCount = ZpSingleton<ZpCareerManager>.instance.MaxEpisodCount; // 스테이지 윈도우에 의해 자동으로 정해지는 최대값(보유량에 의한 값이 아님)
        // Episodes are 1-based while list indices are 0-based. Index 0 holds "Career_EP1" with
        // value 1.
        for (int i = 1; i <= maxEpisodCount; ++i)
        {
            string mapName = "Career_EP" + i.ToString();
            ZpParameter parm = new ZpParameter(mapName, i);
            m_ListWorldMapInfo.Add(parm);
        }

        // Callbacks, in order: fill a content slot, align its moving objects, and set the focus.
        m_MapScroll.Initialize(m_ListWorldMapInfo.Count, SetWorldMapContents, SetMapObjPosition, SetFocusEpisod, 0);
    }

    /// <summary>
    /// 스테이지 매니저 초기화
    /// </summary>
    /// <param name="_Target"></param>
    /// <param name="_nCurrentEpisod"></param>
    /// <param name="_nCurrentStage"></param>
    public void InitStageManager(GameObject _Target, int _nCurrentEpisod, int _nCurrentStage)
    {
        // Nothing happens when no stage manager is assigned.
        if (m_StageMng)
        {
            m_StageMng.Initialize(_nCurrentEpisod, _nCurrentStage);
            m_StageMng.SetStageButtonMessage(_Target, "PressButton_ShowStageWindow", false); // for BI
            m_StageMng.SetStageButtonMessage(_Target, "PressButton_SelectLockStage", true);
        }
    }

    /// <summary>
    /// 월드맵의 컨텐츠 설정
    /// </summary>
    /// <param name="_Contents"></param>
    /// <param name="_nIndex"></param>
    private void SetWorldMapContents(ZpCareerMode_ReuseMapScroll.GridContents _Contents, int _nIndex)
    {
        // Index to episode is +1. The old episode is read from the slot's previous index before it
        // is overwritten below. For example, a slot reused from index 4 to index 0 gives old
        // episode 5 and new episode 1.
        int nEpisod = _nIndex + 1;
        int nOldEpisod = _Contents.index + 1;

        ZpParameter Param = m_ListWorldMapInfo[_nIndex];
        _Contents.index = _nIndex;
        if (_Contents.obj)
        {
            // 월드맵 초기화
            ZpCareerMode_WorldMap WorldMap = _Contents.obj.GetComponent<ZpCareerMode_WorldMap>();
            if (WorldMap)
            {
                // A reused slot's map now belongs to this episode, so any earlier entry is
                // replaced.
                if (m_DicWorldMap.ContainsKey(nEpisod))
                {
                    m_DicWorldMap.Remove(nEpisod);
                }
                m_DicWorldMap.Add(nEpisod, WorldMap);
                WorldMap.Initialize(Param);
            }

            // 이동 오브젝트, 구름을 생성한다.
            if (!m_DicMapObjMng.ContainsKey(nEpisod))
            {
                // 에피소드 번호에 따른 이동 오브젝트 매니져
                m_DicMapObjMng.Add(nEpisod, zpPrefabLoadUtil.PrefabLoad(m_MapMovingObjParent, zpPrefabLoadUtil.kPathGridContents + m_strWorldObjPrefabName + nEpisod.ToString()).GetComponent<ZpCareerMode_WorldMapObjManager>());
                // Lets the manager tag its events with the episode, which MoveObjectInEpisod
                // filters on.
                m_DicMapObjMng[nEpisod].m_nSetEpisod = nEpisod; // 이벤트 처리를 위해
            }
        }

        // 동시에 2개의 이동 오브젝트 매니져를 켤 수 없으니 다른 에피소드의 이동 오브젝트는 숨김
        SetActiveAllMapObj(false, nOldEpisod);
        SetActiveAllMapObj(true, nEpisod);

        // 이벤트 및 재사용을 우려해 스테이지 윈도우의 에피소드 초점 설정.
        // 해당 구간이 없다면 이동 오브젝트는 생성되지 않고 이벤트도 처리되지 않는다.
        m_StageMng.SetFocusEpisod(nEpisod, nOldEpisod);
    }

    /// <summary>
    /// 코루틴을 통해 오브젝트를 이동시키는가?
    /// </summary>
    /// <param name="_bStart"></param>
    public void SetIsCareerModeStart(bool _bStart)
    {
        m_bStartCareerMode = _bStart;
    }

    /// <summary>
    /// 플레이어가 접한 오브젝트를 스크롤에 추가한다.
    /// </summary>
    /// <param name="_vPlayerPos"></param>
    public void AddPlayerInWorldMap(Vector3 _vPlayerPos)
    {
        // Remembers whether a map was added, so RemoveLastAddWorldMap removes only that map, and
        // only once.
        m_bAddWorldMap = m_MapScroll.AddContentsInPosition(_vPlayerPos);
    }

    /// <summary>
    /// 맨 마지막에 추가된 맵을 제거한다.
    /// </summary>
    private void RemoveLastAddWorldMap()
    {
        if (m_bAddWorldMap)
        {
            m_MapScroll.RemoveLast();
            m_bAddWorldMap = false;
        }
    }

    /// <summary>
    /// 에피소드 값을 초점으로 한다.
    /// </summary>
    /// <param name="_nEpisod"></param>
    private void SetFocusEpisod(int _nEpisod)
    {
        // Also stops the per-type respawn coroutines of the previous focus.
        StopAllCoroutines();
        // Index to episode is +1, clamped to 1..MaxEpisodCount. With 3 episodes, index 5 gives 3.
        m_nFocusEpisod = Mathf.Clamp(_nEpisod + 1, 1, ZpSingleton<ZpCareerManager>.instance.MaxEpisodCount);

        // 다른 이동 오브젝트 이벤트 해제
        string strCoroutine = m_strCoroutineMapObjMove + m_nFocusEpisod.ToString();
        StopCoroutine(strCoroutine);
        StartCoroutine(strCoroutine);
    }

    /// <summary>
    /// 오브젝트를 이동시킨다.
    /// </summary>
    /// <param name="_nEpisod"></param>
    /// <param name="_Type"></param>
    private void MoveObjectInEpisod(int _nEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType _Type)
    {
        // Events from managers of episodes that are not in focus are ignored.
        if (m_nFocusEpisod != _nEpisod) return;

        // For example, CLOUD gives "CoroutineMapObjMove_CLOUD". Stopping first keeps repeated
        // events from stacking respawns.
        string strCoroutine = "CoroutineMapObjMove_" + _Type.ToString();
        StopCoroutine(strCoroutine);
        StartCoroutine(strCoroutine);
    }

    /// <summary>
    /// 에피소드 1 지역의 오브젝트 이동을 코루틴으로 처리한다.
    /// </summary>
    private IEnumerator CoroutineMapObjMove_Episod_1()
    {
        // Episode 1 also starts its image animation at once, with duration 0, before the random
        // wait.
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.ANIMATION_IMAGE, 0, false);
        // Waits a random whole number of seconds, from 0 up to m_nMoveMapObjDelay.
        yield return new WaitForSeconds((float)NGUITools.RandomRange(0, m_nMoveMapObjDelay));
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD], false);
        // Balloons go out along their path and then come back along it in reverse.
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON], true);
    }

    /// <summary>
    /// 에피소드 2 지역의 오브젝트 이동을 코루틴으로 처리한다.
    /// </summary>
    private IEnumerator CoroutineMapObjMove_Episod_2()
    {
        yield return new WaitForSeconds((float)NGUITools.RandomRange(0, m_nMoveMapObjDelay));
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD], false);
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON], true);
    }

    /// <summary>
    /// 에피소드 3 지역의 오브젝트 이동을 코루틴으로 처리한다.
    /// </summary>
    private IEnumerator CoroutineMapObjMove_Episod_3()
    {
        yield return new WaitForSeconds((float)NGUITools.RandomRange(0, m_nMoveMapObjDelay));
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD], false);
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON], true);
    }

    /// <summary>
    /// 구름 패스 경로 이동을 코루틴으로 처리한다.
    /// </summary>
    private IEnumerator CoroutineMapObjMove_CLOUD()
    {
        // Respawn after a fixed delay, started when the focused episode reports a cloud as hidden.
        yield return new WaitForSeconds((float)m_nMoveMapObjDelay);
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.CLOUD], false);
    }

    /// <summary>
    /// 풍선 패스 경로 이동을 코루틴으로 처리한다.
    /// </summary>
    private IEnumerator CoroutineMapObjMove_BALLOON()
    {
        yield return new WaitForSeconds((float)m_nMoveMapObjDelay);
        Move(m_nFocusEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON, m_arrayMapObjMoveDuration[(int)ZpCareerMode_WorldMapMoveObj.eMapObjType.BALLOON], true);
    }

    //--------------------------------------------
    // 스테이지 매니저 처리 
    //--------------------------------------------

    /// <summary>
    /// 스테이지의 표시 여부 설정
    /// </summary>
    /// <param name="_bVisible"></param>
    public void SetVisibleStage(bool _bVisible, ZpCareerMode_StageInfo _Stage)
    {
        UIGrid grid = m_MapScroll.m_Grid;
        if (grid)
        {
            // Passes the cell size along the scroll axis, and whether that axis is horizontal.
            m_StageMng.SetVisibleStage(_bVisible, _Stage, grid.arrangement == UIGrid.Arrangement.Horizontal ? grid.cellWidth : grid.cellHeight, grid.arrangement == UIGrid.Arrangement.Horizontal);
        }
    }

    /// <summary>
    /// 스테이지의 표시 여부 설정
    /// </summary>
    /// <param name="_bVisible"></param>
    /// <param name="_nEpisodStage"></param>
    public void SetVisibleStage(bool _bVisible, int _nEpisodStage)
    {
        m_StageMng.SetVisibleStage(_bVisible, _nEpisodStage);
    }

    /// <summary>
    /// 스테이지의 표시 여부 설정
    /// </summary>
    /// <param name="_bVisible"></param>
    /// <param name="_nEpisodStage"></param>
    public void SetVisibleStage(bool _bVisible, int _nEpisod, int _nStage)
    {
        m_StageMng.SetVisibleStage(_bVisible, _nEpisod, _nStage);
    }

    /// <summary>
    /// 스테이지의 작동여부 설정
    /// </summary>
    /// <param name="_bEnable"></param>
    /// <param name="_Stage"></param>
    public void SetEnableStage(bool _bEnable, int _nEpisodStage, bool _bShowAni = false)
    {
        m_StageMng.SetEnableStage(_bEnable, _nEpisodStage, _bShowAni);
    }

    /// <summary>
    /// 스테이지의 작동여부 설정
    /// </summary>
    /// <param name="_bEnable"></param>
    /// <param name="_Stage"></param>
    public void SetEnableStage(bool _bEnable, int _nEpisod, int _nStage, bool _bShowAni = false)
    {
        m_StageMng.SetEnableStage(_bEnable, _nEpisod, _nStage, _bShowAni);
    }

    /// <summary>
    /// 스테이지를 상태에 맞게 Open한다.
    /// </summary>
    /// <param name="_Stage"></param>
    public void OpenStage(int _nEpisodStage)
    {
        m_StageMng.OpenStage(_nEpisodStage);
    }

    /// <summary>
    /// 스테이지를 상태에 맞게 Open한다.
    /// </summary>
    /// <param name="_Stage"></param>
    public void OpenStage(int _nEpisod, int _nStage)
    {
        m_StageMng.OpenStage(_nEpisod, _nStage);
    }

    /// <summary>
    /// 플레이어가 스테이지로 이동한다.
    /// </summary>
    /// <param name="_Stage"></param>
    public void PlayerMoveStage(int _nEpisodStage, bool _bForced = false)
    {
        m_StageMng.PlayerMoveStage(m_Player, _nEpisodStage, _bForced);
    }

    /// <summary>
    /// 플레이어가 스테이지로 즉시 이동한다.
    /// </summary>
    /// <param name="_Stage"></param>
    public void PlayerImmediateMoveStage(int _nEpisodStage)
    {
        m_StageMng.PlayerImmediateMoveStage(m_Player, _nEpisodStage);
    }

    /// <summary>
    /// 플레이어가 방금 플레이한? 해당 스테이지의 랭크 애니메이션을 실행한다.
    /// </summary>
    /// <param name="_nEpisodStage"></param>
    public void ShowRankAnimation(int _nEpisodStage)
    {
        m_StageMng.ShowRankAnimation(_nEpisodStage);
    }

    /// <summary>
    /// 선택된 스테이지 버튼 오브젝트의 스테이지 정보값을 얻는다.
    /// </summary>
    /// <param name="_Stage"></param>
    /// <returns></returns>
    public bool GetStageInfoFromStageButtonObj(GameObject _Obj, out ZpCareerMode_StageInfo _StageInfo)
    {
        return m_StageMng.GetStageInfoFromStageButtonObj(_Obj, out _StageInfo);
    }

    /// <summary>
    /// 두 값T으로 스테이지 정보값을 얻는다.
    /// </summary>
    /// <param name="_nMajor"></param>
    /// <param name="_nMinor"></param>
    /// <returns></returns>
    public bool GetStageInfoFromEpisodStageNumber(int _nEpisodStage, out ZpCareerMode_StageInfo _StageInfo)
    {
        return m_StageMng.TryGetStageInfo(_nEpisodStage, out _StageInfo);
    }

    /// <summary>
    /// 모든 스테이지의 친구 프로필

    /// </summary>
    public void AllStageFoldFriendsProfile()
    {
        m_StageMng.AllStageFoldFriendsProfile();
    }

    /// <summary>
    /// 버튼을 활성화 비활성화 한다.
    /// </summary>
    /// <param name="_bEnable"></param>
    /// <param name="_Stage"></param>
    public void SetEnableStageButton(bool _bEnable, int _nEpisodStage)
    {
        m_StageMng.SetEnableStageButton(_bEnable, _nEpisodStage);
    }

    /// <summary>
    /// 버튼을 활성화 비활성화 한다.
    /// </summary>
    /// <param name="_bEnable"></param>
    /// <param name="_Stage"></param>
    public void SetEnableStageButton(bool _bEnable, int _nEpisod, int _nStage)
    {
        m_StageMng.SetEnableStageButton(_bEnable, _nEpisod, _nStage);
    }

    /// <summary>
    /// 스테이지의 정보를 갱신한다.
    /// </summary>
    /// <param name="_nEpisod"></param>
    /// <param name="_nStage"></param>
    public void UpdateStageInfo(int _nEpisod, int _nStage)
    {
        // Combines episode and stage into the single stage key the manager uses.
        UpdateStageInfo(ZpCareerManager.GetEpisodStageWithIndex(_nEpisod, _nStage));
    }

    /// <summary>
    /// 스테이지의 정보를 갱신한다.
    /// </summary>
    /// <param name="_nEpisodStage"></param>
    public void UpdateStageInfo(int _nEpisodStage)
    {
        m_StageMng.UpdateStageInfo(_nEpisodStage);
    }

    /// <summary>
    /// 스테이지 가이드 이펙트를 숨긴다.
    /// </summary>
    /// <param name="_nEpisodStage"></param>
    public void HiddenStageGuideEffect(int _nEpisodStage, float _fDuration)
    {
        m_StageMng.HiddenStageGuideEffect(_nEpisodStage, _fDuration);
    }

    //--------------------------------------------
    // GM 기능 
    //--------------------------------------------

    private bool TryGetMapValue(int _nEpisod, out ZpCareerMode_WorldMap _Map)
    {
        return m_DicWorldMap.TryGetValue(_nEpisod, out _Map);
    }

    /// <summary>
    /// 맵의 픽셀단위 크기를 얻는다.
    /// </summary>
    /// <returns></returns>
    public Vector2 GetMapSize()
    {
        ZpCareerMode_WorldMap Map;
        // m_nFocusEpisod stays 0 until a focus is set, so the last open episode is used before
        // that. Returns zero when that episode's map is not in a loaded slot.
        int nEpisod = m_nFocusEpisod > 0 ? m_nFocusEpisod : ZpSingleton<ZpCareerManager>.instance.LastOpenEpisod;
        if (TryGetMapValue(nEpisod, out Map))
        {
            return Map.GetMapSize();
        }
        return Vector2.zero;
    }

    private bool TryGetMapObjValue(int _nEpisod, out ZpCareerMode_WorldMapObjManager _Obj)
    {
        return m_DicMapObjMng.TryGetValue(_nEpisod, out _Obj);
    }

    /// <summary>
    /// 이동 맵 오브젝트의 높이값을 맞춘다.
    /// </summary>
    /// <param name="_nEpisod"></param>
    private void SetMapObjPosition(int _nEpisod)
    {
        ZpCareerMode_WorldMap Map;
        ZpCareerMode_WorldMapObjManager Obj;
        if (TryGetMapValue(_nEpisod, out Map) && TryGetMapObjValue(_nEpisod, out Obj))
        {
            Vector3 vPos = Map.transform.localPosition;
            // Offset 20 on z from the map, so moving objects sit on a separate depth from the map
            // texture.
            vPos.z -= 20f;
            Obj.transform.localPosition = vPos;
        }
    }

    /// <summary>
    /// 해당 이동 오브젝트를 움직인다.
    /// </summary>
    /// <param name="_nEpisod"></param>
    /// <param name="_Type"></param>
    /// <param name="_fDuration"></param>
    /// <param name="_bReverse"></param>
    public void Move(int _nEpisod, ZpCareerMode_WorldMapMoveObj.eMapObjType _Type, float _fDuration, bool _bReverse)
    {
        ZpCareerMode_WorldMapObjManager Obj;
        if (TryGetMapObjValue(_nEpisod, out Obj))
        {
            // The path count tells the manager how many preset paths this type has.
            if (m_DicMapObjMaxPathCount.ContainsKey(_Type))
            {
                Obj.Move(_Type, m_DicMapObjMaxPathCount[_Type], _fDuration, _bReverse);
            }
            else
            {
                Obj.Move(_Type, 0, _fDuration, _bReverse);
            }
        }
    }

    /// <summary>
    /// 구름과 풍선 오브젝트를 Active 또는 Inactive 설정한다.
    /// </summary>
    /// <param name="_Type"></param>
    /// <param name="_bActive"></param>
    public void SetActiveAllMapObj(bool _bActive, int _nEpisod)
    {
        ZpCareerMode_WorldMapObjManager Obj;
        if (TryGetMapObjValue(_nEpisod, out Obj))
        {
            Obj.SetActiveAllObj(_bActive);
        }
    }

    /// <summary>
    /// 해당 에피소드의 남아있는 이동 오브젝트를 숨긴다.
    /// </summary>
    /// <param name="_nEpisod"></param>
    public void HideAllVisibleMapObj(int _nEpisod)
    {
        ZpCareerMode_WorldMapObjManager Obj;
        if (TryGetMapObjValue(_nEpisod, out Obj))
        {
            Obj.HideAllVisibleObj();
        }
    }
    #endregion
}
