/*
 * Runs the garage menu, which shows and hides its right, left and bottom sub-menus and swaps the
 * displayed avatar or vehicle model when a grid item is chosen. A selection event goes to
 * OnSelectMyRoomGridItemElement, which calls ChangeItemByMyRoomItem to update the inventory's
 * current items, the model and the camera, then refreshes the three menus and records
 * selectedItemUID. When the equipped set changes, an equip packet is sent and the static
 * m_bCompleteChangeEquipItems flag stays false until CompleteChangeEquipItems runs;
 * CoroutineLeaveGarage waits on that flag before switching menus. Show(true) starts the ChangeMenu
 * coroutine, and Show(false) leaves the last step, Hide, to the right menu's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRo;
using UnityEngine;

/// <summary>
/// Garage screen controller built on ZpMenuBase; event handlers below are private and matched by
/// name to the events registered in Awake.
/// </summary>
public class ZpGarage : ZpMenuBase
{
	public ZpGarage_MenuRight	m_rightMenu;
	public ZpGarage_MenuLeft	m_leftMenu;
	public ZpGarage_MenuBottom	m_bottomMenu;

	/// <summary>
	/// Sentinel -1 for "nothing selected", compared both with long item UIDs and, after an int
	/// cast, with item IDs in SetCameraHeight.
	/// </summary>
	static public readonly int CHECKED_ITTEM_ID_NULL = -1;
	/// <summary>
	/// Static, so shared by every instance; set to false when an equip-change request goes out and
	/// back to true only by CompleteChangeEquipItems.
	/// </summary>
	public static bool m_bCompleteChangeEquipItems = true;
	public long SelectdItemUID {
		get { return selectedItemUID; }
		set { selectedItemUID = value; }
	}
	/// <summary>
	/// Starts at the sentinel and is reset to it by Hide, NET_PERIOD_ITEM_DELETE and the failed
	/// branches of RestoreVehicleForUpgrade.
	/// </summary>
	private long selectedItemUID = CHECKED_ITTEM_ID_NULL;

	/// <summary>
	/// True only while CoroutineOpenHiddenSkill waits for the skill effect; read through
	/// IsOpenSkillEffect.
	/// </summary>
	private bool m_bOpenSkillEffect = false;
	
	
	private void Awake()
	{
		base.Awake();
		
		// Each of the ten registered names, including the three built with enum ToString, matches
		// a method of this class with the same name.
		ZpEventListener.AddListener("OnSelectMyRoomGridItemElement", this);
		ZpEventListener.AddListener("Show_DefaultAvatarItemInfo", this);
		ZpEventListener.AddListener("GoLobbyFromMyRoom", this);
		ZpEventListener.AddListener("RestoreGarageItem", this);
		ZpEventListener.AddListener("SetGarageGoLobbyButtonEvent", this);
		ZpEventListener.AddListener("CompleteChangeEquipItems", this);
		ZpEventListener.AddListener("OnNoticePeriodItemBuyComplete", this);
		ZpEventListener.AddListener(NETEVENT.NET_OPEN_HIDDEN_SKILL_RESULT.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_PERIOD_ITEM_DELETE.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this);
		// Cached scene component, later used for durations, delays, menu state and fading.
		MainMenuScene = ZpGlobals.SceneM.MainMenuScene.gameObject.GetComponent<ZpMainMenuScene>();
		
		// Read from the CSV constant table here; until Awake runs the field keeps its 0 default,
		// which Update compares against.
		CHANGE_EQIPITEM_DELAYTIME = ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue ("Change_EquipItem_DelayTime");
	}
	
	private void SetUIWidgetAlpha(GameObject target, float alpha)
	{
		// GetComponentsInChildren includes the target itself and, by default, only active objects.
		UIWidget[] uiWidget = target.GetComponentsInChildren<UIWidget>();
		
		foreach(UIWidget widget in uiWidget)
			widget.alpha = alpha;
	}
	
	public void TaskUI_Refresh() 
	{
		ZpTaskBar.TaskBar().TaskBar_RefreshUI(false);
	}
	
	/// <summary>
	/// Maps a bottom-menu category tab to the info layout of the right and left menus; the three
	/// vehicle part tabs, BIKE and any tab not listed fall through to VEHICLE.
	/// </summary>
	public ZpGarage_MenuRight.GarageInfoMenuType GetInfoMenuTypeFromSelectedItemType(ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB _eType)
	{
		switch(_eType)
		{
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY:
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER:
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL:
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.BIKE:
		default:
			return ZpGarage_MenuRight.GarageInfoMenuType.VEHICLE;
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER:
			return ZpGarage_MenuRight.GarageInfoMenuType.CHARACTER;
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE:
			return ZpGarage_MenuRight.GarageInfoMenuType.RECIPE;
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.INGREDIENT:
			return ZpGarage_MenuRight.GarageInfoMenuType.ELEMENT;
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.EVOLUTION_KITS:
			return ZpGarage_MenuRight.GarageInfoMenuType.EVOLUTION_KITS;
		}
	}
	
	private void OnSelectMyRoomGridItemElement(long itemUID, bool isChangeAni)
	{
		// The model and inventory change runs first so the menus refresh against the new current
		// item.
		ChangeItemByMyRoomItem(itemUID, isChangeAni);
		ZpGarage_MenuRight.GarageInfoMenuType garageMenuType = GetInfoMenuTypeFromSelectedItemType(m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType);
		m_rightMenu.RefreshUI(garageMenuType, itemUID);
		m_leftMenu.RefreshUI(garageMenuType, itemUID);
		m_bottomMenu.RefreshUI(itemUID);
		// Receives the previous and the new UID, so it must run before selectedItemUID is
		// overwritten on the next line.
		m_bottomMenu.m_garageMng.CheckGridElementItem(selectedItemUID, itemUID);
	    selectedItemUID = itemUID;
	}
	
	/// <summary>
	/// Replaces selectedItemUID with a vehicle item to show, trying fallbacks in order; if none is
	/// found it sets the sentinel and returns without changing the model.
	/// </summary>
	private void RestoreVehicleForUpgrade()
	{
		AldaRo.KMUserItem userItemValue;
		
		
		if(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(selectedItemUID, out userItemValue))
		{
			if(ZpItemUtil.IsCarParts(userItemValue.itemId))
			{
				// For a car part: the current item of the same part type, then the current body,
				// then the original body.
				if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpItemUtil.GetPartsType(userItemValue.itemId), out userItemValue))
					selectedItemUID = userItemValue.itemUid;
				else if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.BODY, out userItemValue))
					selectedItemUID = userItemValue.itemUid;
				else if(ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.BODY, out userItemValue))
					selectedItemUID = userItemValue.itemUid;
				else
				{
					selectedItemUID = CHECKED_ITTEM_ID_NULL;
					return;
				}
			}
			else
			{
				// For an owned item that is not a car part, only the body slot is tried, current
				// before original.
				ZpInventory.VEHICLE_PARTS partsType = ZpInventory.VEHICLE_PARTS.BODY;
				
				
				if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(partsType, out userItemValue))
					selectedItemUID = userItemValue.itemUid;
				else if(ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(partsType, out userItemValue))
					selectedItemUID = userItemValue.itemUid;
				else
				{
					selectedItemUID = CHECKED_ITTEM_ID_NULL;
					return;
				}
			}
		}
		else
		{
			// When the selected UID is not in the inventory, the part type of the open tab is
			// tried first, then the original body.
			ZpInventory.VEHICLE_PARTS partsType = ZpInventory.VEHICLE_PARTS.BODY;
			partsType = m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType();
			
			if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(partsType, out userItemValue))
				selectedItemUID = userItemValue.itemUid;
			else if(ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(partsType, out userItemValue))
				selectedItemUID = userItemValue.itemUid;
			else if(ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.BODY, out userItemValue))
				selectedItemUID = userItemValue.itemUid;
			else
			{
				selectedItemUID = CHECKED_ITTEM_ID_NULL;
				return;
			}
		}
		
		//Restore Model
		ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_MyRoom_Vehicle);
		// userItemValue holds the result of the lookup that succeeded, since the else-if chain
		// stops at the first success.
		ZpSingleton<ZpAvatar>.instance.ChangeVehicle(userItemValue.itemId, true);
		StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
	}

	private void RestoreGarageItem()
	{
		// Any tab other than VEHICLE_BODY only re-initialises the category tab for MYROOM; the
		// body tab re-checks the grid and re-applies the saved selection with animation.
		if (m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType != ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY)
		{
			m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.InitializeItemCategoryTab(ZpMainMenuScene.MENU.MYROOM);
			return;
		}

		m_bottomMenu.m_garageMng.RefreshGridItemCheck(selectedItemUID);
		ChangeItemByMyRoomItem(selectedItemUID, true);
	}
	
	private void ChangeItemByMyRoomItem(long itemUID, bool isChangeAni)
	{
		bool isChangeEquipItem = true;
		
		
		// Ingredient and recipe tabs change no model; they only switch the model view target.
		if(m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.INGREDIENT 
           || m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE)
		{
			StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
			return;
		}
		
		//itemid
		AldaRo.KMUserItem userItemValue = new AldaRo.KMUserItem();;
		// The sentinel means "restore default" for the current tab rather than equipping an item.
		if (itemUID == CHECKED_ITTEM_ID_NULL)//restore	
		{
			if (m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER) // Avatar Restore
			{
				// Casting -1 keeps it equal to the sentinel, so SetCameraHeight picks the TOTO
				// avatar camera.
				SetCameraHeight((int)itemUID, false);
				ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(BMAvatarClass.TOTO);
				ZpGlobals.s_ScriptInventoryM.RemoveCurrentAvatar(BMAvatarClass.DISNEY);
				StartCoroutine("CoroutineSetModelViewTarget", "SetAvatarModelViewTarget");
			}
			else // Vehicle Restore
			{
				SetCameraHeight((int)itemUID, true);
				
				ZpInventory.VEHICLE_PARTS partType = m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.GetCurrentSelectedVehiclePartsType();
				// The default item of the open tab's part type is shown first, and then the
				// current entry for that part is removed from the inventory.
				int itemId = ZpGlobals.s_ScriptInventoryM.GetDefaultVehicleParts(partType);
				ZpSingleton<ZpAvatar>.instance.ChangeVehicle(itemId, isChangeAni); // SetDefaultVehicle
				
				ZpGlobals.s_ScriptInventoryM.RemoveCurrentVehicleParts( partType );
				
				// Model View
				StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
			}
			
			if(!ZpGlobals.GlobalGUIIsNull())
				ZpGlobals.GlobalGUI.CloseTweetBox();
			
			return;
		}
		
		// An unknown UID changes nothing, and the tweet box stays open.
		if(ZpInventory.Instance.TryGetValueUserInvetory(itemUID, out userItemValue) == false)
			return;
		
		if(!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.CloseTweetBox();
		
		// Set by the branch below; when it ends true an equip-change packet is sent for this UID.
		bool isChangeEquipItems = false;
		if(ZpItemUtil.IsAvatar(userItemValue.itemId))	// Avatar
		{
			SetCameraHeight(userItemValue.itemId, false);
			
			ZpInventory.Instance.ChangeCurrentAvatar(userItemValue);
			
			ZpSingleton<ZpAvatar>.instance.ChangeAvatar(userItemValue.itemId, isChangeAni);
			
			isChangeEquipItems = ZpGlobals.s_ScriptInventoryM.IsChangeEquipAvatar() || ZpGlobals.s_ScriptInventoryM.IsChangeEquipCostume() == isChangeEquipItem;
			
			StartCoroutine("CoroutineSetModelViewTarget", "SetAvatarModelViewTarget");
		}
		else														// Vehicle
		{
			SetCameraHeight((int)itemUID, true);
			ZpInventory.Instance.ChangeCurrentVehicle(userItemValue);
			
			ZpSingleton<ZpAvatar>.instance.ChangeVehicle(userItemValue, isChangeAni);
			
			// The part type comes from the item ID, and its current UID is handed to
			// IsChangeVehicleParts together with it.
			ZpInventory.VEHICLE_PARTS vehicleParts = ZpItemUtil.GetPartsType(userItemValue.itemId);
			isChangeEquipItems = ZpGlobals.s_ScriptInventoryM.IsChangeVehicleParts( vehicleParts
			                                                                       , ZpInventory.Instance.getCurrentVehicleItemUID(vehicleParts) );
			
			// Model View Camera Swtich
			StartCoroutine("CoroutineSetModelViewTarget", "SetVehicleModelViewTarget");
		}
		
		if(isChangeEquipItems == true)
		{
			// Cleared before the packet is sent so that a leave request waiting in
			// CoroutineLeaveGarage holds until CompleteChangeEquipItems arrives.
			m_bCompleteChangeEquipItems = false;
			ZpGlobals.s_ScriptInventoryM.SendPacketChangeEquipItem(itemUID);
		}
	}
	
	/// <summary>
	/// Vehicles get the hide-info camera for the sentinel and the show-info camera otherwise;
	/// avatars get a camera by class, with the sentinel treated as TOTO, RIO and VANILLA sharing
	/// one camera, and any other class broadcasting nothing.
	/// </summary>
	private void SetCameraHeight(int itemID, bool _bVehicle = true)
	{
		// 차량일 경우
		if (_bVehicle)
		{
			if (itemID == CHECKED_ITTEM_ID_NULL)
			{
				ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_MyRoom_Vehicle_HideInfo);
			}
			else
			{
				ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_MyRoom_Vehicle_ShowInfo);
			}
		}
		else
		{
			BMAvatarClass avatar;
			if (itemID == CHECKED_ITTEM_ID_NULL)
			{
				avatar = BMAvatarClass.TOTO;
			}
			else
			{
				avatar = ZpItemUtil.GetAvatarType(itemID);
			}
			
			switch (avatar)
			{
				case BMAvatarClass.RIO:
				case BMAvatarClass.VANILLA:
					ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_MyRoom_Avatar);
					break;
				case BMAvatarClass.TOTO:
					ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_MyRoom_Avatar_TOTO);
					break;
				case BMAvatarClass.DISNEY:
					ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_MyRoom_Avatar_DISNEY);
					break;
			}
		}
	}//  private void SetCameraHeight( int itemID, bool _bVehicle = true )

    private void Show_DefaultAvatarItemInfo(BMAvatarClass avatar)
    {
    }

    private void Initialize(ZpMainMenuScene.MENU _Type)
    {
        // The vehicle is rebuilt from the original parts array before the menus initialise, and
        // the right menu always opens on the VEHICLE layout with item 0.
        ZpSingleton<ZpAvatar>.instance.CreateVehicle(ZpInventory.Instance.GetOriginalVehiclePartsArray());
        ZpTaskBar.TaskBar().TaskBar_RefreshUI(false);


        m_leftMenu.InitializeMenu();
        m_rightMenu.InitializeMenu(ZpGarage_MenuRight.GarageInfoMenuType.VEHICLE, 0);
        m_bottomMenu.InitializeMenu(_Type);
		
		// Picks the starting category tab from the player's PartsGuide value.
		SetChageGarageTap();
    }

    private IEnumerator RefreshVehicleInfo()
	{
		yield return new WaitForSeconds(0.3f);
		AldaRo.KMUserItem userItemValue;
		if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.BODY, out userItemValue))
		{
		}
	}
	
	//....[Buttons]
	private void GoLobbyFromMyRoom()
	{
		// The gacha release is sent only when a network object exists; leaving then goes through
		// CoroutineLeaveGarage so pending equip changes finish first.
		ZpGlobals.PlayerM.CashGuideInit();
		if(ZpGlobals.Network != null)
			ZpGlobals.Network.SendTCP_ReleaseGachaState();
		StartCoroutine("CoroutineLeaveGarage", ZpMainMenuScene.MENU.LOBBY);
	}
	
	private void PressButton_GoTuningShop() 
	{
		// Leaving is refused while an upgrade effect plays; the first operand is Unity's null
		// check on the upgrade component.
		if(MainMenuScene.ItemUpgrade && MainMenuScene.ItemUpgrade.ItemUpgradeManager.IsPlayUpgradeEffect())
			return;

		StartCoroutine("CoroutineLeaveGarage", ZpMainMenuScene.MENU.TUNING_SHOP);
	}
	
	private void ChangeMenuButton(ZpMainMenuScene.MENU _Menu)
	{
		// Taskbar buttons stay disabled until Hide re-enables them.
		ZpTaskBar.TaskBar().SetButtonEnable(false);
		MainMenuScene.SetMenuState(_Menu);		
	}
	
	private IEnumerator ChangeMenu(ZpMainMenuScene.MENU _Type) 
	{
		// Fixed 0.45 s wait after Show starts the slide-in animation, before menus are
		// initialised.
		yield return new WaitForSeconds(0.45f);
		Initialize(_Type);
		ZpSoundControlManager.StopCurrentSound();
		ZpSoundControlManager.PlaySoundOnShot("JoinMyroom_01");
		ZpSoundControlManager.SetCurrentPlaySound();
		// Polls once per frame until the right menu reports its shown state, then registers each
		// sub-menu's show and hide positions with the scene.
		while(!m_rightMenu.IsShowState())
			yield return null;
		
		MainMenuScene.SetModelViewMoveObject(m_bottomMenu.gameObject, m_rightMenu.gameObject,
		                                     m_leftMenu.gameObject,
		                                     new Vector3[2] { m_bottomMenu.m_ShowPos, m_bottomMenu.m_HidePos},
		                                     new Vector3[2] { m_rightMenu.m_ShowPos, m_rightMenu.m_HidePos},
		                                     new Vector3[2] { m_leftMenu.m_ShowPos, m_leftMenu.m_HidePos}, null);


		// The manual garage tutorial starts only when IsAblePlayTutorial returns false for
		// GARAGE_TUTORIAL.
		if(ZpGlobals.PlayerM.IsAblePlayTutorial( KMTutorialType.GARAGE_TUTORIAL ) == false)
		{
			ZpGlobals.TutorialSystem.StartTutorial_Manual( eTutorial_ManualType.MANUAL_GARAGE );
		}
	}	

	public void Show(bool isShow, ZpMainMenuScene.MENU _Type = ZpMainMenuScene.MENU.MYROOM_VEHICLE)
    {
		// Calling with the state the object already has does nothing, so repeated calls do not
		// restart animations.
		if( isShow == gameObject.GetActive() )
			return;

		float fDuration = MainMenuScene.m_fDuration;

		if (isShow)
		{				
			NGUITools.SetActive(gameObject, isShow);
			// Sub-menus are snapped to their hidden positions so that Show always animates them in
			// from there.
			m_bottomMenu.transform.localPosition = m_bottomMenu.m_HidePos;
			m_rightMenu.transform.localPosition = m_rightMenu.m_HidePos;
			m_leftMenu.transform.localPosition = m_leftMenu.m_HidePos;

            float fShowDelay = MainMenuScene.m_fShowDelay;
            m_bottomMenu.Show(isShow, fDuration, fShowDelay, null, null, null);
			m_rightMenu.Show(isShow, fDuration, fShowDelay, null, null, null);
			m_leftMenu.Show(isShow, fDuration, fShowDelay, null, null, null);
			StartCoroutine("ChangeMenu", _Type);
		}
		else
		{			
			float fHideDelay = MainMenuScene.m_fHideDelay;
			
			ZpTaskBar.TaskBar().Show(false, fDuration, fHideDelay);
            m_bottomMenu.Show(isShow, fDuration, fHideDelay, null, null, null);
			m_leftMenu.Show(isShow, fDuration, fHideDelay, null, null, null);

			// Only the right menu gets a callback target and the method name "Hide", so Hide runs
			// once its hide animation ends.
			m_rightMenu.Show(isShow, fDuration, fHideDelay, m_rightMenu.gameObject, gameObject, "Hide");// delegate by right menu
		}
    }

    private void Hide() //this func can called by delegator(Messenger). do not touch it. 
    {
		// Clears the selection so that the next visit starts with nothing selected.
		selectedItemUID = CHECKED_ITTEM_ID_NULL;		

		ZpTaskBar.TaskBar().SetReplacingForMenuType(MainMenuScene.menuState);
		ZpTaskBar.TaskBar().Show(true, MainMenuScene.m_fDuration, MainMenuScene.m_fHideDelay);
		ZpTaskBar.TaskBar().SetButtonEnable(true);
		m_bottomMenu.m_garageMng.RemoveItemListData();
        NGUITools.SetActive(gameObject, false);

		//Restore parts
		ZpSingleton<ZpAvatar>.instance.OnRestoreVehicle(BMVehiclePartsType.BODY);
        MainMenuScene.FadeOut(MainMenuScene.m_fFadeOutDelay, MainMenuScene.m_fFadeDuration);
    }

	/// <summary>
	/// Hides the taskbar and all three sub-menus with the given duration, and fades the global GUI
	/// only when it exists.
	/// </summary>
	protected override void HideMenuForEnterScene(float _fDuration)
	{
		float fHideDelay = MainMenuScene.m_fHideDelay;


		ZpTaskBar.TaskBar().Show(false, _fDuration, fHideDelay);
        m_bottomMenu.Show(false, _fDuration, fHideDelay, null, null, null);
		m_rightMenu.Show(false, _fDuration, fHideDelay, null, null, null);
		m_leftMenu.Show(false, _fDuration, fHideDelay, null, null, null);

		if( ZpGlobals.GlobalGUIIsNull() == false )
			ZpGlobals.GlobalGUI.FadeOut(_fDuration);
	}

	
	private void GarageButtonState(bool isEnable)
	{
		ZpTaskBar.TaskBar().SetButtonEnable(isEnable);
	}

	private void SetGarageGoLobbyButtonEvent()
	{
		// do not handle in Lobby mode, back to lobby
		ZpTaskBar.TaskBar().SetCloseButtonEvent(gameObject, "GoLobbyFromMyRoom");
	}

	/// <summary>
	/// True when the avatar type differs from the original, or when any current avatar or vehicle
	/// entry has no original entry or a different UID; entries found only among the originals are
	/// not compared.
	/// </summary>
	private bool IsChangeEquipItem()
	{
		if(ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType != ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType)
			return true;

		AldaRo.KMUserItem item;
		foreach(KeyValuePair<BMAvatarClass, AldaRo.KMUserItem> iter in ZpGlobals.s_ScriptInventoryM.getCurrentAvatarValue)
		{
			if(ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(iter.Key, out item))
			{
				if(iter.Value.itemUid != item.itemUid)
					return true;
			}
			else
				return true;
		}

		AldaRo.KMUserItem kmUserItem;
		foreach(KeyValuePair<ZpInventory.VEHICLE_PARTS, AldaRo.KMUserItem> iter in ZpGlobals.s_ScriptInventoryM.getCurrentVehicleValue)
		{
			if(ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(iter.Key, out kmUserItem))
			{
				if(iter.Value.itemUid != kmUserItem.itemUid)
					return true;
			}
			else
				return true;
		}

		return false;
	}

	private void CompleteChangeEquipItems() {
		m_bCompleteChangeEquipItems = true;    
	}

	
	private IEnumerator CoroutineLeaveGarage(ZpMainMenuScene.MENU _Menu)
	{
		// Waits only when REQ_ChangeEquipItems returns true, polling each frame until
		// CompleteChangeEquipItems sets the flag, and only then changes the menu.
		if(ZpGlobals.s_ScriptInventoryM.REQ_ChangeEquipItems())
		{
			m_bCompleteChangeEquipItems = false;
			while(m_bCompleteChangeEquipItems == false)
				yield return null;
		}

		ChangeMenuButton(_Menu);
	}
	
    public bool IsOpenSkillEffect()
    {
        return m_bOpenSkillEffect;
    }

	//..............[Network]
	private void NET_OPEN_HIDDEN_SKILL_RESULT(ZpParameter param)
	{
		// The UID is read from param[0] as Int64 only when the garage is active; otherwise only
		// the global collider is turned off.
		if (gameObject.GetActive())
		{
		    Int64 itemUid = (Int64)param[0];
		    StartCoroutine("CoroutineOpenHiddenSkill", itemUid);
		}
		else
			ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

    private IEnumerator CoroutineOpenHiddenSkill(long _itemUid) 
	{
		ZpGlobals.GlobalGUI.ActiveCollider(true);
        m_bOpenSkillEffect = true;

        // The wait length is the value returned by the left menu's OpenHiddenSkill, and the flag
        // and collider are reset only after it.
        yield return new WaitForSeconds(m_leftMenu.OpenHiddenSkill(_itemUid));

        m_bOpenSkillEffect = false;
		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}
	
	private void OnNoticePeriodItemBuyComplete()
	{
        // Works only while the garage is in the active hierarchy; it rebuilds the models and
        // refreshes the grid with the sentinel.
        if(gameObject.activeInHierarchy)
        {
            ZpSingleton<ZpAvatar>.instance.CreateCurrentModels();
			m_bottomMenu.m_garageMng.RefreshGridItem(-1);
        }
	}

	private void NET_PERIOD_ITEM_DELETE(bool isRestoreModel)
	{
        if(gameObject.activeInHierarchy)
        {
		    if(isRestoreModel)
                ZpSingleton<ZpAvatar>.instance.CreateCurrentModels();

		    // The UID is saved before the selection is cleared so that the grid refresh still gets
		    // the deleted item.
		    long itemUid = selectedItemUID;
		    selectedItemUID = CHECKED_ITTEM_ID_NULL;
		    m_bottomMenu.m_garageMng.RefreshGridItem(itemUid);
        }
	}
	
	void SetChageGarageTap()
	{
		m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.ChageTapMenu(ZpGlobals.PlayerM.PartsGuide);
	}
	
	/// <summary>
	/// Static flag set outside this class; Update clears it once the delay from Awake has passed.
	/// </summary>
	public static bool IsPressButton = false;
	private float delay_time = 0;
	void Update()
	{
		if(IsPressButton)
		{
			// The check runs before the time is added, so with a 0.5 s delay and 0.1 s frames the
			// flag clears on the seventh frame, when the total 0.6 exceeds 0.5, and that frame's
			// 0.1 is then added to the reset counter.
			if(delay_time > CHANGE_EQIPITEM_DELAYTIME)
			{
				delay_time = 0;
				IsPressButton = false;
			}
			
			delay_time += Time.deltaTime;
		}
	}
	
	
	private float CHANGE_EQIPITEM_DELAYTIME = 0.0f;

	/// <summary>
	/// For the manual garage tutorial only: step 1 switches to the body tab unless a vehicle part
	/// tab is open, then sends the right menu's highlight list, and step 2 sends the skill root
	/// plus the eight category tab check boxes.
	/// </summary>
	private void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
	{
		switch(_eManualType)
		{
		case eTutorial_ManualType.MANUAL_GARAGE:
			{
				switch(_nStep)
				{
				case 1:
					if(m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType != ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY
						&& m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType != ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER
						&& m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType != ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL )
					{
						m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxBodyTab.isChecked = true;
						m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.PressCheckBox_Vehicle_Body();
					}
						
					ZpGlobals.TutorialSystem.SendManualHighLightUIlist( m_rightMenu.REQUEST_MANUAL_HIGHLIGHT_UILIST(_eManualType, _nStep) );
					break;
				case 2:
					// Highlight mode is turned on while the list is built and sent, then turned
					// off again.
					m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.SetHighLightUI(true);
					ZpGlobals.TutorialSystem.SendManualHighLightUIlist( new GameObject[]
			    	   { m_leftMenu.m_objSkillRoot
			        	, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxBodyTab.gameObject
						, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxSpoilerTab.gameObject
						, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxWheelTab.gameObject
						, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxBikeTab.gameObject
						, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxCharacterTab.gameObject
						, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxRecipeTab.gameObject
						, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxElementTab.gameObject
						, m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.m_checkBoxEvolutionKitsTab.gameObject
					} );
					m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.SetHighLightUI(false);
					break;
				}
			}break;
		}
	}
}
