/*
 * Drives the garage's scrolling item grid by turning inventory lists (vehicle parts, avatars,
 * recipes, ingredients, evolution kits) into one ZpParameter per row in m_itemList, choosing a
 * focus row, and handing the count and the SetItemInfo callback to the draggable panel, which
 * fills each visible row from that list. Each rebuild clears m_itemList first, sets the panel's
 * prefab name, then calls InitializeDragPanel, so the list and the panel's row count stay in step.
 * Awake registers the component with ZpEventListener under names that match its handler methods,
 * and those handlers re-read the current category tab to decide what to rebuild. Sorting uses
 * comparers that put higher class and level first and break ties on shop price and item id. A
 * manufacturing reply plays an effect coroutine, shows the result, updates the inventory and
 * rebuilds the recipe grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpGarage_GarageManager : MonoBehaviour
{
    /// <summary>
    /// Prefab the panel instantiates for vehicle-part and avatar rows; it is assigned to
    /// m_prefebContentsName before each InitializeDragPanel call for those grids.
    /// </summary>
    private const string m_strPrefabItemName = "prefabGarageManager_Grid_Item";
    /// <summary>
    /// Prefab for recipe, ingredient and evolution-kit rows, which are
    /// ZpGarage_Grid_Item_MakingElement components looked up by ItemUID rather than itemUid.
    /// </summary>
    private const string m_strPrefabMakingItemName = "prefabGarageManager_Grid_MakingItem";

    /// <summary>
    /// Source of the current category tab and of the selected vehicle part type; most refresh
    /// handlers read it to decide which list to rebuild.
    /// </summary>
    public ZpGarage_GarageManager_ItemTypeCategoryTab m_itemTypeCategoryTab = null;
    public ZpUIDraggablePanelEx m_draggablePanel = null;
    
    /// <summary>
    /// One ZpParameter per grid row, each wrapping a single inventory or product item. SetItemInfo
    /// reads it by row index, so it must be fully rebuilt before InitializeDragPanel passes its
    /// Count to the panel.
    /// </summary>
    private List<ZpParameter> m_itemList = new List<ZpParameter>();

    /// <summary>
    /// Static, so it is shared by every instance; within this class it is only read, by the
    /// NET_DECOMPOSE_VEHICLE_ITEM log line.
    /// </summary>
    public static long DecomposeSelectItemUID;
    /// <summary>
    /// Starts false and is set true at the end of TutorialCoroutineMakingEffect; nothing in this
    /// class sets it back.
    /// </summary>
    public bool IsTutorial = false;
    public UILabel m_LabelNone = null;

    /// <summary>
    /// Direction flags read by compareVehiclePartsSeletSort: true sorts class (and, for bLevelSort,
    /// upgrade level) high to low, false low to high. They are fields rather than parameters
    /// because List.Sort takes a two-argument comparer.
    /// </summary>
    private bool bClassSort = true;
    private bool bLevelSort = true;


    void Awake()
    {
        // Each registered name matches a method on this component; the enum's ToString yields the
        // name NET_DECOMPOSE_VEHICLE_ITEM, which is also the name of the decompose handler below.
        // OnDestroy passes the component back to RemoveListener.
        ZpEventListener.AddListener(NETEVENT.NET_DECOMPOSE_VEHICLE_ITEM.ToString(), this);

        ZpEventListener.AddListener("DecomposeRefreshGridItem", this);
        ZpEventListener.AddListener("ShowMakingResultItemInfo", this);
        ZpEventListener.AddListener("MakePartsConfirm", this);
        ZpEventListener.AddListener("TutorialMakePartsConfirm", this);
        ZpEventListener.AddListener("GridMakingItemRefresh", this);
        ZpEventListener.AddListener("RefreshGarageInventoryGridItem", this);
        ZpEventListener.AddListener("RefreshGridElementItem", this);
        ZpEventListener.AddListener("SetEquipedItemMarkInGarageItemList", this);
        ZpEventListener.AddListener("TutorialListCheck", this);
        ZpEventListener.AddListener("TutorialCarListCheck", this);

		// The empty-list label starts hidden; only the ingredient and evolution-kit rebuilds show
		// it.
		NGUITools.SetActiveSelf(m_LabelNone.gameObject, false);

        // Resets both sort directions to high-to-low each time the component wakes.
        bClassSort = true;
        bLevelSort = true;
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    /// <summary>
    /// After a decompose, the grid returns to the default part of the current type rather than
    /// keeping the previous selection.
    /// </summary>
    void DecomposeRefreshGridItem()
    {
        DefaultRefreshGridItem();
    }

    /// <summary>
    /// Rebuilds the grid for the current tab. Only the three vehicle tabs and CHARACTER are
    /// handled, so other tabs leave the grid as it is. selectItemUid applies only to the vehicle
    /// tabs; the character grid chooses its own focus from the applied avatar.
    /// </summary>
    public void RefreshGridItem(long selectItemUid = -1)
    {
        switch (m_itemTypeCategoryTab.getCurrentItemType)
        {
            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY:
            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER:
            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL:
                RefreshGrid_VehicleItem(m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType(), false, selectItemUid);
                break;

            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER:
                RefreshGrid_DisneyItem(BMAvatarClass.DISNEY);
                break;
        }
    }

    /// <summary>
    /// Looks up the default part id for the selected part type, maps it to the user's item uid,
    /// announces that uid as the selected row, then rebuilds the vehicle grid focused on it.
    /// </summary>
    public void DefaultRefreshGridItem()
    {
        ZpInventory.VEHICLE_PARTS parts = m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType();
        int defaultPartId = ZpGlobals.s_ScriptInventoryM.GetDefaultVehicleParts(parts);
        long defaultPartUid = ZpGlobals.s_ScriptInventoryM.GetItemUIDForItemID(defaultPartId);

        ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", defaultPartUid, true);
        RefreshGrid_VehicleItem(parts, false, defaultPartUid);
    }

    /// <summary>
    /// Comparer for List.Sort on vehicle parts; a negative result puts lhs first. Order: higher
    /// itemClass, then higher required level from the item DB, then higher upgradeLevel, then items
    /// with no shop entry, then cash-priced items, then higher price, then lower itemId. Anything
    /// that does not return earlier falls through to 1, including a lower lhs class and a larger
    /// lhs itemId; a null on either side also gives 1.
    /// </summary>
    public int compareVehicleParts(AldaRo.KMUserItem lhs, AldaRo.KMUserItem rhs)
    {
        int returnvalue = 1;

        if (rhs == null || lhs == null)
            return 1 * returnvalue;

        if (lhs.itemClass > rhs.itemClass)
        {
            return -1 * returnvalue;
        }

        if (lhs.itemClass == rhs.itemClass)
        {
            // Required level is read from the item DB by item id, not from the user item, so two
            // copies of the same item id tie here and move on to upgradeLevel.
            int lhs_level = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(lhs.itemId, KEY_ITEMDB.i_ReqLv.ToString());
            int rhs_level = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(rhs.itemId, KEY_ITEMDB.i_ReqLv.ToString());

            if (lhs_level > rhs_level)
            {
                return -1 * returnvalue;
            }

            if (lhs_level < rhs_level)
            {
                return 1 * returnvalue;
            }

            // Example: same class and required level 20 each, upgrade 3 against 7, returns 1, so
            // the +7 copy comes first.
            if (lhs.upgradeLevel > rhs.upgradeLevel)
            {
                return -1 * returnvalue;
            }

            if (lhs.upgradeLevel < rhs.upgradeLevel)
            {
                return 1 * returnvalue;
            }

            tagShopItemInfo lhsInfo = null;
            lhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(lhs.itemId);

            tagShopItemInfo rhsInfo = null;
            rhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(rhs.itemId);

            // An item with no shop entry sorts ahead of one that has an entry.
            if (lhsInfo == null && rhsInfo != null)
                return -1 * returnvalue;

            if (lhsInfo != null && rhsInfo == null)
                return 1 * returnvalue;

            if (lhsInfo != null && rhsInfo != null)
            {
                ZpPrice lhsPriceInfo = lhsInfo.Price;
                ZpPrice rhsPriceInfo = rhsInfo.Price;

                // When price types differ, only cash is checked: a cash-priced lhs goes first, and
                // any other lhs type goes after.
                if (lhsPriceInfo.GetPriceType() != rhsPriceInfo.GetPriceType())
                {
                    if (lhsPriceInfo.GetPriceType() == KMGoodsType.CASH)
                        return -1 * returnvalue;
                    else
                        return 1 * returnvalue;
                }

                if (lhsPriceInfo.Value > rhsPriceInfo.Value)
                {
                    return -1 * returnvalue;
                }

                if (lhsPriceInfo.Value < rhsPriceInfo.Value)
                {
                    return 1 * returnvalue;
                }

                // itemId ascending is the last key; equal ids give 0, while a larger lhs id
                // reaches the final return 1.
                if (lhs.itemId < rhs.itemId)
                {
                    return -1 * returnvalue;
                }
                else if (lhs.itemId == rhs.itemId)
                {
                    return 0;
                }
            }
            else
            {
                if (lhs.itemId < rhs.itemId)
                {
                    return -1 * returnvalue;
                }
                else if (lhs.itemId == rhs.itemId)
                {
                    return 0;
                }
            }
        }

        return 1;
    }

    /// <summary>
    /// Comparer for avatar items. When both sides carry at least one property entry, the first
    /// entry's PropertyID decides (higher first), then its MasteryLevel (higher first), then shop
    /// entry, cash, price and itemId as in compareVehicleParts. If either side lacks property
    /// entries, only the shop and id keys are used.
    /// </summary>
    public int compareCharacter(AldaRo.KMUserItem lhs, AldaRo.KMUserItem rhs)
    {
        int returnvalue = 1;

        if (rhs == null || lhs == null)
            return 1 * returnvalue;

        // A missing property array on either side sends both items through the shop-only path, so
        // a mixed pair is never compared on PropertyID.
        if (lhs.PropertyInfoArray == null || lhs.PropertyInfoArray.Length < 1 ||
            rhs.PropertyInfoArray == null || rhs.PropertyInfoArray.Length < 1)
        {
            tagShopItemInfo lhsInfo = null;
            lhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(lhs.itemId);

            tagShopItemInfo rhsInfo = null;
            rhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(rhs.itemId);

            if (lhsInfo == null && rhsInfo != null)
                return -1 * returnvalue;

            if (lhsInfo != null && rhsInfo == null)
                return 1 * returnvalue;

            if (lhsInfo != null && rhsInfo != null)
            {
                ZpPrice lhsPriceInfo = lhsInfo.Price;
                ZpPrice rhsPriceInfo = rhsInfo.Price;

                if (lhsPriceInfo.GetPriceType() != rhsPriceInfo.GetPriceType())
                {
                    if (lhsPriceInfo.GetPriceType() == KMGoodsType.CASH)
                        return -1 * returnvalue;
                    else
                        return 1 * returnvalue;
                }

                if (lhsPriceInfo.Value > rhsPriceInfo.Value)
                {
                    return -1 * returnvalue;
                }

                if (lhsPriceInfo.Value < rhsPriceInfo.Value)
                {
                    return 1 * returnvalue;
                }

                // Unlike the vehicle comparer, this branch returns 1 explicitly for a larger lhs
                // itemId and 0 only on equal ids.
                if (lhs.itemId < rhs.itemId)
                {
                    return -1 * returnvalue;
                }
                else if (lhs.itemId > rhs.itemId)
                {
                    return 1 * returnvalue;
                }

                return 0;
            }
            
            if (lhs.itemId < rhs.itemId)
            {
                return -1 * returnvalue;
            }
            else if (lhs.itemId > rhs.itemId)
            {
                return 1 * returnvalue;
            }

            return 0;
        }

        // Only the first property entry counts; later entries are never read.
        int lhsAvatarUid = lhs.PropertyInfoArray[0].PropertyID;
        int rhsAvatarUid = rhs.PropertyInfoArray[0].PropertyID;

        // Example: PropertyIDs 12 and 9 return -1, so the 12 entry comes first; 9 against 12 falls
        // through to the final return 1.
        if (lhsAvatarUid > rhsAvatarUid)
        {
            return -1 * returnvalue;
        }
        else if (lhsAvatarUid == rhsAvatarUid)
        {
            int lhsAvatarLevel = lhs.PropertyInfoArray[0].MasteryLevel;
            int rhsAvatarLevel = rhs.PropertyInfoArray[0].MasteryLevel;

            if (lhsAvatarLevel > rhsAvatarLevel)
            {
                return -1 * returnvalue;
            }

            if (lhsAvatarLevel < rhsAvatarLevel)
            {
                return 1 * returnvalue;
            }

            tagShopItemInfo lhsInfo = null;
            lhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(lhs.itemId);

            tagShopItemInfo rhsInfo = null;
            rhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(rhs.itemId);

            if (lhsInfo == null && rhsInfo != null)
                return -1 * returnvalue;

            if (lhsInfo != null && rhsInfo == null)
                return 1 * returnvalue;

            if (lhsInfo != null && rhsInfo != null)
            {
                ZpPrice lhsPriceInfo = lhsInfo.Price;
                ZpPrice rhsPriceInfo = rhsInfo.Price;

                if (lhsPriceInfo.GetPriceType() != rhsPriceInfo.GetPriceType())
                {
                    if (lhsPriceInfo.GetPriceType() == KMGoodsType.CASH)
                        return -1 * returnvalue;
                    else
                        return 1 * returnvalue;
                }

                if (lhsPriceInfo.Value > rhsPriceInfo.Value)
                {
                    return -1 * returnvalue;
                }

                if (lhsPriceInfo.Value < rhsPriceInfo.Value)
                {
                    return 1 * returnvalue;
                }

                if (lhs.itemId < rhs.itemId)
                {
                    return -1 * returnvalue;
                }
                else if (lhs.itemId == rhs.itemId)
                {
                    return 0;
                }
            }
            else
            {
                if (lhs.itemId < rhs.itemId)
                {
                    return -1 * returnvalue;
                }
                else if (lhs.itemId == rhs.itemId)
                {
                    return 0;
                }
            }
        }
        return 1;
    }

    /// <summary>
    /// 디스플레이 그리드 생성 관련 함수 들
    /// </summary>

    void SetItemInfo(ZpUIDraggablePanelEx.GridContents _item, int _nIndex)
    {
        // Row-fill callback handed to the panel in InitializeDragPanel. It indexes m_itemList
        // directly, so the index must lie below the count given to the panel; a null row or an
        // empty list leaves the row untouched.
        if (null != _item && 0 < m_itemList.Count)
        {
            _item.index = _nIndex;

            if (null != _item.contents && null != _item.contents)
            {
                // Each row receives the ZpParameter holding its one item and builds its own
                // display from it.
                _item.contents.Initialize(m_itemList[_nIndex]);
                
            }
        }
    }

    /// <summary>
    /// Empties the row data and hides the empty label, except on the ingredient tab, where
    /// GridMakingItemRefresh decides the label's state itself.
    /// </summary>
    void ClearItemList()
    {
        m_itemList.Clear();

        if (m_itemTypeCategoryTab.getCurrentItemType != ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.INGREDIENT)
        {
            NGUITools.SetActiveSelf(m_LabelNone.gameObject, false);
        }
    }

    /// <summary>
    /// Clears both the row data and the panel's rows, for callers that want an empty grid without a
    /// rebuild.
    /// </summary>
    public void RemoveItemListData()
    {
        ClearItemList();
        m_draggablePanel.RemoveAll();
    }

    /// <summary>
    /// Resets MyRoom's selected uid to the empty marker, so any caller that needs the previous
    /// selection must read it first, as the vehicle rebuild does when refreshing the right menu.
    /// Then hands the row count, the fill callback and the focus index to the panel.
    /// </summary>
    void InitializeDragPanel(int _nFocus = 0)
    {
        ZpGlobals.SceneM.MainMenuScene.MyRoom.SelectdItemUID = ZpGarage.CHECKED_ITTEM_ID_NULL;
        m_draggablePanel.Initialize(m_itemList.Count, new ZpUIDraggablePanelEx.delegateSetContents(SetItemInfo), _nFocus);
    }

    /// <summary>
    /// Rebuilds the grid for one vehicle part type. Items are sorted with compareVehicleParts, some
    /// set pieces are filtered out, and focusIndex records where the selected uid lands in the
    /// filtered list.
    /// </summary>
    public void RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS vehicleParts, bool _bVehcleAni = true, long selectitemUid = -1)
    {
        ClearItemList();
        List<AldaRo.KMUserItem> itemUserInventoryList = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_MyRoom(vehicleParts);
        itemUserInventoryList.Sort(compareVehicleParts);

        // A missing or stale uid (the empty marker, or one no longer in the inventory) falls back
        // to the item currently applied for this part type, when there is one.
        if (selectitemUid == ZpGarage.CHECKED_ITTEM_ID_NULL || false == ZpInventory.Instance.IsContainsUserInventoryByUid(selectitemUid))
        {
            AldaRo.KMUserItem currentItem;

            if (ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(vehicleParts, out currentItem))
            {
                selectitemUid = currentItem.itemUid;
            }
        }

        // With still nothing to select, sale info is reset and the right menu is refreshed with
        // MyRoom's current selection, read here before InitializeDragPanel clears it.
        if (selectitemUid == ZpGarage.CHECKED_ITTEM_ID_NULL)
        {
            ZpEventListener.Broadcast("ResetSkillGachaSaleInfo");
            ZpGarage garage = ZpGlobals.SceneM.MainMenuScene.MyRoom;
            garage.m_rightMenu.RefreshUI(ZpGarage_MenuRight.GarageInfoMenuType.VEHICLE, garage.SelectdItemUID);
        }

        int focusIndex = 0;

        for (int i = 0; i < itemUserInventoryList.Count; ++i)
        {
            tagSetItemInfo setItemInfo;

            //조각부품 일때
            if (ZpItemUtil.GetSetItemInfo(itemUserInventoryList[i].itemId, out setItemInfo, false))
            {
                // A set piece gets a row only when its SetType is not 1 or its parts type converts
                // to 0; other set pieces are skipped. Items with no set info are always listed.
                if (1 != setItemInfo.SetType
                    || 0 == (int)ZpItemUtil.GetPartsType(itemUserInventoryList[i].itemId))
                {
					m_itemList.Add(new ZpParameter(new object[] { itemUserInventoryList[i] }));

                    // Focus counts rows actually added. Example: sorted [A, B, C] with A filtered
                    // out and C selected gives focusIndex 1, not 2.
                    if (itemUserInventoryList[i].itemUid == selectitemUid)
                        focusIndex = m_itemList.Count - 1;
                }
            }
            else
            {
				m_itemList.Add(new ZpParameter(new object[] { itemUserInventoryList[i] }));

                if (itemUserInventoryList[i].itemUid == selectitemUid)
                    focusIndex = m_itemList.Count - 1;
            }
        }

		m_draggablePanel.m_prefebContentsName = m_strPrefabItemName;
		InitializeDragPanel(focusIndex);
    }

    /// <summary>
    /// Rebuilds the character grid from two inventories: the requested avatar class first, then
    /// TOTO, each sorted on its own with compareCharacter. Selection prefers the applied avatar of
    /// the requested class and falls back to the applied TOTO avatar.
    /// </summary>
    public void RefreshGrid_DisneyItem(BMAvatarClass avatarType)
    {
        ClearItemList();

        long selectitemUid = ZpGarage.CHECKED_ITTEM_ID_NULL;

        AldaRo.KMUserItem currentItem;

        if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(avatarType, out currentItem))
        {
            selectitemUid = currentItem.itemUid;
        }
        else if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.TOTO, out currentItem))
        {
            selectitemUid = currentItem.itemUid;
        }

        // No applied avatar of either class: sale info is reset and the right menu is refreshed
        // for CHARACTER with the empty marker.
        if (selectitemUid == ZpGarage.CHECKED_ITTEM_ID_NULL)
        {
            ZpEventListener.Broadcast("ResetSkillGachaSaleInfo");
            ZpGarage garage = ZpGlobals.SceneM.MainMenuScene.MyRoom;
            garage.m_rightMenu.RefreshUI(ZpGarage_MenuRight.GarageInfoMenuType.CHARACTER, selectitemUid);
        }

        int focusIndex = 0;

        List<AldaRo.KMUserItem> avatarList01 = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_MyRoom(avatarType);
        if (null != avatarList01)
        {
            avatarList01.Sort(compareCharacter);

            for (int i = 0; i < avatarList01.Count; ++i)
            {
				m_itemList.Add(new ZpParameter(new object[] { avatarList01[i] }));

                // No filtering happens in this grid, so the loop index equals the row index within
                // the first block.
                if (avatarList01[i].itemUid == selectitemUid)
                    focusIndex = i;
            }
        }

        List<AldaRo.KMUserItem> avatarList02 = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_MyRoom(BMAvatarClass.TOTO);
        if (null != avatarList02)
        {
            avatarList02.Sort(compareCharacter);

            for (int i = 0; i < avatarList02.Count; ++i)
            {
				m_itemList.Add(new ZpParameter(new object[] { avatarList02[i] }));

                // TOTO rows sit after the first block, so the focus is offset by its size.
                // Example: four avatars of the requested class and the selected TOTO avatar at i =
                // 1 give focusIndex 5.
                if (avatarList02[i].itemUid == selectitemUid)
                    focusIndex = null != avatarList01 ? avatarList01.Count + i : i;
            }
        }

		m_draggablePanel.m_prefebContentsName = m_strPrefabItemName;
		InitializeDragPanel(focusIndex);
    }

    /// <summary>
    /// Adds each item to the given grid in list order; a null list is a no-op.
    /// </summary>
    public void addGridItemWithList(ZpGarage_GarageManager_Grid _Grid, List<AldaRo.KMUserItem> itemList)
    {
        if (null == itemList)
            return;

        for (int index = 0; index < itemList.Count; ++index)
        {
            _Grid.AddGridItem(itemList[index]);
        }
    }

	/// <summary>
	/// Moves a check mark between two rows. Each uid is looked up among plain rows first and among
	/// making rows only when that fails; a uid with no active row, or a negative one, is skipped.
	/// </summary>
	public void CheckGridElementItem(long _uncheckUID, long _checkUID)
	{
        ZpGarage_Grid_Item_Element elementItemInfo = GetGridElementItemInfo(_uncheckUID);
        if (null != elementItemInfo)
        {
            elementItemInfo.CheckBoxItem.isChecked = false;
        }
        else
        {
            ZpGarage_Grid_Item_MakingElement elementMakingItemInfo = GetGridMakingElementItemInfo(_uncheckUID);
            if (null != elementMakingItemInfo)
            {
                elementMakingItemInfo.m_checkBtn.isChecked = false;
            }
        }

        ZpGarage_Grid_Item_Element checkElementItemInfo = GetGridElementItemInfo(_checkUID);
        if (null != checkElementItemInfo)
        {
            checkElementItemInfo.CheckBoxItem.isChecked = true;
        }
        else
        {
            ZpGarage_Grid_Item_MakingElement checkGridMakingElementItemInfo = GetGridMakingElementItemInfo(_checkUID);
            if (null != checkGridMakingElementItemInfo)
            {
                checkGridMakingElementItemInfo.m_checkBtn.isChecked = true;
            }
        }
	}

    /// <summary>
    /// Re-initializes one row from fresh inventory data, saving and restoring its checkbox around
    /// Initialize so the check mark survives the refresh.
    /// </summary>
    public void RefreshGridElementItem(long _itemUID)
    {
        ZpGarage_Grid_Item_Element elementItemInfo = GetGridElementItemInfo(_itemUID);
        if (null != elementItemInfo)
        {
            bool checkState = elementItemInfo.CheckBoxItem.isChecked;

            AldaRo.KMUserItem info;
            ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_itemUID, out info);

            if (null != info)
            {
                elementItemInfo.Initialize( new ZpParameter(new object[] { info }));
                elementItemInfo.CheckBoxItem.isChecked = checkState;
            }
            // Once a plain row is found the method returns, even if the inventory lookup failed,
            // so a making row with the same uid is never tried.
            return;
        }

        ZpGarage_Grid_Item_MakingElement elementMakingItemInfo = GetGridMakingElementItemInfo(_itemUID);
        if (null != elementMakingItemInfo)
        {
            // Product data is fetched by the row's current ItemID together with the uid; a null
            // result leaves the row as it was.
            AldaRo.KMProductItem productItem = ZpGlobals.s_ScriptInventoryM.GetProductItemInfo(elementMakingItemInfo.getValue.ItemID, _itemUID);
            if (null != productItem)
            {
                bool checkState = elementMakingItemInfo.m_checkBtn.isChecked;

                elementMakingItemInfo.Initialize(new ZpParameter(new object[] { productItem }));
                elementMakingItemInfo.m_checkBtn.isChecked = checkState;
            }
            return;
        }
    }

    /// <summary>
    /// Moves the equipped mark: the original uid of the selected part type is unmarked and
    /// _equipUID is marked. When both are the same uid the row ends up marked, because marking runs
    /// last. Does nothing while the manager's GameObject is inactive.
    /// </summary>
    void SetEquipedItemMarkInGarageItemList(long _equipUID)
    {
        if (false == NGUITools.GetActive(gameObject))
            return;

        ZpInventory.VEHICLE_PARTS vehicleType = m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType();
        long orgAvatarOrVehicleOrgUID = 0;

        //차 일때
        if (vehicleType != ZpInventory.VEHICLE_PARTS.END)
        {
            // A part type other than END means a vehicle tab; END is taken as the character tab,
            // whose original uid comes from the avatar instead.
            orgAvatarOrVehicleOrgUID = ZpGlobals.s_ScriptInventoryM.getOriginalVehiclePartsItemUID(vehicleType);
        }
        //캐릭터 일때
        else
        {
            orgAvatarOrVehicleOrgUID = ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarUID();
        }

        // 예전 장착 UI 해제
        ZpGarage_Grid_Item_Element gridInfoBefore = GetGridElementItemInfo(orgAvatarOrVehicleOrgUID);
        if (null != gridInfoBefore)
        {
            gridInfoBefore.SetEnableEquipedItemMark(false);
        }

        // 선택된 아이템 UID에 맞는 UI 장착 표시
        gridInfoBefore = GetGridElementItemInfo(_equipUID);
        if (null != gridInfoBefore)
        {
            gridInfoBefore.SetEnableEquipedItemMark(true);
        }
    }

    /// <summary>
    /// Copies the original item values into the current ones for every type before the category tab
    /// sets itself up for the given menu, so the tab starts from the original values.
    /// </summary>
    public void Initialize(ZpMainMenuScene.MENU _eMenu)
    {
        ZpGlobals.s_ScriptInventoryM.UpdateCurrentItemValueByOriginalItemValue(ZpInventory.UpdateType.ALL);
        m_itemTypeCategoryTab.InitializeItemCategoryTab(_eMenu);
    }

    /// <summary>
    /// Broadcasts CloseUpgrade and turns off the global GUI collider.
    /// </summary>
    void CloseUpgrade()
    {
        ZpEventListener.Broadcast("CloseUpgrade");
        ZpGlobals.GlobalGUI.ActiveCollider(false);
    }

    /// <summary>
    /// Finds the active plain row whose item has the given uid. Negative uids, rows with no item
    /// and uids with no active row all give null. GetComponentsInChildren is called without
    /// includeInactive, so only active rows are searched, and the first match wins.
    /// </summary>
    private ZpGarage_Grid_Item_Element GetGridElementItemInfo(long _uID)
    {
        ZpGarage_Grid_Item_Element gridElementInfo = null;

        if (_uID > -1)
        {
            ZpGarage_Grid_Item_Element[] elementItemList = m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_Element>();

            for (int itemIndex = 0; itemIndex < elementItemList.Length; ++itemIndex)
            {
                if (null != elementItemList[itemIndex].getValue && elementItemList[itemIndex].getValue.itemUid == _uID)
                {
                    gridElementInfo = elementItemList[itemIndex];
                    break;
                }
            }
        }
        return gridElementInfo;
    }

    /// <summary>
    /// Handler for refresh requests that carry the tab types they affect; it rebuilds only while
    /// the manager is active and the current tab qualifies.
    /// </summary>
    void RefreshGarageInventoryGridItem(ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[] _arrayRefreshType)
    {
        if (false == NGUITools.GetActive(gameObject))
            return;

        // A null array refreshes the current tab unconditionally. Otherwise the current tab is
        // refreshed only if it appears in the array; END matches no case, so nothing is rebuilt.
        ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB currentRereshCategoryTab =
            null != _arrayRefreshType ? ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.END : m_itemTypeCategoryTab.getCurrentItemType;
        
        if (null != _arrayRefreshType)
        {
            for (int i = 0; i < _arrayRefreshType.Length; ++i)
            {
                if (m_itemTypeCategoryTab.getCurrentItemType == _arrayRefreshType[i])
                {
                    currentRereshCategoryTab = m_itemTypeCategoryTab.getCurrentItemType;
                }
            }
        }

        switch (currentRereshCategoryTab)
        {
            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY:
            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER:
            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL:
                // The part type is derived from the tab's integer value times three rather than
                // from GetCurrentSelectedVehiclePartsType; for example, a tab value of 2 gives
                // part value 6, so the two enums must stay laid out to match. Passing -1 sends
                // RefreshGrid_VehicleItem to the applied-item fallback whenever no inventory item
                // has uid -1.
                RefreshGrid_VehicleItem(
                    (ZpInventory.VEHICLE_PARTS)(((int)m_itemTypeCategoryTab.getCurrentItemType) * 3),
                    true,
                    -1
                );
                break;

            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER:

                // The character refresh always starts from the DISNEY class, with TOTO rows
                // appended.
                RefreshGrid_DisneyItem(BMAvatarClass.DISNEY);

                break;

            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.INGREDIENT:
                GridMakingItemRefresh(false);
                break;

            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE:
                GridMakingItemRefresh(true);
                break;

            case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.EVOLUTION_KITS:
                SetItemList_EvolutionKits();
                break;
        }
    }

    /// <summary>
    /// Returns the recipe list sorted by compareRecipe or the ingredient list sorted by
    /// compareIngredient; the list returned by the inventory is sorted in place.
    /// </summary>
    private List<AldaRo.KMProductItem> GetSortedMakingItemList(bool _bRecipe)
    {
        List<AldaRo.KMProductItem> makingItemList = null;
        if (_bRecipe)
        {
            makingItemList = ZpGlobals.s_ScriptInventoryM.GetRecipeList();
            makingItemList.Sort(compareRecipe);
        }
        else
        {
            makingItemList = ZpGlobals.s_ScriptInventoryM.GetIngredientList();
            makingItemList.Sort(compareIngredient);
        }
        return makingItemList;
    }

    /// <summary>
    /// Rebuilds the making grid for recipes or ingredients, with focus on the first row.
    /// </summary>
    public void GridMakingItemRefresh(bool _bRecipe)
    {
        ClearItemList();

        List<AldaRo.KMProductItem> makingItemList = GetSortedMakingItemList(_bRecipe);

        // Only the ingredient tab shows the empty label with its text; an empty recipe list leaves
        // the label as ClearItemList left it, hidden.
        if (makingItemList.Count == 0)
        {
            if (m_itemTypeCategoryTab.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.INGREDIENT)
            {
                NGUITools.SetActive(m_LabelNone.gameObject, true);
                ZpUIHelper.AutoUILabelResize(m_LabelNone, ZpGlobalText.Instance.GetString("Garage_Materiel_Warring"), true);
            }
        }
        else
        {
            NGUITools.SetActive(m_LabelNone.gameObject, false);
        }

        for (int i = 0; i < makingItemList.Count; ++i)
        {
            m_itemList.Add(new ZpParameter(new object[] { makingItemList[i] }));
        }

        m_draggablePanel.m_prefebContentsName = m_strPrefabMakingItemName;
        InitializeDragPanel();
    }

    /// <summary>
    /// Rebuilds the making grid with evolution kits. Unlike GridMakingItemRefresh, it shows the
    /// empty label whenever the list is empty, whatever the current tab.
    /// </summary>
    public void SetItemList_EvolutionKits()
    {
        ClearItemList();

        List<AldaRo.KMProductItem> makingItemList = ZpGlobals.s_ScriptInventoryM.GetEvolutionKitsItemList();

        if (0 >= makingItemList.Count)
        {
            NGUITools.SetActive(m_LabelNone.gameObject, true);
            ZpUIHelper.AutoUILabelResize(m_LabelNone, ZpGlobalText.Instance.GetString("Garage_Materiel_Warring"), true);
        }
        else
        {
            NGUITools.SetActive(m_LabelNone.gameObject, false);
        }

        for (int i = 0; i < makingItemList.Count; ++i)
        {
            m_itemList.Add(new ZpParameter(new object[] { makingItemList[i] }));
        }

        m_draggablePanel.m_prefebContentsName = m_strPrefabMakingItemName;
        InitializeDragPanel();
    }

    /// <summary>
    /// Same search as GetGridElementItemInfo, but over making rows and matched by ItemUID.
    /// </summary>
    private ZpGarage_Grid_Item_MakingElement GetGridMakingElementItemInfo(long _uID)
    {
        ZpGarage_Grid_Item_MakingElement gridElementInfo = null;

        if (_uID > -1)
        {
            ZpGarage_Grid_Item_MakingElement[] elementItemList = m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_MakingElement>();

            for (int itemIndex = 0; itemIndex < elementItemList.Length; ++itemIndex)
            {
                if (null != elementItemList[itemIndex].getValue && elementItemList[itemIndex].getValue.ItemUID == _uID)
                {
                    gridElementInfo = elementItemList[itemIndex];
                    break;
                }
            }
        }
        return gridElementInfo;
    }

    /// <summary>
    /// Runs the tutorial check on the first active making row; it indexes [0], so at least one such
    /// row must exist when the event arrives.
    /// </summary>
    void TutorialListCheck()
    {
        ZpGarage_Grid_Item_MakingElement[] elementItemList = m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_MakingElement>();

        elementItemList[0].TutorialCheck();
    }

    /// <summary>
    /// Calls TutorialSelect on the first active plain row; at least one such row must exist for the
    /// same reason.
    /// </summary>
    void TutorialCarListCheck()
    {
        ZpGarage_Grid_Item_Element[] elementItemList = m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_Element>();

        elementItemList[0].TutorialSelect();
    }

    public void RefreshGridItemCheck(long _uID)
    {
        // Only the row of the item stays checked, as the grid shows it again.
        foreach (ZpGarage_Grid_Item_Element element in m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_Element>())
        {
            element.CheckBoxItem.isChecked = null != element.getValue && element.getValue.itemUid == _uID;
        }
    }

    /// <summary>
    /// Without both the product and the recipe info nothing happens. A checked row moves the camera
    /// straight to the vehicle view, announces the row as selected, restores the body part and
    /// previews the recipe's result item on the vehicle; an unchecked row is only announced.
    /// </summary>
    public void ShowMakingResultItemInfo(AldaRo.KMProductItem _itemInfo, tagRecipeItemInfo _recipeInfo, bool _bmakePossible, bool _bChecked)
    {
        if (null == _itemInfo || null == _recipeInfo)
            return;

        if (_bChecked)
        {
            ZpCameraManager.m_bSetDirectMove = true;
            ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_MyRoom_Vehicle);
            ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", _itemInfo.ItemUID, true);

            ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, true);
            ZpSingleton<ZpAvatar>.instance.ChangeVehicle(_recipeInfo.ResultItemID, true, true, true);
        }
        else
        {
            ZpEventListener.Broadcast("OnSelectMyRoomGridItemElement", _itemInfo.ItemUID, true);
        }
    }

    /// <summary>
    /// Ignores replies with no produced item. The coroutine is started by name, so the string form
    /// of StopCoroutine can cancel one already running, and a second reply restarts the sequence
    /// instead of running two side by side.
    /// </summary>
    void MakePartsConfirm(PacketCSRsMakeProduct _packetData)
    {
        if(null == _packetData.producedItem)
            return;

        StopCoroutine("CoroutineMakingEffect");
        StartCoroutine("CoroutineMakingEffect", _packetData);
    }

    void TutorialMakePartsConfirm(PacketCSRsCompleteMakePartsTutorial _packetData)
    {
        if (null == _packetData.producedItem)
            return;

        StopCoroutine("TutorialCoroutineMakingEffect");
        StartCoroutine("TutorialCoroutineMakingEffect", _packetData);
    }

    /// <summary>
    /// Plays the making effect and waits until it reports the halfway point of its fade-out. Then
    /// it shows the result dialog, rebuilds the recipe grid without the consumed recipe, applies
    /// the reply to the inventory and opens the right menu on the produced item.
    /// </summary>
    IEnumerator CoroutineMakingEffect(PacketCSRsMakeProduct _packetData)
    {
        GameObject objEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathEffect + "prefabMaking_Effect");

        if (null != objEffect)
        {
            ZpTuningShop_Making_Effect effect = objEffect.GetComponentInChildren<ZpTuningShop_Making_Effect>();

            // The wait yields one frame per pass; if the prefab fails to load or has no effect
            // component, the dialog appears at once.
            while (null != effect && false == effect.IsFadeOutAnimHalfTime)
            {
                yield return null;
            }
        }

        ZpGlobals.GlobalGUI.CreateDialogWithSlot(
            string.Empty,
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("MakePartsResultPopupTitle"),
            _packetData.producedItem.itemId,
            ZpGlobalText.Instance.GetString("MakePartsResultPopupDesc")
        );

        ClearItemList();

        long recipeUID = 0L;
        // The last recipe among the consumed items wins; recipeUID stays 0 if none of them is a
        // recipe.
        for (int i = 0; i < _packetData.consumedItems.Length; ++i)
        {
            if (ZpItemUtil.IsRecipe(_packetData.consumedItems[i].ItemID))
            {
                recipeUID = _packetData.consumedItems[i].ItemUID;
            }
        }

        int nFocusIndex = 0;
        // The recipe list is read before ChangeProductItem applies consumedItems, and the consumed
        // recipe is skipped by uid while the rows are built.
        List<AldaRo.KMProductItem> arrayItem = GetSortedMakingItemList(true);
        for (int i = 0; i < arrayItem.Count; ++i)
        {
            if (arrayItem[i].ItemUID != recipeUID)
            {
                m_itemList.Add(new ZpParameter(new object[] { arrayItem[i] }));
            }
            else
            {
                // Focus goes to the consumed recipe's old index, where the next recipe now sits.
                // Example: sorted [R0, R1, R2] with R1 consumed gives rows [R0, R2] and focus 1,
                // which is R2.
                nFocusIndex = i;
            }
        }

        // The consumed items update the product inventory, then the produced item is added and
        // unequipped, all before the grid and menus refresh.
        ZpGlobals.s_ScriptInventoryM.ChangeProductItem(_packetData.consumedItems);
        ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(_packetData.producedItem);
        ZpGlobals.s_ScriptInventoryM.RES_UnequipItem(_packetData.producedItem.itemUid);

        m_draggablePanel.m_prefebContentsName = m_strPrefabMakingItemName;
        InitializeDragPanel(nFocusIndex);
        // The right menu opens on the produced item as a vehicle item, and the upgrade button is
        // disabled.
        ZpEventListener.Broadcast("InitializeMenu", ZpGarage_MenuRight.GarageInfoMenuType.VEHICLE, _packetData.producedItem.itemUid);
        ZpEventListener.Broadcast("DisableUpgradeButton");

        StopCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
        StartCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
    }

    /// <summary>
    /// Same sequence as CoroutineMakingEffect for the tutorial reply, except that it also sets
    /// IsTutorial once the grid and menus are refreshed.
    /// </summary>
    IEnumerator TutorialCoroutineMakingEffect(PacketCSRsCompleteMakePartsTutorial _packetData)
    {
        GameObject objEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathEffect + "prefabMaking_Effect");

        if (null != objEffect)
        {
            ZpTuningShop_Making_Effect effect = objEffect.GetComponentInChildren<ZpTuningShop_Making_Effect>();

            while (null != effect && false == effect.IsFadeOutAnimHalfTime)
            {
                yield return null;
            }
        }

        ZpGlobals.GlobalGUI.CreateDialogWithSlot(
            string.Empty,
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("MakePartsResultPopupTitle"),
            _packetData.producedItem.itemId,
            ZpGlobalText.Instance.GetString("MakePartsResultPopupDesc")
        );

        ClearItemList();

        long recipeUID = 0L;
        for (int i = 0; i < _packetData.consumedItems.Length; ++i)
        {
            if (ZpItemUtil.IsRecipe(_packetData.consumedItems[i].ItemID))
            {
                recipeUID = _packetData.consumedItems[i].ItemUID;
            }
        }

        int nFocusIndex = 0;
        List<AldaRo.KMProductItem> arrayItem = GetSortedMakingItemList(true);
        for (int i = 0; i < arrayItem.Count; ++i)
        {
            if (arrayItem[i].ItemUID != recipeUID)
            {
                m_itemList.Add(new ZpParameter(new object[] { arrayItem[i] }));
            }
            else
            {
                nFocusIndex = i;
            }
        }

        ZpGlobals.s_ScriptInventoryM.ChangeProductItem(_packetData.consumedItems);
        ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(_packetData.producedItem);
        ZpGlobals.s_ScriptInventoryM.RES_UnequipItem(_packetData.producedItem.itemUid);

        m_draggablePanel.m_prefebContentsName = m_strPrefabMakingItemName;
        InitializeDragPanel(nFocusIndex);
        ZpEventListener.Broadcast("InitializeMenu", ZpGarage_MenuRight.GarageInfoMenuType.VEHICLE, _packetData.producedItem.itemUid);
        ZpEventListener.Broadcast("DisableUpgradeButton");

        IsTutorial = true;

        StopCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
        StartCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
    }

    /// <summary>
    /// Comparer for recipes, keyed by their recipe table entries. Order: higher recipe class, then
    /// cash price first, then higher price, then lower recipe ItemID, then higher class of the
    /// result part. A null item or a missing recipe entry gives 1, and so do a lower lhs class and
    /// a lower result-part class.
    /// </summary>
    public int compareRecipe(AldaRo.KMProductItem lhs, AldaRo.KMProductItem rhs)
    {
        int returnvalue = 1;

        if (rhs == null || lhs == null)
            return 1 * returnvalue;

        tagRecipeItemInfo lhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(lhs.ItemID);
        tagRecipeItemInfo rhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(rhs.ItemID);
        if (null == lhsInfo || null == rhsInfo)
            return 1 * returnvalue;

        // 1. Recipe 의 Class 비교
        if (lhsInfo.ItemClass > rhsInfo.ItemClass)
        {
            return -1 * returnvalue;
        }

        if (lhsInfo.ItemClass == rhsInfo.ItemClass)
        {
            // 2. 금액 비교
            ZpPrice lhsPriceInfo = lhsInfo.Price;
            ZpPrice rhsPriceInfo = rhsInfo.Price;

            // 2-1. 현금이냐 아니냐를 비교
            if (lhsPriceInfo.GetPriceType() != rhsPriceInfo.GetPriceType())
            {
                if (lhsPriceInfo.GetPriceType() == KMGoodsType.CASH)
                    return -1 * returnvalue;
                else
                    return 1 * returnvalue;
            }

            // 2-2. 금액을 비교한다.
            if (lhsPriceInfo.Value > rhsPriceInfo.Value)
            {
                return -1 * returnvalue;
            }

            if (lhsPriceInfo.Value < rhsPriceInfo.Value)
            {
                return 1 * returnvalue;
            }

            // 3. 레시피 아이템 ID 비교
            if (lhs.ItemID < rhs.ItemID)
            {
                return -1 * returnvalue;
            }
            else if (lhs.ItemID > rhs.ItemID)
            {
                return 1 * returnvalue;
            }

            // 4. 제작되는 파츠의 Class 비교
            int lhsPartClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(lhsInfo.ResultItemID, KEY_ITEMDB.i_Class);
            // Reached only with equal ItemIDs, so both recipe lookups used the same recipe id and
            // read the same result item.
            int rhsPartClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(rhsInfo.ResultItemID, KEY_ITEMDB.i_Class);
            if (lhsPartClass > rhsPartClass)
            {
                return -1 * returnvalue;
            }
            if (lhsPartClass == rhsPartClass)
            {
                return 0;
            }
        }
        return 1;
    }

    /// <summary>
    /// Comparer for ingredients: higher class from the item DB first, then lower ItemID. Equal ids
    /// give 0, and a lower lhs class gives 1.
    /// </summary>
    public int compareIngredient(AldaRo.KMProductItem lhs, AldaRo.KMProductItem rhs)
    {
        int returnvalue = 1;

        if (rhs == null || lhs == null)
            return 1 * returnvalue;

        // The class key is named through CS_ELEMENT here, not KEY_ITEMDB as in the other
        // comparers.
        int lhs_classID = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(lhs.ItemID, CS_ELEMENT.i_Class.ToString());
        int rhs_classID = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(rhs.ItemID, CS_ELEMENT.i_Class.ToString());
        if (lhs_classID > rhs_classID)
        {
            return -1 * returnvalue;
        }

        if (lhs_classID == rhs_classID)
        {
            if (lhs.ItemID < rhs.ItemID)
            {
                return -1 * returnvalue;
            }
            else if (lhs.ItemID > rhs.ItemID)
            {
                return 1 * returnvalue;
            }
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Handler for the decompose network event; it only logs the static selected uid.
    /// </summary>
    void NET_DECOMPOSE_VEHICLE_ITEM()
    {
        Debug.Log("NET_DECOMPOSE_VEHICLE_ITEM SelectUID : " + DecomposeSelectItemUID);
    }

    /// <summary>
    /// Same rebuild as RefreshGrid_VehicleItem, except that the sort directions come from the
    /// caller. The flags are stored in fields before Sort because the comparer reads them there,
    /// and they stay in effect for later uses of compareVehiclePartsSeletSort.
    /// </summary>
    public void RefreshGrid_VehicleItemSelectSort(ZpInventory.VEHICLE_PARTS vehicleParts, bool bclass, bool blevel, bool _bVehcleAni = false, long selectitemUid = -1)
    {
        ClearItemList();
        List<AldaRo.KMUserItem> itemUserInventoryList = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_MyRoom(vehicleParts);
        bClassSort = bclass;
        bLevelSort = blevel;
        itemUserInventoryList.Sort(compareVehiclePartsSeletSort);

        if (selectitemUid == ZpGarage.CHECKED_ITTEM_ID_NULL || false == ZpInventory.Instance.IsContainsUserInventoryByUid(selectitemUid))
        {
            AldaRo.KMUserItem currentItem;

            if (ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(vehicleParts, out currentItem))
            {
                selectitemUid = currentItem.itemUid;
            }
        }

        if (selectitemUid == ZpGarage.CHECKED_ITTEM_ID_NULL)
        {
            ZpEventListener.Broadcast("ResetSkillGachaSaleInfo");
            ZpGarage garage = ZpGlobals.SceneM.MainMenuScene.MyRoom;
            garage.m_rightMenu.RefreshUI(ZpGarage_MenuRight.GarageInfoMenuType.VEHICLE, garage.SelectdItemUID);
        }

        int focusIndex = 0;

        for (int i = 0; i < itemUserInventoryList.Count; ++i)
        {
            tagSetItemInfo setItemInfo;

            //조각부품 일때
            if (ZpItemUtil.GetSetItemInfo(itemUserInventoryList[i].itemId, out setItemInfo, false))
            {
                if (1 != setItemInfo.SetType
                    || 0 == (int)ZpItemUtil.GetPartsType(itemUserInventoryList[i].itemId))
                {
					m_itemList.Add(new ZpParameter(new object[] { itemUserInventoryList[i] }));

                    if (itemUserInventoryList[i].itemUid == selectitemUid)
                        focusIndex = m_itemList.Count - 1;
                }
            }
            else
            {
				m_itemList.Add(new ZpParameter(new object[] { itemUserInventoryList[i] }));

                if (itemUserInventoryList[i].itemUid == selectitemUid)
                    focusIndex = m_itemList.Count - 1;
            }
        }

        m_draggablePanel.m_prefebContentsName = m_strPrefabItemName;
        InitializeDragPanel(focusIndex);
    }

    /// <summary>
    /// Variant of compareVehicleParts whose class and upgrade-level directions follow bClassSort
    /// and bLevelSort. Required level always sorts high to low, and the shop, cash, price and
    /// itemId keys match the fixed comparer.
    /// </summary>
    public int compareVehiclePartsSeletSort(AldaRo.KMUserItem lhs, AldaRo.KMUserItem rhs)
    {
        int returnvalue = 1;

        if (rhs == null || lhs == null)
            return 1 * returnvalue;

        bool bClassIf = true;

        // Example: with bClassSort false, classes 2 and 5 give -1, so the class-2 item comes
        // first; classes 5 and 2 skip the equal-class block and return 1.
        if (bClassSort)
        {
            if (lhs.itemClass > rhs.itemClass)
            {
                bClassIf = true;
            }
            else
            {
                bClassIf = false;
            }
        }
        else
        {
            if (lhs.itemClass < rhs.itemClass)
            {
                bClassIf = true;
            }
            else
            {
                bClassIf = false;
            }
        }

        if (bClassIf)
        {
            return -1 * returnvalue;
        }

        if (lhs.itemClass == rhs.itemClass)
        {
            int lhs_level = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(lhs.itemId, KEY_ITEMDB.i_ReqLv.ToString());
            int rhs_level = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(rhs.itemId, KEY_ITEMDB.i_ReqLv.ToString());

            if (lhs_level > rhs_level)
            {
                return -1 * returnvalue;
            }

            if (lhs_level < rhs_level)
            {
                return 1 * returnvalue;
            }

            // With bLevelSort false, upgrade 3 against 7 returns -1, putting the +3 copy first.
            if (bLevelSort)
            {
                if (lhs.upgradeLevel > rhs.upgradeLevel)
                {
                    return -1 * returnvalue;
                }

                if (lhs.upgradeLevel < rhs.upgradeLevel)
                {
                    return 1 * returnvalue;
                }
            }
            else
            {
                if (lhs.upgradeLevel < rhs.upgradeLevel)
                {
                    return -1 * returnvalue;
                }

                if (lhs.upgradeLevel > rhs.upgradeLevel)
                {
                    return 1 * returnvalue;
                }
            }
            tagShopItemInfo lhsInfo = null;
            lhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(lhs.itemId);

            tagShopItemInfo rhsInfo = null;
            rhsInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(rhs.itemId);

            if (lhsInfo == null && rhsInfo != null)
                return -1 * returnvalue;

            if (lhsInfo != null && rhsInfo == null)
                return 1 * returnvalue;

            if (lhsInfo != null && rhsInfo != null)
            {
                ZpPrice lhsPriceInfo = lhsInfo.Price;
                ZpPrice rhsPriceInfo = rhsInfo.Price;

                if (lhsPriceInfo.GetPriceType() != rhsPriceInfo.GetPriceType())
                {
                    if (lhsPriceInfo.GetPriceType() == KMGoodsType.CASH)
                        return -1 * returnvalue;
                    else
                        return 1 * returnvalue;
                }

                if (lhsPriceInfo.Value > rhsPriceInfo.Value)
                {
                    return -1 * returnvalue;
                }

                if (lhsPriceInfo.Value < rhsPriceInfo.Value)
                {
                    return 1 * returnvalue;
                }

                if (lhs.itemId < rhs.itemId)
                {
                    return -1 * returnvalue;
                }
                else if (lhs.itemId == rhs.itemId)
                {
                    return 0;
                }
            }
            else
            {
                if (lhs.itemId < rhs.itemId)
                {
                    return -1 * returnvalue;
                }
                else if (lhs.itemId == rhs.itemId)
                {
                    return 0;
                }
            }
        }

        return 1;
    }
}
