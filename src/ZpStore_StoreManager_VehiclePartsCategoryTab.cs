/*
 * Drives the vehicle parts tabs of the store. Each tab handler records the selected part category,
 * asks the store manager to rebuild its grid for that category and broadcasts a tooltip event with
 * the matching tooltip type. Show(true) resets the tab to BODY through Initialize, so reopening
 * starts on the body grid. The current category also serves as a guard, so pressing the already
 * selected tab does nothing.
 */
using static ZpGlobalGUI;

using UnityEngine;
using AldaRo;



public class ZpStore_StoreManager_VehiclePartsCategoryTab : MonoBehaviour
{
	// 스토어 매니져
	public ZpStore_StoreManager StoreManager ;
	
	// 차량 부품들의 현제 카테고리.
	ZpInventory.VEHICLE_PARTS   currentVehiclePartsCategory ;   public  ZpInventory.VEHICLE_PARTS	getCurrentCategoryTab { get { return currentVehiclePartsCategory; } }

	// 체크된 이미지
	public GameObject BodyTabMask ;
	/// <summary>
	/// Each mask is active while its tab is unselected; the body, spoiler and wheel handlers turn
	/// off only the chosen tab's mask.
	/// </summary>
	public GameObject SpoilerTabMask ;
	public GameObject WheelTabMask ;

	// 상점 타이틀 텍스트들.
	public UILabel txt_body_tab  ;
    public UILabel txt_spoiler_tab;
    public UILabel txt_tire_tab;

    //----------------------------
    void Awake ()
	{
		// Labels are filled once in Awake from the global text table; the tire label uses the
		// Store_WheelTitle text.
		txt_body_tab.text = ZpGlobalText.Instance.GetString("Store_BodyTitle");
		txt_spoiler_tab.text = ZpGlobalText.Instance.GetString("Store_SpoilerTitle");
		txt_tire_tab.text = ZpGlobalText.Instance.GetString("Store_WheelTitle");
	}

    //-------------------------
    public void Show( bool isShow )
	{
		NGUITools.SetActive( gameObject, isShow );

	    // Initialize runs on every Show(true), after activation, so the selection, masks and grid
	    // reset to BODY each time the tab opens.
	    if(isShow)
	    {
	        Initialize();
	    }
	}

    //----------------------------
    void Initialize()
    {
        // Unlike the press handlers, Initialize skips the same-category guard and does not
        // broadcast CloseTweetBox, so it always rebuilds the grid.
        currentVehiclePartsCategory = ZpInventory.VEHICLE_PARTS.BODY;

        BodyTabMask.SetActive(false);
        SpoilerTabMask.SetActive(true);
        WheelTabMask.SetActive(true);

        StoreManager.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.BODY);

        // The event name matches the one ZpStore_StoreManager_TabToolTip registers, and BODY maps
        // to its Car_Body sprite.
        ZpEventListener.Broadcast("Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.BODY);
    }

    //-----------------------------
    public void PressCheckBox_Body()
	{
		// 현재랑 같은 부품이면 리턴.
        if (currentVehiclePartsCategory == ZpInventory.VEHICLE_PARTS.BODY)
            return;

		// Masks change only after the guard passes, so a repeat press leaves the grid and tooltip
		// untouched.
		BodyTabMask.SetActive( false ) ;
		SpoilerTabMask.SetActive( true );
		WheelTabMask.SetActive( true ) ;
		
		currentVehiclePartsCategory = ZpInventory.VEHICLE_PARTS.BODY;
        StoreManager.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.BODY);

		// 툴팁 묻히...
		ZpEventListener.Broadcast( "Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.BODY );

		// 탭 클릭할때는 현재 활성화 되 있는 트윝 박스를 끈다.
		ZpEventListener.Broadcast( "CloseTweetBox");
		ZpLog.Normal( ZpLog.E_Category.None, "PressCheckBox_Body" );
	}

