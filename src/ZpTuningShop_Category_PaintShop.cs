/*
 * Slide-in panel listing purchasable vehicle paints in a grid, with paint and making tabs. A grid
 * selection arrives as the OnSelectPaintShopGridItemElement event. The handler records the item
 * number, slides the item info panel in or out and, when the info refresh succeeds, broadcasts
 * ChangeVehiclePaint for the avatar preview. Paint-purchase results and deleted period items
 * rebuild models or equipment and broadcast grid and info refresh events.
 */
using System.Collections.Generic;
using UnityEngine;

using AldaRo;


public class ZpTuningShop_Category_PaintShop : ZpMoveMenuUI
{
	#region Define
	public enum CATEGORY_TAB
	{
		PAINT,
		MIX,
		MAKE,
	}
	
	public enum E_GachaState
	{
		Rotation,
		Result,
		Wait
	}

	public enum E_GachaType
	{
		None,
		Normal,
		Lucky
	}
	#endregion


	#region Members
	public ZpTuningShop TuningShopM;
	public ZpTuningShop_PaintItemInfo PaintItemInfo;

	public UIDraggablePanel DraggablePanel;
	public ZpTuningShop_Grid Grid;
	
	public ZpPlaySound m_SoundGacha;
	public CATEGORY_TAB m_CurrentCategory;
	/// <summary>
	/// Static copy of the active tab, written alongside m_CurrentCategory in Initialize and the tab
	/// handlers.
	/// </summary>
	public static CATEGORY_TAB CurrentCategory;
	private E_GachaType m_GachaType;
	/// <summary>
	/// Last selected item number, replayed by the period-item handlers; it starts as the
	/// no-selection sentinel.
	/// </summary>
	int m_SelectedPaintSN = ZpGUITuningShop.CHECKED_ITTEM_ID_NULL;
	
	#region ObjectReferences
	public GameObject PaintTabMask;
	public GameObject MixTabMask;
	public GameObject MakeTabMask;
	
	public ZpTuningShop_Making MakingTab;
	#endregion
	#endregion

	#region Unity
	void Awake()
	{
		ZpEventListener.AddListener("OnSelectPaintShopGridItemElement", this);
		ZpEventListener.AddListener("OnNoticePeriodItemBuyComplete", this);
       
		ZpEventListener.AddListener(NETEVENT.NET_TUNING_PAINTSHOP_ENTER_GACHA_RESULT.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_PERIOD_ITEM_DELETE.ToString(), this);
		
		// The editor position becomes the shown position, and the panel parks 800 units to the
		// right as hidden.
		m_ShowPos = transform.localPosition;
		m_HidePos = new Vector3(800.0f, 0.0f, 0.0f);
		
		transform.localPosition = m_HidePos;
		
		m_CurrentCategory = CATEGORY_TAB.PAINT;

		SetIgnoreTimeScale(false);
	}

    /// <summary>
    /// The buy-result listener exists only while the panel is enabled, so results that arrive while
    /// it is disabled are not handled here.
    /// </summary>
    void OnEnable()
    {

        ZpEventListener.AddListener(NETEVENT.NET_TUNING_PAINTSHOP_BUY_RESULT.ToString(), this);

    }

    void OnDisable()
    {
        ZpEventListener.Broadcast("RestoreOriginal");

        transform.localPosition = m_HidePos;

        ZpEventListener.RemoveListener(NETEVENT.NET_TUNING_PAINTSHOP_BUY_RESULT.ToString(), this);
    }
	#endregion

	#region Show - Hide
	public void Show(bool isShow)
	{
		if (isShow)
		{
			NGUITools.SetActive(gameObject, isShow);

            // ShowDialog runs on this object as the show animation's callback, deactivating the
            // gacha dialog and the global collider.
            base.Show(true, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fShowDelay, gameObject, gameObject, "ShowDialog");
		}
		else
		{
			base.Show(false, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fHideDelay, null, null, null);
		}
	}
	
