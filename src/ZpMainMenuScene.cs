/*
 * Runs the out-of-game main menu: it loads one prefab per top-level menu (lobby, garage, store,
 * tuning shop, mailbox) the first time it is needed, switches between them through SetMenuState,
 * and opens popups such as channel and game-mode selection. Awake registers event names and sets
 * the timing fields. Start launches a startup coroutine that fetches server data, fades the
 * screen, shows the lobby, waits out the tutorial and then polls for finished skill upgrades. A
 * menu change records prevState and menuState, hides the old menu, shows the new one and schedules
 * a fade. m_bChangingMenu blocks the Escape handling in Update until a FadeOut run ends.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;
public class ZpMainMenuScene : MonoBehaviour
{
    /// <summary>
    /// Time that CoroutineFadeIn and CoroutineFadeOut wait after starting the global fade; Awake
    /// sets it to 0.4, overriding the initializer and any serialized value.
    /// </summary>
    [HideInInspector]
    public float m_fDuration = 0.4f;
    [HideInInspector]
    public float m_fShowDelay = 0.4f;

    /// <summary>
    /// Delay before the fade after a menu change. Awake sets it to 0, so the store and tuning-shop
    /// case in CoroutineSetMenuState_PostProcess passes -0.02, which CoroutineFadeIn treats as no
    /// wait.
    /// </summary>
    [HideInInspector]
    public float m_fFadeInDelay = 0.2f;
    [HideInInspector]
    public float m_fFadeOutDelay = 0.05f;
    /// <summary>
    /// Length of every fade, and, plus 0.05 s, of each timed wait in CoroutineStartScene. Awake
    /// raises it from 0.25 to 0.4, so those waits last 0.45 s.
    /// </summary>
    [HideInInspector]
    public float m_fFadeDuration = 0.25f;

    /// <summary>
    /// Prefab names appended to zpPrefabLoadUtil path constants: menu names to kPathPrefabs in
    /// FirstLoadMenuPrefab, popup names to kPathPopPrefabs, and the tutorial name to kPathTutorial.
    /// </summary>
    const string kNameMenuLobby				= "prefabMainMenu(Lobby)";
	const string kNameMenuStore				= "prefabMainMenu(Store)";
    const string kNameMenuMyRoom			= "prefabMainMenu(Garage)";
    const string kNameMenuTuning			= "prefabMainMenu(Tuning)";
    const string kNameMenuMailBox			= "prefabMainMenu(Post)";
    const string kNameMenuUpgrade			= "prefabMainMenu(ItemUpgrade)";	
	const string kNameChannelSelect		= "prefabChannelSelect";
	const string kNameGameModeSelect		= "prefabGameModeSelect";
    const string kNameFriendsDialog         = "prefabFriends";
    const string kNameTutorialSystem = "prefabTutorialSystem";
    const string kNameExpertSkillDetail = "prefabExpertSkillDetail";
    const string kNameExpertSkillInfo = "prefabExpertSkillInfo";

    const string kNamePrefabPackageView     = "prefabItemPackageView";
    const string kNamePrefabSetItemView = "prefabSetItemView";

    /// <summary>
    /// The lobby, garage, store, tuning shop and mailbox fields stay null until FirstLoadMenuPrefab
    /// instantiates their prefabs. The popup fields below are filled by their own show or load
    /// methods.
    /// </summary>
    [HideInInspector]
    public ZpLobby Lobby;
    [HideInInspector]
    public ZpGarage MyRoom;
    [HideInInspector]
    public ZpStore Store;
    [HideInInspector]
    public ZpGUITuningShop GUITuningShop;
    [HideInInspector]
    public ZpItemUpgrade ItemUpgrade;
    [HideInInspector]
    public ZpPost MailBox;
    [HideInInspector]
	public ZpChannelSelect ChannelSelect;
    [HideInInspector]
	public ZpGameModeSelect GameModeSelect;
    [HideInInspector]
    public ZpFriendsListDialog FriendsDialog;
    [HideInInspector]
    public ZpExpertSkillDetail ExpertSkillDetail;
    [HideInInspector]
    public ZpExpertSkillInfo ExpertSkillInfo;

    /// <summary>
    /// Added as a component in Awake; each model-view method adds it again if the reference has
    /// become null.
    /// </summary>
    [HideInInspector]
    public ZpModelViewMode m_ModelViewMode;

    /// <summary>
    /// Channel picked for the next game, with NONE meaning no pick. It is static, so it outlives
    /// this scene object; ShowChannelSelect resets it and ShowGameModeSelectFromChannel sets it.
    /// </summary>
    public static KMChannelType m_SeletedChannel = KMChannelType.NONE;
    /// <summary>
    /// NULL is 0 and so the default of menuState, which lets the first SetMenuState(LOBBY) pass its
    /// same-state check and lets the post-process spot the startup entry. The _VEHICLE, _AVATAR and
    /// _DISNEY entries are sub-tabs that load the same prefab as their base menu. CHANNEL_SELECT
    /// and GAMEMODE_SELECT are only handed to the task bar in this class.
    /// </summary>
    public enum MENU
    {
        NULL = 0,
        LOBBY,
        MYROOM,
        MYROOM_VEHICLE,
        MYROOM_AVATAR,
        MYROOM_DISNEY,
        STORE,
        STORE_VEHICLE,
        STORE_AVATAR,
        STORE_DISNEY,
        TUNING_SHOP,
        WAITING_ROOM_TOGETHER,
        WAITING_ROOM_FRIEND,
        CHANNEL_SELECT,
        GAMEMODE_SELECT,
        FRIEND,
        GAMEMODELEAGUE,
    };
	
	
    /// <summary>
    /// Written only at the start of CoroutineSetMenuState_PostProcess, together with prevState.
    /// prevState keeps the replaced state so that the old menu can be hidden and the fade delay
    /// chosen.
    /// </summary>
    [HideInInspector]
    public MENU menuState;
    [HideInInspector]
    public MENU prevState;

    /// <summary>
    /// Found among this object's children in Start; ShowPostBox hands its camera to the mailbox.
    /// </summary>
    private UICamera	m_UICam;

    public static string m_strMainMenuSountPath = "GUI/Sound/_MENU_UI/";

    /// <summary>
    /// Builds a new Color value on every read.
    /// </summary>
    public Color m_LabelColor_BrightOrange
    {
        get
        {
            return new Color(1f, 0.87058824f, 0.011764706f);
        }
    }

    string m_strBGMName;
    public bool IsInLobby(){
        if(menuState == MENU.LOBBY){
            return true;
        }
        return false;
    }
    public bool IsInStore(){
        if( menuState == MENU.STORE ||  menuState == MENU.STORE_AVATAR || menuState == MENU.STORE_VEHICLE || menuState == MENU.STORE_DISNEY ){
            return true;
        }
        return false;
    }
    public bool InInTuning(){
        return menuState == MENU.TUNING_SHOP;
    }
    /// <summary>
    /// True only in a store state while an item is selected (its serial differs from
    /// ZpStore.CHECKED_ITTEM_ID_NULL) or the gacha dialog is open. Store is read only after
    /// IsInStore passes.
    /// </summary>
    public bool IsUseDefaultPaintInStore(){
        if( IsInStore() ){
            if( Store.getsetSelectdItemSN!=ZpStore.CHECKED_ITTEM_ID_NULL || Store.StoreManager.GachaDialog.is_open ){
                return true;
            }            
        }
        return false;
    }
    /// <summary>
    /// Store must already be loaded, because its tab manager is read before the state check.
    /// Returns true in any store state when the vehicle tab and its BODY parts category are both
    /// current.
    /// </summary>
    public bool IsInBodyStore(){
        ZpStore_StoreManager_ItemTypeCategoryTab tabmanager = Store.StoreManager.ItemTypeCategoryTab;
        if( menuState == MENU.STORE ||  menuState == MENU.STORE_AVATAR || menuState == MENU.STORE_VEHICLE ||  menuState == MENU.STORE_DISNEY){
            if( tabmanager.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE && tabmanager.VehiclePartsCategoryTab.getCurrentCategoryTab == ZpInventory.VEHICLE_PARTS.BODY)
                return true;
        }
        return false;
    }
    public bool IsInGarage(){
        if( menuState == MENU.MYROOM  || 
            menuState == MENU.MYROOM_VEHICLE || 
            menuState == MENU.MYROOM_AVATAR ||
            menuState == MENU.MYROOM_DISNEY
           ){
            return true;
        }
        return false;
    }
    /// <summary>
    /// Has the same precondition as IsInBodyStore. Returns true when the ETC tab is current with
    /// its PACKAGE category selected.
    /// </summary>
    public bool IsInStorePackageView(){
        ZpStore_StoreManager_ItemTypeCategoryTab tabmanager = Store.StoreManager.ItemTypeCategoryTab;
        if( menuState == MENU.STORE || menuState == MENU.STORE_AVATAR || menuState == MENU.STORE_VEHICLE || menuState == MENU.STORE_DISNEY){
            if( tabmanager.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.ETC && tabmanager.EtcTab.getCurrentCategoryTab == ZpStore_StoreManager_EtcCategoryTab.ETC_CATEGORY_TAB.PACKAGE)
                return true;
        }
        return false;
    }


    /// <summary>
    /// Loads the tutorial prefab at the scene root only when ZpGlobals has none, so an existing
    /// tutorial system is reused. The main-menu tutorial is started in either case.
    /// </summary>
    private void StartMainMenuTutorialSystem()
    {
        if (ZpGlobals.TutorialSystem == null)
        {
            ZpGlobals.TutorialSystem = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathTutorial + kNameTutorialSystem).GetComponent<ZpTutorialSystem>();
        }

        ZpGlobals.TutorialSystem.StartTutorial_MainMenu();
    }

    public MENU GetMenuState()
    {
        return menuState;
    }

    public MENU GetPrevMenuState()
    {
        return prevState;
    }

    public GameObject menu_object_;

    // 메뉴 전환 딜레이
    [HideInInspector]
    public float m_fHideDelay;
    [HideInInspector]
    public ZpGachaDialogBase m_GachaDialog;
    // 메뉴 전환 중
    private bool m_bChangingMenu;

    /// <summary>
    /// Set by the first completed CoroutineFadeOut, which at startup follows the loader-scene
    /// teardown; read through IsCompletedLoadMainMenu.
    /// </summary>
    private bool m_bMainMenuLoadComplete;

    // 메뉴 상태 셋
    public void SetMenuState(MENU menu)
    {		
        // Asking for the current state does nothing: no fade runs and m_bChangingMenu is not set.
        if( menu == menuState ){
            return;
        }

		// Cleared only at the end of CoroutineFadeOut, not by the state coroutine, so Escape stays
		// blocked until a FadeOut run completes. CoroutineStartScene supplies that run at startup.
		m_bChangingMenu = true;
        
        // Stopped and started by name, because StopCoroutine(string) only reaches coroutines
        // started with a string; a quick second change cancels the first one's pending fade-in.
        // StartCoroutine runs the coroutine up to its first yield at once, so menuState already
        // holds the new value when this method returns.
        StopCoroutine("CoroutineSetMenuState_PostProcess");
		StartCoroutine("CoroutineSetMenuState_PostProcess",menu);
    }
    [HideInInspector]
    GameObject menu_parent_;
    /// <summary>
    /// Cache of loaded menu controllers keyed by prefab type. It is static, but Awake replaces it
    /// with a new dictionary, so entries from an earlier instance of this scene do not carry over.
    /// </summary>
    static public Dictionary<zpMenu.eMenuPrefabType,MonoBehaviour> menu_control_list_;
    /// <summary>
    /// Loads a menu prefab on the first request only; later calls find the key and return.
    /// </summary>
    void CheckInListMenuPrefab(zpMenu.eMenuPrefabType type){
        if(!menu_control_list_.ContainsKey(type)){
            FirstLoadMenuPrefab(type);
        }
    }
    /// <summary>
    /// Instantiates the prefab under menu_parent_ and stores the controller both in its field and
    /// in the cache. It then points the prefab's UIAnchors at the menu camera and deactivates it,
    /// so a new menu stays hidden until its Show is called. Only the five listed types have a case.
    /// </summary>
    void FirstLoadMenuPrefab(zpMenu.eMenuPrefabType prefab_type){
		MonoBehaviour mono = null;
        switch(prefab_type){
            case zpMenu.eMenuPrefabType.MenuLobby:
                Lobby =  zpPrefabLoadUtil.PrefabLoad(menu_parent_ , zpPrefabLoadUtil.kPathPrefabs + kNameMenuLobby).GetComponent<ZpLobby>();		
                mono = Lobby;
                break;
            case zpMenu.eMenuPrefabType.MenuMyRoom:
                MyRoom =  zpPrefabLoadUtil.PrefabLoad(menu_parent_ , zpPrefabLoadUtil.kPathPrefabs + kNameMenuMyRoom).GetComponent<ZpGarage>();		
                mono = MyRoom;
                break;
            case zpMenu.eMenuPrefabType.MenuMailBox:
                MailBox =  zpPrefabLoadUtil.PrefabLoad(menu_parent_ , zpPrefabLoadUtil.kPathPrefabs + kNameMenuMailBox).GetComponent<ZpPost>();
                mono = MailBox;
                break;
            case zpMenu.eMenuPrefabType.MenuStore:
                Store =  zpPrefabLoadUtil.PrefabLoad(menu_parent_ , zpPrefabLoadUtil.kPathPrefabs + kNameMenuStore).GetComponent<ZpStore>();
                mono = Store;
                break;
            case zpMenu.eMenuPrefabType.MenuTuningShop:
                GUITuningShop =  zpPrefabLoadUtil.PrefabLoad(menu_parent_ , zpPrefabLoadUtil.kPathPrefabs + kNameMenuTuning).GetComponent<ZpGUITuningShop>();
                mono = GUITuningShop;
                break;
        }
        menu_control_list_.Add(prefab_type,mono);
		SetMenuCamera(menu_control_list_[prefab_type].gameObject, menu_parent_ , false);
		Debug.Log("Load Prefab : " + prefab_type.ToString() + "  " + menu_control_list_[prefab_type].ToString());
    }
	
	/// <summary>
	/// Takes the Camera from the object passed as camera (menu_parent_, the child named Camera) and
	/// assigns it to every UIAnchor under anchor. The active state is set inside the loop, so an
	/// anchor with no UIAnchor child keeps its state. If the Camera is missing, the method logs an
	/// error and changes nothing.
	/// </summary>
	private void SetMenuCamera(GameObject anchor, GameObject camera, bool is_anchor_active)
	{
		Camera cam = camera.GetComponent<Camera>();
		if ( cam == null ) {
			Debug.LogError("Main Menu Camera is Not Found");
			return;
		}
		
		Component[] anchors = anchor.transform.GetComponentsInChildren(typeof(UIAnchor));
		foreach ( UIAnchor child in anchors ) {
			child.uiCamera = cam;
			anchor.SetActive(is_anchor_active);
		}
	}    
    // get MainMenuControl
    private zpMenu.MainMenuControl GetMenuHandlerForMenuType(zpMenu.eMenuPrefabType type)
    {
        zpMenu.MainMenuControl handler = null;
        CheckInListMenuPrefab(type);
        // The cast goes through object, so the stored MonoBehaviour is checked against
        // MainMenuControl at run time; a component of another type throws InvalidCastException.
        handler = (zpMenu.MainMenuControl)(object)menu_control_list_[type];
        return handler;
    }

    /// <summary>
    /// Runs in two halves. Before the yield it records the states, hides the previous menu, closes
    /// popups, then loads the new menu, starts its BGM and shows it. After the frame ends it starts
    /// a fade-in whose delay depends on the menu left; an entry from NULL starts no fade here.
    /// </summary>
    IEnumerator CoroutineSetMenuState_PostProcess(MENU Menu)
    {
        prevState = menuState;
        menuState = Menu;

		HideOtherWindow(prevState);

		CloseAllDialog();
        switch(menuState) {
            case MENU.LOBBY:               	
                CheckInListMenuPrefab(zpMenu.eMenuPrefabType.MenuLobby);
                
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Lobby);
                // On the startup switch from NULL the lobby is not shown here; CoroutineStartScene
                // shows it after the loader fade.
                if ( prevState != MENU.NULL ) {
					Lobby.Show(true);
				}
                break;
            case MENU.MYROOM:
                CheckInListMenuPrefab(zpMenu.eMenuPrefabType.MenuMyRoom);     
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_MyRoom);                      
                // The bare MYROOM state opens the garage on its vehicle tab; the sub-tab states
                // below pass themselves through. The store cases follow the same pattern.
                MyRoom.Show(true, MENU.MYROOM_VEHICLE);
                break;
            case MENU.MYROOM_VEHICLE:
            case MENU.MYROOM_AVATAR:
            case MENU.MYROOM_DISNEY:
                CheckInListMenuPrefab(zpMenu.eMenuPrefabType.MenuMyRoom);
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_MyRoom);
                MyRoom.Show(true, menuState);
                break;
            case MENU.STORE:
                CheckInListMenuPrefab(zpMenu.eMenuPrefabType.MenuStore);
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Shop);
                Store.Show(true, MENU.STORE_VEHICLE);
                break;
            case MENU.STORE_VEHICLE:
            case MENU.STORE_AVATAR:
            case MENU.STORE_DISNEY:
                CheckInListMenuPrefab(zpMenu.eMenuPrefabType.MenuStore);
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Shop);
                Store.Show(true, menuState);
                break;
            case MENU.TUNING_SHOP:
                CheckInListMenuPrefab(zpMenu.eMenuPrefabType.MenuTuningShop);
                ZpOutGame_Sound_Control.PlayBGM(eSoundClipKey.eBGMSound_Tuning_Shop);
                GUITuningShop.Show(true);
                break;
        }

        yield return new WaitForEndOfFrame();

        // Example: leaving the store with m_fFadeInDelay at 0 gives FadeIn(-0.02, 0.4), which
        // fades at once because CoroutineFadeIn skips non-positive delays; other menus get
        // FadeIn(0, 0.4). STORE_DISNEY is not listed, so it takes the default.
        switch (prevState)
        {
            case MENU.NULL:
                break;
            case MENU.STORE:
            case MENU.STORE_VEHICLE:
            case MENU.STORE_AVATAR:
            case MENU.TUNING_SHOP:
                FadeIn(m_fFadeInDelay - 0.02f, m_fFadeDuration);
                break;
            default:
                FadeIn(m_fFadeInDelay, m_fFadeDuration);
                break;
        }
    }
	
	/// <summary>
	/// Hides the menu of the given state, using the vehicle sub-tab for the garage and the store.
	/// Each case dereferences its controller, which is loaded because a state is only entered after
	/// CheckInListMenuPrefab. NULL and popup-only states hide nothing.
	/// </summary>
	private void HideOtherWindow(MENU _Menu)
	{
        switch(_Menu) {
            case MENU.LOBBY:
                Lobby.Show(false);
                break;
            case MENU.MYROOM:
            case MENU.MYROOM_VEHICLE:
            
            case MENU.MYROOM_AVATAR:
            case MENU.MYROOM_DISNEY:
                MyRoom.Show(false, MENU.MYROOM_VEHICLE);
                break;
            case MENU.STORE:
            case MENU.STORE_VEHICLE:
            case MENU.STORE_AVATAR:
            case MENU.STORE_DISNEY:
                Store.Show(false, MENU.STORE_VEHICLE);
                break;
            case MENU.TUNING_SHOP:
                GUITuningShop.Show(false);
                break;
        }
    }
    /// <summary>
    /// Asks the global GUI to close all popups, passing false, and returns true only if none remain
    /// afterwards. With no global GUI it returns false; CoroutineSetMenuState_PostProcess ignores
    /// the result.
    /// </summary>
    public bool CloseAllDialog()
    {        
        if (ZpGlobals.GlobalGUI != null)
        {
            ZpGlobals.GlobalGUI.CloseAllPopup(false);
            return !ZpGlobals.GlobalGUI.IsExistPopup();
        }

        return false;
    }

    public void ShowItemUpgrade()
    {
    }

    public void ShowPostBox()
    {
        if (MailBox == null)
        {
            CheckInListMenuPrefab(zpMenu.eMenuPrefabType.MenuMailBox);

            if (MailBox != null)
            {
                // On the first call the mailbox is loaded, shifted by -50 along its local z and
                // deactivated; later calls reuse it.
                MailBox.transform.localPosition = new Vector3(MailBox.transform.localPosition.x, MailBox.transform.localPosition.y, MailBox.transform.localPosition.z - 50);
                NGUITools.SetActiveSelf(MailBox.gameObject, false);
            }
        }

        // The mailbox is shown only when the network is in use and ACTIVE: offline nothing
        // answers the post box.
        if (null == MailBox || !ZpGlobals.UsingNetwork || ZpGlobals.Network.GetNetState() != ZpNetworkManager.NetState.ACTIVE)
			return;

        // The mailbox gets the scene's UI camera. It is shown only once UpdatePost reports the
        // received posts loaded, through OnLoadPostComplete.
        MailBox.SetCamera(m_UICam.camera);
        ZpPostDataManager.UpdatePost(E_PostType.ePT_Received, OnLoadPostComplete);
    }

    void OnLoadPostComplete()
    {
        if (MailBox != null)
        {
            MailBox.Show(true);
        }
    }

    /// <summary>
    /// Acts as a toggle while the network is active. With no dialog, it sends the friends-popup
    /// request, passing this method as the callback, and loads the dialog inactive. With a dialog,
    /// it destroys it and clears the field.
    /// </summary>
    public void ShowFriendsDialog()
    {
        if (!ZpGlobals.UsingNetwork || ZpGlobals.Network.GetNetState() != ZpNetworkManager.NetState.ACTIVE)
            return;

        if (FriendsDialog == null)
        {
            if (ZpGlobals.UsingNetwork)
                ZpGlobals.Network.SendTCP_ShowFriendsPopup(ShowFriendsDialog);

            GameObject rootFriends = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameFriendsDialog);
            FriendsDialog = rootFriends.GetComponent<ZpFriendsListDialog>();

            NGUITools.SetActiveSelf(FriendsDialog.gameObject, false);
        }
        else
        {
            GameObject.Destroy(FriendsDialog.gameObject);
            FriendsDialog = null;
        }
    }

    /// <summary>
    /// Runs after Awake has built the menu cache and found menu_parent_, which the startup
    /// coroutine needs in order to load the lobby. When a player manager exists, the room data is
    /// reset to the default on each entry to the menu.
    /// </summary>
    void Start()
    {
        m_UICam = this.gameObject.GetComponentInChildren<UICamera>();
        StartCoroutine("CoroutineStartScene");

		if (!ZpGlobals.PlayerManagerIsNull())
			ZpGlobals.PlayerM.SetRoomData(ZpRoomData.CreateDefaultRoomData());
    }

    /// <summary>
    /// Startup sequence. It loads the lobby prefab, spreads requests over the next frames, waits
    /// for social data when online, switches to LOBBY, fades and tears down the loader scene, and
    /// shows the lobby. It then blocks until the main-menu tutorial is done, the task bar is shown
    /// and no popup is open, and only then starts the upgrade popup and the periodic upgrade check.
    /// Every wait is a poll with no timeout.
    /// </summary>
    IEnumerator CoroutineStartScene()
    {
        if ( ZpGlobals.UsingNetwork )
            ZpGlobals.Network.SendTCP_RqItemSaleEvent();

        CheckInListMenuPrefab( zpMenu.eMenuPrefabType.MenuLobby);
        yield return null;

        yield return null;
        yield return null;

        // The gauge is requested only when the stored bonus gacha points are zero or less.
        if ( ZpGlobals.PlayerM.BonusGachaGagePoint <= 0 && ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_GachaGuagePoint();
        }

        yield return null;

        if(ZpGlobals.UsingNetwork) {
			yield return StartCoroutine("CoroutineSocialInfoReceiveFromServer");
		}
		else {
			// Offline no track reward is had: the empty info, as after a failed request.
			ZpGlobals.PlayerM.RankingBaseInfo = new tagRankingBaseInfo(0, null);
		}

        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StopWaitingCircle();
        }

        ZpTaskBar.TaskBar().SetReplacingForMenuType(MENU.LOBBY);
        // menuState is still NULL here, so the switch goes through. The post-process finds the
        // lobby cached and starts the lobby BGM; because prevState is NULL, it neither shows the
        // lobby nor fades.
        SetMenuState(MENU.LOBBY);

        if (ZpGlobals.UsingNetwork && ZpGlobals.Network.IsUserKick)
        {
            // 강퇴
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
            ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
            ZpGlobalText.Instance.GetString("Room_After_Kick_Message"),
            ZpGlobalText.Instance.GetString("Notice"), string.Empty);

            // The flag is cleared after the dialog is created, so the kick message appears once.
            ZpGlobals.Network.IsUserKick = false;
        }

        PlayMainMenuBGM();

		if ( ZpCareerManager.UpdateValCareerRaceEnd() && ZpGlobals.UsingNetwork)
            ZpCareerManager.RequestCareerStageResultInfo();

        if (!ZpGlobals.GlobalGUIIsNull())
        {
            // FadeIn starts the global GUI's FadeOut. With the 0.4 s duration the wait below lasts
            // 0.45 s, so the loader scene is destroyed once that fade has had time to finish.
            FadeIn(0, m_fFadeDuration);
        }

        yield return new WaitForSeconds(m_fFadeDuration + 0.05f);

        if (!ZpGlobals.SceneManagerIsNull())
            StartCoroutine("CoroutineDestroyLoadScene");


		// This FadeOut run is the one that clears m_bChangingMenu and sets m_bMainMenuLoadComplete
		// m_fDuration later. It runs only when a global GUI exists.
		if ( !ZpGlobals.GlobalGUIIsNull() )			
			FadeOut(0, m_fFadeDuration);

        // The lobby first appears here, since the LOBBY switch above skipped Show for a NULL
        // previous state.
        Lobby.Show(true);			
		
        yield return new WaitForSeconds(m_fFadeDuration + 0.05f);
	    StartMainMenuTutorialSystem();
		
		// Two gates: the player flag for the finished main-menu tutorial, then the tutorial system
		// reporting no step in progress. Lobby popups wait for both.
		while ( !ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu )
			yield return null;

		while ( ZpGlobals.TutorialSystem.IsProgressingTutorialInMainMenu() )
			yield return null;

        Lobby.InitLobbyPopup();

        ZpGlobals.isAccessFirst = false;

        // ProcessUpgradePopup and the upgrade checker wait for the task bar to be visible and for
        // every popup to close, so the advice dialog is created only when no other popup is open.
        while( ZpTaskBar.TaskBar().IsShowState() == false )
        {
            yield return null;
        }

        while(ZpGlobals.GlobalGUI.IsExistPopup())
            yield return null;

        ProcessUpgradePopup();
        StartCoroutine("CoroutineCheckAllItemUpgrade");
    }

    /// <summary>
    /// Unregisters all event names for this object. It clears the scene manager's reference
    /// whenever that reference is set, so the manager does not keep a destroyed scene. Coroutines
    /// started here end with the component.
    /// </summary>
    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
            ZpGlobals.SceneM.MainMenuScene = null;
    }

    /// <summary>
    /// Handles only the Escape key release, and only after the global fade-in has ended and no menu
    /// change is in progress.
    /// </summary>
    void Update()
    {
		if ( ZpGlobals.GlobalGUI && ZpGlobals.GlobalGUI.IsFadeInEnd() == false ) {
			return;
		}						          

		const KeyCode BackGround = KeyCode.Escape;				
        if (!m_bChangingMenu && Input.GetKeyUp(BackGround))
        {
			// Escape is ignored until the main-menu tutorial is complete, while the lobby is
			// changing scene, and while a magic box cannot close.
			if ( !ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu  || Lobby.IsChangeScene() || (Lobby.MagicBox != null && !Lobby.MagicBox.IsClosePossible())) {
				return;
			}
			// With the model view open, Escape goes to ShowModelViewMode instead of the exit
			// dialog, and only when the model view allows a menu change.
			if( m_ModelViewMode.IsShow() )
			{
				if( m_ModelViewMode.IsPossibleChangeMenu() )
				{
					ShowModelViewMode();
				}
				return;
			}
			
			// Each menu decides whether Escape opens the exit dialog. The lobby, and any unlisted
			// state, opens it when a controller it checks is missing, or when neither the lobby
			// nor the garage has a skill effect open. The garage needs its right menu shown. The
			// store and tuning shop need a gacha dialog that allows a menu change.
			switch(menuState){
				case MENU.LOBBY :
				default:
					if( Lobby == null )
                    {
						ZpGlobals.GlobalGUI.CreateExitDialog();
					}
					else if( Lobby.m_rightMenu == null )
					{
						ZpGlobals.GlobalGUI.CreateExitDialog();
					}
					else if( MyRoom == null )
					{
						ZpGlobals.GlobalGUI.CreateExitDialog();
					}
					else{
						if( Lobby.m_rightMenu.IsShowState() && ! Lobby.IsOpenSkillEffect() && MyRoom == null)
                        {
							ZpGlobals.GlobalGUI.CreateExitDialog();
						}
						else if( Lobby.IsOpenSkillEffect() == false && MyRoom.IsOpenSkillEffect() == false  )
                        {
							ZpGlobals.GlobalGUI.CreateExitDialog();
						}						
					}
					break;
				case MENU.MYROOM:		
				case MENU.MYROOM_VEHICLE:
				case MENU.MYROOM_AVATAR:
                case MENU.MYROOM_DISNEY:
				{
					
					if(MyRoom.m_rightMenu.IsShowState())
                    {
						ZpGlobals.GlobalGUI.CreateExitDialog();
					}
				}
					break;
				case MENU.STORE:		
                case MENU.STORE_VEHICLE:		
                case MENU.STORE_AVATAR:
                case MENU.STORE_DISNEY:
				{
					if(Store.StoreManager.GachaDialog && Store.StoreManager.GachaDialog.IsPossibleChangeMenu()){
						ZpGlobals.GlobalGUI.CreateExitDialog();
					}					
				}
					break;
				case MENU.TUNING_SHOP :
				{
					if( GUITuningShop.m_TuningShopM.GachaDialog && GUITuningShop.m_TuningShopM.GachaDialog.IsPossibleChangeMenu()){
						ZpGlobals.GlobalGUI.CreateExitDialog();	
					}
				}
					break;
			}					   
        }         
    }
        
    /// <summary>
    /// Runs before Start and sets up what the rest depends on: the asset manager, the scene
    /// manager's back-reference (or a ZpLog component when no scene manager exists), event
    /// registrations, menu_parent_, a fresh menu cache and the timing values.
    /// </summary>
    void Awake()
    {
        ZpAssetManager.CreateIfNotExist(this.gameObject);

        if (!ZpGlobals.SceneManagerIsNull())
        {
            ZpGlobals.SceneM.MainMenuScene = this;
        }
        else
        {
            // ZpSceneManager Object 생성시 ZpLog도 생성된다.
            // 메인메뉴는 storeBootScene를 통해 넘어오지 않기 때문에 디버그용으로 초기화 시켜줌
            this.gameObject.AddComponent<ZpLog>();
            ZpLog.Normal(ZpLog.E_Category.ixbeTor, "AddComponent - ZpLog");
        }

        // Each name registered here matches a method of this class, so a renamed handler needs its
        // string changed with it. TutorialGameSelectShow is registered only when a play or career
        // tutorial is available or the scene manager forces tutorials.
        ZpEventListener.AddListener("OpenAppstoreReview", this);
        ZpEventListener.AddListener("CancelAppstoreReview", this);
        ZpEventListener.AddListener("ShowPostBox", this);
        ZpEventListener.AddListener("ShowFriendsDialog", this);
        ZpEventListener.AddListener("ShowItemUpgrade", this);
        ZpEventListener.AddListener("OpenFenretoCoupon", this);
        ZpEventListener.AddListener("OnShowExpertSkillGuide", this);
        ZpEventListener.AddListener("ShowGameModeSelectFromChannel", this);
        ZpEventListener.AddListener("CloseUpgrade", this);
        ZpEventListener.AddListener("SetGachaDialogForDragRotation", this);
        ZpEventListener.AddListener("ShowModelViewMode", this);
        ZpEventListener.AddListener("OnExpirationTransmission", this);
        ZpEventListener.AddListener("LobbyPopupSequenceEnd", this);
		ZpEventListener.AddListener("confirmedBuyTickets", this);
		ZpEventListener.AddListener("ShowPackageViewPopup", this);
		ZpEventListener.AddListener("SetItemTagInfo", this);
        ZpEventListener.AddListener("StartPartsUpgradeEffectCoroutine", this);
        ZpEventListener.AddListener("StartPartsSkillUpgradeEffectCoroutine", this);

		// 튜토리얼 모드 이어서 하기 or 새로 하기 선택 팝업에서 선택한 튜토리얼 모드로 게임 모드 선택 팝업 열기
		if (ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.PLAY_TUTORIAL) ||
			ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL) ||
            ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE)
                ZpEventListener.AddListener("TutorialGameSelectShow", this);

        // The child named Camera is both the parent of every menu prefab and the source of the
        // Camera given to their UIAnchors.
        menu_parent_ = ZpUtility.FindGameObjectByNameInChild(gameObject, "Camera");
        menu_control_list_ = new Dictionary<zpMenu.eMenuPrefabType,MonoBehaviour>();       
		menu_object_ = this.gameObject;
		
		// These assignments override the field initializers and any serialized values, so the
		// timing used at run time is set here.
		m_fDuration = 0.4f;
		m_fShowDelay = 0.4f;

		m_fHideDelay = 0.0f;

		m_fFadeInDelay = 0f;
		m_fFadeOutDelay = 0.05f;
		m_fFadeDuration = 0.4f;
		
		m_ModelViewMode = this.gameObject.AddComponent<ZpModelViewMode>();

		// The BGM name is read once from the localized text table; ChangeStateBGM plays or stops
		// that name.
		m_strBGMName = ZpGlobalText.Instance.GetString("MainMenuSceneBGM");
	}

    /// <summary>
    /// Reacts only in the lobby. Restarting by name keeps a single effect coroutine running, so a
    /// second upgrade cancels one still in progress.
    /// </summary>
    void StartPartsUpgradeEffectCoroutine(long _itemUID)
    {
        if(IsInLobby())
        {
            StopCoroutine("CoroutinePartsUpgradeEffect");
            StartCoroutine("CoroutinePartsUpgradeEffect", _itemUID);
        }
    }

    void StartPartsSkillUpgradeEffectCoroutine(long _itemUID)
    {
        if (IsInLobby())
        {
            StopCoroutine("CoroutinePartsSkillUpgradeEffect");
            StartCoroutine("CoroutinePartsSkillUpgradeEffect", _itemUID);
        }
    }

	/// <summary>
	/// Ends quietly if the item is not in the inventory or if its class and level have no enhance
	/// entry.
	/// </summary>
	IEnumerator CoroutinePartsUpgradeEffect(long _itemUID) {
        AldaRo.KMUserItem itemInfo;

        if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_itemUID, out itemInfo))
        {
            yield break;
        }

        tagStatEnhanceInfo upgradeInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)itemInfo.itemClass, itemInfo.upgradeLevel);
        
        if(upgradeInfo == null)
        {
            yield break;
        }                

        ZpTaskBar taskBar = ZpTaskBar.TaskBar();

        // The collider is taken and the effect shown only after the task bar is visible and the
        // model view is closed.
        while (taskBar.IsShowState() == false || taskBar.IsModelViewMode)
        {
            yield return null;
        }

        ZpGlobals.GlobalGUI.ActiveCollider(true);

        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)itemInfo.itemClass);
        // Maps upgrade progress onto effect levels 1 to ZpVehicleAurora.AURORA_MAXCOUNT. The float
        // cast avoids integer division: level 5 of max 10 gives t = 0.5, the midpoint between 1
        // and AURORA_MAXCOUNT, which the int cast then truncates. Mathf.Lerp clamps t to 0..1.
        int nUpgradeEffectLevel = (int)Mathf.Lerp(1, ZpVehicleAurora.AURORA_MAXCOUNT,((float)itemInfo.upgradeLevel / nMaxLevel));

        ZpEventListener.Broadcast("ShowVehicleUpgradeEffect", nUpgradeEffectLevel);

        GameObject objEffect = ZpGlobals.GlobalGUI.ShowCarPartsLevelUpgradeEffect();
                
        // Unity's overloaded null check turns true once the effect object is destroyed, so this
        // loop waits for the effect to finish.
        while (objEffect != null)
            yield return null;        

        yield return new WaitForSeconds(0.2f);

		// The collider is released only when no packet is awaited; otherwise this coroutine leaves
		// it active.
		if ( ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket() == false ) 
            ZpGlobals.GlobalGUI.ActiveCollider(false);
    }

    /// <summary>
    /// Same gating and collider handling as the parts effect, without the item lookup, the
    /// effect-level broadcast or the extra 0.2 s wait.
    /// </summary>
    IEnumerator CoroutinePartsSkillUpgradeEffect(long _itemUID)
    {  
        ZpTaskBar taskBar = ZpTaskBar.TaskBar();

        while (taskBar.IsShowState() == false || taskBar.IsModelViewMode)
        {
            yield return null;
        }

        ZpGlobals.GlobalGUI.ActiveCollider(true);

        GameObject objEffect = ZpGlobals.GlobalGUI.ShowCarPartsLevelUpgradeEffect();

        while (objEffect != null)
            yield return null;    

        if (ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket() == false)
            ZpGlobals.GlobalGUI.ActiveCollider(false);

    }

    /// <summary>
    /// Runs for the life of this component and is started once, at the end of startup. Every second
    /// it reads the inventory's skill-upgrade map of item key to tick value. When the task bar is
    /// shown and neither upgrade-confirm packet is pending, it sends a confirm for each item whose
    /// upgrade time has passed.
    /// </summary>
    IEnumerator CoroutineCheckAllItemUpgrade()
    {
        while(true)
        {
            yield return new WaitForSeconds(1.0f);

            // skillupgrade
            Dictionary<long, long> skillUpgradeItems = ZpGlobals.s_ScriptInventoryM.GetVehicleSkillUpgradeCheck;

            if (skillUpgradeItems.Count > 0 && ZpTaskBar.TaskBar().IsShowState() && ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket(C2SPacketEnum.CMD_PacketCSRqUpgradeConfirm) == false && ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillConfirm) == false)
            {
                foreach (KeyValuePair<long, long> item in skillUpgradeItems)
                {
                    // Entries with a value of 0 or less are skipped.
                    if (item.Value > 0)
                    {
                        // The server tick is synced under a per-item key built from
                        // SERVER_TICK_DIFF_SKILL and the item key. Only a positive elapsed value
                        // that IsItemUpgradeEnd accepts triggers the confirm request.
                        long lapsed = ZpItemUtil.SyncServerTimeTick(item.Value, "SERVER_TICK_DIFF_SKILL" + item.Key);

                        if (lapsed > 0 && ZpItemUtil.IsItemUpgradeEnd(lapsed))
                        {
                            ZpGlobals.Network.SendTCP_RqSkillUpgradeConfirm(item.Key);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys the loader scene's root and waits for the end of the frame, by which Unity has
    /// carried out the destroy. It then unloads track, character, vehicle and career assets and
    /// clears the prefab cache.
    /// </summary>
    IEnumerator CoroutineDestroyLoadScene()
    {
        if (ZpGlobals.SceneM.m_RootOfLoader)
        {
            Destroy(ZpGlobals.SceneM.m_RootOfLoader);
            ZpGlobals.SceneM.m_RootOfLoader = null;
        }

        yield return new WaitForEndOfFrame();

        if (ZpGlobals.AssetM)
        {
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.TRACK, false);
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.CHARACTER_P, false);
            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.VEHICLE, false);

            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.CHARACTER_D, false);

            ZpGlobals.AssetM.UnloadAsset(ZpAssetManager.KIND.CAREERMODE, false);
        }

        zpPrefabLoadUtil.ClearCache();
        yield break;
    }

    /// <summary>
    /// Refreshes the current menu's task UI. States not listed, including the Disney sub-tabs,
    /// refresh no menu but still broadcast OnRefreshMagicPoint.
    /// </summary>
    public void TaskBar_RefreshUI()
    {
        switch (menuState)
        {
            case MENU.LOBBY:
                Lobby.TaskUI_Refresh();
                break;
            case MENU.MYROOM:
            case MENU.MYROOM_VEHICLE:
            case MENU.MYROOM_AVATAR:
                MyRoom.TaskUI_Refresh();
                break;
            case MENU.STORE:
            case MENU.STORE_VEHICLE:
            case MENU.STORE_AVATAR:
                Store.TaskUI_Refresh();
                break;
            case MENU.TUNING_SHOP:
                GUITuningShop.TaskUI_Refresh();
                break;
        }

        ZpEventListener.Broadcast("OnRefreshMagicPoint");
    }

    /// <summary>
    /// Stops whatever sound is current before playing GetAffect, then marks GetAffect as the
    /// current sound.
    /// </summary>
    public void PlayGetSkillSound()
    {
        Debug.Log("ZpMainMenuScene::PlayGetSkillSound() sound play");
        ZpSoundControlManager.StopCurrentSound();
        ZpSoundControlManager.PlaySound(false, "GetAffect");
        ZpSoundControlManager.SetCurrentPlaySound();
    }

    public void PlayMainMenuBGM()
    {
    }

    /// <summary>
    /// Setting.ON plays the BGM named in Awake; any other value stops it.
    /// </summary>
    public void ChangeStateBGM(Setting state)
    {
        if (state == Setting.ON)
            ZpSoundControlManager.PlayBGMSound(m_strBGMName, true);
        else
            ZpSoundControlManager.Stop(m_strBGMName);
    }

    public void OpenFenretoCoupon()
    {
    }

    /// <summary>
    /// Reports the review as done to the server before opening the platform's review page;
    /// CancelAppstoreReview reports false instead.
    /// </summary>
    public void OpenAppstoreReview()
    {
        ZpGlobals.Network.SendTCP_Review_Done(true);
        ZpSingleton<PlatformManager>.instance.OpenReview();
    }

    public void CancelAppstoreReview()
    {
        ZpGlobals.Network.SendTCP_Review_Done(false);
    }

    /// <summary>
    /// Reads the last race rank once and resets it to 0 at once, so each result is considered at
    /// most once. Ranks 3, 4 and 255 open the advise-upgrade dialog when the player can afford the
    /// cheapest next part upgrade from GetNeedPrice_Upgrade.
    /// </summary>
    void ProcessUpgradePopup()
    {
        int LastRank = ZpGlobals.PlayerM.LastRank;
        ZpGlobals.PlayerM.LastRank = 0;
        switch( LastRank ){
            case 3:
            case 4:
            case 255: //0255 포기       
                if( ZpItemUtil.CheckEnoughGameMoney(GetNeedPrice_Upgrade(),true) ){
                    if(UnityEngine.Random.Range(0,1) <= 1 ){
                        ZpPopupDialogBase.m_bForceStartClickPos = true;
                        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.AdviseUpgradePopupDialog, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, string.Empty, string.Empty, string.Empty);
                    
                    }
                }
                break;
        }        
    }

    /// <summary>
    /// Returns at once when the network is in use but has no manager. Otherwise it clears any
    /// channel choice and runs the show or hide with a 0.15 s task-bar transition.
    /// </summary>
    public void ShowChannelSelect(bool isShow)
    {
        if (ZpGlobals.UsingNetwork && null == ZpGlobals.Network)
            return;

        m_SeletedChannel = KMChannelType.NONE;
        if( isShow ){
            StartCoroutine( CoroutineShowChannelSelect(isShow, 0.15f));
        }else{
            StartCoroutine( CoroutineShowChannelSelect(isShow, 0.15f));
        }
    }

    /// <summary>
    /// Hides the task bar and waits for its transition. It then points the bar at CHANNEL_SELECT or
    /// back to the garage or lobby, and loads the channel popup if needed. Finally it shows the bar
    /// again, unless a channel was chosen in the meantime.
    /// </summary>
    IEnumerator CoroutineShowChannelSelect(bool _bShow, float _fDuration)
    {
        // Read before the wait: whether a game-mode popup exists decides whether a new channel
        // popup starts centred or at the click position.
        bool bPrevGameMode = GameModeSelect != null;
        ZpTaskBar.TaskBar().Show(false, _fDuration, 0.0f, null, ZpTaskBar.TaskBar().gameObject, ZpTaskBar.TaskBar().m_strHideFinishedCallFunction);

        yield return new WaitForSeconds(_fDuration);
        if( IsInGarage() ){
            ZpTaskBar.TaskBar().SetReplacingForMenuType(_bShow ? MENU.CHANNEL_SELECT : MENU.MYROOM);
        }else{
            ZpTaskBar.TaskBar().SetReplacingForMenuType(_bShow ? MENU.CHANNEL_SELECT : MENU.LOBBY);
        }

        if( _bShow ){
            if( ChannelSelect == null ){
                if (bPrevGameMode)
                    ZpPopupDialogBase.m_bForceStartCenter = true;
                else
                    ZpPopupDialogBase.m_bForceStartClickPos = true;

                ChannelSelect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameChannelSelect).GetComponent<ZpChannelSelect>();                
            }            

            ZpEventListener.Broadcast("SetChannelSelectGoLobbyButtonEvent");
        }

        // A channel chosen during the wait through ShowGameModeSelectFromChannel leaves the task
        // bar hidden. The game-mode coroutine then skips its own hide, because m_SeletedChannel is
        // no longer NONE.
        if ( m_SeletedChannel == KMChannelType.NONE )
        {
            ZpTaskBar.TaskBar().Show(true, _fDuration);
            ZpTaskBar.TaskBar().SetButtonEnable(true);
        }
    }

    /// <summary>
    /// Closes the channel popup, records the channel and opens game-mode selection in multi mode,
    /// which waits 0.2 s before its task-bar work.
    /// </summary>
    public void ShowGameModeSelectFromChannel(KMChannelType _Channel, SolleNixMode Mode)
    {
        if (ChannelSelect)
        {
            ChannelSelect.PressButton_Close();
        }
        m_SeletedChannel = _Channel;
        ShowGameModeSelect(true, true, Mode);
    }

	public void ShowGameModeSelect(bool isShow, bool bMulti = false, SolleNixMode Mode = SolleNixMode.NONE)
    {
		if(!bMulti && m_SeletedChannel == KMChannelType.NONE)
			m_SeletedChannel = KMChannelType.NONE;

        if (isShow)
        {
            StartCoroutine(CoroutineShowHideGameModeSelect(true, bMulti,0.15f, Mode));
        }else{
            StartCoroutine(CoroutineShowHideGameModeSelect(false, bMulti, 0.15f, Mode));
        }
    }

	/// <summary>
	/// Opening in multi mode first waits 0.2 s. The task bar is hidden only when no channel is
	/// selected, since coming from channel select it is already hidden. It is shown again at the
	/// end in every case.
	/// </summary>
	IEnumerator CoroutineShowHideGameModeSelect(bool _bShow, bool bMulti, float _fDuration, SolleNixMode speedmode)
    {
        if (_bShow && bMulti)
        {
            yield return new WaitForSeconds(0.2f);
        }
        if (m_SeletedChannel == KMChannelType.NONE)
        {
            ZpTaskBar.TaskBar().Show(false, _fDuration, 0.0f, null, null, ZpTaskBar.TaskBar().m_strHideFinishedCallFunction);
            yield return new WaitForSeconds(_fDuration);
        }
        // In the garage the task bar is set to CHANNEL_SELECT or LOBBY. Elsewhere, on open every
        // mode uses GAMEMODE_SELECT. On close the league modes return to CHANNEL_SELECT and every
        // other mode returns to LOBBY.
        if( IsInGarage() ){
            ZpTaskBar.TaskBar().SetReplacingForMenuType(_bShow ? MENU.CHANNEL_SELECT : MENU.LOBBY);
        }else{
            switch (speedmode)
            {
                case SolleNixMode.ITEM:
                case SolleNixMode.SPEED:
                case SolleNixMode.ITEMTEAM:
                case SolleNixMode.PRACTICE:
                case SolleNixMode.TIMEATTACK:
                    ZpTaskBar.TaskBar().SetReplacingForMenuType(_bShow ? MENU.GAMEMODE_SELECT : MENU.LOBBY);
                    break;
                case SolleNixMode.LEAGUE_ITEM:
                case SolleNixMode.LEAGUE_SPEED:
                    ZpTaskBar.TaskBar().SetReplacingForMenuType(_bShow ? MENU.GAMEMODE_SELECT : MENU.CHANNEL_SELECT);
                    break;
                case SolleNixMode.GRANDPRIX_ITEM:
                case SolleNixMode.GRANDPRIX_SPEED:
                case SolleNixMode.CAREER:
                    ZpTaskBar.TaskBar().SetReplacingForMenuType(_bShow ? MENU.GAMEMODE_SELECT : MENU.LOBBY);
                    break;
                default:
                    ZpTaskBar.TaskBar().SetReplacingForMenuType(_bShow ? MENU.GAMEMODE_SELECT : MENU.LOBBY);
                    break;
            }
        }
        if (_bShow)
        {
            // The popup is loaded once and kept; SetGameMode is called on every open with the
            // multi flag and the mode.
            if(GameModeSelect == null){
    			GameModeSelect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameGameModeSelect).GetComponent<ZpGameModeSelect>();
            }
			if(GameModeSelect){
				GameModeSelect.SetGameMode( bMulti, speedmode );
			}
        }

        ZpTaskBar.TaskBar().Show(true, _fDuration);
        ZpTaskBar.TaskBar().SetButtonEnable(true);
    }

    /// <summary>
    /// Returns the cheapest next-level price among equipped parts from BODY up to, but not
    /// including, ENGINE_PART. A part counts only if it has an enhance entry, a price entry, and a
    /// level below its class's max. Returns 0 when no part qualifies. Example: parts whose next
    /// levels cost 300 and 200 give 200.
    /// </summary>
    private int GetNeedPrice_Upgrade()
    {
        int needprice = 0;
        AldaRo.KMUserItem itemInfo;
        for (ZpInventory.VEHICLE_PARTS i = ZpInventory.VEHICLE_PARTS.BODY; i < ZpInventory.VEHICLE_PARTS.ENGINE_PART; ++i)
        {
            if (ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(i, out itemInfo))
            {
                tagStatEnhanceInfo statInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)itemInfo.itemClass, itemInfo.upgradeLevel);
                tagPartsUpgradePriceInfo priceInfo;

                if (statInfo != null && ZpGlobals.s_ScriptCSVDataPool.IfPartsUpgradePriceInfo.TryGetValue(itemInfo.itemId, out priceInfo))
                {
                    int maxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)itemInfo.itemClass);
                    if (itemInfo.upgradeLevel < maxLevel)
                    {
                        // The price is read at index upgradeLevel + 1, the level the part would
                        // reach; the max-level check above keeps that index within the levels the
                        // class defines.
                        int price = priceInfo.LevelUpPrice[itemInfo.upgradeLevel + 1].Value;
                        if (needprice == 0)
                        {
                            needprice = price;
                        }
                        else
                        {
                            needprice = Math.Min(price, needprice);
                        }
                    }
                }
            }
        }
        return needprice;
    }

    /// <summary>
    /// Loads a new expert-skill detail popup on every call and initializes it with the info and the
    /// current menu state. The field is overwritten; the previous popup is not destroyed.
    /// </summary>
    void OnShowExpertSkillGuide(ExpertSkillInfo info)
    {
        ExpertSkillDetail = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameExpertSkillDetail).GetComponent<ZpExpertSkillDetail>();

        if (ExpertSkillDetail)
        {
            ExpertSkillDetail.Initialize(info, menuState);
        }
    }

    /// <summary>
    /// Loads the info panel once and, on later calls, only moves it under the new parent. Its local
    /// position and show/hide Y are set on every call, so reparenting, which keeps the world
    /// position, does not leave it misplaced.
    /// </summary>
    public ZpExpertSkillInfo LoadExpertSkillInfo(GameObject _Parent)
    {
        if (ExpertSkillInfo == null)
        {
            ExpertSkillInfo = zpPrefabLoadUtil.PrefabLoad(_Parent, zpPrefabLoadUtil.kPathPopPrefabs + kNameExpertSkillInfo).GetComponent<ZpExpertSkillInfo>();
            
        }
        else
        {
            ExpertSkillInfo.transform.parent = _Parent.transform;
        }
        ExpertSkillInfo.transform.localPosition = new Vector3(-587f, 90f, -1f);
        
        ExpertSkillInfo.SetShowHidePosY(90.0f);
        return ExpertSkillInfo;
    }

    /// <summary>
    /// FadeIn and FadeOut start their coroutines without stopping earlier ones, so fades started
    /// close together can overlap.
    /// </summary>
    public void FadeIn(float _fDelay, float _fTime)
    {
        StartCoroutine( CoroutineFadeIn(_fDelay, _fTime) );
    }

    public void FadeOut(float _fDelay, float _fTime)
    {
        StartCoroutine( CoroutineFadeOut(_fDelay, _fTime) );
    }


    /// <summary>
    /// Waits only for a positive delay, then calls the global GUI's FadeOut. Nothing follows the
    /// closing m_fDuration wait.
    /// </summary>
    IEnumerator CoroutineFadeIn(float _fDelay, float _fTime)
    {
        if (_fDelay > 0)
            yield return new WaitForSeconds(_fDelay);

        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.FadeOut(_fTime);
        }

        yield return new WaitForSeconds(m_fDuration);        
    }

    /// <summary>
    /// Mirror of CoroutineFadeIn that calls the global GUI's FadeIn. After m_fDuration (0.4 s from
    /// Awake) it clears m_bChangingMenu and marks the menu loaded, which re-enables Escape
    /// handling.
    /// </summary>
    IEnumerator CoroutineFadeOut(float _fDelay, float _fTime)
    {
        if (_fDelay > 0)
            yield return new WaitForSeconds(_fDelay);

        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.FadeIn(_fTime);
        }
        

        yield return new WaitForSeconds(m_fDuration);        
        m_bChangingMenu = false;
        m_bMainMenuLoadComplete = true;
    }

    /// <summary>
    /// Resets the upgrade manager's coroutine flag when an ItemUpgrade is set, turns both kinds of
    /// notification back on and releases the collider.
    /// </summary>
    void CloseUpgrade()
    {
        if (ItemUpgrade)
        {
            ItemUpgrade.ItemUpgradeManager.m_bChangeCoroutine = false;
        }
        ZpNotification.SetEnableShowNoti(true);
        ZpRewardNotification.SetEnableShowNoti(true);
        ZpGlobals.GlobalGUI.ActiveCollider(false);
    }

    void SetGachaDialogForDragRotation(ZpGachaDialogBase _GachaDialog)
    {
        m_GachaDialog = _GachaDialog;
    }

    #region ModelView
    /// <summary>
    /// Both values are kept across calls and copied into the model view on every ShowModelViewMode;
    /// ShowModelViewMode_MyModel clears the social info before showing.
    /// </summary>
    bool m_IsModelViewRestore = false;
    ZpPlayerManager.ZpSocialUser m_SocialInfo = null;
    public void setModelViewRestore(bool isRestore)
    {
        m_IsModelViewRestore = isRestore;
    }
    public void setSocialInfoForModelView(ZpPlayerManager.ZpSocialUser socialInfo)
    {
        m_SocialInfo = socialInfo;
    }
    /// <summary>
    /// Shows the model view only when it, the tuning shop and the store all allow a menu change.
    /// Opening from the lobby while the view is hidden first broadcasts a position update and
    /// releases the notice messages. All popups are hidden before Show.
    /// </summary>
    public void ShowModelViewMode()
    {
        
        if (m_ModelViewMode == null)
        {
            m_ModelViewMode = this.gameObject.AddComponent<ZpModelViewMode>();
        }
        if(m_ModelViewMode.IsPossibleChangeMenu() && IsPossibleChangeMenuForGUITuningShop() && IsPossibleChangeMenuForStore())
        {
            if(m_ModelViewMode.IsShow()==false && IsInLobby())
            {
                ZpEventListener.Broadcast("UpdateModelViewPosition");
                ZpEventListener.Broadcast("ReleaseWholeNoticeMessageList");
            }
            ZpGlobals.GlobalGUI.HideAllPopup();

		    m_ModelViewMode.setRestore(m_IsModelViewRestore);
            m_ModelViewMode.setSocialInfo(m_SocialInfo);	
            m_ModelViewMode.Show();
        }
    }

    /// <summary>
    /// With no tuning shop loaded this allows the change; otherwise its gacha dialog must be
    /// inactive and must allow a menu change.
    /// </summary>
    private bool IsPossibleChangeMenuForGUITuningShop()
    {
        if (GUITuningShop != null)
        {
            if(ZpUtility.GetActive(GUITuningShop.m_TuningShopM.GachaDialog.gameObject) == false &&
            GUITuningShop.m_TuningShopM.GachaDialog.IsPossibleChangeMenu() )
            {
                return true;
            }

            return false;
        }

        return true;
    }
    /// <summary>
    /// Same rule for the store, which in addition must not be on the ETC tab.
    /// </summary>
    private bool IsPossibleChangeMenuForStore()
    {
        if (Store != null)
        {
            if (ZpUtility.GetActive(Store.StoreManager.GachaDialog.gameObject) == false &&
                Store.StoreManager.GachaDialog.IsPossibleChangeMenu() &&
                Store.StoreManager.ItemTypeCategoryTab.getCurrentItemType != ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.ETC)
            {
                return true;
            }

            return false;
        }

        return true;
    }

    public void ShowModelViewMode_MyModel()
    {
        if (m_ModelViewMode == null)
        {
            m_ModelViewMode = this.gameObject.AddComponent<ZpModelViewMode>();
        }

        m_SocialInfo = null;

        ShowModelViewMode();
    }

    /// <summary>
    /// Forwards the menus to move along with their position arrays. The task bar's positions go in
    /// a two-element array, show position first and hide position second.
    /// </summary>
    public void SetModelViewMoveObject(GameObject _bottomMenu, GameObject _rightMenu, GameObject _leftMenu, Vector3[] _arrayBottomMenuPos, Vector3[] _arrayRightMenuPos, Vector3[] _arrayLeftMenuPos, GameObject[] _arrayFadeInOutObj = null)
    {
        if (m_ModelViewMode == null)
        {
            m_ModelViewMode = this.gameObject.AddComponent<ZpModelViewMode>();
        }

        m_ModelViewMode.SetMoveObject(ZpTaskBar.TaskBar().MoveTaskBar, _bottomMenu, _rightMenu, _leftMenu, new Vector3[] { ZpTaskBar.TaskBar().m_ShowPos, ZpTaskBar.TaskBar().m_HidePos }, _arrayBottomMenuPos, _arrayRightMenuPos, _arrayLeftMenuPos, _arrayFadeInOutObj);
    }
    #endregion

    public bool IsCompletedLoadMainMenu()
    {
        return m_bMainMenuLoadComplete;
    }

    private void OnExpirationTransmission()
    {
        ZpEventListener.Broadcast("OnShowPopupRepurchase");
    }

    void LobbyPopupSequenceEnd()
    {
		
    }
	
	void confirmedBuyTickets(KMChannelType channel)
	{
		Debug.Log("confirmedBuyTickets");
		ZpGlobals.Network.SendTCP_ChannelTicketBuy(channel);
	}
	
	/// <summary>
	/// Loads a fresh package or set-item view on each call. Both prefabs are read as
	/// ZpItemPackageView, and the view is shown only if that component is present.
	/// </summary>
	private void ShowPackageViewPopup(bool _bPackage, int[] _arrayItemID)
	{
		GameObject PackageObj;
		
		if(_bPackage)
		{
			PackageObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabPackageView);
		}
		else
		{
			PackageObj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabSetItemView);
		}	

		ZpItemPackageView PackageView = PackageObj.GetComponent<ZpItemPackageView>();
		
		if (PackageView)
        {
			PackageView.Show(_arrayItemID);
        }
	}

    /// <summary>
    /// Applies the sale event's tags to shop data. Shared tags built from the main tag and main
    /// discount go onto every vehicle part, Disney avatar item, package and VIP item. An item
    /// listed in the event also gets its own tags at its own discount rate.
    /// </summary>
    void SetItemTagInfo(PacketCSRsItemSaleEvent _info)
    {
        List<tagGoodsTagInfo> deliverytags = new List<tagGoodsTagInfo>();

        tagGoodsTagInfo tempinfo;
        tempinfo = new tagGoodsTagInfo();
        // The main tag string is first checked as a whole. Only if that yields a type are its
        // lowercased characters read one by one; each one that maps to a type is kept, all with
        // the main discount.
        tempinfo.SetGoodsTagType(_info.mainTag);

        if (tempinfo.tagType != eGoodsTagType.NONE)
        {
            char[] temptags = _info.mainTag.ToLower().ToCharArray();
            for (int i = 0; i < temptags.Length; ++i)
            {
                tagGoodsTagInfo temptag = new tagGoodsTagInfo(_info.mainDC);
                temptag.SetGoodsTagType(temptags[i]);

                if (temptag.tagType != eGoodsTagType.NONE)
                {
                    deliverytags.Add(temptag);
                }
            }
        }

        // A positive main discount adds one SALE tag on top. For example, mainDC 20 adds a SALE
        // tag carrying 20 even when the main tag yields no type.
        if (_info.mainDC > 0)
        {
            tagGoodsTagInfo temptag = new tagGoodsTagInfo(_info.mainDC);
            temptag.tagType = eGoodsTagType.SALE;
            deliverytags.Add(temptag);
        }

        ZpCSVShopItemInfo ShopItemInfoTable = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo;
        // Copies the event's item list, so matched items can be removed without touching the
        // packet. Each sale item goes to the first list entry whose ID matches, vehicle parts
        // first, and is then dropped, so it is matched at most once across all lists.
        List<AldaRo.KMShopItem> saleitems = new List<AldaRo.KMShopItem>(_info.items);
        

        // Parts lists are fetched for VEHICLE_PARTS values 1 through MAX_COUNT, as i + 1 is
        // passed. Per-item tag characters are added without the NONE check used for the main tag.
        for (int i = 0; i < (int)ZpCSVShopItemInfo.VEHICLE_PARTS.MAX_COUNT; ++i)
        {
            List<tagShopItemInfo> partslist = ShopItemInfoTable.GetVehiclePartsItemList((ZpCSVShopItemInfo.VEHICLE_PARTS)i + 1);
            for (int j = 0; j < partslist.Count; ++j)
            {
                partslist[j].AddGoodsTagInfo(deliverytags.ToArray());

                for (int k = 0; k < saleitems.Count; ++k)
                {
                    if (partslist[j].ItemID == saleitems[k].itemID)
                    {
                        char[] temptags = saleitems[k].tag.ToLower().ToCharArray();

                        for (int l = 0; l < temptags.Length; ++l)
                        {
                            tagGoodsTagInfo temptag = new tagGoodsTagInfo(saleitems[k].discountRate);
                            temptag.SetGoodsTagType(temptags[l]);

                            partslist[j].AddGoodsTagInfo(temptag);                                                        
                        }

                        // Removing and then breaking at once means the index k is never used after
                        // the list shrinks.
                        saleitems.Remove(saleitems[k]);
                        break;
                    }
                }
            }
        }

        List<tagShopItemInfo> disney = ShopItemInfoTable.GetAvatarItemList(BMAvatarClass.DISNEY);
        for (int i = 0; i < disney.Count; ++i)
        {
            disney[i].AddGoodsTagInfo(deliverytags.ToArray());

            for (int j = 0; j < saleitems.Count; ++j)
            {
                if (disney[i].ItemID == saleitems[j].itemID)
                {
                    char[] temptags = saleitems[j].tag.ToLower().ToCharArray();

                    for (int k = 0; k < temptags.Length; ++k)
                    {
                        tagGoodsTagInfo temptag = new tagGoodsTagInfo(saleitems[j].discountRate);
                        temptag.SetGoodsTagType(temptags[k]);

                        disney[i].AddGoodsTagInfo(temptag);
                    }

                    saleitems.Remove(saleitems[j]);
                    break;
                }
            }
        }

        List<tagPackageItemInfo> packages = ShopItemInfoTable.GetPackageItemList();
        for (int i = 0; i < packages.Count; ++i)
        {
            packages[i].AddGoodsTagInfo(deliverytags.ToArray());

            for (int j = 0; j < saleitems.Count; ++j)
            {
                // Packages are matched by PackageID rather than ItemID.
                if (packages[i].PackageID == saleitems[j].itemID)
                {
                    char[] temptags = saleitems[j].tag.ToLower().ToCharArray();

                    for (int k = 0; k < temptags.Length; ++k)
                    {
                        tagGoodsTagInfo temptag = new tagGoodsTagInfo(saleitems[j].discountRate);
                        temptag.SetGoodsTagType(temptags[k]);

                        packages[i].AddGoodsTagInfo(temptag);
                    }

                    saleitems.Remove(saleitems[j]);
                    break;
                }
            }
        }

        List<tagVIPShopItem> vipitems = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPShopItemList();
        for (int i = 0; i < vipitems.Count; ++i)
        {
            // VIP entries carry their shop data in itemInfo, which receives the tags.
            vipitems[i].itemInfo.AddGoodsTagInfo(deliverytags.ToArray());

            for (int j = 0; j < saleitems.Count; ++j)
            {
            if (vipitems[i].itemInfo.ItemID == saleitems[j].itemID)
                {
                    char[] temptags = saleitems[j].tag.ToLower().ToCharArray();

                    for (int k = 0; k < temptags.Length; ++k)
                    {
                        tagGoodsTagInfo temptag = new tagGoodsTagInfo(saleitems[j].discountRate);
                        temptag.SetGoodsTagType(temptags[k]);

                        vipitems[i].itemInfo.AddGoodsTagInfo(temptag);
                    }

                    saleitems.Remove(saleitems[j]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// SocialInfo 정보 서버에서 받아오기
    /// 
    /// CareerModeViewer에서 CareerRanking정보를 받아오지 못하고 확인하는 경우가 있어서 추가
    /// </summary>
    IEnumerator CoroutineSocialInfoReceiveFromServer()
    {
        // Requests the friends list only when it is not already updated, then polls every frame
        // until the flag is set. The ranking request follows the same pattern, keyed on a null
        // reward dictionary. Neither wait has a timeout, so startup stays here until both arrive.
        // The career episode time request is sent last, without waiting.
        if (!ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd)
        {
            ZpGlobals.Network.SendTCP_GetGameFriendsList(false);            
        }

        while (!ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd)
        {
            yield return null;
        }

        if (ZpGlobals.PlayerM.RankingBaseInfo.dicTrackRewardInfo == null)
        {
            ZpGlobals.Network.SendTCP_RqRankingTrackListWithRewardInfo();  
        }

        while (ZpGlobals.PlayerM.RankingBaseInfo.dicTrackRewardInfo == null)
        {
            yield return null;
        }

        ZpGlobals.Network.SendTCP_CareerModeAbleOpenEpisodRemainTime();
    }

    /// <summary>
    /// Returns true at most once per raised flag. On a local-area connection with
    /// m_WifiMessageVisible set, it clears the flag and shows the WifiConnect message for 3 s;
    /// every other case returns false.
    /// </summary>
    public bool CheckNetworkState()
	{
		if( Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork && ZpGlobals.SceneM.m_WifiMessageVisible ) {
			ZpGlobals.SceneM.m_WifiMessageVisible = false;
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("WifiConnect"), 3f);
			return true;
		}

		return false;
	}

    /// <summary>
    /// Opens game-mode selection in tutorial mode. Unlike CoroutineShowHideGameModeSelect it does
    /// not wait between hiding and showing the task bar, and it hides the bar only when no channel
    /// is selected.
    /// </summary>
    void TutorialGameSelectShow()
    {
        float fDuration = 0.5f;

        if (m_SeletedChannel == KMChannelType.NONE)
        {
            ZpTaskBar.TaskBar().Show(false, fDuration);
        }

        ZpTaskBar.TaskBar().SetReplacingForMenuType( MENU.GAMEMODE_SELECT );

        if (GameModeSelect == null)
        {
            GameModeSelect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameGameModeSelect).GetComponent<ZpGameModeSelect>();
        }

        if (GameModeSelect)
        {
            GameModeSelect.SetGameMode(false, SolleNixMode.TUTORIAL);
        }

        ZpTaskBar.TaskBar().Show(true, fDuration);
        ZpTaskBar.TaskBar().SetButtonEnable(true);
    }
}
