/*
 * Virtualized scrolling grid that reuses a fixed pool of width × height item objects instead of
 * creating one per list entry. InitGridItems loads up to that many prefabs, laid out row by row
 * from the top. Each Update, UpdateGridListInfo turns the panel's y into a row number and compares
 * it with m_nFocusPos. For each row crossed beyond m_nUpdateGap it calls SetItemDown or SetItemUp.
 * Those rewrite one row of pooled items with new data and move them, using modulo so the pool acts
 * as a ring. m_bSetting blocks further refreshes until a row update finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ZpGridList<T> : MonoBehaviour
{
	public UIPanel m_panel;				// 실제로 grid가 있는 패널
	public UIDraggablePanel m_dragPanel;	// 스크롤이 드래그 되는 패널
	protected Transform m_panelTransform;		// 실제로 grid가 있는 패널
	public GameObject m_objGrid;		// 그리드 오브젝트
	public float m_fGridWidth = 250.0f;		// 한 그리드의 Width
	public float m_fGridHeight = 170.0f;	// 한 그리드의 Height

	public int m_nWidthCount = 3;			// 그리드에 배치되는 가로 갯수
	public int m_nHeightCount = 5;			// 그리드에 배치되는 세로 갯수

	/// <summary>
	/// Pool size, m_nWidthCount × m_nHeightCount, e.g. 3 × 5 = 15 objects.
	/// </summary>
	protected int m_nGridLength;
	
	protected List<T> m_itemList;			// 아이템 리스트
	protected List<ZpGridListItem<T>> m_gridItemList = new List<ZpGridListItem<T>>();	// grid에 들어가는 아이템들

	/// <summary>
	/// Rows the view may move before pooled rows are rewritten, computed in Awake.
	/// </summary>
	protected int m_nUpdateGap;				// 스크롤 테두리
	/// <summary>
	/// Largest panel y, in pixels, at which rows are still refreshed; UpdateGridListInfo stops
	/// above it.
	/// </summary>
	protected int m_nLimitPos;				// 가장 아래로 스크롤되는 위치
	/// <summary>
	/// Index of the top row the pool currently starts at; moves one row per SetItemDown or
	/// SetItemUp.
	/// </summary>
	protected int m_nFocusPos;				// 현재 스크롤 위치

	protected int m_nTopItemIndex;			// grid 가장 위에 있는 항목의 index

	protected string kNameObjectItem;
	protected SpringPanel m_SspringPanel;
	protected bool m_bReposition;

	/// <summary>
	/// True when no row refresh is pending; UpdateGridListInfo sets it false only when it has rows
	/// to rewrite.
	/// </summary>
	protected bool m_bSetting = true;

	protected void Awake()
	{
		m_panelTransform = m_panel.transform;
		m_nGridLength =  m_nWidthCount * m_nHeightCount;
		// Example: 5 rows, clip height 510, row height 170 gives ceil(3) = 3 visible rows, so (5 -
		// 3) / 2 = 1 spare row on each side.
		m_nUpdateGap = Mathf.Max( 0 , m_nHeightCount - (int)System.Math.Ceiling( m_panel.clipRange.w / m_fGridHeight ) ) / 2;
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}

	/**
	 * 그리드에 아이템을 초기화
	 */
	public virtual void InitGridItems(List<T> _itemList, bool _bCheckItem = false)
	{
		m_itemList = _itemList;
		// Adds to m_gridItemList without removing existing entries; ClearGrid is what empties the
		// pool.
		SetLimitPos();

		int nItemLength = 0;

		if(m_itemList.Count > m_nGridLength)
		{
			nItemLength = m_nGridLength;
		}
		else
		{
			nItemLength = m_itemList.Count;
		}

		for(int i = 0; i < nItemLength; i++)
		{
			LoadItemPrefab(i , m_itemList[i]);
		}

		// When asked, toggles the check on the first pooled item through its normal press path.
		if( _bCheckItem )
		{
			if( m_gridItemList != null && m_gridItemList.Count > 0 && m_gridItemList[0] != null )
			{
				m_gridItemList[0].PressCheckItem();
			}
		}
	}

	protected void SetLimitPos()
	{
		// 가장 아래로 스크롤될 수 있는 위치 설정
		m_nLimitPos = (m_itemList.Count % m_nWidthCount == 0 ? 0 : 1) + m_itemList.Count / m_nWidthCount - Mathf.Max(0 , (int)System.Math.Ceiling( m_panel.clipRange.w / m_fGridHeight));
		m_nLimitPos *= (int)m_fGridHeight;
	}

	/**
	 * 아이템 prefab을 load하여 grid 리스트에 추가
	 */
	protected virtual void LoadItemPrefab(int _nIndex , T _item)
	{
		GameObject objPrefab = zpPrefabLoadUtil.PrefabLoad( m_objGrid , zpPrefabLoadUtil.kPathGridContents + kNameObjectItem );
		
		if(objPrefab != null)
		{
			// Index 4 with width 3 lands at column 1, row 1: x = 250, y = -170.
			Vector3 vLocalPosition = new Vector3(_nIndex % m_nWidthCount * m_fGridWidth, _nIndex / m_nWidthCount * -m_fGridHeight, 0.0f);
			
			ZpGridListItem<T> itemScript = objPrefab.GetComponent< ZpGridListItem<T> >();
			
			if(itemScript != null)
			{
				itemScript.SetLocalPosition( vLocalPosition );
				itemScript.InitItems(_item);			
				m_gridItemList.Add(itemScript);
			}
			else
			{
				objPrefab.transform.localPosition = vLocalPosition;
			}
		}
	}

	/**
	 * grid list 아이템 스크롤 다운시 처리
	 */
	protected void SetItemDown(int InIndex)
	{
		// InIndex is the new top row; this is the pool slot of the row that just left the top,
		// e.g. InIndex 1, width 3 gives slot 0.
		int nItemIndex = (InIndex * m_nWidthCount) - m_nWidthCount;

		if(nItemIndex >= m_nGridLength)
		{
			nItemIndex = nItemIndex % m_nGridLength;
		}

		// The row to fill sits m_nHeightCount - 1 rows below the new top; with InIndex 1, height
		// 5, width 3 that is items 15..17.
		int nIndex =  (InIndex + m_nHeightCount) * m_nWidthCount;
		int nSettingIndex = nIndex - m_nWidthCount;
		
		// No data left for that row: the focus step is undone so the pool stays at the last row
		// that had data.
		if(nSettingIndex >= m_itemList.Count)
		{
			m_nFocusPos--;
			m_bSetting = true;
			return;
		}

		m_nTopItemIndex = InIndex * m_nWidthCount;
		
		for(int i = nSettingIndex ; i < nIndex; ++i)
		{
			ZpGridListItem<T> itemScript = m_gridItemList[nItemIndex];

			// A partly filled last row hides the pooled objects past the end of the list.
			if(i >= m_itemList.Count)
			{				
				itemScript.DisableGridItem();
			}
			else
			{
				itemScript.InitItems(m_itemList[i]);
			}

			itemScript.SetLocalPosition( new Vector3( itemScript.transform.localPosition.x , i / m_nWidthCount * -m_fGridHeight, 0.0f ) );
			nItemIndex++;
		}

		m_bSetting = true;
	}

	/**
	 * grid list 아이템 스크롤 업시 처리
	 */
	protected void SetItemUp(int InIndex)
	{
		// Scrolling up rewrites the new top row InIndex into the slot it maps to in the ring, e.g.
		// InIndex 0 refills slots 0..2 with items 0..2 at y 0.
		int nItemIndex = InIndex * m_nWidthCount;

		if(nItemIndex >= m_nGridLength)
		{
			nItemIndex = nItemIndex % m_nGridLength;
		}

		int nIndex =  (InIndex + 1) * m_nWidthCount;
		int nSettingIndex = nIndex - m_nWidthCount;
		m_nTopItemIndex = InIndex * m_nWidthCount;

		for(int i = nSettingIndex ; i < nIndex; ++i)
		{
			ZpGridListItem<T> itemScript = m_gridItemList[nItemIndex];
			itemScript.InitItems(m_itemList[i]);
			itemScript.SetLocalPosition( new Vector3( itemScript.transform.localPosition.x , i / m_nWidthCount * -m_fGridHeight, 0.0f ) );
			nItemIndex++;
		}

		m_bSetting = true;
	}

	/**
	 * grid에 들하지는 항목 초기화
	 */
	public void ClearGrid()
	{
		// The pool list is emptied before its child objects are destroyed, then the panel is moved
		// back to the origin.
		m_nFocusPos = 0;
		m_nTopItemIndex = 0;
		m_gridItemList.Clear();
		ZpUtility.DestoryGameObjectsForChildren(m_objGrid);
		ResetPanel();
	}

	/**
	 * grid 리스트가 보이는 패널 초기화
	 */
	protected virtual void ResetPanel()
	{
		// Zeroes the clip offset as well as the panel position so the view and content line up at
		// the top again.
		Vector4 mpv4ClipInfo = m_panel.clipRange;
		mpv4ClipInfo.x = 0.0f;
		mpv4ClipInfo.y = 0.0f;
		m_panel.clipRange = mpv4ClipInfo;
		m_panel.transform.localPosition = Vector3.zero;
		
		UIDraggablePanel draggableScript = m_panel.transform.GetComponentInChildren<UIDraggablePanel>();

		if(draggableScript != null)
		{
			draggableScript.ResetPosition();
		}
	}

	/**
	 * 현재 grid의 스크롤 위치를 반환
	 */
	protected int GetCurrentFocusLineNumber()
	{
		// Integer cast truncates, so y 355 with row height 170 gives row 2.
		return (int)(m_panelTransform.localPosition.y / m_fGridHeight);
	}

	protected void MoveDragPanelPosition( ZpParameter _param )
	{
		// Only the direction flag at index 1 affects the result.
		int nIndex = (int)_param[0];
		bool isDown = (bool)_param[1];

		int clipHeight = (int)(m_dragPanel.panel.clipRange.w / m_fGridHeight);
		int currentFocus = GetCurrentFocusLineNumber();
		// Rows needed for all items, rounding up: 10 items at width 3 give 4 rows.
		int itemLine = ( m_itemList.Count - 1) / m_nWidthCount + 1;

		int movementHeight = 0;

		if( isDown )
		{
			// When the list is at least as tall as the clip, the added currentFocus cancels out
			// and the target is itemLine - clipHeight, the last scroll row.
			movementHeight = (itemLine - clipHeight) - currentFocus;

			if( itemLine >= clipHeight )
			{
				movementHeight += currentFocus;
			}
		}
		else
		{
			if( itemLine <= clipHeight + currentFocus )
			{
				movementHeight = itemLine;
			}
		}

		if(movementHeight > 0)
		{
			bool bMoveDragPanel = false;
			Vector3 vPosition = Vector3.zero;
			vPosition.y = m_fGridHeight * movementHeight;

			// Scrolling down when the count leaves a single item in the last row moves the panel
			// without the bounds check below.
			if( isDown && m_itemList.Count % m_nWidthCount == 1 )
			{
				m_bReposition = true;
				bMoveDragPanel = true;
			}
			else if(itemLine < currentFocus + m_nHeightCount)		// clip에 보이는 한장이어도 여백이 나오면 갱신
			{
			
				// Probe: temporarily shifts the panel to the target, measures how far NGUI would
				// need to pull it back inside the clip, then restores it.
				Vector3 vRelativePosition = vPosition - m_dragPanel.transform.localPosition;
				m_dragPanel.MoveRelative(vRelativePosition);
				
				m_dragPanel.isCalculatedBounds = false;
				Vector3 constraint = m_dragPanel.panel.CalculateConstrainOffset(m_dragPanel.bounds.min, m_dragPanel.bounds.max);
				
				m_dragPanel.MoveRelative(-vRelativePosition);
				
				if (constraint.magnitude > 0.001f) 
				{
					vPosition += constraint;
				}
				
				// Only moves when the corrected target differs from the current y by at least a
				// whole pixel row of the floor value.
				bMoveDragPanel = (Mathf.FloorToInt(vPosition.y) != Mathf.FloorToInt(m_dragPanel.transform.localPosition.y));
			}
			else if( isDown )
			{
				m_bReposition = true;
				bMoveDragPanel = true;
			}

			if(bMoveDragPanel)
			{
				// Dragging is disabled during the spring and re-enabled by
				// FinishMoveDragPanelPosition when it completes.
				m_SspringPanel = SpringPanel.Begin(m_dragPanel.gameObject, vPosition, 10.0f);
				m_SspringPanel.onFinished = FinishMoveDragPanelPosition;
				this.m_dragPanel.enabled = false;
			}
		}
	}

	private void FinishMoveDragPanelPosition()
	{
		this.m_dragPanel.enabled = true;
	}

	protected void MoveDragPanelFocus(int _nIndex)
	{
		// 클립에 보이는 라인수
		int clipHeight = (int)(m_dragPanel.panel.clipRange.w / m_fGridHeight);

		// 전체 아이템 라인수
		int itemLine = ( m_itemList.Count - 1) / m_nWidthCount + 1;

		// 이동할 라인수
		int movementHeight = 0;

		// 현재 라인
		int currentLine = _nIndex / m_nWidthCount;

		// 이동할 라인수를 계산
		movementHeight = (itemLine - clipHeight) - currentLine;

		// As in MoveDragPanelPosition, for lists at least as tall as the clip this reduces to
		// itemLine - clipHeight regardless of _nIndex.
		if( itemLine >= clipHeight )
		{
			movementHeight += currentLine;
		}

		// 포커싱 설정
		m_dragPanel.SetFocus(ref movementHeight);
	}

	/**
	 * 그리드 리스트 정보 갱신
	 */
	protected virtual void UpdateGridListInfo()
	{
		// At or above the top the pool is considered at row 0 and nothing is rewritten; past
		// m_nLimitPos no rows are refreshed.
		if(m_panelTransform.localPosition.y <= 0.0f)
		{
			m_nFocusPos = 0;
			return;
		}
		else if(m_panelTransform.localPosition.y > m_nLimitPos)
		{
			return;
		}
		
		int nCurrentPos = GetCurrentFocusLineNumber();
		int nLoopCount = 0;		// grid의 갱신해야하는 라인 수
		bool bPlus = false;		// 스크롤 방향

		// 스크롤 다운

		if(nCurrentPos > m_nFocusPos)
		{
			bPlus = true;
			// Example: focus 0, gap 1, current row 3: 1 < 3, so 2 rows are rewritten through
			// SetItemDown(1) and SetItemDown(2).
			int nCurrentGap = ( m_nFocusPos + m_nUpdateGap );

			if(nCurrentGap < nCurrentPos)
			{
				nLoopCount = nCurrentPos - (m_nFocusPos+m_nUpdateGap);
				m_bSetting = false;
			}
		}		
		else if(nCurrentPos <= m_nFocusPos && m_nFocusPos != 0 && nCurrentPos != 0)
		{
			// 스크롤 업
			bPlus = false;

			// Example: focus 3, current row 2, gap 1: target 1, so 2 rows are rewritten through
			// SetItemUp(2) and SetItemUp(1).
			int nCurrentGap = nCurrentPos - m_nUpdateGap;
			
			if(m_nFocusPos > nCurrentGap)
			{
				nLoopCount = m_nFocusPos - nCurrentGap;
				m_bSetting = false;
			}
		}
		
		if(m_bSetting == true)
		{
			return;
		}

		bool bSettingLimitPos = false;

		for(int i = 0; i < nLoopCount; i++ )
		{
			if(bPlus == true)
			{
				m_nFocusPos++;
				SetItemDown(m_nFocusPos);
			}
			else
			{
				m_nFocusPos = Mathf.Max(0 , m_nFocusPos - 1);
				SetItemUp(m_nFocusPos);
				
				// After the last upward step the scroll limit is recomputed from the current item
				// count.
				if( bSettingLimitPos == false && i == (nLoopCount-1) )
				{
					bSettingLimitPos = true;
					SetLimitPos();
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {

		UpdateGridListInfo();
	}

}
