/*
 * Runs the parts alchemy screen. It builds a per-parts-type cache of inventory items that can
 * serve as alchemy material, picks an opening tab and class from what the player owns, and fills
 * the grid with only the items of the current tab and class. Selections flow through events: grid
 * items broadcast SelectPartsAlchemyItem, the selected list holds the picks, and each change
 * recomputes the gold and star prices and the button states. Alchemy needs exactly two picks. The
 * server result updates the inventory and opens the result popup; once that popup is showing, the
 * lists are rebuilt and the garage inventory is told to refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRo;
using System;


/// <summary>
/// Pairs an inventory item with the selection flag that grid items read when they are built and
/// write when they are toggled. This lets a pick survive the grid being cleared and rebuilt for
/// another tab or class.
/// </summary>
public class PartsAlchemyItemInfo
{
	public KMUserItem m_itemInfo;
	public bool m_bSelected;

	public PartsAlchemyItemInfo(KMUserItem _itemInfo)
	{
		m_itemInfo = _itemInfo;
		m_bSelected = false;
	}
}

public class ZpGarage_PartsAlchemy_Controller : MonoBehaviour
{
	public enum ePartsAlchemy_SortCondition
	{
		Class = 0,
		Upgrade_Level,

		End,
	}

	private const string m_strResultPopupName = "prefabPartsAlchemyResultPopup";

	/// <summary>
	/// Both start at END, so the first RefreshItemListUI call with a real tab never takes the early
	/// return and always builds the class popup.
	/// </summary>
	ZpInventory.VEHICLE_PARTS m_eCarPartsType = ZpInventory.VEHICLE_PARTS.END;
	ItemClass m_eClassSort = ItemClass.END;

	public ZpGarage_PartsAlchemy_SelectedItemList m_selectedList;
	public ZpGarage_PartsAlchemy_GridList m_gridList;

	public ZpUICheckbox m_checkBoxBodyTab;
	public ZpUICheckbox m_checkBoxSpoilerTab;
	public ZpUICheckbox m_checkBoxWheelTab;

	public ZpPopupList m_popupListClassSort;

	public ZpUIButton m_btnAllDeselect;
	public ZpUIButton m_btnPartsAlchemy;
	public ZpUIButton m_btnPartsAlchemyStar;

	public UILabel m_labelPartsAlchemyPrice;
	public UILabel m_labelPartsAlchemyStarPrice;

	/// <summary>
	/// Filled by RefreshItemList. It has a key only for parts types with at least one eligible
	/// item, and each list is sorted by class, upgrade level and id ascending. Lookups must
	/// therefore allow a missing key.
	/// </summary>
	private Dictionary<ZpInventory.VEHICLE_PARTS, List<PartsAlchemyItemInfo>> m_dicMyItemList;
	private ZpPrice m_alchemyPrice;
	/// <summary>
	/// Recomputed from the current selection on every SetButtonState; both are zero when nothing is
	/// selected.
	/// </summary>
	private int m_alchemyGold;
	private int m_alchemyStar;

	public ZpGarage_PartsAlchemy_ResultPopup m_resultPopup;

	public bool IsTutorial = false;

	private void Awake()
	{
		ZpEventListener.AddListener(NETEVENT.NET_PARTSALCHEMY_RESULT.ToString(), this);
		ZpEventListener.AddListener("SelectPartsAlchemyItem", this);
		ZpEventListener.AddListener("DeselectItem", this);

		ZpEventListener.AddListener("PartsAlchemyClassSort", this);
		ZpEventListener.AddListener("AlchemyOpenGoldShop", this);
		ZpEventListener.AddListener("AlchemyOpenStarShop", this);


	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public void InitializePartsAlchemyItemList(ZpInventory.VEHICLE_PARTS _partsType)
	{
		ZpInventory.VEHICLE_PARTS a_eCarPartsType = _partsType;
		// The cache must be rebuilt before the choice below, because that choice reads
		// m_dicMyItemList.
		RefreshItemList();

		// May replace a_eCarPartsType with another type that has usable material. A type outside
		// the three cases, such as END, falls to the body tab.
		m_eClassSort = GetAblePartsAlchemyItemPartsAndClass(ref a_eCarPartsType);

		switch (a_eCarPartsType)
		{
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

		// Passing null adds no grid pick, but the call still ends in SetButtonState, so prices and
		// buttons match the current selection.
		SelectPartsAlchemyItem(null);
	}

	/// <summary>
	/// Builds one entry per class from the first class up to _limitClass, so index i stands for
	/// class i+1. For example, a limit of class 4 gives four entries; if m_eClassSort is the second
	/// class, the popup opens at index 1. PartsAlchemyClassSort maps the index back by adding one.
	/// </summary>
	private void InitClassSortPopupList(ItemClass _limitClass)
	{
		if (m_popupListClassSort == null)
		{
			return;
		}

		string format = ZpGlobals.s_ScriptCSVGlobalText.GetString("Format_Value") + ZpGlobals.s_ScriptCSVGlobalText.GetString("Grade");
		string[] aryClass = new string[(int)_limitClass];
		for (int i = 0; i < aryClass.Length; ++i)
		{
			aryClass[i] = string.Format(format, (ItemClass)(i + 1));
		}

		m_popupListClassSort.InitPopupList(0, (int)m_eClassSort - 1, aryClass, "Prefab_IllustratedBook_SerchItem");
		m_popupListClassSort.SetCallFunction = "PartsAlchemyClassSort";
	}

	public void ReleasePartsAlchemyController()
	{
		m_selectedList.ReleaseSelectedItemList();
	}

	/// <summary>
	/// Rebuilds the cache from the inventory's alchemy-eligible items and reuses the same
	/// dictionary instance.
	/// </summary>
	private void RefreshItemList()
	{
		if (m_dicMyItemList == null)
		{
			m_dicMyItemList = new Dictionary<ZpInventory.VEHICLE_PARTS, List<PartsAlchemyItemInfo>>();
		}
		else
		{
			m_dicMyItemList.Clear();
		}

		// Visits parts types starting at BODY in steps of three while the value stays below 11. A
		// null or empty inventory result adds no key.
		for (ZpInventory.VEHICLE_PARTS eCarPartsType = ZpInventory.VEHICLE_PARTS.BODY; (int)eCarPartsType < 11; eCarPartsType += 3)
		{
			List<KMUserItem> listItem = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_AblePartsAlchemy(eCarPartsType);

			if (listItem != null && listItem.Count > 0)
			{
				List<PartsAlchemyItemInfo> listItemInfo = new List<PartsAlchemyItemInfo>();
				for (int i = 0; i < listItem.Count; ++i)
				{
					listItemInfo.Add(new PartsAlchemyItemInfo(listItem[i]));
				}
				listItemInfo.Sort(AcsendingSortInItemClass);

				m_dicMyItemList.Add(eCarPartsType, listItemInfo);
			}
		}
	}

	/// <summary>
	/// Returns a copy, so filtering never alters the cached list. A type with no key gives an empty
	/// list rather than null.
	/// </summary>
	private List<PartsAlchemyItemInfo> GetItemListInPartsType(ZpInventory.VEHICLE_PARTS _partsType)
	{
		List<PartsAlchemyItemInfo> listItemInfo;
		if (m_dicMyItemList.TryGetValue(_partsType, out listItemInfo))
		{
			return new List<PartsAlchemyItemInfo>(listItemInfo);
		}
		return new List<PartsAlchemyItemInfo>();
	}

	/// <summary>
	/// Deselect-all needs at least one pick, while alchemy needs exactly two. Prices are set first
	/// because SetEnableAlchemyButton checks the balance against the freshly computed m_alchemyGold
	/// and m_alchemyStar.
	/// </summary>
	private void SetButtonState()
	{
		bool bHadSelected = m_selectedList.SelectedItemList.Count > 0;
		bool bAbleAlchemy = m_selectedList.SelectedItemList.Count == 2;

		m_btnAllDeselect.useDisabledColor = !bHadSelected;
		m_btnAllDeselect.isEnabled = bHadSelected;

		SetPartsAlchemyPrice();

		SetEnableAlchemyButton(bAbleAlchemy);
	}

	/// <summary>
	/// isEnabled follows only the two-pick rule; the balance check changes only the sprite and
	/// label look. A press with too little money therefore still reaches the press handler, which
	/// checks the balance again.
	/// </summary>
	private void SetEnableAlchemyButton(bool _bEnable)
	{
		bool bCanUseButton = false;

		// 골드 부족
		if ((ZpItemUtil.CheckEnoughGameMoney(m_alchemyGold, false) && _bEnable) == true)
		{
			bCanUseButton = true;
		}

		m_btnPartsAlchemy.TransForSprite(bCanUseButton, "button_bg_on");
		m_btnPartsAlchemy.TransForLabel(bCanUseButton);
		m_btnPartsAlchemy.isEnabled = _bEnable;

		bCanUseButton = false;

		// 캐시 부족
		if ((ZpItemUtil.CheckEnoughCash(m_alchemyStar, false) && _bEnable) == true)
		{
			bCanUseButton = true;
		}

		m_btnPartsAlchemyStar.TransForSprite(bCanUseButton, "button_bg_on");
		m_btnPartsAlchemyStar.TransForLabel(bCanUseButton);
		m_btnPartsAlchemyStar.isEnabled = _bEnable;
	}

	/// <summary>
	/// Chooses the opening class and, through the ref argument, the tab. If the given type has at
	/// least two items, GetAblePartsAlchemyItemClass decides. Otherwise it counts items per class
	/// and parts type, keeping only items at or below their type's limit class, then scans classes
	/// in the dictionary's enumeration order. The first pass needs two items and the second needs
	/// one. With nothing found it returns class B and leaves _partsType unchanged.
	/// </summary>
	private ItemClass GetAblePartsAlchemyItemPartsAndClass(ref ZpInventory.VEHICLE_PARTS _partsType)
	{
		ZpInventory.VEHICLE_PARTS ePartsType = _partsType;
		ItemClass eItemClass = ItemClass.None;

		// 사용하던 파츠에 장착할 수 있는 아이템이 2개 이상 있는 경우 해당 파츠를 반환함
		if (m_dicMyItemList.ContainsKey(ePartsType) && m_dicMyItemList[ePartsType].Count > 1)
		{
			eItemClass = GetAblePartsAlchemyItemClass(ePartsType, m_dicMyItemList[ePartsType]);
		}

		// 해당 파츠에 없으면 다른 파츠를 검색함 (장착할 수 있는 Class중 가장 높은 Class를 우선으로 체크하며 출력 파츠 구성의 기준은 사용하던 파츠를 우선으로함)
		if (eItemClass == ItemClass.None)
		{
			// 장착할 수 있는 분해 결과물의 분해 Class와 리소스 별 갯수
			Dictionary<ItemClass, Dictionary<ZpInventory.VEHICLE_PARTS, int>> dicResourcePartsItemCountEachAlchemyClass = new Dictionary<ItemClass, Dictionary<ZpInventory.VEHICLE_PARTS, int>>();

			// 장착 가능한 분해 결과물 정리
			foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, List<PartsAlchemyItemInfo>> kv in m_dicMyItemList)
			{
				ItemClass eLimitMakePartsClass = ZpGlobals.s_ScriptCSVDataPool.IfPartsAlchemyInfo.GetPartsAlchemyLimitClass(kv.Key);

				List<PartsAlchemyItemInfo> listAlchemyParts = kv.Value;
				for (int i = 0; i < listAlchemyParts.Count; ++i)
				{
					KMUserItem tempItem = listAlchemyParts[i].m_itemInfo;

					ItemClass eItemLimitClass = (ItemClass)tempItem.itemClass;
					if (eItemLimitClass <= eLimitMakePartsClass)
					{
						Dictionary<ZpInventory.VEHICLE_PARTS, int> dicTempAlchemyPartsType;

						// 이미 해당 클래스의 정보가 존재함
						if (dicResourcePartsItemCountEachAlchemyClass.ContainsKey(eItemLimitClass) == true)
						{
							dicTempAlchemyPartsType = dicResourcePartsItemCountEachAlchemyClass[eItemLimitClass];

							// 이미 해당 파츠타입의 클래스 정보가 존재함
							if (dicTempAlchemyPartsType.ContainsKey(kv.Key) == true)
							{
								++dicTempAlchemyPartsType[kv.Key];
							}
							// 해당 파츠타입의 클래스 정보가 없음
							else
							{
								dicTempAlchemyPartsType.Add(kv.Key, 1);
							}
						}
						// 해당 클래스의 정보가 존재하지 않음
						else
						{
							dicTempAlchemyPartsType = new Dictionary<ZpInventory.VEHICLE_PARTS, int>();
							dicTempAlchemyPartsType.Add(kv.Key, 1);

							dicResourcePartsItemCountEachAlchemyClass.Add(eItemLimitClass, dicTempAlchemyPartsType);
						}
					}
				}
			}

			// 낮은 Class를 기준으로 .. (Class 4랑 3개 6랑 2개 있을 때 Class 4를 출력함) -> Class 진화 튜토리얼 출력
			foreach (KeyValuePair<ItemClass, Dictionary<ZpInventory.VEHICLE_PARTS, int>> kv in dicResourcePartsItemCountEachAlchemyClass)
			{
				// 장착한 파츠 종류의 분해 결과물이 있는지 먼저 확인함
				Dictionary<ZpInventory.VEHICLE_PARTS, int> dicTempAlchemyPartsType = kv.Value;
				// Other types are tried only when the given type has no entry for this class. If
				// the given type has just one item of the class, that class is skipped in this
				// pass even when another type has two.
				if (dicTempAlchemyPartsType.ContainsKey(_partsType) == false)
				{
					foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, int> kv2 in dicTempAlchemyPartsType)
					{
						if (kv2.Value >= 2)
						{
							// _partsType is overwritten only on this return path, so the caller
							// switches to the tab that actually has the material.
							_partsType = kv2.Key;
							return kv.Key;
						}
					}
				}
				// 해당 클래스의 결과물 파츠 타입 중 장착한 파츠 종류에서 재료로 사용 가능한 수가 2개 이상이 있음
				else if (dicTempAlchemyPartsType[_partsType] >= 2)
				{
					return kv.Key;
				}
			}

			// 장착한 파츠 종류에 재료로 사용 가능한 수가 2개 이상이 없음 -> 2번 체크
			foreach (KeyValuePair<ItemClass, Dictionary<ZpInventory.VEHICLE_PARTS, int>> kv in dicResourcePartsItemCountEachAlchemyClass)
			{
				Dictionary<ZpInventory.VEHICLE_PARTS, int> dicTempAlchemyPartsType = kv.Value;
				if (dicTempAlchemyPartsType.ContainsKey(_partsType) == false)
				{
					foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, int> kv2 in dicTempAlchemyPartsType)
					{
						if (kv2.Value > 0)
						{
							_partsType = kv2.Key;
							return kv.Key;
						}
					}
				}
				// 해당 클래스의 결과물 파츠 타입 중 장착한 파츠 종류에서 재료로 사용 가능한 수가 1개 이상이 있음
				else
				{
					if (dicTempAlchemyPartsType[_partsType] > 0)
					{
						return kv.Key;
					}
				}
			}

		}
		// 사용하던 파츠에서 장착할 수 있음
		else
		{
			return eItemClass;
		}

		// 분해 가능한 파츠가 없는 경우 전체 기본값임
		return ItemClass.B;
	}

	/// <summary>
	/// Walks the list in its sorted order and returns the first class, at or below the type's
	/// limit, that reaches two items. Because cached lists are sorted by class ascending, that is
	/// the lowest such class. Example: items with classes valued 1, 2, 2, 3 and a limit of 3 return
	/// the class valued 2 at the third item; 1, 2, 3 return None.
	/// </summary>
	private ItemClass GetAblePartsAlchemyItemClass(ZpInventory.VEHICLE_PARTS _partsType, List<PartsAlchemyItemInfo> _itemList)
	{
		ItemClass eItemLimitClass = ZpGlobals.s_ScriptCSVDataPool.IfPartsAlchemyInfo.GetPartsAlchemyLimitClass(_partsType);

		Dictionary<ItemClass, int> dicPartsItemClassCount = new Dictionary<ItemClass, int>();
		
		for (int i = 0; i < _itemList.Count; ++i)
		{
            // 한 등급을 2개씩 사용해서 한 등급 상승함으로
            // 한 등급 낮은 파츠까지 재료값에 있으면 CoreEffect에서 에러가 남.
            KMUserItem kUserItem = _itemList[i].m_itemInfo;
            ItemClass eCheckClass = (ItemClass)kUserItem.itemClass;

			if (eCheckClass <= eItemLimitClass)
			{
				if (dicPartsItemClassCount.ContainsKey(eCheckClass) == true)
				{
					++(dicPartsItemClassCount[eCheckClass]);
				}
				else
				{
					dicPartsItemClassCount.Add(eCheckClass, 1);
				}

				if (dicPartsItemClassCount[eCheckClass] >= 2)
				{
					return eCheckClass;
				}
			}
		}

		return ItemClass.None;
	}

	/// <summary>
	/// Without _bForcedSet it does nothing when the tab is END or unchanged and the class is END or
	/// unchanged. For example, pressing the already active tab with the same class returns early.
	/// </summary>
	private void RefreshItemListUI(ZpInventory.VEHICLE_PARTS _eCarPartsType, ItemClass _eClassSort, bool _bForcedSet = false)
	{
		// 기존 강제 설정 false이고
		// 탭이 다르던가
		if (_bForcedSet == false)
		{
			// 새로 입력되는 정보가 안맞는 부분이 있는 경우
			if (_eCarPartsType == ZpInventory.VEHICLE_PARTS.END
				|| m_eCarPartsType == _eCarPartsType)
			{
				// 같거나
				if (_eClassSort == ItemClass.END
					|| m_eClassSort == _eClassSort)
				{
					return;
				}
			}
		}

		// m_eClassSort is set before the popup is rebuilt because InitClassSortPopupList uses it
		// for the starting index. The tab compare must read the old m_eCarPartsType before it is
		// overwritten.
		m_eClassSort = _eClassSort;
		if (m_eCarPartsType != _eCarPartsType)
		{
			InitClassSortPopupList(ZpGlobals.s_ScriptCSVDataPool.IfPartsAlchemyInfo.GetPartsAlchemyLimitClass(_eCarPartsType));
		}
		m_eCarPartsType = _eCarPartsType;

		List<PartsAlchemyItemInfo> listPartsAlchemyItemInfo = GetItemListInPartsType(_eCarPartsType);
		RefresItemsInSortSecondCondition(listPartsAlchemyItemInfo, m_eClassSort);
	}

	/// <summary>
	/// Keeps only items whose class equals _eSortCondition, in cached order, and rebuilds the grid
	/// from them. END or a null list leaves the grid as it is.
	/// </summary>
	private void RefresItemsInSortSecondCondition(List<PartsAlchemyItemInfo> _itemList, ItemClass _eSortCondition)
	{
		if (_itemList == null || _eSortCondition == ItemClass.END)
		{
			return;
		}

		List<PartsAlchemyItemInfo> listItems = new List<PartsAlchemyItemInfo>();
		for (int i = 0; i < _itemList.Count; ++i)
		{
			PartsAlchemyItemInfo itemInfo = _itemList[i];

			if (itemInfo.m_itemInfo.itemClass == (int)_eSortCondition)
			{
				listItems.Add(itemInfo);
			}
		}

		m_gridList.ClearGrid();
		m_gridList.InitGridItems(listItems, false);
	}

	/// <summary>
	/// _nClass is the popup index, so the class is the index plus one. Switching to a different
	/// class first clears every pick through PressButton_AllDeselect.
	/// </summary>
	private void PartsAlchemyClassSort(int _nCondition, int _nClass)
	{
		ItemClass selectClass = (ItemClass)(_nClass + 1);
		if (selectClass != m_eClassSort)
		{
			PressButton_AllDeselect();
		}

		RefreshItemListUI(m_eCarPartsType, selectClass);
	}

	#region Sort Method
	/// <summary>
	/// Orders by class, then upgrade level, then item id, all ascending. For example, two class-3
	/// items at level 5 with ids 200 and 100 compare as 1, putting id 100 first. A smaller left id
	/// falls through to the final -1, and a null item on either side returns 1.
	/// </summary>
	private int AcsendingSortInItemClass(PartsAlchemyItemInfo _lItem, PartsAlchemyItemInfo _rItem)
	{
		if (_lItem.m_itemInfo == null || _rItem.m_itemInfo == null)
		{
			return 1;
		}

		KMUserItem lItem = _lItem.m_itemInfo;
		KMUserItem rItem = _rItem.m_itemInfo;

		if (lItem.itemClass > rItem.itemClass)
		{
			return 1;
		}
		else if (lItem.itemClass == rItem.itemClass)
		{
			if (lItem.upgradeLevel > rItem.upgradeLevel)
			{
				return 1;
			}
			else if (lItem.upgradeLevel < rItem.upgradeLevel)
			{
				return -1;
			}
			else
			{
				if (lItem.itemId > rItem.itemId)
				{
					return 1;
				}
				else if (lItem.itemId == rItem.itemId)
				{
					return 0;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Same ordering, but with upgrade level as the first key and class as the second.
	/// </summary>
	private int AcsendingSortInItemUpgradeLevel(PartsAlchemyItemInfo _lItem, PartsAlchemyItemInfo _rItem)
	{
		if (_lItem.m_itemInfo == null || _rItem.m_itemInfo == null)
		{
			return 1;
		}

		KMUserItem lItem = _lItem.m_itemInfo;
		KMUserItem rItem = _rItem.m_itemInfo;

		if (lItem.upgradeLevel > rItem.upgradeLevel)
		{
			return 1;
		}
		else if (lItem.upgradeLevel == rItem.upgradeLevel)
		{
			if (lItem.itemClass > rItem.itemClass)
			{
				return 1;
			}
			else if (lItem.itemClass < rItem.itemClass)
			{
				return -1;
			}
			else
			{
				if (lItem.itemId > rItem.itemId)
				{
					return 1;
				}
				else if (lItem.itemId == rItem.itemId)
				{
					return 0;
				}
			}
		}

		return -1;
	}
	#endregion

	/// <summary>
	/// Both prices reset to zero, then the gold price is looked up by the selected item ids. With
	/// no selection or no price found, both stay zero, and the star price is derived only when gold
	/// is positive.
	/// </summary>
	private void SetPartsAlchemyPrice()
	{	
		m_alchemyGold = 0;
		m_alchemyStar = 0;

		if (m_selectedList.SelectedItemList.Count > 0)
		{
			int[] aryResourceItemID = new int[m_selectedList.SelectedItemList.Count];
			for (int i = 0; i < aryResourceItemID.Length; ++i)
			{
				aryResourceItemID[i] = m_selectedList.SelectedItemList[i].itemId;
			}

			m_alchemyPrice = ZpGlobals.s_ScriptCSVDataPool.IfPartsAlchemyInfo.GetPartsAlchemyPrice(aryResourceItemID);

			if (m_alchemyPrice != null)
			{
				m_alchemyGold = m_alchemyPrice.Value;
			}

            if (0 < m_alchemyGold)
            {
			    SetAlchemyStar();
            }
		}

		ZpUIHelper.AutoUILabelResize(m_labelPartsAlchemyPrice, ZpUtility.ConvertToString(m_alchemyGold), true);
		ZpUIHelper.AutoUILabelResize(m_labelPartsAlchemyStarPrice, ZpUtility.ConvertToString(m_alchemyStar), true);
	}

    // 등급 업그레이드에 필요한 비용 값을 설정함
	void SetAlchemyStar()
	{
        // Integer division truncates, and the result is raised to at least one. With a ratio of
        // 100, for example, gold 250 costs 2 stars and gold 50 costs 1.
        m_alchemyStar = m_alchemyGold / ZpPrice.GetExchangeRatio;

		if (0 == m_alchemyStar)
        {
            m_alchemyStar = 1;
        }
	}

	/// <summary>
	/// Every selection change passes through here, so SetButtonState always runs after the selected
	/// list is updated.
	/// </summary>
	private void SelectPartsAlchemyItem(KMUserItem _itemInfo, bool _bSelecteInGridList = false)
	{
		m_selectedList.SelectedItem(_itemInfo, _bSelecteInGridList);
		SetButtonState();
	}

	/// <summary>
	/// If the item is not in the grid being shown, its cached entry is found by uid within its
	/// parts type. Its flag is cleared so a later grid rebuild shows it unchecked, and it is passed
	/// back to SelectPartsAlchemyItem.
	/// </summary>
	private void DeselectItem(long _uID)
	{
		// 현재 출력중인 그리드 리스트에 파츠가 있는지 확인하며 없을 경우 인벤토리를 찾아서 그 정보로 수정함.
		if (m_gridList.DeselectItem(_uID) == false)
		{
			KMUserItem itemInfo;
			if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_uID, out itemInfo))
			{
				List<PartsAlchemyItemInfo> listPartsAlchemyItemInfo;
				if (m_dicMyItemList.TryGetValue(ZpItemUtil.GetPartsType(itemInfo.itemId), out listPartsAlchemyItemInfo))
				{
					for (int i = 0; i < listPartsAlchemyItemInfo.Count; ++i)
					{
						PartsAlchemyItemInfo parts = listPartsAlchemyItemInfo[i];
						if (parts.m_itemInfo != null && parts.m_itemInfo.itemUid == _uID)
						{
							parts.m_bSelected = false;
							SelectPartsAlchemyItem(parts.m_itemInfo);
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignores null. Restarting the coroutine by name keeps at most one result sequence running.
	/// </summary>
	private void NET_PARTSALCHEMY_RESULT(PacketCSRsItemCompose _packetData)
	{
		if (_packetData == null)
		{
			return;
		}

		StopCoroutine("CoroutinePartsAlChemyEffect");
		StartCoroutine("CoroutinePartsAlChemyEffect", _packetData);
	}

	/// <summary>
	/// Same as the regular result handler, but it starts the tutorial coroutine and sets
	/// IsTutorial.
	/// </summary>
	private void NET_TUTORIAL_PARTSALCHEMY_RESULT(PacketCSRsItemCompose _packetData)
	{
		if (_packetData == null)
		{
			return;
		}

		StopCoroutine("TutorialCoroutinePartsAlChemyEffect");
		StartCoroutine("TutorialCoroutinePartsAlChemyEffect", _packetData);

		IsTutorial = true;
	}

	/// <summary>
	/// Updates the inventory first, removing the consumed uids and adding the result item.
	/// </summary>
	private IEnumerator CoroutinePartsAlChemyEffect(PacketCSRsItemCompose _packetData)
	{
		ZpGlobals.s_ScriptInventoryM.RemoveInventoryItems(_packetData.ComposeItemUIDList);
		ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(_packetData.ResultItem);

		GameObject objResultPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + m_strResultPopupName);
		if (objResultPopup != null)
		{
			ZpGarage_PartsAlchemy_ResultPopup resultPopup = objResultPopup.GetComponentInChildren<ZpGarage_PartsAlchemy_ResultPopup>();
			if (resultPopup != null)
			{
				// The popup gets the selected materials followed by the result item last; the
				// selected list still holds the materials at this point because no refresh has run
				// yet.
				List<KMUserItem> partsAlchemyItemList = new List<KMUserItem>();

				for (int i = 0; i < m_selectedList.SelectedItemList.Count; ++i)
				{
					partsAlchemyItemList.Add(m_selectedList.SelectedItemList[i]);
				}

				partsAlchemyItemList.Add(_packetData.ResultItem);

				resultPopup.InitializePartsAlchemyResult(partsAlchemyItemList.ToArray());

				StopCoroutine("CoroutineRefreshItemList");
				StartCoroutine("CoroutineRefreshItemList", resultPopup);
			}
			else
			{
				// Without the result component the loaded object is destroyed and no list refresh
				// is started.
				Destroy(objResultPopup);
			}
		}

		yield break;
	}

	/// <summary>
	/// Waits one frame at a time until the popup reports IsShowState, so the rebuild happens behind
	/// the shown popup. The refresh is forced because the tab and class are unchanged and would
	/// otherwise hit the early return.
	/// </summary>
	private IEnumerator CoroutineRefreshItemList(ZpGarage_PartsAlchemy_ResultPopup _resultPopup)
	{
		while (_resultPopup.IsShowState() == false)
		{
			yield return null;
		}

		RefreshItemList();
		RefreshItemListUI(m_eCarPartsType, m_eClassSort, true);
		m_selectedList.RefreshSelectedItemInfoList(true);
		SetButtonState();

		// 그리고 인게임에서 장착 중 이며 변경이 발생된 파츠의 경험치 게이지도 갱신해줌
		ZpEventListener.Broadcast("RefreshGarageInventoryGridItem",
			new object[] {
						new ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[]{
							ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY,
							ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER,
							ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL,
						}
			});
	}

	/// <summary>
	/// Each tab handler acts only on the checked call, so a tab being unchecked does not cause a
	/// second rebuild.
	/// </summary>
	private void PressCheckButton_BodyTab(bool _bCheck)
	{
		if (_bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.BODY, m_eClassSort);
		}
	}

	private void PressCheckButton_SpoilerTab(bool _bCheck)
	{
		if (_bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.SPOILER, m_eClassSort);
		}
	}

	private void PressCheckButton_WheelTab(bool _bCheck)
	{
		if (_bCheck)
		{
			RefreshItemListUI(ZpInventory.VEHICLE_PARTS.WHEEL, m_eClassSort);
		}
	}

	private void PressButton_AllDeselect()
	{
		m_selectedList.AllDeselectItem();
		SetButtonState();
	}

	/// <summary>
	/// Checks the gold balance again at press time, passing the AlchemyOpenGoldShop event name that
	/// this controller listens for. The request for the selected items is sent only when the check
	/// passes.
	/// </summary>
	private void PressButton_PartsAlchemy()
	{
		if (ZpItemUtil.CheckEnoughGameMoney(m_alchemyGold, "AlchemyOpenGoldShop", true) == true)
		{
			m_selectedList.SendPacketPartsAlchemyItemList(2, false);
		}
	}

	/// <summary>
	/// Star path: the same check against cash, and the star price is sent with the request.
	/// </summary>
	private void PressButton_PartsAlchemyStar()
	{
		if (ZpItemUtil.CheckEnoughCash(m_alchemyStar, "AlchemyOpenStarShop", true) == true)
		{
			m_selectedList.SendPacketPartsAlchemyItemList(3, m_alchemyStar, false);
		}
	}

	/// <summary>
	/// Both store paths call CheckAlchemyEnableAfterCloseStore on close, so the button look follows
	/// the new balance.
	/// </summary>
	private void AlchemyOpenGoldShop()
	{
		ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.GameMoney, false, CheckAlchemyEnableAfterCloseStore);
	}

	private void AlchemyOpenStarShop()
	{
		ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Cash, false, CheckAlchemyEnableAfterCloseStore);
	}

	private void CheckAlchemyEnableAfterCloseStore()
	{
		SetButtonState();
	}

	
	/// <summary>
	/// Passes each tab's current checked state along with the highlight flag.
	/// </summary>
	public void SetHighLightUI(bool _bSet)
	{
		m_checkBoxBodyTab.SetHighLightUIInfo(_bSet, m_checkBoxBodyTab.isChecked);
		m_checkBoxSpoilerTab.SetHighLightUIInfo(_bSet, m_checkBoxSpoilerTab.isChecked);
		m_checkBoxWheelTab.SetHighLightUIInfo(_bSet, m_checkBoxWheelTab.isChecked);
	}
}
