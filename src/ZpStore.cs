/*
 * Previews shop items in the store menu on the 3D avatar or vehicle, aims the model camera at
 * them, and slides an item-info panel in or out. Grid selections arrive as events registered in
 * Awake. OnSelectStoreGridItemElement and OnSelectStoreGridVIPItemElement pass the new and
 * previous serial numbers to ChangeItemByStoreItem, which picks the model and the camera through
 * SetCameraHeight, and then to ReFreshUI_ItemInfo. The fields selectedItemSN, selectedVIPItemSN
 * and selectedItemType carry the selection between calls, and -1 means nothing is selected. Show
 * opens or closes the menu, and Hide then restores the original avatar and vehicle and deactivates
 * the store.
 */
using System.Collections;
using UnityEngine;

public class ZpStore : ZpMenuBase {
    public ZpStore_ItemInfo m_ItemInfo;
    public ZpStore_StoreManager StoreManager;
    public ZpPlaySound m_SoundGacha;
    /// <summary>
    /// Sentinel serial number for "no selection". It is the value of both selection fields when
    /// empty and the argument the handlers receive to deselect.
    /// </summary>
    public static readonly int CHECKED_ITTEM_ID_NULL = -1;

    private int selectedItemSN = CHECKED_ITTEM_ID_NULL;
    /// <summary>
    /// Kind of model last previewed. ChangeItemByStoreItem reads it on entry to request a direct
    /// camera move after a costume, and on a cleared VIP tab to decide whether the vehicle or the
    /// avatar is restored.
    /// </summary>
    private ItemType selectedItemType = ItemType.NONE;
    /// <summary>
    /// VIP-tab selection, kept apart from selectedItemSN. OnSelectStoreGridItemElement resets it to
    /// -1, so switching to a normal grid forgets the VIP preview.
    /// </summary>
    private int selectedVIPItemSN = CHECKED_ITTEM_ID_NULL;


    private string kNamePrefabPackageView = "prefabItemPackageView";
    private string kNamePrefabSetItemView = "prefabSetItemView";


    public int getsetSelectdItemSN {
        get { return this.selectedItemSN; }
        set { this.selectedItemSN = value; }
    }

    public int getSelectdVIPItemSN {
        get { return this.selectedVIPItemSN; }
    }

