/*
 * Holds the rows of the store grid. Each Add method loads one row prefab as a child of this
 * object, fills it and appends it to ListGridItem, which the refresh methods then walk row by row
 * and element by element. ClearGridItem empties the list and the child objects together so they
 * stay in step. Selection is pushed to rows by serial number, while refreshes match elements by
 * item ID and skip empty slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpStore_StoreManager_Grid : MonoBehaviour
{
	private const string m_PrefabItemName = "prefabStoreManager_Grid_Item";

	private const string m_PrefabPackageItemName = "prefabStoreManager_Grid_PackageItem";

	private const string m_PrefabVIPItemName = "prefabStoreManager_Grid_VIPItem";

	/// <summary>
	/// Rows in the order they were added.
	/// </summary>
	private List<ZpStore_StoreManager_Grid_Item> ListGridItem = new List<ZpStore_StoreManager_Grid_Item>();

	private void Awake()
	{
		ZpEventListener.AddListener("OnRefreshGridItemsHaveIcon", this);
	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	private void Update()
	{
		base.transform.localPosition = base.transform.localPosition;
	}

	/// <summary>
	/// Each row checks the element whose SN equals itemSN and unchecks the rest, so an SN that no
	/// element has clears the whole selection.
	/// </summary>
	public void RefreshGridItemElementRadio(int itemSN)
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			item.SetCheckItemByItemSN(itemSN);
		}
	}

	/// <summary>
	/// Children are collected before DetachChildren empties the child list. Unity delays Destroy to
	/// the end of the frame, so detaching first keeps rows added in the same frame apart from rows
	/// still waiting to be destroyed.
	/// </summary>
	public void ClearGridItem()
	{
		ListGridItem.Clear();
		int childCount = base.gameObject.transform.childCount;
		Transform[] children = new Transform[childCount];
		for (int i = 0; i < childCount; i++)
		{
			children[i] = base.gameObject.transform.GetChild(i);
		}
		base.gameObject.transform.DetachChildren();
		foreach (Transform child in children)
		{
			Object.Destroy(child.gameObject);
		}
	}

	public void AddGridItem(tagShopItemInfo[] pareShopItemInfo)
	{
		GameObject gridItemObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_Item");
		ZpStore_StoreManager_Grid_Item gridItem = gridItemObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		gridItem.RefreshItemValue(pareShopItemInfo);
		ListGridItem.Add(gridItem);
	}

	public void AddGridPackageItem(tagPackageItemInfo[] pareShopItemInfo)
	{
		GameObject gridItemObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_PackageItem");
		ZpStore_StoreManager_Grid_Item gridItem = gridItemObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		gridItem.RefreshItemValue(pareShopItemInfo);
		ListGridItem.Add(gridItem);
	}

	/// <summary>
	/// Gachapon rows use the regular row prefab but show only the gachapon button and one element.
	/// </summary>
	public void AddGridItemGachapon(tagShopItemInfo _ShopItemInfo, bool is_parts)
	{
		GameObject gridItemObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_Item");
		ZpStore_StoreManager_Grid_Item gridItem = gridItemObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		gridItem.SetActiveGachapon(_ShopItemInfo, is_parts);
		ListGridItem.Add(gridItem);
	}

	public void AddGridItemVIP(tagVIPShopItem[] _vipItem)
	{
		GameObject gridItemObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_VIPItem");
		ZpStore_StoreManager_Grid_Item gridItem = gridItemObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		gridItem.RefreshVIPItemValue(_vipItem);
		ListGridItem.Add(gridItem);
	}

	public void RefreshGridItems()
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			foreach (ZpStore_StoreManager_Grid_Item_Element element in item.ItemElementPare)
			{
				// Empty slots, with no value or an ItemID of 0, are skipped.
				if (element.getValue == null || element.getValue.ItemID == 0)
				{
					continue;
				}
				element.RefreshElement(element.getValue);
			}
		}
	}

	public void OnRefreshGridItemsHaveIcon()
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			foreach (ZpStore_StoreManager_Grid_Item_Element element in item.ItemElementPare)
			{
				if (element.getValue == null || element.getValue.ItemID == 0)
				{
					continue;
				}
				element.SetHaveIcon(element.getValue.ItemID);
			}
		}
	}

	/// <summary>
	/// Only the first element with a matching item ID is refreshed and given the new check state;
	/// the Refresh event carries the item's SN and the search then ends, so later duplicates stay
	/// unchanged. Nothing happens when no element matches.
	/// </summary>
	public void RefreshGridItemElement(tagShopItemInfo _Item, bool _bSelect)
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			foreach (ZpStore_StoreManager_Grid_Item_Element element in item.ItemElementPare)
			{
				if (element.getValue != null && element.getValue.ItemID == _Item.ItemID)
				{
					element.RefreshElement(_Item);
					element.CheckBoxItem.isChecked = _bSelect;
					ZpEventListener.Broadcast("Refresh", _Item.SN);
					return;
				}
			}
		}
	}
}
