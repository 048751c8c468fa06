/*
 * Drives the parts-selling screen. It builds per-part-type lists of sellable inventory items,
 * shows one type at a time in a sorted grid, and keeps checks in step between that grid and a
 * selected-items list. InitializePartsItemSellItemList must run first, because the tab and sort
 * handlers read m_dicMyItemList, which stays null until RefreshItemList fills it. Selection
 * changes arrive as SelectPartsItemSellItem and DeselectItem events, and both end in
 * SetButtonState. The server's sell result rebuilds every list from the inventory and shows the
 * current tab again.
 */
using UnityEngine;
using System;
using AldaRo;
using System.Collections.Generic;

public class ZpGarage_PartsItemSell_Controller : MonoBehaviour
{
	#region Inner enum Type

	/// <summary>
	/// End is the "no condition" value. RefresItemsInSortSecondCondition does nothing for it, and
	/// the field holds it until initialization sets Class.
	/// </summary>
	public enum ePartsItemSell_SortCondition
	{
		Class = 0,
		Upgrade_Level,
		
		End,
	}
	#endregion

	#region Local Variables

	private const string m_strResultPopupName = "prefabPartsItemSellResultPopup";
	
	public ZpGarage_PartsItemSell_SelectedItemList m_selectedList = null;
	public ZpGarage_PartsItemSell_GridList m_gridList = null;
	
	public ZpUICheckbox m_checkBoxBodyTab = null;
	public ZpUICheckbox m_checkBoxSpoilerTab = null;
	public ZpUICheckbox m_checkBoxWheelTab = null;
	public ZpUICheckbox m_checkBoxClassSort = null;
	public ZpUICheckbox m_checkBoxUpgradeSort = null;
	
	public ZpUIButton m_btnAllDeselct = null;
	public ZpUIButton m_btnPartsItemSell = null;
	public UILabel m_labelPartsItemSellBtn = null;

	/// <summary>
	/// Holds only part types that have at least one sellable item. Readers get list copies through
	/// GetItemListInPartsType, but the PartsItemSellItemInfo objects inside are the same ones the
	/// grid shows.
	/// </summary>
	private Dictionary<ZpInventory.VEHICLE_PARTS, List<PartsItemSellItemInfo>> m_dicMyItemList = null;
	private List<PartsItemSellItemInfo> m_sortItemList = null;

	/// <summary>
	/// END means no tab has been shown yet, so the first non-forced RefreshItemListUI call for a
	/// real type always rebuilds the grid.
	/// </summary>
	private ZpInventory.VEHICLE_PARTS m_eCarPartsType = ZpInventory.VEHICLE_PARTS.END;
	private ePartsItemSell_SortCondition m_eSortSecondConditionType = ePartsItemSell_SortCondition.End;

	private ZpTweetBox m_tweetBox = null;

	#endregion

	#region Private Functions

