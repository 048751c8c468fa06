/*
 * Builds and maintains a garage grid of item cells. The AddGridItem overloads load a cell prefab,
 * fill it from a user item or a product item, and record its ZpGarage_GarageManager_Grid_Item
 * component in ListGridItem. ClearGridItem destroys every child and empties the list, so a fresh
 * set of adds starts from an empty grid. RefreshGridItemElementRadio and RefreshGridItemElement
 * search the list in add order for the first cell holding a given item UID: the first ticks that
 * cell, and the second reloads its data while keeping its check state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpGarage_GarageManager_Grid : MonoBehaviour
{
    /// <summary>
    /// Holds the cells in the order they were added. The UID searches below stop at the first
    /// match, so if two cells hold the same UID only the earlier one is affected.
    /// </summary>
    List<ZpGarage_GarageManager_Grid_Item> ListGridItem = new List<ZpGarage_GarageManager_Grid_Item>();

    /// <summary>
    /// These prefab names are appended to zpPrefabLoadUtil.kPathGridContents: the first is used for
    /// user items, the second for product (making) items.
    /// </summary>
    const string m_strPrefabItemName = "prefabGarageManager_Grid_Item";
    const string m_strPrefabMakingItemName = "prefabGarageManager_Grid_MakingItem";

    void Update()
    {
        transform.localPosition = new Vector3(transform.localPosition.x,
                                              transform.localPosition.y,
                                              transform.localPosition.z);
    }
    
    /// <summary>
    /// Ticks the first cell whose element holds itemUID. Other cells are not unticked here, so they
    /// keep whatever check state they already had.
    /// </summary>
    public void RefreshGridItemElementRadio(long itemUID)
    {
        foreach (ZpGarage_GarageManager_Grid_Item GridItem in ListGridItem)
        {
            if (GridItem.SetCheckItemByItemUID(itemUID)) break;
        }
    }

    public void ClearGridItem()
    {
        ListGridItem.Clear();

        // Children are copied into an array first because DetachChildren empties the transform's
        // child list. Detaching before Destroy makes childCount 0 at once, since Destroy only
        // takes effect at the end of the frame.
        int count = gameObject.transform.childCount;
        Transform[] tarr = new Transform[count];
        for (int i = 0; i < count; i++) tarr[i] = gameObject.transform.GetChild(i);
        transform.DetachChildren();
        foreach (Transform t in tarr) { Destroy(t.gameObject); }
    }

    public void AddGridItem(AldaRo.KMUserItem[] pareShopItemInfo)
    {
        // Both user-item overloads load the ordinary cell prefab. GetComponent assumes the loaded
        // object carries a ZpGarage_GarageManager_Grid_Item.
        GameObject boj = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathGridContents + m_strPrefabItemName);
        ZpGarage_GarageManager_Grid_Item GridItem = boj.GetComponent<ZpGarage_GarageManager_Grid_Item>();

        GridItem.RefreshItemValue(pareShopItemInfo);
        ListGridItem.Add(GridItem);
    }


    #region 페트 아이템 추가
    public void AddGridItem(AldaRo.KMUserItem _itemInfo)
    {
        GameObject boj = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathGridContents + m_strPrefabItemName);
        ZpGarage_GarageManager_Grid_Item GridItem = boj.GetComponent<ZpGarage_GarageManager_Grid_Item>();
        // The cell initializes its user-item element from this item if its prefab has one;
        // otherwise the call does nothing.
        GridItem.RefreshElementValue(_itemInfo);
        ListGridItem.Add(GridItem);
    }
    #endregion

    #region 제작 아이템 추가
    public void AddGridItem(AldaRo.KMProductItem[] _arrayItemInfo)
    {
        // A null array adds nothing; otherwise each product item gets its own cell, in array
        // order.
        if (_arrayItemInfo != null)
        {
            for (int i = 0; i < _arrayItemInfo.Length; ++i)
            {
                AddGridItem(_arrayItemInfo[i]);
            }
        }
    }

    public void AddGridItem(AldaRo.KMProductItem _itemInfo)
    {
        // Product items use the making-item prefab, whose cell is expected to fill
        // m_makingItemElement rather than m_itemElement.
        GameObject boj = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathGridContents + m_strPrefabMakingItemName);
        ZpGarage_GarageManager_Grid_Item GridItem = boj.GetComponent<ZpGarage_GarageManager_Grid_Item>();
        GridItem.RefreshProductElementValue(_itemInfo);
        ListGridItem.Add(GridItem);
    }
    #endregion

    #region 페트 아이템 리프레쉬    
    /// <summary>
    /// Reloads one cell after its item changed. The first cell whose element value matches _itemUID
    /// is re-initialized from the inventory and the method returns at once. With no match, nothing
    /// happens.
    /// </summary>
    public void RefreshGridItemElement(long _itemUID)
    {
        foreach (ZpGarage_GarageManager_Grid_Item gridItem in ListGridItem)
        {
            // 펫 복제의 경우 기존 체크 여부 파악 후 금번 복제 펫 체크 여부 파악에 활용
            if (gridItem.m_itemElement != null)
            {
                var itemElement = gridItem.m_itemElement;
                // getValue is null until the element has been initialized, so uninitialized cells
                // are skipped. A cell with m_itemElement set is never tested as a product cell.
                if (itemElement.getValue != null && itemElement.getValue.itemUid == _itemUID)
                {
                    // The check state is read before Initialize and written back after it, so the
                    // reload keeps the user's selection.
                    bool lastChecked = gridItem.IsCheckedElementItem(_itemUID);
                    AldaRo.KMUserItem itemInfo = null;

                    ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_itemUID, out itemInfo);
                    itemElement.Initialize(new ZpParameter(new object[1] { itemInfo }));
                    itemElement.CheckBoxItem.isChecked = lastChecked;
                    return;
                }
            }
            else if (gridItem.m_makingItemElement != null)
            {
                var itemElement = gridItem.m_makingItemElement;
                if (itemElement.getValue != null && itemElement.getValue.ItemUID == _itemUID)
                {
                    // 조립 아이템의 경우 아이템 조합 상황 업데이트에 의해 재조회
                    bool lastChecked = gridItem.IsCheckedElementItem(_itemUID);
                    AldaRo.KMProductItem itemInfo = new AldaRo.KMProductItem();
                    // Product data is rebuilt from the element's stored ItemID plus the UID, not
                    // taken from the element's old value.
                    itemInfo = ZpGlobals.s_ScriptInventoryM.GetProductItemInfo(itemElement.getValue.ItemID, _itemUID);
                    itemElement.Initialize(new ZpParameter(new object[1] { itemInfo }));
                    itemElement.m_checkBtn.isChecked = lastChecked;
                    return;
                }
            }
        }
        return;
    }
    #endregion
}
