/*
 * Tracks which top-level store tab is current and switches the tab masks and sub-category panels
 * to match. A tab press returns early if that tab is already current, otherwise clears the pressed
 * tab's mask, sets most of the other masks, and starts CoroutinePressCheckBox. The coroutine
 * reacts to the tab being left, records the new tab, shows its panel, waits one frame and then
 * hides the other panels. The VIP tab only switches when the NET_VIP_STORE_ITEMLIST_UPDATE reply
 * arrives; pressing it only sends the request.
 */
using UnityEngine;
using System.Collections;

public class ZpStore_StoreManager_ItemTypeCategoryTab : MonoBehaviour
{

	/// <summary>
	/// END matches no real tab and marks "nothing selected". The grid element code treats ETC with
	/// sub-tab 0 as the package list.
	/// </summary>
	public enum ITEM_TYPE_CATEGORY_TAB
	{
		VEHICLE = 0,	// 차량
		BIKE,			// 바이크
		AVATAR,			// 아바타
		DISNEY,			// 디즈니
		ETC,			// 나머지
		VIP,			// VIP
		END,
	};//..enum ITEM_TYPE_CATEGORY_TAB

	/// <summary>
	/// Before Initialize or OnDisable runs, this holds the default value VEHICLE (0), so a
	/// vehicle-tab press is ignored until then.
	/// </summary>
	private ITEM_TYPE_CATEGORY_TAB currentItemCategoryTab;
	public ITEM_TYPE_CATEGORY_TAB getCurrentItemType { get { return currentItemCategoryTab; } }

	public GameObject VehicleTabMask;
	public GameObject BikeTabMask;
	public GameObject AvatarTabMask;
	public GameObject DisneyTabMask;
	public GameObject EtcTabMask;
	public GameObject VIPTabMask;

	public ZpStore_StoreManager_VehiclePartsCategoryTab VehiclePartsCategoryTab;
	public ZpStore_StoreManager_BikeCategoryTab BikeCategoryTab;
	public ZpStore_StoreManager_AvatarTypeCategoryTab AvatarTypeCategoryTab;
	public ZpStore_StoreManager_DisneyCategoryTab DisneyCategoryTab;
	public ZpStore_StoreManager_EtcCategoryTab EtcTab;
	public ZpStore_StoreManager_VIPCategoryTab VIPTab;

	void Awake()
	{
		// Subscribes to the VIP list reply and to refresh requests. OnDestroy removes both
		// subscriptions.
		ZpEventListener.AddListener( NETEVENT.NET_VIP_STORE_ITEMLIST_UPDATE.ToString(), this);
		ZpEventListener.AddListener( "SendRqRefreshVIPShopItemList", this);
	}//..Awake()
	