    /// <summary>
    /// Deactivating the gacha dialog here means Show and HideMenuForEnterScene, which both branch
    /// on whether that dialog is active, find the grid panel in charge the next time.
    /// </summary>
    void OnDisable() {
        this.StoreManager.GachaDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each registered name matches a method of this class. The last name is the enum member name
    /// produced by ToString. MainMenuScene is resolved here because Show, Hide, ReFreshUI_ItemInfo
    /// and the menu-switching methods read its timings and state.
    /// </summary>
    new void Awake() {
        base.Awake();

        ZpEventListener.AddListener("OnSelectStoreGridItemElement", this);
        ZpEventListener.AddListener("OnSelectStoreGridVIPItemElement", this);
        ZpEventListener.AddListener("GoLobbyFromStore", this);
        ZpEventListener.AddListener("StoreButtonState", this);
        ZpEventListener.AddListener("ShowGachaDialog", this);
        ZpEventListener.AddListener("SetStoreGoLobbyButtonEvent", this);

        ZpEventListener.AddListener("OnNoticePeriodItemBuyComplete", this);
        ZpEventListener.AddListener(NETEVENT.NET_PERIOD_ITEM_DELETE.ToString(), this);

        this.MainMenuScene = ZpGlobals.SceneM.MainMenuScene.gameObject.GetComponent<ZpMainMenuScene>();
    }

    /// <summary>
    /// GetComponentsInChildren includes the target's own UIWidget and, by default, skips inactive
    /// children. Those children keep their old alpha.
    /// </summary>
    void SetUIWidgetAlpha(GameObject target, float alpha) {
        UIWidget[] widgetArray = target.GetComponentsInChildren<UIWidget>();

        foreach(UIWidget t in widgetArray) {
            t.alpha = alpha;
        }
    }

    public void TaskUI_Refresh() {
        ZpTaskBar.TaskBar().TaskBar_RefreshUI(false);
    }

    /// <summary>
    /// Handles a tap on the normal or Disney grid. Passing -1 deselects, which restores the tab's
    /// default model and hides the info panel.
    /// </summary>
    void OnSelectStoreGridItemElement(int itemSN, bool isChangeAni) {
        if(ZpUtility.GetActive(this.StoreManager.Grid.gameObject)) {
            this.StoreManager.Grid.RefreshGridItemElementRadio(itemSN);
        } else {
            this.StoreManager.Grid_Disney.RefreshGridItemElementRadio(itemSN);
        }
        // The field is swapped around the two calls. It holds the new SN during the model change
        // and the previous SN during the info refresh, and only then is the new SN committed.
        // Example: field 5, tap 7 gives ChangeItemByStoreItem(7, 5) and ReFreshUI_ItemInfo(7, 5)
        // with the field at 5, then the field becomes 7.
        int prevItemSN = this.selectedItemSN;
        this.selectedItemSN = itemSN;
        this.ChangeItemByStoreItem(itemSN, prevItemSN, isChangeAni);
        this.selectedItemSN = prevItemSN;
        ReFreshUI_ItemInfo(itemSN, this.selectedItemSN);
        this.selectedItemSN = itemSN;
        this.selectedVIPItemSN = CHECKED_ITTEM_ID_NULL;
    }

    /// <summary>
    /// Handles a tap on the VIP grid. The previous VIP selection, not selectedItemSN, is what the
    /// model change restores from.
    /// </summary>
    void OnSelectStoreGridVIPItemElement(int _nItemSN, int _nItemSelectedSN) {
        
        this.StoreManager.Grid_VIP.RefreshGridItemElementRadio(_nItemSN);

        int ItemID = _nItemSN;

        // A second argument of -1 clears the stored VIP selection first, so the change below
        // treats it as having no previous item.
        if(_nItemSelectedSN == CHECKED_ITTEM_ID_NULL) {
            this.selectedVIPItemSN = _nItemSelectedSN;
        }

        tagShopItemInfo sInfo;
        // If the shop table has no row, the serial number itself is used as the item ID for the
        // type checks.
        if(ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(_nItemSN, out sInfo)) {
            ItemID = sInfo.ItemID;
        }

        int prevItemSN = this.selectedVIPItemSN;
        // Only avatars and car parts become the new VIP reference. Example: with VIP at 3 (a car
        // part), tapping a product SN 9 previews 9, but the field is back at 3 afterwards.
        bool bIsChange = ZpItemUtil.IsCarParts(ItemID) || ZpItemUtil.IsAvatar(ItemID);
        if(bIsChange) {
            this.selectedVIPItemSN = _nItemSN;
        }
        this.selectedItemSN = _nItemSN;
        ChangeItemByStoreItem(_nItemSN, prevItemSN, true);
        // The field is restored before the info refresh, so ReFreshUI_ItemInfo compares against
        // the previous VIP item, and it is committed afterwards only for avatars and car parts.
        this.selectedVIPItemSN = prevItemSN;
        ReFreshUI_ItemInfo(_nItemSN, this.selectedVIPItemSN);
        if(bIsChange) {
            this.selectedVIPItemSN = _nItemSN;
        }
        
    }


    /// <summary>
    /// Swaps the previewed model and camera for a shop serial number. With -1 it restores the
    /// current tab's default model. Otherwise it shows the item's avatar or vehicle part, or puts
    /// back the model of the previous item. Returns early with nothing changed when a needed shop
    /// row is missing.
    /// </summary>
    void ChangeItemByStoreItem(int itemSN, int prevItemSN, bool isChangeAni) {
        // SetCameraHeight clears this flag after it broadcasts, so the flag only reaches the
        // camera request made in this call. Paths that broadcast "OnSendCamera" directly leave it
        // set.
        if(this.selectedItemType == ItemType.COSTUME) {
            ZpCameraManager.m_bSetDirectMove = true;
        }

        // Deselect path: what gets restored depends on the current category tab and, on the VIP
        // tab, on the previous item.
        if(itemSN == CHECKED_ITTEM_ID_NULL) {
            if(this.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VIP) {
                if(prevItemSN != CHECKED_ITTEM_ID_NULL) {

                    tagShopItemInfo sInfo;
                    // An unknown previous serial number leaves the model, type and tweet box
                    // untouched.
                    if(!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(prevItemSN, out sInfo)) {
                        return;
                    }

                    // Vehicle is the default type, so a previous item that is neither an avatar
                    // nor a car part restores no model but still records VEHICLE.
                    this.selectedItemType = ItemType.VEHICLE;

                    int prevItemID = sInfo.ItemID;

                    BMAvatarClass eAvatarType = BMAvatarClass.END;
                    if(ZpItemUtil.IsAvatar(prevItemID)) {
                        this.selectedItemType = ItemType.COSTUME;
                        eAvatarType = ZpItemUtil.GetAvatarType(prevItemID);
                        ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(eAvatarType, isChangeAni);
                        StartCoroutine("CoroutineSetModelViewTarget", "SetAvatarModelViewTarget");
                    } else if(ZpItemUtil.IsCarParts(prevItemID)) {
                        ZpSingleton<ZpAvatar>.instance.SetForcedUseMyPaintInStore = true;

                        var partsType = ZpItemUtil.IsCarParts(prevItemID) ? (BMVehiclePartsType)ZpItemUtil.GetPartsType(prevItemID) : (BMVehiclePartsType)ZpInventory.VEHICLE_PARTS.BODY;
                        ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(partsType, isChangeAni);
                        StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
                    }

                    // Because itemSN is -1 here, a previous car part gets the vehicle "hide info"
                    // camera. A previous avatar gets the avatar camera for eAvatarType, because
                    // the second argument is false.
                    SetCameraHeight(itemSN, ZpItemUtil.IsCarParts(prevItemID), eAvatarType);
                } else
                if((itemSN == CHECKED_ITTEM_ID_NULL) && (prevItemSN == CHECKED_ITTEM_ID_NULL)) {
                    if(this.selectedItemType == ItemType.VEHICLE) {
                        this.selectedItemType = ItemType.VEHICLE;
                        SetCameraHeight(itemSN);
                        ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, isChangeAni);
                    } else {
                        this.selectedItemType = ItemType.COSTUME;
                        SetCameraHeight(itemSN, false, ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType);
                        ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType, isChangeAni);
                    }
                    StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
                }
            } else if(this.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.AVATAR) {   //Avatar Tab
                this.selectedItemType = ItemType.COSTUME;

                int avatarID = ZpInventory.Instance.GetCurrentAvatarID();
                BMAvatarClass eAvatarType = ZpItemUtil.GetAvatarType(avatarID);

                ZpLog.Normal(ZpLog.E_Category.ixbeTor, "ChangeItemByStoreItem itemSN : " + itemSN + " avatarType : " + eAvatarType);
                SetCameraHeight(itemSN, false, eAvatarType);
                ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(eAvatarType, isChangeAni);
                StartCoroutine("CoroutineSetModelViewTarget", "SetAvatarModelViewTarget");
            } else if(this.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.DISNEY) {   //Disney Tab
                this.selectedItemType = ItemType.COSTUME;

                // The Disney tab always restores the default avatar type, whatever the player
                // owns.
                var eAvatarType = ZpAvatar.s_DefaultAvatarType;

                SetCameraHeight(itemSN, false, eAvatarType);
                ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(eAvatarType, isChangeAni);
                StartCoroutine("CoroutineSetModelViewTarget", "SetAvatarModelViewTarget");
            } else        //Vehicle Tab
              {
                this.selectedItemType = ItemType.VEHICLE;
                SetCameraHeight(itemSN);

                // On the vehicle tab the restored slot follows the selected parts sub-tab; any
                // other tab reaching this branch restores the body.
                ZpInventory.VEHICLE_PARTS eVehicleParts
                    = (this.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE) ?
                        this.StoreManager.ItemTypeCategoryTab.VehiclePartsCategoryTab.getCurrentCategoryTab
                            :
                        ZpInventory.VEHICLE_PARTS.BODY;

                ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle((BMVehiclePartsType)eVehicleParts, isChangeAni);
                StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
            }

            // The tweet box is closed only when the global GUI exists. The selection path below
            // does the same.
            if(!ZpGlobals.GlobalGUIIsNull()) { ZpGlobals.GlobalGUI.CloseTweetBox(); }
        } else {
            // Selection path: the item's ID comes from the shop table, and an unknown serial
            // number aborts.
            tagShopItemInfo sInfo;
            if(!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(itemSN, out sInfo)) {
                return;
            }
            int itemID = sInfo.ItemID;

            if(!ZpGlobals.GlobalGUIIsNull()) { ZpGlobals.GlobalGUI.CloseTweetBox(); }

            // prevItemID stays 0 when there was no previous selection or its shop row is missing.
            int prevItemID = 0;
            tagShopItemInfo m;
            if(prevItemSN != CHECKED_ITTEM_ID_NULL && ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(prevItemSN, out m)) {
                prevItemID = m.ItemID;
            }
            if(ZpItemUtil.GetItemType(prevItemID) == ItemType.COSTUME) {
                ZpCameraManager.m_bSetDirectMove = true;
            }
            this.selectedItemType = ItemType.VEHICLE;
            // An avatar item gets an avatar camera chosen from its own ID, because the avatar type
            // is left at END.
            if(ZpItemUtil.IsAvatar(itemID)) {
                this.selectedItemType = ItemType.COSTUME;
                SetCameraHeight(itemID, false);
                ZpSingleton<ZpAvatar>.instance.ChangeAvatar(itemID, isChangeAni);
                StartCoroutine("CoroutineSetModelViewTarget", "SetAvatarModelViewTarget");
            } else if(ZpItemUtil.IsCarParts(itemID)) {
                SetCameraHeight(itemID);

                // On the VIP tab, the part slot of the previous item is restored before the new
                // part is applied.
                if(this.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VIP) {
                    ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle((BMVehiclePartsType)ZpItemUtil.GetPartsType(prevItemID), isChangeAni);
                }
                ZpSingleton<ZpAvatar>.instance.ChangeVehicle(itemID, isChangeAni, false, false);
                StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
            } else {
                // Items that are neither avatars nor car parts are not put on a model. With no
                // previous item the player's vehicle body is shown with their own paint. Otherwise
                // the previous item's model is restored.
                if(prevItemSN == CHECKED_ITTEM_ID_NULL) {
                    ZpSingleton<ZpAvatar>.instance.SetForcedUseMyPaintInStore = true;
                    ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, true);
                    StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
                    ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo);
                    return;
                } else {
                    BMAvatarClass eAvatarType = BMAvatarClass.END;

                    if(ZpItemUtil.IsAvatar(prevItemID)) {
                        eAvatarType = ZpItemUtil.GetAvatarType(prevItemID);
                        ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(eAvatarType, true);
                        StartCoroutine("CoroutineSetModelViewTarget", "SetAvatarModelViewTarget");
                    } else if(ZpItemUtil.IsCarParts(prevItemID)) {
                        ZpSingleton<ZpAvatar>.instance.SetForcedUseMyPaintInStore = true;
                        ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, true);
                        StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
                        ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Broadcasts the store camera preset for a vehicle or an avatar. For vehicles, -1 gives the
    /// "hide info" preset and any other ID the "show info" one.
    /// </summary>
    void SetCameraHeight(int itemID, bool _bVehicle = true, BMAvatarClass _AvatarType = BMAvatarClass.END) {
        if(_bVehicle) {
            if(itemID == CHECKED_ITTEM_ID_NULL) {
                ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_HideInfo);
            } else {
                ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo);
            }
        } else {

            BMAvatarClass eAvatarType = BMAvatarClass.RIO;

            // END means "derive the type from itemID". The RIO initial value is always
            // overwritten.
            if(_AvatarType == BMAvatarClass.END) {
                eAvatarType = ZpItemUtil.GetAvatarType(itemID);
            } else {
                eAvatarType = _AvatarType;
            }

            // RIO and VANILLA share one preset. Any avatar type not listed broadcasts nothing, but
            // the flag below is still cleared.
            switch(eAvatarType) {
                case BMAvatarClass.RIO:
                case BMAvatarClass.VANILLA:
                ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar);
                break;

                case BMAvatarClass.TOTO:
                ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar_TOTO);
                break;

