/*
 * Drives the store screen: it loads the gacha popup next to itself on wake, shows or hides itself
 * through the base category transition, and fills one of three scrollable grids (general, Disney,
 * VIP) from inventory or CSV data. Most RefreshGrid methods follow the same steps. They clear a
 * grid, activate only the matching draggable panel and add items in arrays of one or two. Then
 * they reposition the UIGrid, reset the drag and broadcast a selection event carrying
 * CHECKED_ITTEM_ID_NULL. The change-item buttons fade in or out through a TweenAlpha whose finish
 * callback deactivates them on hide. Tab components call the refresh methods, and the
 * "ShowChangeItemButton" event reaches ShowChangeItemButton through ZpEventListener.
 */
using System;
using System.Collections.Generic;

public class ZpStore_StoreManager : ZpCategoryBase
{
    public ZpStore_StoreManager_ItemTypeCategoryTab ItemTypeCategoryTab;
    public ZpGachaSystem GachaDialog;
    private const string kNamePrefabGacha = "PrefabGachaSystem";
    public UIDraggablePanel DraggablePanel;
    public UIDraggablePanel DraggablePanel_Disney;
    public UIDraggablePanel DraggablePanel_VIP;
    public ZpStore_StoreManager_Grid Grid;
    public ZpStore_StoreManager_Grid Grid_Disney;
    public ZpStore_StoreManager_Grid Grid_VIP;

    public UnityEngine.GameObject m_ChangeItemViewBtns;

	void Awake()
    {
		// Registers this object for the "ShowChangeItemButton" event so that broadcasts of that
		// name reach ShowChangeItemButton.
		base.Awake();
        ZpEventListener.AddListener("ShowChangeItemButton", this);
        // The change-item buttons start inactive; ShowChangeItemButton(true) activates them before
        // fading them in.
        NGUITools.SetActive(m_ChangeItemViewBtns, false);
        SetIgnoreTimeScale(false);
        // The gacha prefab is created under this object's parent, so it is a sibling of the store
        // rather than a child, and is then placed at local x 800.
        UnityEngine.GameObject go = zpPrefabLoadUtil.PrefabLoad(transform.parent.gameObject, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabGacha);
        GachaDialog = go.GetComponent<ZpGachaSystem>();
        GachaDialog.transform.localPosition = new UnityEngine.Vector3(800.0f, 0.0f, 0.0f);
    }

	public void Show(bool isShow)
    {
        // On show the object is activated before the base transition starts, and "ShowDialog" is
        // passed with this gameObject as the callback target; on hide no callback is given and the
        // object is not deactivated here.
        if (isShow)
        {
            NGUITools.SetActive(gameObject, isShow);
            base.Show(true, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fShowDelay, gameObject, gameObject, "ShowDialog");
        }
        else
        {
            base.Show(false, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fHideDelay);
        }
    }

    /// <summary>
    /// Reached by name through base.Show. It hides the gacha dialog and calls ActiveCollider(false)
    /// on the global GUI.
    /// </summary>
    private void ShowDialog()
    {
        NGUITools.SetActiveSelf(GachaDialog.gameObject, false);
        ZpGlobals.GlobalGUI.ActiveCollider(false);
    }

    // 아이템 인벤토리 그리드 리프레쉬
    public void RefreshGrid_AvatarItem(BMAvatarClass avatarType)
    {
        // Only Grid is cleared; the Disney and VIP grids keep their cells but their panels are
        // switched off just below.
        Grid.ClearGridItem();

        NGUITools.SetActiveSelf(DraggablePanel.gameObject, true);
        NGUITools.SetActiveSelf(DraggablePanel_Disney.gameObject, false);
        NGUITools.SetActiveSelf(DraggablePanel_VIP.gameObject, false);

        List<tagShopItemInfo> listItem = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_Store(avatarType);
        // Avatar items are sorted, get no gachapon cell and are flagged as not parts.
        addGridItemWithList( Grid, listItem, false, true, false);
        UIGrid gridComponent = Grid.GetComponent<UIGrid>();
        gridComponent.Reposition();
        // Puts the general panel's scroll back to its start after the new cells are laid out.
        DraggablePanel.SetDragAmount(0, 0, false);
        ZpEventListener.Broadcast("OnSelectStoreGridItemElement", ZpStore.CHECKED_ITTEM_ID_NULL, true);
    }

