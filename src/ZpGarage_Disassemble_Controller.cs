/*
 * Drives the garage disassembly screen. It caches the player's disassemblable vehicle parts by
 * part type, shows one part type at a time in a grid sorted by class or by upgrade level, and
 * keeps the selected list and the two action buttons in step with selection events raised through
 * ZpEventListener. InitializeDisassembleItemList must run first, because it builds the cache that
 * every tab and sort handler copies from. When a disassembly result arrives, a coroutine plays the
 * making effect, updates the inventory and shows the result popup. Once that popup is showing, it
 * rebuilds the cache and redraws the current tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRo;

public class ZpGarage_Disassemble_Controller : MonoBehaviour
{
	/// <summary>
	/// Second sort key for the grid. End means no key has been chosen yet, and
	/// RefresItemsInSortSecondCondition does nothing for it.
	/// </summary>
	public enum eDisassemble_SortCondition
	{
		Class = 0,
		Upgrade_Level,
		End,
	}

	/// <summary>
	/// Prefab name that both result coroutines append to the popup prefab path.
	/// </summary>
	private const string m_strResultPopupName = "prefabDisassembleResultPopup";

	public ZpGarage_Disassemble_SelectedItemList m_selectedList = null;
	public ZpGarage_Disassemble_GridList m_gridList = null;

	public ZpUICheckbox m_checkBoxBodyTab = null;
	public ZpUICheckbox m_checkBoxSpoilerTab = null;
	public ZpUICheckbox m_checkBoxWheelTab = null;

	public ZpUICheckbox m_checkBoxClassSort = null;
	public ZpUICheckbox m_checkBoxUpgradeSort = null;

	public UIButton m_btnAllDeselct = null;
	public UIButton m_btnDisassemble = null;

	/// <summary>
	/// Part type whose tab is drawn. It stays END until the first tab is shown, so the first
	/// RefreshItemListUI call is never skipped as unchanged.
	/// </summary>
	private ZpInventory.VEHICLE_PARTS m_eCarPartsType = ZpInventory.VEHICLE_PARTS.END;
	/// <summary>
	/// Current sort key. It starts at End, and InitializeDisassembleItemList sets it to Class.
	/// </summary>
	private eDisassemble_SortCondition m_eSortSecondConditionType = eDisassemble_SortCondition.End;

	/// <summary>
	/// Cache of disassemblable items keyed by part type, rebuilt by RefreshItemList. A part type
	/// with no such items has no key.
	/// </summary>
	private Dictionary<ZpInventory.VEHICLE_PARTS, List<DisassembleItemInfo>> m_dicMyItemList = null;

	/// <summary>
	/// List currently handed to the grid. It is only ever a copy from GetItemListInPartsType, never
	/// a list stored in m_dicMyItemList.
	/// </summary>
	private List<DisassembleItemInfo> m_sortItemList = null;

	public ZpGarage_Disassemble_ResultPopup m_resultPopup = null;
	/// <summary>
	/// Set to true after a tutorial disassembly result has started its effect coroutine.
	/// </summary>
	public bool IsTutorial = false;

	/// <summary>
	/// Each registered event name matches a private method of this class. The item events come from
	/// grid items and the selected-item panel, and the two NETEVENT names carry disassembly
	/// results.
	/// </summary>
	private void Awake()
	{
		ZpEventListener.AddListener("SelectDisassembleItem", this);
		ZpEventListener.AddListener("DeselectItem", this);
		ZpEventListener.AddListener(NETEVENT.NET_DISASSEMBLE_RESULT.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_TUTORIAL_DISASSEMBLE_RESULT.ToString(), this);
		ZpEventListener.AddListener("PressButton_Disassemble", this);
	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	/// <summary>
	/// RefreshItemList runs first so that m_dicMyItemList exists before any tab or sort handler
	/// reads it through GetItemListInPartsType.
	/// </summary>
	public void InitializeDisassembleItemList(ZpInventory.VEHICLE_PARTS _partsType)
	{
		RefreshItemList();

		// 초기각 지정 : 클래스순 정렬
		m_eSortSecondConditionType = eDisassemble_SortCondition.Class;

		switch (_partsType)
		{
			case ZpInventory.VEHICLE_PARTS.BODY:
			// Any part type other than SPOILER or WHEEL, END included, opens the body tab.
			default:
				{
					m_checkBoxBodyTab.isChecked = true;
				} break;
			case ZpInventory.VEHICLE_PARTS.SPOILER:
				{
					m_checkBoxSpoilerTab.isChecked = true;
				} break;
			case ZpInventory.VEHICLE_PARTS.WHEEL:
				{
					m_checkBoxWheelTab.isChecked = true;
				} break;
		}

		// The sort key is already Class here. If this check reaches PressCheckButton_SortInClass,
		// its guard sees no change and does not sort again.
		m_checkBoxClassSort.isChecked = true;

		// Routes through SelectDisassembleItem so that SetButtonState runs, and the buttons start
		// out matching the selected list's count.
		SelectDisassembleItem(null, false);
	}

	public void ReleaseDisassembleController()
	{
		m_selectedList.ReleaseSelectedItemList();
	}

	/// <summary>
	/// Rebuilds the per-part cache from the inventory's disassemblable items, wrapping each
	/// KMUserItem in a new DisassembleItemInfo. The old entries and their m_bSelected flags are
	/// discarded.
	/// </summary>
	private void RefreshItemList()
	{
		if (null == m_dicMyItemList)
		{
			m_dicMyItemList = new Dictionary<ZpInventory.VEHICLE_PARTS, List<DisassembleItemInfo>>();
		}
		else
		{
			m_dicMyItemList.Clear();
		}

		if (null == m_sortItemList)
		{
			m_sortItemList = new List<DisassembleItemInfo>();
		}
		else
		{
			m_sortItemList.Clear();
		}

		// Visits BODY and every third enum value after it, while the integer value stays below 11.
		for (ZpInventory.VEHICLE_PARTS eParts = ZpInventory.VEHICLE_PARTS.BODY; (int)eParts < 11; eParts += 3)
		{
			List<KMUserItem> list = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_AbleDisassemble(eParts);			
			
			// A part type whose list is null or empty gets no dictionary entry.
			if(null != list && 0 < list.Count)
			{
				List<DisassembleItemInfo> itemInfo = new List<DisassembleItemInfo>();

				for (int i = 0; i < list.Count; ++i)
				{
					itemInfo.Add(new DisassembleItemInfo(list[i]));
				}

				m_dicMyItemList.Add(eParts, itemInfo);
			}
		}
	}

	/// <summary>
	/// Always returns a new list: a copy of the cached list, or an empty list when the part type
	/// has no entry. Because it is a copy, the caller can sort it and later clear it without
	/// altering the cache.
	/// </summary>
	private List<DisassembleItemInfo> GetItemListInPartsType(ZpInventory.VEHICLE_PARTS _partsType)
	{
		List<DisassembleItemInfo> itemList = null;
		if (true == m_dicMyItemList.TryGetValue(_partsType, out itemList))
		{
			return new List<DisassembleItemInfo>(itemList);
		}
		
		return new List<DisassembleItemInfo>();
	}

	private void SetButtonState()
	{
		// Both buttons are enabled only while at least one item is selected; otherwise they show
		// the disabled color.
		bool bEnable = 0 < m_selectedList.SelectedItemList.Count;

		m_btnAllDeselct.useDisableColor = !bEnable;
		m_btnAllDeselct.isEnabled = bEnable;

		m_btnDisassemble.useDisableColor = !bEnable;
		m_btnDisassemble.isEnabled = bEnable;
	}

	/// <summary>
	/// Unless forced, END and the part type already shown are ignored, so re-checking the current
	/// tab neither re-sorts nor rebuilds the grid.
	/// </summary>
	private void RefreshItemListUI(ZpInventory.VEHICLE_PARTS _eCarPartsType, bool _bForcedSet = false)
	{
		if (false == _bForcedSet)
		{
			if (_eCarPartsType == ZpInventory.VEHICLE_PARTS.END ||
				m_eCarPartsType == _eCarPartsType)
			{
				return;
			}
		}

		// The part type is recorded before the list is fetched, so the sort handlers later copy
		// from this same tab.
		m_eCarPartsType = _eCarPartsType;

		List<DisassembleItemInfo> itemList = GetItemListInPartsType(_eCarPartsType);		
		
		RefresItemsInSortSecondCondition(itemList, m_eSortSecondConditionType);
	}

	/// <summary>
	/// Sorts the given list in place, makes it the grid's list and rebuilds the grid from scratch.
	/// A null list or the End key leaves the grid untouched.
	/// </summary>
	private void RefresItemsInSortSecondCondition(List<DisassembleItemInfo> _itemList, eDisassemble_SortCondition _eSortCondition)
	{
		if (null == _itemList || _eSortCondition == eDisassemble_SortCondition.End)
		{
			return;
		}

		switch (_eSortCondition)
		{
			case eDisassemble_SortCondition.Class:
			default:
				{
					_itemList.Sort(AcsendingSortInItemClass);
				} break;
			case eDisassemble_SortCondition.Upgrade_Level:
				{
					_itemList.Sort(AcsendingSortInItemUpgradeLevel);
				} break;
		}

		// Clearing the previous list leaves the cache intact, because m_sortItemList only ever
		// holds copies from GetItemListInPartsType.
		if (0 < m_sortItemList.Count)
		{
			m_sortItemList.Clear();
		}

		m_sortItemList = _itemList;

		m_gridList.ClearGrid();
		m_gridList.InitGridItems(m_sortItemList);
	}

	/// <summary>
	/// Orders by item class, then upgrade level, then item ID, all ascending. For example, class 2
	/// against class 3 returns -1, so the class 2 item comes first. It returns 1 whenever either
	/// side lacks item info.
	/// </summary>
	private int AcsendingSortInItemClass(DisassembleItemInfo _lItem, DisassembleItemInfo _rItem)
	{
		if (_lItem.m_itemInfo == null || _rItem.m_itemInfo == null)
		{
			return 1;
		}

		KMUserItem lItemInfo = _lItem.m_itemInfo;
		KMUserItem rItemInfo = _rItem.m_itemInfo;

		if (lItemInfo.itemClass > rItemInfo.itemClass)
		{
			return 1;
		}
		else if (lItemInfo.itemClass == rItemInfo.itemClass)
		{
			if (lItemInfo.upgradeLevel > rItemInfo.upgradeLevel)
			{
				return 1;
			}
			else if (lItemInfo.upgradeLevel < rItemInfo.upgradeLevel)
			{
				return -1;
			}
			else
			{
				// When class and level are equal, item ID decides. A smaller ID on the left falls
				// through to the final return -1.
				if (lItemInfo.itemId > rItemInfo.itemId)
				{
					return 1;
				}
				else if (lItemInfo.itemId == rItemInfo.itemId)
				{
					return 0;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Same scheme with the first two keys swapped: upgrade level, then class, then item ID. Level
	/// 5 against level 3 returns 1, so the level 3 item sorts first. With equal levels, classes 1
	/// against 2 return -1.
	/// </summary>
	private int AcsendingSortInItemUpgradeLevel(DisassembleItemInfo _lItem, DisassembleItemInfo _rItem)
	{
		if (_lItem.m_itemInfo == null || _rItem.m_itemInfo == null)
		{
			return 1;
		}

		KMUserItem lItemInfo = _lItem.m_itemInfo;
		KMUserItem rItemInfo = _rItem.m_itemInfo;

		if (lItemInfo.upgradeLevel > rItemInfo.upgradeLevel)
		{
			return 1;
		}
		else if (lItemInfo.upgradeLevel == rItemInfo.upgradeLevel)
		{
			if (lItemInfo.itemClass > rItemInfo.itemClass)
			{
				return 1;
			}
			else if (lItemInfo.itemClass < rItemInfo.itemClass)
			{
				return -1;
			}
			else
			{
				if (lItemInfo.itemId > rItemInfo.itemId)
				{
					return 1;
				}
				else if (lItemInfo.itemId == rItemInfo.itemId)
				{
					return 0;
				}
			}
		}

		return -1;
	}


	/// <summary>
	/// Forwards a selection change to the selected list and then refreshes the buttons. A grid
	/// item's SelectDisassembleItem broadcast arrives here with the item and its flag.
	/// </summary>
	private void SelectDisassembleItem(KMUserItem _itemInfo, bool _bSelecteInGridList = false)
	{
		m_selectedList.SelectedItem(_itemInfo, _bSelecteInGridList);
		
		SetButtonState();
	}

	/// <summary>
	/// Unselects one item by UID. The grid handles it when a checked item with that UID is on the
	/// shown tab. Otherwise the item is found through the inventory and the cache for its part
	/// type.
	/// </summary>
	private void DeselectItem(long _uID)
	{
		if (false == m_gridList.DeselectItem(_uID))
		{
			KMUserItem userItem;

			if (true == ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_uID, out userItem))
			{
				// The part type is derived from the item ID, so an item on a tab that is not shown
				// can still be found in the cache.
				ZpInventory.VEHICLE_PARTS ePartsType = ZpItemUtil.GetPartsType(userItem.itemId);
				List<DisassembleItemInfo> itemList;

				if (true == m_dicMyItemList.TryGetValue(ePartsType, out itemList))
				{
					for (int i = 0; i < itemList.Count; ++i)
					{
						DisassembleItemInfo disassembleItem = itemList[i];
						if (null != disassembleItem.m_itemInfo &&
							disassembleItem.m_itemInfo.itemUid == _uID)
						{
							// The cached entry is unflagged and the selected list is told
							// directly, because no checked grid item matched to broadcast the
							// change.
							disassembleItem.m_bSelected = false;
							SelectDisassembleItem(disassembleItem.m_itemInfo);
							break;
						}
					}
				}
			}			
		}
	}

	/// <summary>
	/// A null packet is ignored. Stopping and restarting by name keeps at most one effect coroutine
	/// of this kind running.
	/// </summary>
	private void NET_DISASSEMBLE_RESULT(PacketCSRsDecomposedItem _packetData)
	{
		if (null == _packetData)
		{
			return;
		}

		StopCoroutine("CoroutineMakingEffect");
		StartCoroutine("CoroutineMakingEffect", _packetData);
	}
	private void NET_TUTORIAL_DISASSEMBLE_RESULT(PacketCSRsCompleteDecomposeTutorial _packetData)
	{
		if (null == _packetData)
		{
			return;
		}
		StopCoroutine("TutorialCoroutineMakingEffect");
		StartCoroutine("TutorialCoroutineMakingEffect", _packetData);

		IsTutorial = true;
	}

	/// <summary>
	/// Loads the result popup hidden, then waits frame by frame until the making effect reports its
	/// fade-out half time. If there is no effect component, the wait ends at once.
	/// </summary>
	private IEnumerator CoroutineMakingEffect(PacketCSRsDecomposedItem _packetData)
{
		// ------------ 결과화면 띄우기 ----------------
		GameObject objResultPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + m_strResultPopupName);
		NGUITools.SetActive(objResultPopup, false);

		GameObject objEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathEffect + "prefabMaking_Effect");
		if (null != objEffect)
		{
			ZpTuningShop_Making_Effect effect = objEffect.GetComponentInChildren<ZpTuningShop_Making_Effect>();
			while (null != effect && false == effect.IsFadeOutAnimHalfTime)
			{
				yield return null;
			}			
		}

		// The inventory is updated before the popup is shown, so CoroutineRefreshItemList rebuilds
		// the cache from the updated inventory.
		ZpGlobals.s_ScriptInventoryM.RemoveInventoryItems(_packetData.nItemUID);
		ZpGlobals.s_ScriptInventoryM.AddProductItems(_packetData.kResultElementItem);

		if (null != objResultPopup)
		{
			NGUITools.SetActive(objResultPopup, true);

			ZpGarage_Disassemble_ResultPopup resultPopup = objResultPopup.GetComponent<ZpGarage_Disassemble_ResultPopup>();
			if (null != resultPopup)
			{
				// The list refresh waits on this popup, so it runs only when both the popup object
				// and its component were loaded.
				resultPopup.InitializeDisassembleResult(_packetData.kResultElementItem);
				StopCoroutine("CoroutineRefreshItemList");
				StartCoroutine("CoroutineRefreshItemList", resultPopup);
			}
		}
		StopCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
		StartCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
	}

	/// <summary>
	/// Tutorial variant of CoroutineMakingEffect. It removes every UID in the packet's array and
	/// keeps the popup component in m_resultPopup.
	/// </summary>
	private IEnumerator TutorialCoroutineMakingEffect(PacketCSRsCompleteDecomposeTutorial _packetData)
	{
		// ------------ 결과화면 띄우기 ----------------
		GameObject objResultPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + m_strResultPopupName);
		NGUITools.SetActive(objResultPopup, false);

		GameObject objEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathEffect + "prefabMaking_Effect");
		if (null != objEffect)
		{
			ZpTuningShop_Making_Effect effect = objEffect.GetComponentInChildren<ZpTuningShop_Making_Effect>();
			while (null != effect && false == effect.IsFadeOutAnimHalfTime)
			{
				yield return null;
			}
		}

		ZpGlobals.s_ScriptInventoryM.RemoveInventoryItems(_packetData.DecomposeItemUIDArray);
		ZpGlobals.s_ScriptInventoryM.AddProductItems(_packetData.kResultElementItem);

		if (null != objResultPopup)
		{
			NGUITools.SetActive(objResultPopup, true);

			m_resultPopup = objResultPopup.GetComponent<ZpGarage_Disassemble_ResultPopup>();
			if (null != m_resultPopup)
			{
				m_resultPopup.InitializeDisassembleResult(_packetData.kResultElementItem);

				
				StopCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
				StartCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
				StopCoroutine("CoroutineRefreshItemList");
				StartCoroutine("CoroutineRefreshItemList", m_resultPopup);
			}
		}
		
	}
	/// <summary>
	/// Waits until the popup reports its show state, then rebuilds the cache, redraws the current
	/// tab and empties the selection. It also asks the garage inventory to refresh its body,
	/// spoiler and wheel tabs.
	/// </summary>
	private IEnumerator CoroutineRefreshItemList(ZpGarage_Disassemble_ResultPopup _resultPopup)
	{
		while (false == _resultPopup.IsShowState())
		{
			yield return null;
		}

		RefreshItemList();
		// Passing true forces the redraw, because the guard in RefreshItemListUI would otherwise
		// skip the unchanged tab.
		RefreshItemListUI(m_eCarPartsType, true);

		m_selectedList.RefreshSelectedItemInfoList(true);

		SetButtonState();

		// The three category tabs travel as one array inside the broadcast's single argument.
		ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB [] arrayParam = new ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[]{
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY, 
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER, 
			ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL};

		ZpEventListener.Broadcast(
			"RefreshGarageInventoryGridItem"		
			, new object [] { 
				arrayParam
			});
	}

	/// <summary>
	/// Tab handlers react only when a checkbox turns on; the unchecking of the previous tab is
	/// ignored.
	/// </summary>
	private void PressCheckButton_BodyTab(bool _bCheck)
	{
		if (true == _bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.BODY);
		}
	}

	private void PressCheckButton_SpoilerTab(bool _bCheck)
	{
		if (true == _bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.SPOILER);
		}
	}

	private void PressCheckButton_WheelTab(bool _bCheck)
	{
		if (true == _bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.WHEEL);
		}
	}

	/// <summary>
	/// Re-sorts the current tab only when the sort key actually changes, taking a fresh copy of its
	/// list from the cache.
	/// </summary>
	private void PressCheckButton_SortInClass(bool _bCheck)
	{
		if (true == _bCheck && eDisassemble_SortCondition.Class != m_eSortSecondConditionType)
		{
			m_eSortSecondConditionType = eDisassemble_SortCondition.Class;

			List<DisassembleItemInfo> itemList = GetItemListInPartsType(m_eCarPartsType);

			RefresItemsInSortSecondCondition(itemList, m_eSortSecondConditionType);
		}
	}
	private void PressCheckButton_SortInUpgradeLevel(bool _bCheck)
	{
		if (true == _bCheck && eDisassemble_SortCondition.Upgrade_Level != m_eSortSecondConditionType)
		{
			m_eSortSecondConditionType = eDisassemble_SortCondition.Upgrade_Level;

			List<DisassembleItemInfo> itemList = GetItemListInPartsType(m_eCarPartsType);

			RefresItemsInSortSecondCondition(itemList, m_eSortSecondConditionType);
		}
	}

	private void PressButton_AllDeselect()
	{
		m_selectedList.AllDeselectItem();
		SetButtonState();
	}

	/// <summary>
	/// Hands the selected items to the selected list. The screen itself changes only when a result
	/// event reaches NET_DISASSEMBLE_RESULT.
	/// </summary>
	private void PressButton_Disassemble()
	{
		m_selectedList.SendPacketDisassembleItemList(false);
	}

	/// <summary>
	/// Gives each of the five checkboxes the highlight flag together with its own checked state.
	/// </summary>
	public void SetHighLightUI(bool _bSet)
	{
		m_checkBoxBodyTab.SetHighLightUIInfo(_bSet, m_checkBoxBodyTab.isChecked);
		m_checkBoxSpoilerTab.SetHighLightUIInfo(_bSet, m_checkBoxSpoilerTab.isChecked);
		m_checkBoxWheelTab.SetHighLightUIInfo(_bSet, m_checkBoxWheelTab.isChecked);
		m_checkBoxClassSort.SetHighLightUIInfo(_bSet, m_checkBoxClassSort.isChecked);
		m_checkBoxUpgradeSort.SetHighLightUIInfo(_bSet, m_checkBoxUpgradeSort.isChecked);

	}

	private void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST(eTutorialInorderProgressType _eTutorialType, object _step )
	{
	}

}
