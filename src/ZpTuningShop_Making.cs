/*
 * Runs the tuning shop's making screen. One scrolling grid switches between recipe rows and
 * ingredient rows, and a result-info panel slides in or out over a vehicle preview. Recipe rows
 * broadcast named events that come back here, and this class passes them on to the grid and the
 * info panel. The two tab masks record which tab is open: the making tab is current while
 * obj_MakingTab_Mask is inactive, and GridItemRefresh reads that to pick the list to reload.
 * is_recipe_preview tracks whether the info panel and preview are showing, so the hide steps run
 * only when needed.
 */
using UnityEngine;
using System.Collections;

public class ZpTuningShop_Making : ZpMenuBase
{   
    public GameObject obj_MakingTab_Mask;
    public GameObject obj_IngredientTab_Mask;
    public UIDraggablePanel DraggablePanel_Making;
    public ZpTuningShop_Making_Grid Grid_Making;
    public ZpTuningShop_PaintItemInfo Item_Info;
    /// <summary>
    /// Static, so every instance shares it; recipe rows read it each frame to cancel a long press
    /// while the list scrolls.
    /// </summary>
    public static  bool is_Recipe_panel_move = false;

    private bool is_recipe_preview;
    /// <summary>
    /// Update compares against this value and replaces it only when movement passes the 5-unit
    /// threshold, so slow drags add up until they cross it.
    /// </summary>
    private Vector3 panel_preview_pos;

    public UILabel txt_making_tab;
    public UILabel txt_ingridient_tab;
    
	void Awake()
    {
        is_recipe_preview = false;
        // Starts on the making tab: ingredient mask on, making mask off.
        DisableMakingTabMask(true);
        InitializePanelPosition();

        Grid_Making.RefreshRecipeGridItems(ZpGlobals.s_ScriptInventoryM.GetRecipeList());

        // These names match the handler methods of the same name below.
        ZpEventListener.AddListener("ShowMakingResultItemInfo", this);
        ZpEventListener.AddListener("RefreshGridItemCheck", this);
        ZpEventListener.AddListener("MakePartsConfirm", this);
        ZpEventListener.AddListener("GridItemRefresh", this);

        // Taken after InitializePanelPosition has zeroed the panel, so Update measures scrolling
        // from the unscrolled top.
        panel_preview_pos = DraggablePanel_Making.transform.localPosition;
        txt_ingridient_tab.text = ZpGlobalText.Instance.GetString("Product_Ingridient_Title");
        txt_making_tab.text = ZpGlobalText.Instance.GetString("Product_Making_Title");
	}

    public void SetMenuActive(bool is_active)
    {
        // The hide runs before deactivation because ModelViewHidePosition starts a coroutine,
        // which Unity cannot start on an inactive object.
        if(!is_active && is_recipe_preview)
        {
            ModelViewHidePosition();
        }

        gameObject.SetActive(is_active);

        if(is_active)
        {
            // Reopening always lands on the making tab with a freshly built recipe list.
            PressCheckBoxMakingTab();
        }
    }

    public void RefreshGridItemCheck(int grid_num, bool is_recipe)
    {
        Grid_Making.RefreshGridCheckMark(grid_num, is_recipe);
    }