                case BMAvatarClass.DISNEY:
                ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Avatar_DISNEY);
                break;
            }
        }

        // Cleared last, so a direct move requested by ChangeItemByStoreItem applies to the
        // broadcast just made.
        ZpCameraManager.m_bSetDirectMove = false;
    }

    /// <summary>
    /// Slides the item-info panel to show details for itemSN, or hides it. The second argument is
    /// the previous selection, which the caller stores in the selection field.
    /// </summary>
    void ReFreshUI_ItemInfo(int itemSN, int _nSelectedItemSN) {
        // Runs 0.1 s shorter than the scene's menu tween. Example: m_fDuration 0.5 gives 0.4.
        float fDuration = this.MainMenuScene.m_fDuration - 0.1f;

        float fDelay = this.MainMenuScene.m_fHideDelay;

        Vector3 vOriginalPos = this.m_ItemInfo.transform.localPosition;

        if(CHECKED_ITTEM_ID_NULL == itemSN) {
            ZpGlobals.GlobalGUI.ShowMenu(false, this.m_ItemInfo.gameObject, fDuration, fDelay, vOriginalPos, this.m_ItemInfo.m_HidePos, true, null, null);
            return;
        }

        // Skips the refresh when there is no current selection and the previous value equals
        // itemSN.
        if((this.selectedItemSN == CHECKED_ITTEM_ID_NULL) && (_nSelectedItemSN == itemSN)) { return; }

        // Show leaves the panel inactive, so the first real selection activates it before tweening
        // it in.
        if(!ZpUtility.GetActive(m_ItemInfo.gameObject)) {
            ZpUtility.SetActiveSelf(m_ItemInfo.gameObject, true);
        }

        bool bIsVIP = this.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VIP;

        tagShopItemInfo sInfo;
        if(!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(itemSN, out sInfo)) {
            ZpGlobals.GlobalGUI.ShowMenu(false, this.m_ItemInfo.gameObject, fDuration, fDelay, vOriginalPos, this.m_ItemInfo.m_HidePos, true, null, null);
            return;
        }

        // The item type picks the show tween and which info section is visible. VEHICLE and PAINT
        // share the vehicle section.
        ItemType tIType = ZpItemUtil.GetItemType(sInfo.ItemID);
        switch(tIType) {
            case ItemType.COSTUME:
            ZpGlobals.GlobalGUI.ShowMenu(true, this.m_ItemInfo.gameObject, fDuration, fDelay, vOriginalPos, this.m_ItemInfo.m_ShowPos, true, null, null);
            this.m_ItemInfo.ShowVehicleInfo(false);
            this.m_ItemInfo.ShowAvatarInfo(true);
            m_ItemInfo.AvatarItemInfo.Refresh(itemSN, 0, bIsVIP);
            break;

            case ItemType.VEHICLE:
            case ItemType.PAINT:
            ZpGlobals.GlobalGUI.ShowMenu(true, this.m_ItemInfo.gameObject, fDuration, fDelay, vOriginalPos, this.m_ItemInfo.m_ShowPos, true, null, null);
            this.m_ItemInfo.ShowAvatarInfo(false);
            this.m_ItemInfo.ShowVehicleInfo(true);
            m_ItemInfo.VehicleItemInfo.Refresh(itemSN, 0, bIsVIP);
            break;

            // Products reuse the avatar section but fill it through RefreshElementItem instead of
            // Refresh.
            case ItemType.PRODUCT:
            ZpGlobals.GlobalGUI.ShowMenu(true, this.m_ItemInfo.gameObject, fDuration, fDelay, vOriginalPos, this.m_ItemInfo.m_ShowPos, true, null, null);
            this.m_ItemInfo.ShowVehicleInfo(false);
            this.m_ItemInfo.ShowAvatarInfo(true);
            m_ItemInfo.AvatarItemInfo.RefreshElementItem(itemSN);
            break;

            // Unknown types hide the panel, but still prepare the section for the tab: any tab
            // other than VEHICLE gets the avatar section.
            default:
            ZpGlobals.GlobalGUI.ShowMenu(false, this.m_ItemInfo.gameObject, fDuration, fDelay, vOriginalPos, this.m_ItemInfo.m_HidePos, true, null, null);
            if(this.StoreManager.ItemTypeCategoryTab.getCurrentItemType != ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE) {   //Avatar Tab
                this.m_ItemInfo.ShowVehicleInfo(false);
                this.m_ItemInfo.ShowAvatarInfo(true);
            } else        //Vehicle Tab
            {
                this.m_ItemInfo.ShowAvatarInfo(false);
                this.m_ItemInfo.ShowVehicleInfo(true);
            }
            break;
        }
    }

    /// <summary>
    /// Refreshes the task bar, then opens the requested tab. The avatar and Disney menus press
    /// their tab checkbox, and every other menu gets the store manager's default initialisation.
    /// </summary>
    void Initialize(ZpMainMenuScene.MENU _Type) {
        ZpTaskBar.TaskBar().TaskBar_RefreshUI(false);

        switch(_Type) {
            case ZpMainMenuScene.MENU.STORE_AVATAR:
            this.StoreManager.ItemTypeCategoryTab.PressCheckBox_Avatar();
            break;
            case ZpMainMenuScene.MENU.STORE_DISNEY:
            this.StoreManager.ItemTypeCategoryTab.PressCheckBox_Disney();
            break;
            default:
            this.StoreManager.Initialize();
            break;
        }
    }

    /// <summary>
    /// Task-bar buttons stay disabled during the switch, and Hide re-enables them.
    /// </summary>
    void GoLobbyFromStore() {
        ZpTaskBar.TaskBar().SetButtonEnable(false);
        this.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.LOBBY);
    }

    /// <summary>
    /// Opens the garage room matching the current tab. VIP and any other tab fall back to the
    /// vehicle room.
    /// </summary>
    void PressButton_GoGarage() {
        ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB curITType = StoreManager.ItemTypeCategoryTab.getCurrentItemType;

        switch(curITType) {
            case ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.AVATAR:
            this.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.MYROOM_AVATAR);
            break;

            case ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE:
            this.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.MYROOM_VEHICLE);
            break;

            case ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.DISNEY:
            this.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.MYROOM_DISNEY);
            break;
            default:
            this.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.MYROOM_VEHICLE);
            break;
        }

    }

    void PressButton_GoTuningShop() {
        this.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.TUNING_SHOP);
    }

    /// <summary>
    /// Started by Show. It waits 0.45 s, then initialises the requested tab, and stops the current
    /// sound before playing "JoinShop" once and marking it as the current sound.
    /// </summary>
    IEnumerator ChangeMenu(ZpMainMenuScene.MENU _Type) {
        yield return new WaitForSeconds(0.45f);
        this.Initialize(_Type);
        ZpSoundControlManager.StopCurrentSound();
        ZpSoundControlManager.PlaySoundOnShot("JoinShop");
        ZpSoundControlManager.SetCurrentPlaySound();
    }

    /// <summary>
    /// Opens or closes the store with tweens. Closing ends in Hide, and opening initialises the
    /// requested tab after a delay.
    /// </summary>
    public void Show(bool isShow, ZpMainMenuScene.MENU _Type = ZpMainMenuScene.MENU.STORE_VEHICLE) {
        // Returns when already in the requested state, so repeat calls do not replay tweens.
        if(isShow == ZpUtility.GetActive(this.gameObject)) {
            return;
        }

        float fDuration = MainMenuScene.m_fDuration;

        if(isShow) {
            NGUITools.SetActive(this.gameObject, isShow);
            NGUITools.SetActive(StoreManager.gameObject, isShow);
            // Both panels are snapped to their hidden positions so their show tweens start from
            // there.
            StoreManager.transform.localPosition = StoreManager.m_HidePos;
            m_ItemInfo.transform.localPosition = m_ItemInfo.m_HidePos;
            float fDelay = MainMenuScene.m_fShowDelay;
            StoreManager.Show(isShow, fDuration, fDelay);
            m_ItemInfo.Show(isShow, fDuration, 0);
            // The info panel's tween is started and the panel is then deactivated. It stays hidden
            // until ReFreshUI_ItemInfo activates it on the first selection.
            NGUITools.SetActive(m_ItemInfo.gameObject, false);

            // Started by name with the menu type, so the tab setup runs after the 0.45 s wait in
            // ChangeMenu.
            StartCoroutine("ChangeMenu", _Type);
        } else {
            float fDelay = MainMenuScene.m_fHideDelay;
            ZpTaskBar.TaskBar().Show(isShow, fDuration, fDelay);

            // When the gacha dialog is open it is closed instead of the grid panel, because
            // ShowGachaDialog has already hidden that panel.
            if(ZpUtility.GetActive(StoreManager.GachaDialog.gameObject)) {
                StoreManager.GachaDialog.Show(isShow, eGachaType.TOTAL_GACHA, 0);
            } else {
                StoreManager.Show(isShow, fDuration, fDelay);
            }

            // Forced active, so that its hide tween runs and ends the store's (Hide), as the tuning
            // shop's info does.
            NGUITools.SetActiveSelf(m_ItemInfo.gameObject, true);
            m_ItemInfo.Show(isShow, fDuration, fDelay, m_ItemInfo.gameObject, gameObject, "Hide");
            if(ZpUtility.GetActive(StoreManager.ItemTypeCategoryTab.EtcTab.gameObject)) {
                StoreManager.ItemTypeCategoryTab.EtcTab.HideChangeItemButton();
            }
        }
    }

    /// <summary>
    /// Runs after the closing tween. It brings back the task bar for the scene's new menu and
    /// discards every previewed item by restoring the current inventory values, avatar and vehicle
    /// body from the originals.
    /// </summary>
    void Hide() {
        ZpTaskBar.TaskBar().SetReplacingForMenuType(MainMenuScene.menuState);
        ZpTaskBar.TaskBar().Show(true, MainMenuScene.m_fDuration - 0.05f, MainMenuScene.m_fHideDelay);
        ZpTaskBar.TaskBar().SetButtonEnable(true);
        // Must run before the restores below, so they rebuild from the original equipment and not
        // from the previewed items.
        ZpGlobals.s_ScriptInventoryM.UpdateCurrentItemValueByOriginalItemValue(ZpInventory.UpdateType.ALL);

        BMAvatarClass eAvatarType = ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType;
        ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(eAvatarType, true);
        ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, true);
        // Only the main grid is cleared here.
        StoreManager.Grid.ClearGridItem();

        NGUITools.SetActive(this.gameObject, false);

        MainMenuScene.FadeOut(MainMenuScene.m_fFadeOutDelay, MainMenuScene.m_fFadeDuration);
    }

    /// <summary>
    /// Hides the store like Show(false), but without the Hide callback, so no models or inventory
    /// values are restored, and the global GUI fades out over the same duration.
    /// </summary>
    protected override void HideMenuForEnterScene(float _fDuration) {
        float fDelay = MainMenuScene.m_fHideDelay;
        ZpTaskBar.TaskBar().Show(false, _fDuration, fDelay);

        if(ZpUtility.GetActive(StoreManager.GachaDialog.gameObject)) {
            StoreManager.GachaDialog.Show(false, eGachaType.NONE, 0);
        } else {
            StoreManager.Show(false, _fDuration, fDelay);
        }

        m_ItemInfo.Show(false, _fDuration, fDelay);
        if(ZpUtility.GetActive(StoreManager.ItemTypeCategoryTab.EtcTab.gameObject)) {
            StoreManager.ItemTypeCategoryTab.EtcTab.HideChangeItemButton();
        }

        if(!ZpGlobals.GlobalGUIIsNull()) {
            ZpGlobals.GlobalGUI.FadeOut(_fDuration);
        }
    }

    /// <summary>
    /// Swaps the grid panel and the gacha dialog. Opening is ignored unless the grid panel sits
    /// exactly at its show position, and closing is ignored unless the dialog does, so calls made
    /// while a panel is elsewhere, such as mid-slide, are dropped.
    /// </summary>
    public void ShowGachaDialog(bool _bShow, eGachaType gacha_type = eGachaType.NONE) {
        if(_bShow && this.StoreManager.transform.localPosition != StoreManager.m_ShowPos) {
            return;
        }
        if(!_bShow && this.StoreManager.GachaDialog.transform.localPosition != StoreManager.GachaDialog.m_ShowPos) {
            return;
        }
        ZpGlobals.GlobalGUI.ActiveCollider(true);
        StoreManager.Show(!_bShow);
        StoreManager.GachaDialog.Show(_bShow, gacha_type, 0);
        // Clears the selection after the swap, so the preview goes back to the tab's default
        // model.
        StartCoroutine("CoroutineInitialize", _bShow);
    }

    /// <summary>
    /// Clears the selection at once when the dialog opens, and 0.4 s later when it closes.
    /// </summary>
    IEnumerator CoroutineInitialize(bool _bShow) {
        if(_bShow) {
            OnSelectStoreGridItemElement(CHECKED_ITTEM_ID_NULL, true);
        } else {
            yield return new WaitForSeconds(0.4f);
            OnSelectStoreGridItemElement(CHECKED_ITTEM_ID_NULL, true);
        }
    }

    void StoreButtonState(bool isEnable) {
        ZpTaskBar.TaskBar().SetButtonEnable(isEnable);
    }

    /// <summary>
    /// Points the task bar's close button at GoLobbyFromStore on this object.
    /// </summary>
    void SetStoreGoLobbyButtonEvent() {
        ZpTaskBar.TaskBar().SetCloseButtonEvent(this.gameObject, "GoLobbyFromStore");
    }


    /// <summary>
    /// Runs only while the store is visible in the hierarchy. It refreshes the owned icons and
    /// rebuilds the models, then reapplies the current selection without animation.
    /// </summary>
    void OnNoticePeriodItemBuyComplete() {
        if(this.gameObject.activeInHierarchy) {
            StoreManager.RefreshGrid_HaveIcon();
            ZpSingleton<ZpAvatar>.instance.CreateCurrentModels();
            OnSelectStoreGridItemElement(this.selectedItemSN, false);
        }
    }

    /// <summary>
    /// Same refresh as after a purchase, but the models are rebuilt only when isRestoreModel is
    /// true.
    /// </summary>
    void NET_PERIOD_ITEM_DELETE(bool isRestoreModel) {
        if(this.gameObject.activeInHierarchy) {
            StoreManager.RefreshGrid_HaveIcon();

            if(isRestoreModel) {
                ZpSingleton<ZpAvatar>.instance.CreateCurrentModels();
            }
            OnSelectStoreGridItemElement(this.selectedItemSN, false);
        }

    }
}
