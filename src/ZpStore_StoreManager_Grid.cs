using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling list of store rows. ListGridItem tracks the row components created under this object.
/// </summary>
public class ZpStore_StoreManager_Grid : MonoBehaviour
{
	private const string m_PrefabItemName = "prefabStoreManager_Grid_Item";

	private const string m_PrefabPackageItemName = "prefabStoreManager_Grid_PackageItem";

	private const string m_PrefabVIPItemName = "prefabStoreManager_Grid_VIPItem";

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

	public void RefreshGridItemElementRadio(int itemSN)
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			item.SetCheckItemByItemSN(itemSN);
		}
	}

	/// <summary>
	/// Children are gathered before detaching because DetachChildren empties the child list.
	/// Destroy only takes effect at frame end, so detaching makes the rows vanish from childCount
	/// at once for rows added in the same frame.
	/// </summary>
	public void ClearGridItem()
	{
		ListGridItem.Clear();
		int num = base.gameObject.transform.childCount;
		Transform[] array = new Transform[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = base.gameObject.transform.GetChild(i);
		}
		base.gameObject.transform.DetachChildren();
		foreach (Transform transform in array)
		{
			Object.Destroy(transform.gameObject);
		}
	}

	public void AddGridItem(tagShopItemInfo[] pareShopItemInfo)
	{
		GameObject gameObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_Item");
		ZpStore_StoreManager_Grid_Item component = gameObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		component.RefreshItemValue(pareShopItemInfo);
		ListGridItem.Add(component);
	}

	public void AddGridPackageItem(tagPackageItemInfo[] pareShopItemInfo)
	{
		GameObject gameObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_PackageItem");
		ZpStore_StoreManager_Grid_Item component = gameObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		component.RefreshItemValue(pareShopItemInfo);
		ListGridItem.Add(component);
	}

	public void AddGridItemGachapon(tagShopItemInfo _ShopItemInfo, bool is_parts)
	{
		GameObject gameObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_Item");
		ZpStore_StoreManager_Grid_Item component = gameObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		component.SetActiveGachapon(_ShopItemInfo, is_parts);
		ListGridItem.Add(component);
	}

	public void AddGridItemVIP(tagVIPShopItem[] _vipItem)
	{
		GameObject gameObject = zpPrefabLoadUtil.PrefabLoad(base.gameObject, zpPrefabLoadUtil.kPathGridContents + "prefabStoreManager_Grid_VIPItem");
		ZpStore_StoreManager_Grid_Item component = gameObject.GetComponent<ZpStore_StoreManager_Grid_Item>();
		component.RefreshVIPItemValue(_vipItem);
		ListGridItem.Add(component);
	}

	public void RefreshGridItems()
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			foreach (ZpStore_StoreManager_Grid_Item_Element zpStore_StoreManager_Grid_Item_Element in item.ItemElementPare)
			{
				// Slots with no value or ItemID 0 are empty and are skipped.
				if (zpStore_StoreManager_Grid_Item_Element.getValue == null || zpStore_StoreManager_Grid_Item_Element.getValue.ItemID == 0)
				{
					continue;
				}
				zpStore_StoreManager_Grid_Item_Element.RefreshElement(zpStore_StoreManager_Grid_Item_Element.getValue);
			}
		}
	}

	public void OnRefreshGridItemsHaveIcon()
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			foreach (ZpStore_StoreManager_Grid_Item_Element zpStore_StoreManager_Grid_Item_Element in item.ItemElementPare)
			{
				if (zpStore_StoreManager_Grid_Item_Element.getValue == null || zpStore_StoreManager_Grid_Item_Element.getValue.ItemID == 0)
				{
					continue;
				}
				zpStore_StoreManager_Grid_Item_Element.SetHaveIcon(zpStore_StoreManager_Grid_Item_Element.getValue.ItemID);
			}
		}
	}

	/// <summary>
	/// Only the first element whose ItemID matches is updated, and the broadcast carries that
	/// item's SN.
	/// </summary>
	public void RefreshGridItemElement(tagShopItemInfo _Item, bool _bSelect)
	{
		foreach (ZpStore_StoreManager_Grid_Item item in ListGridItem)
		{
			foreach (ZpStore_StoreManager_Grid_Item_Element zpStore_StoreManager_Grid_Item_Element in item.ItemElementPare)
			{
				if (zpStore_StoreManager_Grid_Item_Element.getValue != null && zpStore_StoreManager_Grid_Item_Element.getValue.ItemID == _Item.ItemID)
				{
					zpStore_StoreManager_Grid_Item_Element.RefreshElement(_Item);
					zpStore_StoreManager_Grid_Item_Element.CheckBoxItem.isChecked = _bSelect;
					// Sent only when a match is found. If nothing matches, no event is raised.
					ZpEventListener.Broadcast("Refresh", _Item.SN);
					return;
				}
			}
		}
	}
}
