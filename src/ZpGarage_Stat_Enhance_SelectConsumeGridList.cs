/*
 * Holds the consumable parts chosen for enhancement, keeping the item list m_itemList and the
 * prefab list m_gridItemList at matching indices. CheckAddGridItem should be asked before
 * AddGridItem, which adds without checks. RemoveGridItem drops the entry at the same index from
 * both lists and from the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpGarage_Stat_Enhance_SelectConsumeGridList : ZpGridList<AldaRo.KMUserItem>
{
	long	mn_ListMaxCount;

	void		Awake()
	{
		base.Awake();

		kNameObjectItem	= "prefabEnhance_SelectConsumeItem";
		m_itemList		= new List<AldaRo.KMUserItem>();
		// This constant caps both lists in CheckAddGridItem.
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Enhance_Item_Count_MAX", out mn_ListMaxCount);
	}

	protected override void		ResetPanel()
	{
		if (m_dragPanel)
		{
			m_dragPanel.ResetPositionAndDragAmount();
		}
	}

	public	void	ClearGrid()
	{
		base.ClearGrid();

		m_itemList.Clear();
	}

	public	bool	CheckAddGridItem(long _ItemUID)
	{
		// 갯수 체크
		if (m_gridItemList.Count >= mn_ListMaxCount || m_itemList.Count >= mn_ListMaxCount)
			return false;

		// An already selected uid is refused, so a part cannot be picked twice.
		foreach (AldaRo.KMUserItem iter in m_itemList)
		{
			if (_ItemUID != iter.itemUid)
				continue;

			return false;
		}

		return true;
	}

	public bool		AddGridItem(AldaRo.KMUserItem	_SelectItemInfo)
	{
		// The index is taken before the add, so it equals the item's position in m_itemList.
		int v_newIndex = m_itemList.Count;
		LoadItemPrefab(v_newIndex, _SelectItemInfo);

		// 아이템 정보 리스트에 추가
		m_itemList.Add(_SelectItemInfo);


		return true;
	}

	public	bool	RemoveGridItem(long _lItemUID)
	{
		int nItemIndex = 0;
		// If the uid is not found, the index ends at the list count, so the uid must be in the
		// list.
		foreach (AldaRo.KMUserItem iter in m_itemList)
		{
			if (_lItemUID == iter.itemUid)
				break;

			++nItemIndex;
		}
		
		// 아이템 프리팹 정보 리스트에서 제거
		ZpGridListItem<AldaRo.KMUserItem> item	= m_gridItemList[nItemIndex];
		
		// 해당 아이템 프리팹 삭제
		if ( m_dragPanel.m_Grid )
		{
			// Relies on the grid's children being in list order; immediate destruction removes the
			// child within this frame, before the grid is repositioned.
			Transform child	= m_dragPanel.m_Grid.gameObject.transform.GetChild(nItemIndex);
			GameObject.DestroyImmediate(child.gameObject);
			
			//1프레임 동안 처리해야하므로 즉시 정렬한다.
			m_dragPanel.m_Grid.repositionNow = true;
		}
		
		m_gridItemList.RemoveAt(nItemIndex);

		// 아이템 정보 리스트에서 제거
		m_itemList.RemoveAt(nItemIndex);
		
		return true;
	}

	public int		GetSelectListCnt()
	{
		return m_itemList.Count;
	}

	public	List<AldaRo.KMUserItem>	GetSelectUserItemList()
	{
		// Returns the list itself, so changes made by the caller alter the selection.
		return m_itemList;
	}

	/// <summary> 드래그패널 포지션 스크롤 조정 </summary>
	void	MoveDragPanelPosition(int _nIndex, bool _bSelecteInGridList)
	{
		// panel 위치 조정
		int maxListViewCount		= (int)m_dragPanel.panel.clipRange.z / (int)m_fGridWidth;
		int nAddVal					= _bSelecteInGridList ? -1 : 1;
		Vector3 constraint			= Vector3.zero;
		int nSelectIdx				= m_gridItemList.Count >= maxListViewCount ? (_nIndex + 1) * -1 : 1;

		// Once the list fills the view, the target moves to -(index+1) cell widths; for example,
		// index 2 with width 100 gives -300. That target is then shifted by the panel's constrain
		// offset; otherwise the panel springs to zero.
		if (m_gridItemList.Count >= maxListViewCount)
		{
			constraint.x = (int)m_fGridWidth * nSelectIdx;
			Vector3 boundsPadding = constraint + m_dragPanel.transform.localPosition;
			m_dragPanel.MoveRelative(boundsPadding);
			m_dragPanel.isCalculatedBounds = false;
			Vector3 vec2 = m_dragPanel.panel.CalculateConstrainOffset(m_dragPanel.bounds.min, m_dragPanel.bounds.max);
			m_dragPanel.MoveRelative(-boundsPadding);
			if (vec2.magnitude > 0.001f)
			{
				constraint += vec2;
			}
		}

		SpringPanel.Begin(m_dragPanel.gameObject, constraint, 10f);
	}
}