	void OnDisable()
	{
		// Setting END makes every press guard pass, so the first tab press after the store is
		// reopened runs a full switch.
		currentItemCategoryTab = ITEM_TYPE_CATEGORY_TAB.END;
	}//..OnDisable()
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}//..OnDestroy()

	public void Initialize()
	{
		// Sets the vehicle state directly, without the coroutine, so all panels change in the same
		// frame.
		currentItemCategoryTab = ITEM_TYPE_CATEGORY_TAB.VEHICLE;
		ZpEventListener.Broadcast("OnSendCamera", eModelCameraOption.MainMenu_Store_Vehicle);

		VehicleTabMask.SetActive(false);
		BikeTabMask.SetActive(true);
		AvatarTabMask.SetActive(false);
		DisneyTabMask.SetActive(true);
		EtcTabMask.SetActive(true);
		VIPTabMask.SetActive( true);
		VehiclePartsCategoryTab.Show(true);
		AvatarTypeCategoryTab.Show(false);
		DisneyCategoryTab.Show(false);
		EtcTab.Show(false);
		VIPTab.Show( false);
	}//..Initialize()

	/** @brief 네트워크 갱신
	 * @param 
	 * @return 
	 * @date 2015-04-15
	 */
	private void SendRqRefreshVIPShopItemList()
	{
		// A refresh request is sent only when the network is in use and the VIP tab is current;
		// otherwise it is ignored.
		if( ZpGlobals.UsingNetwork &&
			currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.VIP)
		{
			ZpGlobals.Network.SendTCP_VIPShopInfo();
		}//..if()
	}//..SendRqRefreshVIPShopItemList()
	
	private void PressCheckBox_Vehicle()
	{
		// Pressing the tab that is already current does nothing.
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.VEHICLE) return;

		ZpEventListener.Broadcast("CloseTweetBox");
		
		VehicleTabMask.SetActive(false);
		BikeTabMask.SetActive(true);
		DisneyTabMask.SetActive(true);
		EtcTabMask.SetActive(true);
		VIPTabMask.SetActive( true);
		
		// Stops any pending switch started by an earlier press, so its hide step after the frame
		// wait cannot hide the panel shown now.
		StopCoroutine("CoroutinePressCheckBox");
		StartCoroutine("CoroutinePressCheckBox", ITEM_TYPE_CATEGORY_TAB.VEHICLE);
		
	}//..PressCheckBox_Vehicle()

	/// <summary>
	/// The bike tab never becomes current; it only opens a notice dialog when the global GUI
	/// exists.
	/// </summary>
	private void PressCheckBox_Bike()
	{
		// 에러표시
		if( ZpGlobals.GlobalGUIIsNull() == false)
		{
			ZpGlobals.GlobalGUI.CreateAfterUpdateNoticeDialog();
		}
	}//..PressCheckBox_Bike()
	
	public void PressCheckBox_Avatar()
	{
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.AVATAR) return;

		ZpEventListener.Broadcast("CloseTweetBox");
		
		VehicleTabMask.SetActive(true);
		BikeTabMask.SetActive(true);
		AvatarTabMask.SetActive(false);
		DisneyTabMask.SetActive(true);
		EtcTabMask.SetActive(true);
		VIPTabMask.SetActive( true);
		
		StopCoroutine("CoroutinePressCheckBox");
		StartCoroutine("CoroutinePressCheckBox", ITEM_TYPE_CATEGORY_TAB.AVATAR);
		
	}//..PressCheckBox_Avatar()

	public void PressCheckBox_Disney()
	{
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.DISNEY) return;

		ZpEventListener.Broadcast("CloseTweetBox");
		
		VehicleTabMask.SetActive(true);
		BikeTabMask.SetActive(true);
		DisneyTabMask.SetActive(false);
		EtcTabMask.SetActive(true);
		VIPTabMask.SetActive( true);
		
		StopCoroutine("CoroutinePressCheckBox");
		StartCoroutine("CoroutinePressCheckBox", ITEM_TYPE_CATEGORY_TAB.DISNEY);
		
	}//..PressCheckBox_Disney()

	private void PressCheckBox_Etc()
	{
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.ETC) return;

		ZpEventListener.Broadcast("CloseTweetBox");
		
		VehicleTabMask.SetActive(true);
		BikeTabMask.SetActive(true);
		DisneyTabMask.SetActive(true);
		EtcTabMask.SetActive(false);
		VIPTabMask.SetActive( true);
		
		StopCoroutine("CoroutinePressCheckBox");
		StartCoroutine("CoroutinePressCheckBox", ITEM_TYPE_CATEGORY_TAB.ETC);
		
	}//..PressCheckBox_Etc()
	
	/** @brief VIP 상점 선택
	 * @param 
	 * @return 
	 * @date 2015-03-24
	 */
	private void PressCheckBox_VIP()
	{
		// A grade below 1 gets a message box and the tab stays as it is. Otherwise the tab only
		// changes when the server reply arrives.
		if( (int)ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade < 1)
		{
			// 첫날 제외 VIP 등급 존재 X - 해당 기능은 면책하러 가기(디폴트) 버튼만 있음
			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(	ZpGlobalGUI.DialogType.MessageBox, 
												ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, 
												ZpGlobals.s_ScriptCSVGlobalText.GetString("VIP_Nothing_Popup_Description"), 
												ZpGlobals.s_ScriptCSVGlobalText.GetString("VIP_Nothing_Popup_Title"),
												string.Empty);
		}//..if() VIP 등급 X
		else							
		{
			// 네트워크 사용
			if( ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_VIPShopInfo();
			}//..if()
		}//..if() VIP 등급 O
	}//..PressCheckBox_VIP()	
	
	/** @brief VIP 아이템 갱신
	 * @param 
	 * @return 
	 * @date 2015-03-24
	 */
	private void NET_VIP_STORE_ITEMLIST_UPDATE( ZpParameter _param)
	{
		// Needs at least two parameters: [0] is cast to long as a time value and [1] to a
		// VIPSaleItem array. A null or shorter parameter list is ignored.
		if( _param != null &&
			_param.Length() > 1)
		{
			// Switches to the VIP tab only if it is not already current, so repeated replies just
			// reload the list.
			if( currentItemCategoryTab != ITEM_TYPE_CATEGORY_TAB.VIP)
			{
				ZpEventListener.Broadcast("CloseTweetBox");
			
				VehicleTabMask.SetActive(true);
				BikeTabMask.SetActive(true);
				DisneyTabMask.SetActive(true);
				EtcTabMask.SetActive(true);
				VIPTabMask.SetActive( false);
				
				StopCoroutine("CoroutinePressCheckBox");
				StartCoroutine("CoroutinePressCheckBox", ITEM_TYPE_CATEGORY_TAB.VIP);
			}//..if() VIP 탭이(선택시) 아닐 경우
			
			// VIP 목록 갱신
			VIPTab.InitializeVipShop( 	(long)_param[0],		// 시간값
										_param[1] as AldaRo.VIPSaleItem[]);
		}//..if()
	}//..NET_VIP_STORE_ITEMLIST_UPDATE()

	IEnumerator CoroutinePressCheckBox(ITEM_TYPE_CATEGORY_TAB _Type)
	{
		// currentItemCategoryTab still holds the tab being left at this point. For example, going
		// from AVATAR to VEHICLE sets the camera's direct-move flag.
		if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.AVATAR || currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.DISNEY)
		{
			ZpCameraManager.m_bSetDirectMove = true;
		}
		else if(currentItemCategoryTab == ITEM_TYPE_CATEGORY_TAB.ETC)
		{
			ZpEventListener.Broadcast("ShowChangeItemButton", false);
		}
		
		// VIP 상점 기능 활성화 체크
		tagShopItemInfo itemInfo;
		// Also requests direct camera movement when a VIP item is selected and its item type is
		// COSTUME.
		if( ZpGlobals.SceneM.MainMenuScene.Store.getSelectdVIPItemSN != ZpStore.CHECKED_ITTEM_ID_NULL &&
			ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue( ZpGlobals.SceneM.MainMenuScene.Store.getSelectdVIPItemSN, out itemInfo) &&
			ZpItemUtil.GetItemType( itemInfo.ItemID) == ItemType.COSTUME)
		{
			ZpCameraManager.m_bSetDirectMove = true;
		}//..if() VIP 카메라 갱신 여부
		
		// Set before the first yield, so press guards that run during the frame wait already see
		// the new tab.
		currentItemCategoryTab = _Type;

		switch(_Type)
		{
		case ITEM_TYPE_CATEGORY_TAB.VEHICLE:
			VehiclePartsCategoryTab.Show(true);

			// The new panel is shown first, and the others are hidden only after the end of the
			// frame.
			yield return new WaitForEndOfFrame();

			BikeCategoryTab.Show(false);
			AvatarTypeCategoryTab.Show(false);
			DisneyCategoryTab.Show(false);
			EtcTab.Show(false);
			VIPTab.Show( false);
		break;
		case ITEM_TYPE_CATEGORY_TAB.BIKE:
			BikeCategoryTab.Show(true);

			yield return new WaitForEndOfFrame();

			VehiclePartsCategoryTab.Show(false);
			AvatarTypeCategoryTab.Show(false);
			DisneyCategoryTab.Show(false);
			EtcTab.Show(false);
			VIPTab.Show( false);
		break;
		case ITEM_TYPE_CATEGORY_TAB.AVATAR:
			AvatarTypeCategoryTab.Show(true);

			yield return new WaitForEndOfFrame();

			VehiclePartsCategoryTab.Show(false);
			BikeCategoryTab.Show(false);
			DisneyCategoryTab.Show(false);
			EtcTab.Show(false);
			VIPTab.Show( false);
		break;
		case ITEM_TYPE_CATEGORY_TAB.DISNEY:
			DisneyCategoryTab.Show(true);

			yield return new WaitForEndOfFrame();

			VehiclePartsCategoryTab.Show(false);
			BikeCategoryTab.Show(false);
			AvatarTypeCategoryTab.Show(false);
			EtcTab.Show(false);
			VIPTab.Show( false);
		break;
		case ITEM_TYPE_CATEGORY_TAB.ETC:
			EtcTab.Show(true);

			yield return new WaitForEndOfFrame();

			VehiclePartsCategoryTab.Show(false);
			BikeCategoryTab.Show(false);
			AvatarTypeCategoryTab.Show(false);
			DisneyCategoryTab.Show(false);
			VIPTab.Show( false);
		break;
		case ITEM_TYPE_CATEGORY_TAB.VIP:
			VIPTab.Show( true);

			yield return new WaitForEndOfFrame();

			VehiclePartsCategoryTab.Show(false);
			BikeCategoryTab.Show(false);
			AvatarTypeCategoryTab.Show(false);
			DisneyCategoryTab.Show(false);
			EtcTab.Show(false);
			break;
		}//..switch()		
	}//..CoroutinePressCheckBox()
}//..class ZpStore_StoreManager_ItemTypeCategoryTab
