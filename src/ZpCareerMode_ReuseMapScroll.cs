/*
 * Keeps a small pool of reusable grid entries scrolling over a longer list of items, so only as
 * many objects as fit in the view range plus a margin exist at once. Initialize sizes the pool
 * from the view range and cell size. SetFocus then hands each pooled entry a consecutive item
 * index through the caller's contents callback and places it at its cell offset. Each LateUpdate
 * turns the target's local position into a focus index; when it changes, entries from one end of
 * the linked list are re-indexed, moved to the other end, and reported to the map-object and focus
 * callbacks. The callbacks are invoked without null checks, so Initialize must supply them first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpCareerMode_ReuseMapScroll : MonoBehaviour {

    private delegateSetContents m_delegateSetContents;
    private delegateSetMapObjPosition m_delegateSetMapObjPos;
    private delegateSetFocus m_delegateSetFocus;
    /// <summary>
    /// Its localPosition is read every LateUpdate and divided by the cell size to find the focused
    /// item index.
    /// </summary>
    public Transform m_Target;
    public UIGrid m_Grid;
    /// <summary>
    /// Only x is used for horizontal grids and only y for vertical ones.
    /// </summary>
    public Vector2 m_ViewRange;         // X or Y 그리드 보기 영역 (화면에표시되는 크기)
    /// <summary>
    /// Extra pooled entries beyond the visible count; half of them sit before the focus. Initialize
    /// rounds an odd value up, e.g. 3 becomes 4, so 2 sit on each side.
    /// </summary>
    public int m_CountRevision = 2;     // 보정 카운트

    public string m_prefebContentsName;

    public class GridContents
    {
        public GameObject obj;
        /// <summary>
        /// Stays -1 until the contents callback gives the entry an item index.
        /// </summary>
        public int index = -1;
    }

    public delegate void delegateSetContents(GridContents contents, int index);
    public delegate void delegateSetFocus(int index);
    public delegate void delegateSetMapObjPosition(int index);

    private GameObject m_FirstDummy;
    private GameObject m_LastDummy;

    /// <summary>
    /// The pool of live entries; SetFocus and the recycling moves keep it in ascending index order
    /// from First to Last.
    /// </summary>
    private LinkedList<GridContents> m_LinkedListContents = new LinkedList<GridContents>();
    private int m_ViewCount = 0;    // 보이는 개수
    private int m_PrevFocus = 0;    // 이전 포커스 값
    /// <summary>
    /// Total number of data items, as opposed to m_LinkedListContents.Count, the number of pooled
    /// objects.
    /// </summary>
    private int m_CountContents = 0;    // 엘리먼트 갯수


    public int m_nGetFocus
    {
        get { return m_PrevFocus; }
    }

    private GridContents FIRST_ITEM
    {
        get { return (m_LinkedListContents.Count > 0) ? m_LinkedListContents.First.Value : null; }
    }

    private GridContents LAST_ITEM
    {
        get { return (m_LinkedListContents.Count > 0) ? m_LinkedListContents.Last.Value : null; }
    }

    private void OnDisable()
    {
        if (m_FirstDummy)
        {
            Destroy(m_FirstDummy);
            m_FirstDummy = null;
        }
        if (m_LastDummy)
        {
            Destroy(m_LastDummy);
            m_LastDummy = null;
        }
    }

    /// <summary>
    /// Existing ZpGeneralContents children are destroyed first. Then the pool is sized and filled
    /// from _nFocus, so the callbacks are stored before ReSizeContents and SetFocus run.
    /// </summary>
    public void Initialize(int _nCount, delegateSetContents _SetContentsFunc, delegateSetMapObjPosition _SetMapObjPosFunc, delegateSetFocus _SetFocus, int _nFocus = 0)
    {
        if (null == m_Grid)
        {
            m_Grid = GetComponentInChildren<UIGrid>();
        }

        // UIGrid 하위에 붙은 ZpGeneralContents를 초기화
        ZpGeneralContents[] contentCom = m_Grid.GetComponentsInChildren<ZpGeneralContents>();
        foreach (ZpGeneralContents com in contentCom)
        {
            Destroy(com.gameObject);
        }

        if (m_CountRevision % 2 > 0)    // 홀수이면 +1
        {   
            m_CountRevision++;
        }

        HideDummyObject();

        m_delegateSetContents = _SetContentsFunc;
        m_delegateSetMapObjPos = _SetMapObjPosFunc;
        m_delegateSetFocus = _SetFocus;

        m_ViewCount = getViewCount();   // 화면에 보이는 개수
        ReSizeContents(_nCount);    // LinkedListContents 사이즈 재조정
        SetFocus(_nFocus);  // 초기화

        m_Grid.started = false;
    }

    private void HideDummyObject()  // m_FirstDummy, m_LastDummy 숨김
    {
        if (m_FirstDummy)
        {
            NGUITools.SetActive(m_FirstDummy, false);
        }

        if (m_LastDummy)
        {
            NGUITools.SetActive(m_LastDummy, false);
        }
    }

    public int getViewCount()   // 보여지는 화면의 개수를 구한다.
    {
        int nCount = 0;

        if (UIGrid.Arrangement.Horizontal == m_Grid.arrangement)    // 가로 정렬
        {
            // Truncates, so a 500 wide range with 120 wide cells gives 4 visible entries.
            nCount = (int)(m_ViewRange.x / m_Grid.cellWidth);  // 화면에 보이는 크기 / 원소의 X크기
        }
        else    // 세로 정렬
        {
            nCount = (int)(m_ViewRange.y / m_Grid.cellHeight);
        }

        return nCount;
    }


    // 포커스 설정
    public void SetFocus(int InFocus)// 초기화
    {
        // With 20 items, 4 visible and a pool of 6, a request for 18 clamps to 16. nStart is then
        // clamp(15, 0, 14) = 14, so the entries get indices 14 to 19 and the pool never runs past
        // the last item.
        int nFocus = Mathf.Clamp(InFocus, 0, m_CountContents - m_ViewCount);    // 포커스의 최대,최소 범위 설정
        int nStart = Mathf.Clamp(nFocus - m_CountRevision / 2, 0, m_CountContents - m_LinkedListContents.Count);   
        m_PrevFocus = nFocus;   // 이전 포커스 값을 넣어

        foreach (GridContents cont in m_LinkedListContents)
        {
            // SetContentsPosition reads contents.index, so the callback has to store the index it
            // is given there.
            m_delegateSetContents(cont, nStart++);  // 콘텐츠를 설정하면서 원소의 인덱스 번호를 넘겨준다.
        }

        UpdatePosition();   // 각 콘텐츠마다 위치값을 넣어준다.
    }

    public void ReSizeContents(int count)   // LinkedListContents 사이즈 재조정
    {
        m_CountContents = count;

        // Shrinking destroys entries from the end only; growing adds entries without assigning
        // indices, so a SetFocus or RefreshValueAll call has to follow.
        if (m_CountContents < m_LinkedListContents.Count)
        {
            int nRemoveCount = m_LinkedListContents.Count - m_CountContents;    // "현재 연결된 엘리먼트 수" - "엘리먼트 개수" = 엘리먼트 제거수
            for (int i = 0; i < nRemoveCount; ++i)
            {
                RemoveLast();   // 마지막 콘텐츠를 제거한다.
            }
        }
        else if (m_CountContents > m_LinkedListContents.Count)
        {
            // Grows the pool to at most visible count plus margin, but never past the item count.
            // For example, with 4 visible, margin 2 and only 3 items, just 3 entries are created.
            int nAddCount = System.Math.Min((m_ViewCount + m_CountRevision) - m_LinkedListContents.Count, m_CountContents - m_LinkedListContents.Count);     // "화면에 보이는 원소 갯수 + 보정 카운트" 와 "엘리먼트 개수" 중 부족한 작은 갯수
            for (int i = 0; i < nAddCount; ++i)
            {
				AddLast();	// 콘텐츠를 연결시킨다.
            }
        }
    }

    // 각 콘텐츠들 위치 셋팅 
    private void SetContentsPosition(GridContents _Contents)
    {
        Transform _trEntry = _Contents.obj.transform;

        if (UIGrid.Arrangement.Horizontal == m_Grid.arrangement)
        {
            _trEntry.localPosition = new Vector3(m_Grid.cellWidth * _Contents.index, 0, _trEntry.localPosition.z);
        }
        else
        {
            // Vertical grids grow downward, so the y offset is negative.
            _trEntry.localPosition = new Vector3(0, -m_Grid.cellHeight * _Contents.index, _trEntry.localPosition.z);
        }
    }



    protected void UpdatePosition() // void SetFocus()에서 사용된다.
    {
        foreach (GridContents item in m_LinkedListContents)
        {
            if (item == null)
            {
                continue;
            }

            if (null == item.obj)
            {
                continue;
            }

            SetContentsPosition(item);
        }
    }


    // LateUpdate 에서 사용되고있음.
    public void UpdatePositionFocus()
    {
        int nIndex = FindIndexInPosition(m_Target.localPosition);    // nIndex : 목표물의 인덱스

        // 방향감지(인덱스번호 앞 or 뒤)
        if (nIndex == m_PrevFocus)
        {
            return;
        }
        else if (nIndex > m_PrevFocus)
        {
            int nTemp = Mathf.Clamp(nIndex - m_CountRevision / 2, 0, m_CountContents - m_LinkedListContents.Count);
            if (FIRST_ITEM != null && nTemp != FIRST_ITEM.index)
            {
                MoveContentsF2L(nIndex - m_PrevFocus);
            }
        }
        else if (nIndex < m_PrevFocus)
        {
            // Mirrors the forward case with the expected last index, clamped so it cannot fall
            // below the pool size minus one or pass the final item.
            int nTemp = Mathf.Clamp(nIndex + m_CountRevision / 2, m_LinkedListContents.Count - 1, m_CountContents - 1);

            if (LAST_ITEM != null && nTemp != LAST_ITEM.index)
            {
                MoveContentsL2F(m_PrevFocus - nIndex);
            }
        }

        m_PrevFocus = nIndex;
        m_delegateSetFocus(m_PrevFocus);
    }


    // 위치값 찾기
    private int FindIndexInPosition(Vector3 _vPos)
    {
        int nIndex = -1;
        if (UIGrid.Arrangement.Horizontal == m_Grid.arrangement)    // 가로 정렬일때
        {
            nIndex = (int)(_vPos.x / m_Grid.cellWidth);
        }
        else
        {
            // The y value is negated to match the downward layout; the cast truncates toward zero,
            // so small negative offsets still give 0.
            nIndex = (int)(-_vPos.y / m_Grid.cellHeight);
        }

        return nIndex;
    }

    // 내가 찾는 컨탠츠가 있는지?
    private bool IsContainContents(int _nIndex)
    {
        foreach (GridContents item in m_LinkedListContents)
        {
            if (item == null)
            {
                continue;
            }

            if (null == item.obj)
            {
                continue;
            }

            if (item.index == _nIndex)
            {
                return true;
            }
        }

        return false;
    }

    // 컨탠츠 삽입
    public bool AddContentsInPosition(Vector3 _vPos)
    {
        int nIndex = FindIndexInPosition(_vPos);
        // Rejects negative indices and indices an entry already holds. Otherwise it appends a new
        // entry at the end of the list, which grows the pool by one.
        if (0 > nIndex || IsContainContents(nIndex))
        {
            return false;
        }

        GridContents _goContents = new GridContents();
        _goContents.obj = zpPrefabLoadUtil.PrefabLoad(m_Grid.gameObject, zpPrefabLoadUtil.kPathGridContents + m_prefebContentsName);
        m_LinkedListContents.AddLast(_goContents);

        // 삽입된 원소의 매개변수를 변경한다.
        m_delegateSetContents(_goContents, nIndex);

        // 정렬한다.
        SetContentsPosition(_goContents);

        return true;
    }


    private void MoveContentsF2L(int count)     // 앞에서 맨뒤로   // count : 이동한 원소 수
    {
        // Each pass takes the lowest-index entry and gives it the index after the current last
        // one. A pass whose next index would reach m_CountContents is skipped, so recycling stops
        // at the end of the data.
        for (int i = 1; i <= count; ++i)
        {
            if (LAST_ITEM.index + 1 < 0 || m_CountContents <= (LAST_ITEM.index + 1))
            {
                continue;
            }

            GridContents _gcContents = m_LinkedListContents.First.Value;
            m_LinkedListContents.RemoveFirst();

            // 현재 인덱스 포지션을 유지한체 컨텐츠를 교체한다.
            m_delegateSetContents.Invoke(_gcContents, LAST_ITEM.index + 1);

            // 리스트의 끝에 붙인다.
            m_LinkedListContents.AddLast(_gcContents);

            // 정렬한다.
            SetContentsPosition(_gcContents);

            // 맵오브젝트의 위치값을 갱신한다.
            m_delegateSetMapObjPos(_gcContents.index + 1);
        }
    }

    // 뒤에서 앞으로 이동
    private void MoveContentsL2F(int count)
    {
        // Each pass takes the highest-index entry and gives it the index before the current first
        // one. A pass is skipped once the first index is already 0.
        for (int i = 1; i <= count; ++i)
        {
            // 유효하지 않은 정보면 로직 비실행.
            if (FIRST_ITEM.index - 1 < 0 || m_CountContents <= (FIRST_ITEM.index - 1))
            {
                continue;
            }

            GridContents _gcContents = m_LinkedListContents.Last.Value;
            m_LinkedListContents.RemoveLast();

            // 현재 인덱스 포지션을 유지한체 컨텐츠를 교체한다.
            m_delegateSetContents(_gcContents, FIRST_ITEM.index - 1);

            // 리스트의 앞에 붙인다.
            m_LinkedListContents.AddFirst(_gcContents);

            // 정렬한다.
            SetContentsPosition(_gcContents);

            // 맵오브젝트의 위치값을 갱신한다.
            m_delegateSetMapObjPos(_gcContents.index + 1);
        }
    }


    // 연결리스트에 콘텐츠 하나 추가
    private GridContents AddLast()  // 콘텐츠를 연결시킴
    {
        GridContents _gcContents = new GridContents();
        _gcContents.obj = zpPrefabLoadUtil.PrefabLoad(m_Grid.gameObject, zpPrefabLoadUtil.kPathGridContents + m_prefebContentsName);
        m_LinkedListContents.AddLast(_gcContents);
        return _gcContents;
    }

    // 리스트 콘텐츠를 하나 제거
    public void RemoveLast()
    {
        // Does nothing when the pool is empty; otherwise it destroys the last entry's object along
        // with its node.
        if (null != LAST_ITEM)
        {
            Destroy(LAST_ITEM.obj);
            m_LinkedListContents.RemoveLast();
        }
    }

    // 그리드의 자식노드를 전부 제거
    public void RemoveAll()
    {
        // 엔트리 오브젝트 제거.
        if (m_Grid)
        {
            // Destroys every child of the grid, including the pooled entry objects, before the
            // list itself is cleared.
            foreach (Transform item in m_Grid.transform)
            {
                Destroy(item.gameObject);
            }
        }

        // 리스트 제거.
        m_LinkedListContents.Clear();
        if (m_FirstDummy)
        {
            Destroy(m_FirstDummy);
            m_FirstDummy = null;
        }

        if (m_LastDummy)
        {
            Destroy(m_LastDummy);
            m_LastDummy = null;
        }

        m_CountContents = 0;
    }


    // 정렬
    public void RefreshAll(int maxContentsCount)    // LinkedListContents 사이즈 재조정
    {
        HideDummyObject();

        // A count of zero clears everything. An unchanged count does nothing, so refreshing the
        // values of an unchanged count needs RefreshValueAll.
        if (0 == maxContentsCount)
        {
            RemoveAll();
            return;
        }

        if (m_CountContents != maxContentsCount)
        {
            ReSizeContents(maxContentsCount);   // LinkedListContents 사이즈 재조정
            RefreshValueAll();
        }
    }


    public void RefreshValueAll()   // 새로고침
    {
        HideDummyObject();

        int nIndex = 0;
        // The first entry's index is clamped so the pool fits inside the data. For example, with 5
        // items and 6 entries, nFirst is clamped to 0. The entries then get 0 to 4 through the
        // callback, and the sixth gets index 0 without being reassigned.
        int nFirst = (FIRST_ITEM != null) ? Mathf.Clamp(FIRST_ITEM.index, 0, m_CountContents - m_LinkedListContents.Count) : 0;
        foreach (GridContents item in m_LinkedListContents)
        {
            if (m_CountContents <= (nFirst + nIndex))
            {
                item.index = 0;
            }
            else
            {
                m_delegateSetContents(item, nFirst + nIndex);
                ++nIndex;
            }
        }

        UpdatePosition();

    }


    void LateUpdate()
    {
        UpdatePositionFocus();  // 목표물의 인덱스,포커스를 읽는다.
    }
}