    public void RefreshGrid_HaveIcon()
    {
        // Only the general and Disney grids are refreshed; the VIP grid is left as is.
        Grid.OnRefreshGridItemsHaveIcon();
        Grid_Disney.OnRefreshGridItemsHaveIcon();
    }

    public void RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS vehicleParts)
    {
        Grid.ClearGridItem();

        NGUITools.SetActiveSelf(DraggablePanel.gameObject, true);
        NGUITools.SetActiveSelf(DraggablePanel_Disney.gameObject, false);
        NGUITools.SetActiveSelf(DraggablePanel_VIP.gameObject, false);

        List<tagShopItemInfo> listItem = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_Store(vehicleParts);
        // Vehicle items are sorted and flagged as parts, and the first sorted item becomes a
        // gachapon cell.
        addGridItemWithList( Grid, listItem, true, true, true);
        UIGrid gridComponent = Grid.GetComponent<UIGrid>();
        gridComponent.Reposition();
        DraggablePanel.SetDragAmount(0, 0, false);
        ZpEventListener.Broadcast("OnSelectStoreGridItemElement", ZpStore.CHECKED_ITTEM_ID_NULL, true);
    }

    public void RefreshGrid_DisneyItem(BMAvatarClass avatarType)
    {
        Grid_Disney.ClearGridItem();

        NGUITools.SetActiveSelf(DraggablePanel.gameObject        , false);
        NGUITools.SetActiveSelf(DraggablePanel_Disney.gameObject , true);
        NGUITools.SetActiveSelf(DraggablePanel_VIP.gameObject    , false);

        // Concatenates the requested class's items with the TOTO items, skipping either list when
        // it is null. For example, 3 Disney items a,b,c plus 2 TOTO items d,e give a gachapon cell
        // for a, then [b,c] and [d,e], in merge order because sorting is off.
        List<tagShopItemInfo> listTemp = new List<tagShopItemInfo>();
        List<tagShopItemInfo> listItem = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_Store(avatarType);
        if (null != listItem)
        {
            foreach (var elem in listItem)
            {
                listTemp.Add(elem);
            }
        }
        List<tagShopItemInfo> listItem2 = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_Store(BMAvatarClass.TOTO);
        if (null != listItem2)
        {
            foreach (var elem in listItem2)
            {
                listTemp.Add(elem);
            }
        }
        addGridItemWithList( Grid_Disney, listTemp, true, false, false);
        UIGrid gridComponent = Grid_Disney.GetComponent<UIGrid>();
        gridComponent.Reposition();
        DraggablePanel.SetDragAmount(0, 0, false);
        ZpEventListener.Broadcast("OnSelectStoreGridItemElement", ZpStore.CHECKED_ITTEM_ID_NULL, true);
    }

    // 패키지 상품 인벤토리 그리드 리프레쉬
    public void RefreshGrid_PackageItem()
    {
        Grid.ClearGridItem();

        NGUITools.SetActiveSelf(DraggablePanel.gameObject, true);
        NGUITools.SetActiveSelf(DraggablePanel_Disney.gameObject, false);
        NGUITools.SetActiveSelf(DraggablePanel_VIP.gameObject, false);

        // Package items come from the CSV pool rather than the inventory and are added in pairs
        // with no sort and no gachapon cell.
        List<tagPackageItemInfo> listPackageItem = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetPackageItemList();
        addGridPackageItemWithList(Grid, listPackageItem);
        UIGrid gridComponent = Grid.GetComponent<UIGrid>();
        gridComponent.Reposition();
        DraggablePanel.SetDragAmount(0, 0, false);
		UnityEngine.Bounds bounds = DraggablePanel.bounds;
        ZpEventListener.Broadcast("OnSelectStoreGridItemElement", ZpStore.CHECKED_ITTEM_ID_NULL, true);
        
    }

    public void RefreshGrid_OneVehicleItem(ZpInventory.VEHICLE_PARTS _Parts)
    {
        List<AldaRo.KMUserItem> listItem = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_MyRoom(_Parts);
        // If nothing of these parts is owned, nothing is refreshed. Otherwise the last owned item
        // is matched by ID against the store list, and only matching cells in Grid are redrawn,
        // without clearing the grid.
        if( listItem.Count > 0 )
        {
            AldaRo.KMUserItem userItem = listItem[listItem.Count - 1];
            List<tagShopItemInfo> listStoreItem = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_Store(_Parts);
            foreach (tagShopItemInfo item in listStoreItem)
            {
                if (item.ItemID == userItem.itemId)
                {
                    Grid.RefreshGridItemElement(item, false);
                }
            }
        }
    }

    public void RefreshGrid_VIPItem(AldaRo.VIPSaleItem[] _arraySaleList)
    {
        List<tagVIPShopItem> listVipItem = new List<tagVIPShopItem>(ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPShopItemList());
        // Rejects the update when the server sends more entries than the CSV defines or more than
        // 6. In that case it only logs, and the VIP grid keeps its previous content.
        if ( listVipItem.Count < _arraySaleList.Length || _arraySaleList.Length > 6)
        {
            UnityEngine.Debug.LogError("VIP shop item list over" );
            return;
        }
        List<AldaRo.VIPSaleItem> arraySortSale = new List<AldaRo.VIPSaleItem>(_arraySaleList);
        // Moves Blind entries after non-blind ones. List.Sort is not stable, so the order inside
        // each group is not guaranteed.
        arraySortSale.Sort((System.Comparison<AldaRo.VIPSaleItem>)delegate(AldaRo.VIPSaleItem itemA, AldaRo.VIPSaleItem itemB)
        {
            //안 받은것이 먼저
            if( itemA.Blind ==  true )
            {
                return  1;
            }
            else if( itemB.Blind ==  true )
            {
                return  -1;
            }
            return  0;
        });

        Grid_VIP.ClearGridItem();
        NGUITools.SetActiveSelf(DraggablePanel.gameObject, false);
        NGUITools.SetActiveSelf(DraggablePanel_Disney.gameObject, false);
        NGUITools.SetActiveSelf(DraggablePanel_VIP.gameObject, true);
        ZpCSVVIPInfo pkCSV_Vip = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo;
        List<tagVIPShopItem> listSaleItem = new List<tagVIPShopItem>();



        // Each sale is looked up by SaleID and entries with no CSV match are dropped. bSell is set
        // on the returned object to the inverse of Blind.
        for ( int i = 0;  i < arraySortSale.Count; ++i )
        {
            tagVIPShopItem shopItem = pkCSV_Vip.GetVIPShopItem(arraySortSale[i].SaleID);
            if( shopItem != null )
            {
                shopItem.bSell =  !arraySortSale[i].Blind;
                listSaleItem.Add(shopItem);
            }
        }


        AddGridVIPItemWithList(Grid_VIP, listSaleItem);
        UIGrid gridComponent = Grid_VIP.GetComponent<UIGrid>();
        gridComponent.Reposition();
        DraggablePanel.SetDragAmount(0, 0, false);
        // The VIP grid reports on its own event, with two CHECKED_ITTEM_ID_NULL arguments instead
        // of an ID and a flag.
        ZpEventListener.Broadcast("OnSelectStoreGridVIPItemElement", ZpStore.CHECKED_ITTEM_ID_NULL, ZpStore.CHECKED_ITTEM_ID_NULL);
    }

	public void Initialize()
    {
        ItemTypeCategoryTab.Initialize();
    }

    /// <summary>
    /// A null list adds nothing, so a grid cleared by the caller stays empty. Sorting happens in
    /// place on the caller's list. Items go to the grid as arrays of one or two. With hasGacha,
    /// only the first item goes alone to AddGridItemGachapon and pairing starts at the second: 4
    /// items give gacha(a), [b,c], [d]; without it they give [a,b], [c,d].
    /// </summary>
    private void addGridItemWithList( ZpStore_StoreManager_Grid _Grid, List<tagShopItemInfo> itemList, bool hasGacha, bool useSort, bool is_parts)
    {
        if(null == itemList) return;
        if(useSort)
            itemList.Sort();
        List<tagShopItemInfo> tempList = new List<tagShopItemInfo>();
        for(int index = 0; index < itemList.Count; )
        {
            tempList.Add(itemList[index]);
            ++index;
            if (hasGacha && index == 1)
            {
                _Grid.AddGridItemGachapon(tempList[0], is_parts);
            }
            else
            {
                if(index < itemList.Count)
                {
                    tempList.Add(itemList[index]);
                    ++index;
                }
                _Grid.AddGridItem(tempList.ToArray());
            }
            tempList.Clear();
        }
    }

    /// <summary>
    /// Same pairing as addGridItemWithList without the gacha case; there is no null check, so
    /// itemList must not be null. For example, 3 packages give [a,b] then [c].
    /// </summary>
    private void addGridPackageItemWithList( ZpStore_StoreManager_Grid _Grid, List<tagPackageItemInfo> itemList)
    {
        List<tagPackageItemInfo> tempList = new List<tagPackageItemInfo>();
        for (int index = 0; index < itemList.Count; )
        {
            tempList.Add(itemList[index]);
            ++index;
            if (index < itemList.Count)
            {
                tempList.Add(itemList[index]);
                ++index;
            }
            _Grid.AddGridPackageItem(tempList.ToArray());
            tempList.Clear();
        }
    }

    /// <summary>
    /// Pairs VIP items the same way, keeping the non-blind-first order built by
    /// RefreshGrid_VIPItem.
    /// </summary>
    private void AddGridVIPItemWithList(ZpStore_StoreManager_Grid _grid, List<tagVIPShopItem> _itemList)
    {
        List<tagVIPShopItem> tempList = new List<tagVIPShopItem>();
        for (int index = 0; index < _itemList.Count; )
        {
            tempList.Add(_itemList[index]);
            ++index;
            if (index < _itemList.Count)
            {
                tempList.Add(_itemList[index]);
                ++index;
            }
            _grid.AddGridItemVIP(tempList.ToArray());
            tempList.Clear();
        }
    }

    #region COSTUMIZATION BUY BUTTONS
    /// <summary>
    /// Showing activates the buttons first so the fade to opaque is visible. Hiding leaves them
    /// active and fades to transparent over 0.2 s, and DeactivateChangeItemButton switches them off
    /// when the tween ends.
    /// </summary>
    public void ShowChangeItemButton(bool _bShow)
    {
        if (_bShow == true)
            NGUITools.SetActive(m_ChangeItemViewBtns, true);
        TweenShowChangeItemButton(_bShow, 0.2f, _bShow == true ? null : "DeactivateChangeItemButton");
    }

    private void TweenShowChangeItemButton(bool _bShow, float _fDuration, string _strFinished = null)
    {
        // TweenAlpha.Begin reuses a tweener already on the object, so callWhenFinished is always
        // reassigned. Passing null on show clears a deactivate callback left by an earlier hide
        // that would otherwise switch the buttons off after fading in.
        TweenAlpha tweenAl = TweenAlpha.Begin(m_ChangeItemViewBtns, _fDuration, _bShow == true ? 1.0f : 0.0f);
        tweenAl.method = _bShow == true ? UITweener.Method.EaseIn : UITweener.Method.EaseInOut;
        tweenAl.eventReceiver = gameObject;
        tweenAl.callWhenFinished = _strFinished;
    }

    /// <summary>
    /// Called by name from the hide tween's finish callback.
    /// </summary>
    private void DeactivateChangeItemButton()
    {
        NGUITools.SetActive(m_ChangeItemViewBtns, false);
    }
    #endregion
}