    //---------------------------
    private void PressCheckBox_Spoiler()
	{
		// 현재랑 같은 부품이면 리턴.
		if( currentVehiclePartsCategory == ZpInventory.VEHICLE_PARTS.SPOILER )
			return ;

		BodyTabMask.SetActive( true ) ;
		SpoilerTabMask.SetActive( false ) ;
		WheelTabMask.SetActive( true ) ;
		
		// The SPOILER tooltip type maps to the Car_Wing sprite in the tooltip table.
		currentVehiclePartsCategory = ZpInventory.VEHICLE_PARTS.SPOILER ;
        StoreManager.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.SPOILER);
		
		// 툴팁 묻히...
		ZpEventListener.Broadcast( "Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.SPOILER );
		
		// 탭 클릭할때는 현재 활성화 되 있는 트윝 박스를 끈다.
		ZpEventListener.Broadcast( "CloseTweetBox");
		ZpLog.Normal( ZpLog.E_Category.None, "PressCheckBox_Spoiler" );
	}

    //-----------------------------
    private void PressCheckBox_Wheel()
	{
		// 현재랑 같은 부품이면 리턴.
		if( currentVehiclePartsCategory == ZpInventory.VEHICLE_PARTS.WHEEL )
			return ;

		BodyTabMask.SetActive( true ) ;
		SpoilerTabMask.SetActive( true );
		WheelTabMask.SetActive( false ) ;
		
		// WHEEL and PAINT share one sprite name in the tooltip table, so these two tabs show the
		// same tooltip image.
		currentVehiclePartsCategory = ZpInventory.VEHICLE_PARTS.WHEEL ;
        StoreManager.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.WHEEL);

		// 툴팁 묻히...
		ZpEventListener.Broadcast( "Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.WHEEL );
		
		// 탭 클릭할때는 현재 활성화 되 있는 트윝 박스를 끈다.
		ZpEventListener.Broadcast( "CloseTweetBox");
		ZpLog.Normal( ZpLog.E_Category.None, "PressCheckBox_Wheel" );
	}
	
	
	//----------------------------------------------------------
	private void PressCheckBox_Paint()
	{
		// 현재랑 같은 부품이면 리턴.
		if( currentVehiclePartsCategory == ZpInventory.VEHICLE_PARTS.PAINT )
			return ;

		
		// The paint and Disney handlers leave all three masks as they were, so the previously
		// highlighted tab keeps its mask state.
		currentVehiclePartsCategory = ZpInventory.VEHICLE_PARTS.PAINT ;
        StoreManager.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.PAINT);

		// 툴팁 출력
		ZpEventListener.Broadcast( "Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.PAINT );
		
		// 탭 클릭할때는 현재 활성화 되 있는 트윝 박스를 끈다.
		ZpEventListener.Broadcast( "CloseTweetBox");
		ZpLog.Normal( ZpLog.E_Category.None, "PressCheckBox_Paint" );
	}


	private void PressCheckBox_Disney()
	{
		// 현재랑 같은 부품이면 리턴.
		if( currentVehiclePartsCategory == ZpInventory.VEHICLE_PARTS.DISNEY )
			return ;
		
		// DISNEY parts use the VEHICLE_DESNEY_STORE tooltip type, which maps to the Car_D sprite.
		currentVehiclePartsCategory = ZpInventory.VEHICLE_PARTS.DISNEY ;
        StoreManager.RefreshGrid_VehicleItem(ZpInventory.VEHICLE_PARTS.DISNEY);
		
		// 툴팁 출력
		ZpEventListener.Broadcast( "Store_Tab_TweetToolTip", ZpStore_StoreManager_TabToolTip.Type.VEHICLE_DESNEY_STORE );
		
		// 탭 클릭할때는 현재 활성화 되 있는 트윝 박스를 끈다.
		ZpEventListener.Broadcast( "CloseTweetBox");
		ZpLog.Normal( ZpLog.E_Category.None, "PressCheckBox_Disney" );
	}
}