    public void ShowMakingResultItemInfo(AldaRo.KMProductItem item_info, 
                                            tagRecipeItemInfo Recipe_info,
                                            bool is_make_possible,
                                            bool is_checked)
    {
        // The slide lasts 0.1 s less than the scene's configured duration, matching the timings
        // used for hiding.
        float duration = ZpGlobals.SceneM.MainMenuScene.m_fDuration - 0.1f;
        float hideDelay = ZpGlobals.SceneM.MainMenuScene.m_fHideDelay;
        Vector3 src_pos = Item_Info.transform.localPosition;

        // is_checked is the tapped row's check state after the tap; an unchecked row closes the
        // preview instead.
        if(is_checked)
        {
            ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo);

            Item_Info.Show(true);
            is_recipe_preview = true;
            ZpGlobals.GlobalGUI.ShowMenu(	true, Item_Info.gameObject, duration, hideDelay, src_pos, Item_Info.m_ShowPos, true);
            // The preview vehicle changes only when the info panel accepts the item; otherwise the
            // panel shows and the current vehicle stays.
            if(Item_Info.RefreshRecipeItemInfo(item_info.ItemID, item_info.ItemUID, is_make_possible))
            {
                ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY);
                ZpSingleton<ZpAvatar>.instance.ChangeVehicle(Recipe_info.ResultItemID, true, true, true);
                StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
            }
        }
        else
        {
            ModelViewHidePosition();
        }
    }

    void PressCheckBoxMakingTab()
    {
        InitializePanelPosition();
        ModelViewHidePosition();
        SwitchGridInfo(true);
        DisableMakingTabMask(true);
        Grid_Making.RefreshRecipeGridItems(ZpGlobals.s_ScriptInventoryM.GetRecipeList());
    }

    void PressCheckBoxIngredientTab()
    {
        if(is_recipe_preview)
        {
            ModelViewHidePosition();
        }

        InitializePanelPosition();
        SwitchGridInfo(false);
        DisableMakingTabMask(false);
        Grid_Making.RefreshIngredientGridItems(ZpGlobals.s_ScriptInventoryM.GetIngredientList());
    }

    void MakePartsConfirm(AldaRo.KMUserItem make_parts_item)
    {
        // Reloads whichever tab is open and resets the scroll.
        GridItemRefresh();
        // The recipe made is used up: its info's button makes nothing more until a row is tapped again.
        Item_Info.ButtonBuy.isEnabled = false;
        // The made item is added to the local inventory, then unequipped by its UID.
        ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(make_parts_item);
        ZpGlobals.s_ScriptInventoryM.RES_UnequipItem(make_parts_item.itemUid);

        // Stopping by name first ends any effect sequence still running from an earlier make, so
        // only one result popup sequence runs at a time.
        StopCoroutine("CoroutineMakingEffect");
        StartCoroutine("CoroutineMakingEffect", make_parts_item);
    }

    IEnumerator CoroutineMakingEffect(AldaRo.KMUserItem make_parts_item)
    {
        // Half-second pause, then the effect prefab is loaded with no parent.
        yield return new WaitForSeconds(0.5f);
        GameObject objEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathEffect + "prefabMaking_Effect");
        if (null != objEffect)
        {
            ZpTuningShop_Making_Effect effect = objEffect.GetComponentInChildren<ZpTuningShop_Making_Effect>();
            // Waits for the effect's half-time flag. Unity's null check also ends the wait once
            // the effect object is destroyed, and a prefab without the component skips the wait.
            while (null != effect && !effect.IsFadeOutAnimHalfTime)
            {
                yield return null;
            }
        }

        ZpOutGame_Sound_Control.PlayEFFECT_SOUND( eSoundClipKey.eBGMSound_Make_Success );

        ZpGlobals.GlobalGUI.CreateDialogWithSlot(
            string.Empty,
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("MakePartsResultPopupTitle"),
            make_parts_item.itemId,
            ZpGlobalText.Instance.GetString("MakePartsResultPopupDesc"));
    }

    void GridItemRefresh()
    {
        InitializePanelPosition();
        // An inactive making mask means the making tab is open, so recipes are reloaded; otherwise
        // ingredients are.
        if (!obj_MakingTab_Mask.activeSelf)
        {
            // Rebuilding the recipe rows unchecks them all, so an open preview is closed first.
            if(is_recipe_preview)
            {
                ModelViewHidePosition();
            }

            Grid_Making.RefreshRecipeGridItems(ZpGlobals.s_ScriptInventoryM.GetRecipeList());
        }
        else
        {
            Grid_Making.RefreshIngredientGridItems(ZpGlobals.s_ScriptInventoryM.GetIngredientList());
        }
    }

    void SwitchGridInfo(bool is_making_tab)
    {
        if(is_making_tab)
        {
            // Recipe rows are laid out 215 units apart starting 157 up; ingredient rows use 153
            // and 183.
            Grid_Making.GetComponent<UIGrid>().cellHeight = 215;
            Grid_Making.transform.localPosition = new Vector3(0, 157, 0);
        }
        else
        {
            Grid_Making.GetComponent<UIGrid>().cellHeight = 153;
            Grid_Making.transform.localPosition = new Vector3(0, 183, 0);
        }
    }

    void DisableMakingTabMask(bool is_disable_making_Tab)
    {
        obj_IngredientTab_Mask.SetActive(is_disable_making_Tab);
        // The two masks are always opposite; the open tab's mask is the inactive one.
        obj_MakingTab_Mask.SetActive(!is_disable_making_Tab);
    }

    void InitializePanelPosition()
    {
        DraggablePanel_Making.GetComponent<UIPanel>().enabled = false;
        // Stops any SpringPanel so leftover scroll momentum does not pull the panel away after the
        // reset.
        if(DraggablePanel_Making.GetComponent<SpringPanel>())
        {
            DraggablePanel_Making.GetComponent<SpringPanel>().enabled = false;
        }

        // Zeroing both the position and the clip offset returns the list to its unscrolled top
        // with the clip window still over it.
        DraggablePanel_Making.transform.localPosition = Vector3.zero;
        Vector4 vector = DraggablePanel_Making.GetComponent<UIPanel>().clipRange;
        vector.x = 0f;
        vector.y = 0f;
        DraggablePanel_Making.GetComponent<UIPanel>().clipRange = vector;
        DraggablePanel_Making.GetComponent<UIPanel>().enabled = true;
    }

    void ModelViewHidePosition()
    {
        float duration = ZpGlobals.SceneM.MainMenuScene.m_fDuration - 0.1f;
        float hideDelay = ZpGlobals.SceneM.MainMenuScene.m_fHideDelay;
        Vector3 src_pos = Item_Info.transform.localPosition;

        // Clearing the flag lets the callers that check is_recipe_preview skip a second hide.
        is_recipe_preview = false;
        ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle_HideInfo);
        ZpGlobals.GlobalGUI.ShowMenu(	false, Item_Info.gameObject, duration, hideDelay, src_pos, Item_Info.m_HidePos, true);

        AldaRo.KMUserItem workingItem = null;
        // Puts the vehicle's own paint back when one is recorded; without one, the previewed paint
        // stays.
        if (ZpInventory.Instance.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.PAINT, out workingItem))
        {
            ZpSingleton<ZpAvatar>.instance.OnChangePaint(workingItem.itemId);
        }
        ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY);

        StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
    }

    void Update()
    {
        // For example, moving from y 0 to 3 leaves the flag false and the stored position at 0;
        // reaching 6 sets the flag and stores 6.
        if(Mathf.Abs(DraggablePanel_Making.transform.localPosition.y - panel_preview_pos.y) > 5)
        {
            panel_preview_pos = DraggablePanel_Making.transform.localPosition;
            is_Recipe_panel_move = true;
        }
        else
        {
            is_Recipe_panel_move = false;
        }
    }
}