	private void Awake()
	{
		// Each event name matches a private handler method of the same name below.
		ZpEventListener.AddListener("SelectPartsItemSellItem", this);
		ZpEventListener.AddListener("DeselectItem", this);
		ZpEventListener.AddListener(NETEVENT.NET_PARTSITEM_SELL_RESULT.ToString(), this);
	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public void InitializePartsItemSellItemList(ZpInventory.VEHICLE_PARTS _partsType)
	{
		// initialize UI
		RefreshItemList();

		// This is set before the checkboxes below, so a tab refresh sorts by class and
		// PressCheckButton_SortInClass finds nothing to change.
		m_eSortSecondConditionType = ePartsItemSell_SortCondition.Class;
		
		// Any value other than SPOILER or WHEEL, END included, opens the body tab.
		switch (_partsType) {
		case ZpInventory.VEHICLE_PARTS.BODY:
		default: 
			m_checkBoxBodyTab.isChecked = true;
			break;
		case ZpInventory.VEHICLE_PARTS.SPOILER: 
			m_checkBoxSpoilerTab.isChecked = true;
			break;
		case ZpInventory.VEHICLE_PARTS.WHEEL: 
			m_checkBoxWheelTab.isChecked = true;
			break;
		}
		m_checkBoxClassSort.isChecked = true;

		// Passes no item, then updates the buttons and price label from whatever the selected list
		// holds.
		SelectPartsItemSellItem(null, false);
	}

	public void ReleasePartsItemSellController()
	{
		m_selectedList.ReleaseSelectedItemList();
		
		// m_tweetBox keeps the last sell-result message created, so only that one is closed.
		if (m_tweetBox != null)
			m_tweetBox.PressButton_Close();
	}

	private void RefreshItemList()
	{
		// The collections are reused across rebuilds, and clearing first keeps the Add below from
		// meeting a key that is already present.
		if (m_dicMyItemList == null)
			m_dicMyItemList = new Dictionary<ZpInventory.VEHICLE_PARTS, List<PartsItemSellItemInfo>>();
		else
			m_dicMyItemList.Clear();
		
		if (m_sortItemList == null)
			m_sortItemList = new List<PartsItemSellItemInfo>();
		else
			m_sortItemList.Clear();

		for (ZpInventory.VEHICLE_PARTS partsType = ZpInventory.VEHICLE_PARTS.BODY; partsType < ZpInventory.VEHICLE_PARTS.END; partsType += 3) // 바디, 스포일러, 휠은 3씩 증가하며 리스트 빌드
		{
			List<KMUserItem> itemList = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_AblePartsItemSell(partsType);

			// A part type with no sellable items gets no key, and later lookups for it return an
			// empty list.
			if (itemList != null && itemList.Count > 0)
			{
				// 분리된 아이템 리스트(파츠 종류별) 빌드
				List<PartsItemSellItemInfo> partsItemSellItemInfo = new List<PartsItemSellItemInfo>();
				for (int i = 0; i < itemList.Count; i++)
				{
					partsItemSellItemInfo.Add(new PartsItemSellItemInfo(itemList[i]));
				}

				m_dicMyItemList.Add(partsType, partsItemSellItemInfo);
			}
		}
	}

	private List<PartsItemSellItemInfo> GetItemListInPartsType(ZpInventory.VEHICLE_PARTS _partsType)
	{
		List<PartsItemSellItemInfo> tempList = null;

		if ( m_dicMyItemList.TryGetValue(_partsType, out tempList) )
		{
			// Returns a new list holding the same item objects. Sorting it never reorders the
			// stored list, while the m_bSelected flags stay shared.
			return new List<PartsItemSellItemInfo>(tempList);
		}

		return new List<PartsItemSellItemInfo>();
	}

	private void SetButtonState()
	{
		// With nothing selected, both buttons are disabled. The label always shows the selected
		// list's total price.
		bool bSelectedItem = (m_selectedList.SelectedItemList.Count > 0);
		
		m_btnAllDeselct.useDisabledColor = !bSelectedItem;
		m_btnAllDeselct.isEnabled = bSelectedItem;
		
		m_btnPartsItemSell.TransForSpriteAndLabel(bSelectedItem, "button_bg_on");
		m_btnPartsItemSell.isEnabled = bSelectedItem;

		string strPrice = Convert.ToString(m_selectedList.GetTotalPartsItemSellPrice());
		ZpUIHelper.AutoUILabelResize(m_labelPartsItemSellBtn, strPrice);
	}

	private void RefreshItemListUI(ZpInventory.VEHICLE_PARTS _eCarPartsType, bool _bForcedSet = false)
	{
		if ( !_bForcedSet )
		{
			// Checking the tab already shown again, or passing END, keeps the current grid. The
			// sell result forces a rebuild of the same type because its items changed.
			if (_eCarPartsType == ZpInventory.VEHICLE_PARTS.END || m_eCarPartsType == _eCarPartsType)
				return;
		}
		m_eCarPartsType = _eCarPartsType;

		List<PartsItemSellItemInfo> itemList = GetItemListInPartsType(_eCarPartsType);

		RefresItemsInSortSecondCondition(itemList, m_eSortSecondConditionType);
	}

	private void RefresItemsInSortSecondCondition(List<PartsItemSellItemInfo> _itemList, ePartsItemSell_SortCondition _eSortCondition)
	{
		if (_itemList == null || _eSortCondition == ePartsItemSell_SortCondition.End)
			return;

		// 딥코피된 리스트를 정렬한다
		switch (_eSortCondition)
		{
		case ePartsItemSell_SortCondition.Class:
		default:
			// Sorts the caller's copy in place. Class is also the fallback for any condition not
			// listed.
			_itemList.Sort( AcsendingSortInItemClass );
			break;
		case ePartsItemSell_SortCondition.Upgrade_Level:
			_itemList.Sort( AcsendingSortInItemUpgradeLevel );
			break;
		}

		// 정렬된 리스트를 갱신
		if (m_sortItemList.Count > 0)
			m_sortItemList.Clear();

		// The old list cleared above is an earlier copy, so m_dicMyItemList keeps its items.
		m_sortItemList = _itemList;
			
		m_gridList.ClearGrid();
		m_gridList.InitGridItems(m_sortItemList);
	}

	/// <summary>
	/// Orders by itemClass, then upgradeLevel, then itemId, all ascending. For example, class 1
	/// level 5 against class 1 level 3 returns 1, so the level-3 item comes first; a lower class or
	/// lower id on the left falls through to the final -1.
	/// </summary>
	private int AcsendingSortInItemClass(PartsItemSellItemInfo _lItem, PartsItemSellItemInfo _rItem)
	{
		if(_lItem.m_itemInfo== null || _rItem.m_itemInfo== null)
			return 1;
		
		KMUserItem lItemInfo = _lItem.m_itemInfo;
		KMUserItem rItemInfo = _rItem.m_itemInfo;

		if ( lItemInfo.itemClass > rItemInfo.itemClass )
			return 1;
		else if ( lItemInfo.itemClass == rItemInfo.itemClass )
		{
			if ( lItemInfo.upgradeLevel > rItemInfo.upgradeLevel )
				return 1;
			else if ( lItemInfo.upgradeLevel < rItemInfo.upgradeLevel )
				return -1;
			else
			{
				if ( lItemInfo.itemId > rItemInfo.itemId )
					return 1;
				else if ( lItemInfo.itemId == rItemInfo.itemId )
					return 0;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Same scheme with upgradeLevel first, then itemClass, then itemId. For example, level 2 class
	/// 4 against level 2 class 1 returns 1, which puts the class-1 item first.
	/// </summary>
	private int AcsendingSortInItemUpgradeLevel(PartsItemSellItemInfo _lItem, PartsItemSellItemInfo _rItem)
	{
		if(_lItem.m_itemInfo== null || _rItem.m_itemInfo== null)
			return 1;
		
		KMUserItem lItemInfo = _lItem.m_itemInfo;
		KMUserItem rItemInfo = _rItem.m_itemInfo;
		
		if ( lItemInfo.upgradeLevel > rItemInfo.upgradeLevel )
				return 1;
		else if ( lItemInfo.upgradeLevel == rItemInfo.upgradeLevel )
		{
			if ( lItemInfo.itemClass > rItemInfo.itemClass )
				return 1;
			else if ( lItemInfo.itemClass < rItemInfo.itemClass )
				return -1;
			else
			{
				if ( lItemInfo.itemId > rItemInfo.itemId )
					return 1;
				else if ( lItemInfo.itemId == rItemInfo.itemId )
					return 0;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Handles the SelectPartsItemSellItem event and direct calls: the selected list records the
	/// change, then the buttons and price follow it.
	/// </summary>
	private void SelectPartsItemSellItem(KMUserItem _itemInfo, bool _bSelecteInGridList = false)
	{
		m_selectedList.SelectedItem(_itemInfo, false);

		SetButtonState();
	}

	private void DeselectItem(long _uID)
	{
		KMUserItem kmudb;
		// The grid holds only the current tab. If it has no checked entry with this id, the item
		// is looked up in the inventory to find which part type's list holds it.
		if ( !m_gridList.DeselectItem(_uID) && ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_uID, out kmudb) )
		{
			ZpInventory.VEHICLE_PARTS partsType = ZpItemUtil.GetPartsType(kmudb.itemId);
			
			List<PartsItemSellItemInfo> itemList = null;
			if ( m_dicMyItemList.TryGetValue(partsType, out itemList) )
			{
				for ( int i = 0; i < itemList.Count; i++ )
				{
					PartsItemSellItemInfo itemInfo = itemList[i];
					if ( itemInfo.m_itemInfo != null && itemInfo.m_itemInfo.itemUid == _uID )
					{
						// Clearing the flag here keeps the entry unchecked when its tab is
						// rebuilt. The direct call stands in for the broadcast a grid entry would
						// have sent.
						itemInfo.m_bSelected = false;
						SelectPartsItemSellItem(itemInfo.m_itemInfo, false);
						break;
					}
				}
			}
		}
	}

	private void NET_PARTSITEM_SELL_RESULT(int _nGainGold)
	{
		// Rebuilds from the inventory so sold items drop out. The forced refresh shows the same
		// tab again even though m_eCarPartsType is unchanged.
		RefreshItemList();
		RefreshItemListUI(m_eCarPartsType, true);
		m_selectedList.RefreshSelectedItemInfoList(0, true);
		SetButtonState();

		ZpEventListener.Broadcast("RefreshGarageInventoryGridItem", new object[]{new ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[] {
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY,
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER,
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL}});

		// Kept in m_tweetBox so ReleasePartsItemSellController can close it.
		m_tweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemSell_ResultMessage"), 
		                                                              ZpUIHelper.GetValueToCommaNumber((long)_nGainGold)), 3.0f);
	}

	#endregion

	#region Public Functions

	// Check Button
	private void PressCheckButton_BodyTab(bool _bCheck)
	{
		// Calls with false are ignored, so only checking a tab switches the grid.
		if (_bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.BODY);
		}
	}

	private void PressCheckButton_SpoilerTab(bool _bCheck)
	{
		if (_bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.SPOILER);
		}
	}

	private void PressCheckButton_WheelTab(bool _bCheck)
	{
		if (_bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.WHEEL);
		}
	}

	private void PressCheckButton_SortInClass(bool _bCheck)
	{
		// Choosing the active condition again does nothing. Otherwise a fresh copy of the current
		// tab's list is sorted; with no tab shown, that copy is empty and the grid is cleared.
		if (_bCheck && m_eSortSecondConditionType != ePartsItemSell_SortCondition.Class)
		{
			m_eSortSecondConditionType = ePartsItemSell_SortCondition.Class;

			List<PartsItemSellItemInfo> itemList = GetItemListInPartsType(m_eCarPartsType);
			RefresItemsInSortSecondCondition(itemList, m_eSortSecondConditionType);
		}
	}

	private void PressCheckButton_SortInUpgradeLevel(bool _bCheck)
	{
		if (_bCheck && m_eSortSecondConditionType != ePartsItemSell_SortCondition.Upgrade_Level)
		{
			m_eSortSecondConditionType = ePartsItemSell_SortCondition.Upgrade_Level;

			List<PartsItemSellItemInfo> itemList = GetItemListInPartsType(m_eCarPartsType);
			RefresItemsInSortSecondCondition(itemList, m_eSortSecondConditionType);
		}
	}

	private void PressButton_AllDeselect()
	{
		m_selectedList.AllDeselectItem();

		SetButtonState();
	}

	private void PressButton_PartsItemSell()
	{
		// Only sends the request. The lists and buttons change when NET_PARTSITEM_SELL_RESULT
		// runs.
		m_selectedList.SendPacketPartsItemSellItemList();
	}

	#endregion
}
