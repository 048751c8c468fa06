/*
 * Switches the garage's item-category tabs. Each tab handler returns at once if its tab is already
 * current. Otherwise it records the new tab in currentItemCategoryTab, asks the garage manager to
 * rebuild the grid, sends camera, tooltip and button-view events through ZpEventListener, and
 * shows or hides the sort bar. The bike handler is the exception: it records nothing. The three
 * vehicle tabs also rebuild the avatar's vehicle and reset both sort flags and arrows, which
 * SortClassBtn and SortLevelBtn then toggle before resending the sort to the manager. Disabling
 * the object sets the current tab to END, so the next press of any tab runs in full. Quest
 * navigation and post-upgrade refresh reuse the same handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpGarage_GarageManager_ItemTypeCategoryTab : MonoBehaviour {

	
	public ZpGarage_GarageManager		m_garageMng;
	
	public ZpUICheckbox					m_checkBoxBodyTab;
	public ZpUICheckbox					m_checkBoxSpoilerTab;
	public ZpUICheckbox					m_checkBoxWheelTab;
	public ZpUICheckbox					m_checkBoxBikeTab;
	public ZpUICheckbox					m_checkBoxCharacterTab;
	public ZpUICheckbox					m_checkBoxRecipeTab;
	public ZpUICheckbox					m_checkBoxElementTab;
	public ZpUICheckbox					m_checkBoxEvolutionKitsTab;

	#region Tab
	public GameObject					m_GoSortTap;

	/// <summary>
	/// Starts as VEHICLE_BODY, the enum's zero value. OnDisable and RefreshUIAfterUpgradeComplted
	/// set it to END, so the guards at the top of the handlers no longer match any tab.
	/// </summary>
	private ITEM_TYPE_CATEGORY_TAB		currentItemCategoryTab;

	/// <summary>
	/// Index 0 is shown while bClassSort is true and index 1 while it is false. LevelArrow pairs
	/// with bLevelSort the same way.
	/// </summary>
	public UISprite[]					ClassArrow;
	public UISprite[]					LevelArrow;

	/// <summary>
	/// Index 0 gets the rank text and index 1 the level text in Awake.
	/// </summary>
	public UILabel[]					LabelArrow;

	/// <summary>
	/// Both flags go together to RefreshGrid_VehicleItemSelectSort, so toggling one keeps the
	/// other's direction. The vehicle tabs set both back to true.
	/// </summary>
	bool	bClassSort	= true;
	bool	bLevelSort	= true;

	#endregion

	public ITEM_TYPE_CATEGORY_TAB getCurrentItemType
	{
		get
		{
			return this.currentItemCategoryTab;
		}
	}
	
	/// <summary>
	/// END stands for no tab selected. GetCurrentSelectedVehiclePartsType and the sort buttons map
	/// only the three VEHICLE_ entries to distinct parts.
	/// </summary>
	public enum ITEM_TYPE_CATEGORY_TAB
	{
		VEHICLE_BODY,
		VEHICLE_SPOILER,
		VEHICLE_WHEEL,
		BIKE,
		CHARACTER,
		RECIPE,
		INGREDIENT,
		EVOLUTION_KITS,
		END
	};

	#region UnityMethod (Awake, OnEnable, OnDisable, OnDestroy)
	/// <summary>
	/// Sets each tab's localized caption and the two sort labels. It then registers for events
	/// whose names match handler methods in this class. These registrations last until OnDestroy.
	/// </summary>
	private void Awake () {
		ZpUIHelper.AutoUILabelResize(m_checkBoxBodyTab.nameLabel, ZpGlobalText.Instance.GetString("Store_BodyTitle"), true);
		ZpUIHelper.AutoUILabelResize(m_checkBoxSpoilerTab.nameLabel, ZpGlobalText.Instance.GetString("Store_SpoilerTitle"), true);
		ZpUIHelper.AutoUILabelResize(m_checkBoxWheelTab.nameLabel, ZpGlobalText.Instance.GetString("Store_WheelTitle"), true);
		ZpUIHelper.AutoUILabelResize(m_checkBoxBikeTab.nameLabel, ZpGlobalText.Instance.GetString("Store_WheelTitle"), true);
		ZpUIHelper.AutoUILabelResize(m_checkBoxCharacterTab.nameLabel, ZpGlobalText.Instance.GetString("MyInfo_EquipChar"), true);
		ZpUIHelper.AutoUILabelResize(m_checkBoxRecipeTab.nameLabel, ZpGlobalText.Instance.GetString("Product_Making_Title"), true);
		ZpUIHelper.AutoUILabelResize(m_checkBoxElementTab.nameLabel, ZpGlobalText.Instance.GetString("Product_Ingridient_Title"), true);
		ZpUIHelper.AutoUILabelResize(m_checkBoxEvolutionKitsTab.nameLabel, ZpGlobalText.Instance.GetString("Evolution_Kits"), true);

		ZpUIHelper.AutoUILabelResize(LabelArrow[0], ZpGlobalText.Instance.GetString("Garage_TabRank"), true);
		ZpUIHelper.AutoUILabelResize(LabelArrow[1], ZpGlobalText.Instance.GetString("Garage_TabLevel"), true);

		ZpEventListener.AddListener("PressCheckBox_Recipe", this);
		ZpEventListener.AddListener("PressCheckBox_Vehicle_Body", this);

		ZpEventListener.AddListener(E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this);

		bClassSort	= true;
		bLevelSort	= true;
	}

	/// <summary>
	/// The upgrade-complete listener is tied to enable and disable, so a hidden tab bar does not
	/// react to upgrades.
	/// </summary>
	private void OnEnable () {
		ZpEventListener.AddListener("RefreshUIAfterUpgradeComplted", this);
	}

	/// <summary>
	/// Clearing the tab here means reopening the garage re-runs whichever tab handler is called,
	/// even for the tab that was last shown.
	/// </summary>
	private void OnDisable () {
		ZpEventListener.RemoveListener("RefreshUIAfterUpgradeComplted", this);

		this.currentItemCategoryTab	= ITEM_TYPE_CATEGORY_TAB.END;
	}

	private void OnDestroy () {
		ZpEventListener.RemoveListener(this);
	}
	#endregion

	#region - Processing by Category -
	/// <summary>
	/// 선택적으로 아이템 카테고리를 설정할 수 있던 것을 Garage를 처음 클릭했을 때에만 설정하도록 바꿈.
	/// </summary>
	/// <param name="_eMenu"></param>
	public void InitializeItemCategoryTab(ZpMainMenuScene.MENU _eMenu) {
		// The Disney my-room menu opens on the character tab and every other menu opens on the
		// body tab. The checkbox is ticked before its handler runs.
		if(_eMenu == ZpMainMenuScene.MENU.MYROOM_DISNEY) {
			m_checkBoxCharacterTab.isChecked = true;
			PressCheckBox_Character();
		}
		else {
			m_checkBoxBodyTab.isChecked = true;
			PressCheckBox_Vehicle_Body();
		}
	}

	public void PressCheckBox_Vehicle_Body () {
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY) {
			return;
		}
		// Rebuilds the model from the currently equipped parts. This replaces whatever model the
		// character tab left shown before the pose change below.
		ZpSingleton<ZpAvatar>.instance.CreateVehicle(ZpInventory.Instance.GetCurrnetVehiclePartsArray());

		this.currentItemCategoryTab = ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY;

		// online camera.
		ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Vehicle});
		
		// refresh grid.
		m_garageMng.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.BODY, true, -1);
		
		// Change Vehicle Pose.
		ZpSingleton<ZpAvatar>.instance.OnChangePoseVehicleOnly(BMVehiclePartsType.BODY);

		// ZpGarage_GarageManager_TabToolTip receives this and shows the body tooltip sprite for a
		// few seconds.
		ZpEventListener.Broadcast("MyRoom_Tab_TweetToolTip", new object[]{ZpGarage_GarageManager_TabToolTip.Type.BODY});

		this.CloseTweetBox();		
		// The three vehicle tabs send {true,false}, the character tab sends {false,false}, and the
		// recipe, ingredient and evolution-kit tabs send {false,true}.
		ZpEventListener.Broadcast("SetBtnView_Dis_Syn", new object[]{true, false});

		m_GoSortTap.SetActive(true);

		// Resets the arrows to match the flags set to true just below. The grid was just refreshed
		// without a sort choice, so the first sort press starts from the default direction.
		ClassArrow[0].gameObject.SetActive(true);
		ClassArrow[1].gameObject.SetActive(false);
		LevelArrow[0].gameObject.SetActive(true);
		LevelArrow[1].gameObject.SetActive(false);
		bLevelSort	= true;
		bClassSort	= true;
	}
	
	/// <summary>
	/// Same sequence as the body tab, but for the spoiler part, camera pose and tooltip.
	/// </summary>
	private void PressCheckBox_Vehicle_Spoiler () {
		
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER) {
			return;
		}
		ZpSingleton<ZpAvatar>.instance.CreateVehicle(ZpInventory.Instance.GetCurrnetVehiclePartsArray());

		this.currentItemCategoryTab	= ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER;

		// camera
		ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Vehicle});
		
		// refresh grid
		m_garageMng.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.SPOILER, true, -1);
		
		// change vehicle pose
		ZpSingleton<ZpAvatar>.instance.OnChangePoseVehicleOnly(BMVehiclePartsType.SPOILER);

		ZpEventListener.Broadcast("MyRoom_Tab_TweetToolTip", new object[]{ZpGarage_GarageManager_TabToolTip.Type.SPOILER});

		this.CloseTweetBox();		
		ZpEventListener.Broadcast("SetBtnView_Dis_Syn", new object[]{true, false});

		m_GoSortTap.SetActive(true);

		ClassArrow[0].gameObject.SetActive(true);
		ClassArrow[1].gameObject.SetActive(false);
		LevelArrow[0].gameObject.SetActive(true);
		LevelArrow[1].gameObject.SetActive(false);
		bLevelSort	= true;
		bClassSort	= true;
	}

	/// <summary>
	/// Same sequence as the body tab, but for the wheel part, camera pose and tooltip.
	/// </summary>
	private void PressCheckBox_Vehicle_Wheel () {
		
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL) {
			return;
		}
		ZpSingleton<ZpAvatar>.instance.CreateVehicle(ZpInventory.Instance.GetCurrnetVehiclePartsArray());

		this.currentItemCategoryTab	= ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL;

		// camera
		ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Vehicle});
		
		// refresh grid
		m_garageMng.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.WHEEL, true, -1);
		
		// change vehicle pose
		ZpSingleton<ZpAvatar>.instance.OnChangePoseVehicleOnly(BMVehiclePartsType.WHEEL);
		
		ZpEventListener.Broadcast("MyRoom_Tab_TweetToolTip", new object[]{ZpGarage_GarageManager_TabToolTip.Type.WHEEL});

		this.CloseTweetBox();
		ZpEventListener.Broadcast("SetBtnView_Dis_Syn", new object[]{true, false});

		m_GoSortTap.SetActive(true);

		ClassArrow[0].gameObject.SetActive(true);
		ClassArrow[1].gameObject.SetActive(false);
		LevelArrow[0].gameObject.SetActive(true);
		LevelArrow[1].gameObject.SetActive(false);
		bLevelSort	= true;
		bClassSort	= true;
	}

	/// <summary>
	/// Never changes currentItemCategoryTab and loads no grid. It shows the after-update notice
	/// when the global GUI exists, then unticks the pressed checkbox. _btn must carry a
	/// ZpUICheckbox.
	/// </summary>
	private void PressCheckBox_Bike (GameObject _btn) {
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.BIKE) {
			return;
		}

		// create After Update Dialog.
		if(!ZpGlobals.GlobalGUIIsNull()) {
			ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();
		}
		_btn.GetComponent<ZpUICheckbox>().isChecked = false;
	}

	/// <summary>
	/// Always loads the Disney item grid, whatever avatar class is current. The camera option is
	/// broadcast first and may be overridden below depending on which avatar data exists.
	/// </summary>
	private void PressCheckBox_Character () {

		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.CHARACTER) {
			
			return;
		}

		this.currentItemCategoryTab	= ITEM_TYPE_CATEGORY_TAB.CHARACTER;

		// camera
		ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Avatar});

		// decide to create disney or digimon
		BMAvatarClass currAvatarClass = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
		
		// In both branches, a Disney avatar value, when one exists, switches the camera to the
		// Disney view. Only the default branch then falls back: with no Disney and no TOTO value,
		// it restores the TOTO player and uses the TOTO camera.
		switch(currAvatarClass) {
			
		case BMAvatarClass.DISNEY:
			//Label Chage
			m_garageMng.RefreshGrid_DisneyItem(BMAvatarClass.DISNEY);
			// camera
			ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Avatar});
				
			KMUserItem disneyDressData;
			if(ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.DISNEY, out disneyDressData)) {
				ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Avatar_DISNEY});
			}
			ZpEventListener.Broadcast("MyRoom_Tab_TweetToolTip", new object[]{ZpGarage_GarageManager_TabToolTip.Type.AVATAR_DESNEY});
			break;
		default:
			//Label Chage
			m_garageMng.RefreshGrid_DisneyItem(BMAvatarClass.DISNEY);
			ZpEventListener.Broadcast("MyRoom_Tab_TweetToolTip", new object[]{ZpGarage_GarageManager_TabToolTip.Type.AVATAR_DESNEY});
			KMUserItem disneyDressData2;
			if(ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.DISNEY, out disneyDressData2)) {
				ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Avatar_DISNEY});
			}
			else {
				if(!ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.TOTO, out disneyDressData2)) {
					ZpSingleton<ZpAvatar>.instance.OnRestorePlayer(BMAvatarClass.TOTO, false);
					ZpEventListener.Broadcast("OnSendCamera", new object[]{eModelCameraOption.MainMenu_MyRoom_Avatar_TOTO});
				}
			}
			break;
		}
		
		List<KMUserItem> itemPool = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_MyRoom(BMAvatarClass.DISNEY);

		CloseTweetBox();
		ZpEventListener.Broadcast("SetBtnView_Dis_Syn", new object[]{false, false});

		// The character tab has no class or level sort, so the sort bar is hidden.
		m_GoSortTap.SetActive(false);
	}

	/// <summary>
	/// Recipe and ingredient share one grid builder, and its bool picks which list is shown (true
	/// here, false in PressCheckBox_Element).
	/// </summary>
	private void PressCheckBox_Recipe () {

		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.RECIPE) {
			return;
		}
		this.currentItemCategoryTab	= ITEM_TYPE_CATEGORY_TAB.RECIPE;

		m_garageMng.GridMakingItemRefresh(true);
		
		// Closes only the inventory tweet box, unlike the private CloseTweetBox, which also closes
		// the global GUI's.
		ZpInventory.Instance.CloseTweetBox();

		ZpEventListener.Broadcast("SetBtnView_Dis_Syn", new object[]{false, true});
	}
	
	private void PressCheckBox_Element () {
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.INGREDIENT) {
			return;
		}
		this.currentItemCategoryTab = ITEM_TYPE_CATEGORY_TAB.INGREDIENT;
		
		m_garageMng.GridMakingItemRefresh(false);
		
		ZpInventory.Instance.CloseTweetBox();

		ZpEventListener.Broadcast("SetBtnView_Dis_Syn", new object[]{false, true});

		m_GoSortTap.SetActive(false);
	}
	
	/// <summary>
	/// Uses its own list setter instead of GridMakingItemRefresh, then hides the sort bar like the
	/// ingredient tab.
	/// </summary>
	private void PressCheckBox_EvolutionKits()
	{
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.EVOLUTION_KITS)
			return;
		
		currentItemCategoryTab = ITEM_TYPE_CATEGORY_TAB.EVOLUTION_KITS;
		
		m_garageMng.SetItemList_EvolutionKits();
		
		ZpInventory.Instance.CloseTweetBox();
		
		// btn view.
		ZpEventListener.Broadcast("SetBtnView_Dis_Syn", new object[]{false, true});

		m_GoSortTap.SetActive(false);
	}
	
	/// <summary>
	/// Closes the inventory tweet box, and the global GUI's tweet box when that GUI exists.
	/// </summary>
	private void CloseTweetBox()
	{
		ZpInventory.Instance.CloseTweetBox();
		if(!ZpGlobals.GlobalGUIIsNull())
		{
			ZpGlobals.GlobalGUI.CloseTweetBox();
		}
	}
	#endregion

	/// <summary>
	/// Recipe, ingredient, evolution-kit and bike tabs all report BODY. CHARACTER and END fall
	/// through to END.
	/// </summary>
	public ZpInventory.VEHICLE_PARTS GetCurrentSelectedVehiclePartsType() {
		switch(this.currentItemCategoryTab) {
		
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY:
		case ITEM_TYPE_CATEGORY_TAB.BIKE:
		case ITEM_TYPE_CATEGORY_TAB.RECIPE:
		case ITEM_TYPE_CATEGORY_TAB.INGREDIENT:
		case ITEM_TYPE_CATEGORY_TAB.EVOLUTION_KITS:
			return ZpInventory.VEHICLE_PARTS.BODY;
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER:
			return ZpInventory.VEHICLE_PARTS.SPOILER;
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL:
			return ZpInventory.VEHICLE_PARTS.WHEEL;
		}

		return ZpInventory.VEHICLE_PARTS.END;
	}

	#region - Processing for Database -
	/// <summary>
	/// Sets the refresh prev menu U.
	/// </summary>
	private void SetRefreshPrevMenuUI() {
		// skill garcha.
		ZpEventListener.Broadcast("ResetSkillGachaSaleInfo", new object[0]);
		
		
		// Rebuilds the right-side info menu for the selected item, using a menu type derived from
		// the current tab.
		ZpGarage garage = ZpGlobals.SceneM.MainMenuScene.MyRoom;
		garage.m_rightMenu.RefreshUI(garage.GetInfoMenuTypeFromSelectedItemType(currentItemCategoryTab), garage.SelectdItemUID);
	}
	#endregion

	/// <summary>
	/// Chages the tap menu.
	/// quest에서 이동시 사용하기 위한 함수.
	/// </summary>
	/// <param name="tapmenu">Tapmenu.</param>
	public void ChageTapMenu(ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB tapmenu)
	{
		// Handles only body, spoiler, wheel and recipe, and any other value does nothing. Unlike
		// InitializeItemCategoryTab, the handler runs before the checkbox is ticked. If the tab is
		// already current, the handler returns early but the checkbox is still ticked.
		switch(tapmenu)
		{
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY:
			this.PressCheckBox_Vehicle_Body();
			this.m_checkBoxBodyTab.isChecked = true;
			break;
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER:
			this.PressCheckBox_Vehicle_Spoiler();
			this.m_checkBoxSpoilerTab.isChecked = true;
			break;
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL:
			this.PressCheckBox_Vehicle_Wheel();
			this.m_checkBoxWheelTab.isChecked = true;
			break;
		case ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE:
			this.PressCheckBox_Recipe();
			m_checkBoxRecipeTab.isChecked = true;
			break;
		}
	}

	#region - For Helper	-
	/// <summary>
	/// Refreshs the U i after upgrade complted.
	/// </summary>
	/// <param name="_ePartsType">Part type</param>
	private void RefreshUIAfterUpgradeComplted(ZpInventory.VEHICLE_PARTS _ePartsType) {
		// Setting END first defeats each handler's same-tab guard. For example, if a body part is
		// upgraded while the body tab is showing, PressCheckBox_Vehicle_Body would otherwise
		// return immediately and the grid would keep the pre-upgrade data.
		this.currentItemCategoryTab = ITEM_TYPE_CATEGORY_TAB.END;
		// already loaded data, dissapear cash button.
		ZpGlobals.PlayerM.CashGuideInit();

		// A part type other than these three leaves the tab at END with nothing re-selected.
		switch(_ePartsType)
		{
		case ZpInventory.VEHICLE_PARTS.BODY:
			this.m_checkBoxBodyTab.isChecked = true;
			this.PressCheckBox_Vehicle_Body();
			break;
		case ZpInventory.VEHICLE_PARTS.SPOILER:
			this.m_checkBoxSpoilerTab.isChecked = true;
			this.PressCheckBox_Vehicle_Spoiler();
			break;
		case ZpInventory.VEHICLE_PARTS.WHEEL:
			this.m_checkBoxWheelTab.isChecked = true;
			this.PressCheckBox_Vehicle_Wheel();
			break;
		}
	}
	#endregion
	
	#region TUTORIAL
	/// <summary>
	/// Passes each tab's current checked state with the highlight flag. The evolution-kit tab is
	/// not included.
	/// </summary>
	public void SetHighLightUI(bool _bSet)
	{
		m_checkBoxBodyTab.SetHighLightUIInfo(_bSet, m_checkBoxBodyTab.isChecked);
		m_checkBoxSpoilerTab.SetHighLightUIInfo(_bSet, m_checkBoxSpoilerTab.isChecked);
		m_checkBoxWheelTab.SetHighLightUIInfo(_bSet, m_checkBoxWheelTab.isChecked);
		m_checkBoxBikeTab.SetHighLightUIInfo(_bSet, m_checkBoxBikeTab.isChecked);
		m_checkBoxCharacterTab.SetHighLightUIInfo(_bSet, m_checkBoxCharacterTab.isChecked);
		m_checkBoxRecipeTab.SetHighLightUIInfo(_bSet, m_checkBoxRecipeTab.isChecked);
		m_checkBoxElementTab.SetHighLightUIInfo(_bSet, m_checkBoxElementTab.isChecked);
	}
	
	private void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST(eTutorialInorderProgressType _eTutorialType, object _step)
	{
		if(_eTutorialType == eTutorialInorderProgressType.INORDER_PROGRESS_GARAGE)
		{
			
		}
	}
	#endregion
	#region Tab : Sort function
	/// <summary>
	/// Acts only on the three vehicle tabs, and on any other tab it returns without toggling.
	/// Example: right after the body tab opens, both flags are true. A press sets bClassSort to
	/// false, shows ClassArrow[1], and requests (BODY, false, true, false, -1).
	/// </summary>
	void SortClassBtn()
	{
		ZpInventory.VEHICLE_PARTS ePartsType;
		switch(this.currentItemCategoryTab)
		{
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY:
			ePartsType = ZpInventory.VEHICLE_PARTS.BODY;
			break;
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER:
			ePartsType = ZpInventory.VEHICLE_PARTS.SPOILER;
			break;
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL:
			ePartsType = ZpInventory.VEHICLE_PARTS.WHEEL;
			break;
		default:
			ePartsType = ZpInventory.VEHICLE_PARTS.BODY;
			return;
		}

		bClassSort	= !bClassSort;

		if(bClassSort)
		{
			ClassArrow[0].gameObject.SetActive(true);
			ClassArrow[1].gameObject.SetActive(false);
		}
		else
		{
			ClassArrow[0].gameObject.SetActive(false);
			ClassArrow[1].gameObject.SetActive(true);
		}

		// refresh grid
		// send UID.
		m_garageMng.RefreshGrid_VehicleItemSelectSort(ePartsType, bClassSort, bLevelSort, false, -1);
	}

	/// <summary>
	/// Mirrors SortClassBtn for the level flag and arrows. bClassSort is resent unchanged, so the
	/// last class direction is kept.
	/// </summary>
	void SortLevelBtn()
	{
		ZpInventory.VEHICLE_PARTS ePartsType;
		switch(this.currentItemCategoryTab)
		{
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY:
			ePartsType = ZpInventory.VEHICLE_PARTS.BODY;
			break;
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER:
			ePartsType = ZpInventory.VEHICLE_PARTS.SPOILER;
			break;
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL:
			ePartsType = ZpInventory.VEHICLE_PARTS.WHEEL;
			break;
		default:
			ePartsType = ZpInventory.VEHICLE_PARTS.BODY;
			return;
		}
		
		bLevelSort	= !bLevelSort;

		if(bLevelSort)
		{
			LevelArrow[0].gameObject.SetActive(true);
			LevelArrow[1].gameObject.SetActive(false);
		}
		else
		{
			LevelArrow[0].gameObject.SetActive(false);
			LevelArrow[1].gameObject.SetActive(true);
		}
		
		// refresh grid.
		// send UID.
		m_garageMng.RefreshGrid_VehicleItemSelectSort(ePartsType, bClassSort, bLevelSort, false, -1);
	}
	#endregion
}