	void ShowDialog()
	{
        NGUITools.SetActiveSelf(TuningShopM.GachaDialog.gameObject, false);
        ZpGlobals.GlobalGUI.ActiveCollider(false);
	}
	#endregion

	#region ETC
	/// <summary>
	/// Resets to the paint tab: store camera, restored body, mix and make tabs masked, grid visible
	/// and rebuilt, info panel hidden.
	/// </summary>
	public void Initialize()
	{
		ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle);
        ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY, true);

		m_CurrentCategory = CATEGORY_TAB.PAINT;
		
		CurrentCategory = CATEGORY_TAB.PAINT;
		
		PaintTabMask.SetActive(false);
		MixTabMask.SetActive(true);
		MakeTabMask.SetActive(true);

		DraggablePanel.gameObject.SetActive(true);

		MakingTab.SetMenuActive(false);
		
		RefreshGridItem();

		PaintItemInfo.Show(false);
	}

	public void Clear()
	{
	}

	public void RefreshGridItem()
	{
		Grid.ClearGridItem();

		// The shop's paints, two to a row.
		List<tagShopItemInfo> paints = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_Store(ZpInventory.VEHICLE_PARTS.PAINT);
		for (int i = 0; i < paints.Count; i += 2)
		{
			// GetRange takes what remains when fewer than two paints are left: for 5 paints the
			// rows hold 0-1, 2-3 and 4 alone, and an empty list adds no rows.
			Grid.AddGridItem(paints.GetRange(i, Mathf.Min(2, paints.Count - i)).ToArray());
		}
	}
    

    public void RefreshGridOneItem(int _nItemID)
    {
        // Item ids of zero or below are skipped.
        if (0 < _nItemID)
        {
            List<tagShopItemInfo> ItemInfo = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_Store(ZpInventory.VEHICLE_PARTS.PAINT);

            foreach (tagShopItemInfo item in ItemInfo)
            {
                if (item.ItemID == _nItemID)
                {
                    Grid.RefreshGridItemElement(ZpInventory.VEHICLE_PARTS.PAINT, item);
                }
            }
        }
    }

    /// <summary>
    /// The sentinel hides the info panel and returns true, an unknown item hides it and returns
    /// false, and a known item slides it in and returns PaintItemInfo.RefreshItemInfo's result. The
    /// slide takes 0.1 seconds less than the menu duration.
    /// </summary>
    public bool RefreshItemInfo(int itemSN)
	{
		float duration = ZpGlobals.SceneM.MainMenuScene.m_fDuration - 0.1f;
		float fNextQTime = ZpGlobals.SceneM.MainMenuScene.m_fHideDelay;
            
        Vector3 CurPos = PaintItemInfo.transform.localPosition;

		if (ZpGUITuningShop.CHECKED_ITTEM_ID_NULL == itemSN)
		{
			ZpGlobals.GlobalGUI.ShowMenu(false, PaintItemInfo.gameObject, duration, fNextQTime, CurPos, PaintItemInfo.m_HidePos, true, null, null);
            
			return true;
		}
		
		tagShopItemInfo item;
		if (false == ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(itemSN, out item))
		{
            ZpGlobals.GlobalGUI.ShowMenu(false, PaintItemInfo.gameObject, duration, fNextQTime, CurPos, PaintItemInfo.m_HidePos, true, null, null);
			return false;
		}
		
		ZpGlobals.GlobalGUI.ShowMenu(true, PaintItemInfo.gameObject, duration, fNextQTime, CurPos, PaintItemInfo.m_ShowPos, true, null, null);

		PaintItemInfo.Show(true);

		return PaintItemInfo.RefreshItemInfo(itemSN);
	}
	#endregion

	#region UI Event
	public void PressCheckBox_Paint()
	{
		if (CATEGORY_TAB.PAINT == m_CurrentCategory)
		{
			return;
		}
		
		m_CurrentCategory = CATEGORY_TAB.PAINT;
		
		CurrentCategory = CATEGORY_TAB.PAINT;

        PaintItemInfo.Show(false);

		DraggablePanel.gameObject.SetActive(true);

		MakingTab.SetMenuActive(false);
		
		PaintTabMask.SetActive(false);
		MakeTabMask.SetActive(true);
	}
	
	/// <summary>
	/// The mix tab never switches; it only opens the global notice dialog.
	/// </summary>
	public void PressCheckBox_Mix()
	{
		OpenWorkingPopup();
	}
	
	public void PressCheckBox_Make()
	{
		if (m_CurrentCategory == CATEGORY_TAB.MAKE)
		{
			return;
		}
		
		m_CurrentCategory = CATEGORY_TAB.MAKE;
		
		CurrentCategory = CATEGORY_TAB.MAKE;
		
		PaintItemInfo.Show(false);
		
		MakingTab.SetMenuActive(true);
		
		DraggablePanel.gameObject.SetActive(false);
		
		PaintTabMask.SetActive(true);
		MixTabMask.SetActive(true);
		MakeTabMask.SetActive(false);
	}

	public void OpenWorkingPopup()
	{
		if (!ZpGlobals.GlobalGUIIsNull())
		{
			ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();
		}
	}
	#endregion

	#region Event Handler
	void OnSelectPaintShopGridItemElement(int itemSN)
	{
		m_SelectedPaintSN = itemSN;
		
		Grid.RefreshGridItemElementRadio(itemSN);

		// The sentinel also returns true, so ZpGUITuningShop restores the original paint.
		if (RefreshItemInfo(itemSN))
		{
			ZpEventListener.Broadcast("ChangeVehiclePaint", itemSN);
		}
	}

	void NET_TUNING_PAINTSHOP_ENTER_GACHA_RESULT()
	{
	}

    /// <summary>
    /// Attaches the bought paint to the body item, equips that item as the original vehicle and
    /// syncs current values from the originals; an unknown body UID returns with no changes.
    /// </summary>
    void NET_TUNING_PAINTSHOP_BUY_RESULT(long bodyItemUID, int paintItemID)
    {
        KMUserItem UserItem;
        ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(bodyItemUID, out UserItem);

        if (null == UserItem)
        {
            return;
        }

        UserItem.attachItemID = paintItemID;

        ZpInventory.Instance.EquipOriginalVehicle(UserItem);
        ZpGlobals.s_ScriptInventoryM.UpdateCurrentItemValueByOriginalItemValue(ZpInventory.UpdateType.ALL);
        ZpGlobals.GlobalGUI.CreateDialogWithSlot(ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Tuning_PaintShop_BuyComplete_Title"), paintItemID, ZpGlobalText.Instance.GetString("Tuning_PaintShop_BuyComplete"), false, false);
        ZpEventListener.Broadcast("RefreshGridPaintItemElement");
        ZpEventListener.Broadcast("OnRefreshPaintItemInfo");
    }

    /// <summary>
    /// Acts only while active in the hierarchy: it rebuilds avatar models and replays the last
    /// selection so the preview matches the new inventory.
    /// </summary>
    void OnNoticePeriodItemBuyComplete()
    {
        if (gameObject.activeInHierarchy)
        {
            ZpSingleton<ZpAvatar>.instance.CreateCurrentModels();
            OnSelectPaintShopGridItemElement(m_SelectedPaintSN);
            ZpEventListener.Broadcast("RefreshGridPaintItemElement");
        }
    }

    void NET_PERIOD_ITEM_DELETE(bool isRestoreModel)
    {
        if (gameObject.activeInHierarchy && isRestoreModel)
        {
            ZpSingleton<ZpAvatar>.instance.CreateCurrentModels();
            OnSelectPaintShopGridItemElement(m_SelectedPaintSN);
            ZpEventListener.Broadcast("RefreshGridPaintItemElement");
        }
    }
	#endregion
}
