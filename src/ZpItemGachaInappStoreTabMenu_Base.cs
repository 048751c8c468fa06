/*
 * Shared base for the store tabs. Each tab fills its grid from a list of rows, using the contents
 * prefab and grid flag set here. Subclasses change those two fields, the tab type and the title in
 * their Awake-time setup. The tab state listener name is the event that the popup registers for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class ZpItemGachaInappStoreTabMenu_Base : ZpUITabMenu_Contents
{
	/**********************
	 * 각 상점별 관리자 총칭
	 * 각 UI 개체에 할당해서 사용
	 ***********************/
	
	protected bool m_bUpdatePositionUseGrid = false;	// 각 Contents의 Prefab name으로는 UIGrid를 쓰는지 구분이 안됨.
	
	protected string m_strContentsPrefabName = "PrefabContentsInappStore_GridItemType2";
		
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		
		m_strTabStateChangeListener = "InitializeGachaInappStoreTabMenu";
	}
	
	public override bool InitializeTabMenu<T>( List<T> _contentsList )
	{
		CheckTab(true);
		
		// Prefab name and grid flag are applied before base.InitializeTabMenu builds the rows, so
		// they take effect for this fill.
		SetDragPanelContentsPrefabName(m_strContentsPrefabName, 0);
		
		SetDpeUpdatePositionUseGrid(m_bUpdatePositionUseGrid);
		
		return base.InitializeTabMenu(_contentsList);
	}
	
	protected override DelegateAddContentsList GetDelegateAddContentsList( int _nContentsIndex )
	{
		switch( _nContentsIndex )
		{
		case 0:
		default:
			return AddInappStoreItemList;
		}
	}
	
	protected virtual void AddInappStoreItemList(ArrayList _contentsList, ref Dictionary<object, ZpParameter> _dicContents, ref List<KeyValuePair<object, object>> _sortList, int _nContentsIndex )
	{
		// Keys are the list indexes and null entries are skipped, so keys can have gaps: [a, null,
		// b] gives keys 0 and 2. The sort list gets the same keys with null values.
		for(int i = 0; i < _contentsList.Count; i++)
		{
			if(_contentsList[i] != null)
			{
				ZpParameter temp = new ZpParameter(_contentsList[i]);
				_dicContents.Add(i, temp);
				
				if(_sortList != null)
				{
					_sortList.Add(new KeyValuePair<object, object>(i, null));
				}
			}
		}
	}
	
	public override void CheckTab(bool _bCheck)
	{
		// The checkbox is set before the base class handles the change.
		m_checkBtn.isChecked = _bCheck;
		
		base.CheckTab(_bCheck);
	}
	
	protected ZpUIDraggablePanelEx_SetPositionEachSize GetSetPositionEachSizeDpe( int _nContentsIndex = 0 )
	{
		// Returns null when the panel is not this subtype, and SetDpeUpdatePositionUseGrid then
		// changes nothing.
		ZpUIDraggablePanelEx_SetPositionEachSize setPositionEachSizeDpe = GetDragPanelEx(_nContentsIndex) as ZpUIDraggablePanelEx_SetPositionEachSize;
		return setPositionEachSizeDpe;
	}
	
	protected void SetDpeUpdatePositionUseGrid(bool _bUpdatePositionUseGrid)
	{
		ZpUIDraggablePanelEx_SetPositionEachSize setPositionEachSizeDpe = GetSetPositionEachSizeDpe();
		if(setPositionEachSizeDpe != null)
		{
			setPositionEachSizeDpe.m_bUpdatePositionUseGrid = _bUpdatePositionUseGrid;
		}
	}
}
