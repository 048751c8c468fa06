using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Slide-in panel for one draw type. It charges cash or game money, asks the server for a draw,
/// plays gacha_ani and then opens a single-item result popup. While is_animation is true,
/// IsPossibleChangeMenu blocks menu changes.
/// </summary>
public class ZpGachaSystem : ZpMoveMenuUI
{
	public UIButton		btn_cancel		;
	public UIButton		btn_gold		;
	public UIButton		btn_silver		;
	public UIButton		btn_coupon		;
	public UISprite		spr_coupon_icon	;
	public UIButton		btn_silver_high	;
	public UILabel		txt_silver_high_price;
	public UIButton		btn_gold_skill	;
	public UILabel		txt_gold_skill_price;
	public UILabel		txt_gold_price	;
	public UILabel		txt_silver_price;
	public UILabel		txt_coupon_count;
	// D-Day Event ( Discount )
	public GameObject 	obj_discount_gold;
	public UILabel 		txt_discount_gold;
	public UILabel 		txt_discount_gold_desc;
	public GameObject 	obj_discount_silver;
	public UILabel 		txt_discount_silver;
	public UILabel 		txt_discount_silver_desc;

	public UILabel 		txt_title		;
	public UILabel 		txt_desc		;
	public bool			is_open;

	eGachaType	gacha_type;
	int		silver_gacha_count;	// 실버 0엔 가챠 횟수
	int		gold_gacha_count;	// 골드 0엔 가챠 횟수
	int		coupon_count;		// 쿠폰이 없으면 가챠 버튼활성화, 쿠폰이 있으면 쿠폰버튼활성화
	int 	gold_gacha_price;	// 골드 가챠의 가격
	int		silver_gacha_price;	// 실버 가챠의 가격
	KMGoodsType	price_type;		// 가챠에 소모될 재화 타입

	const 			string kNamePrefabResultPop = "prefabMessageBoxGachaResult";

	public ZpGachaAnimation gacha_ani;
	bool	is_animation;

	long	skill_olny_itemUID;
	bool	is_free_gacha;
	tagGachaPriceInfo tag_gacha_info;

	public ZpGachaSystem()
	: base()
	{}

	void Awake()
	{
		m_ShowPos = Vector3.zero;
		m_HidePos = new Vector3( 800f, 0f, 0f );
		
		// Parked 800 units to the right, so the first Show slides it in from off-screen.
		transform.localPosition =  m_HidePos;

		silver_gacha_count					= 0;
		gold_gacha_count					= 0;

		coupon_count						= 0;

		gold_gacha_price					= 0;
		silver_gacha_price					= 0;

		skill_olny_itemUID					= 0;

		gacha_type							= eGachaType.NONE;

		is_animation						= false;

		is_free_gacha 						= false;
		is_btn_start						= false;

		// Listeners are registered once in Awake and stay registered while hidden, so each result
		// handler must ignore events when the panel is inactive.
		ZpEventListener.AddListener( "CancelGachaPurchase", this );

		ZpEventListener.AddListener( "ConfirmGachaResult", this );
		ZpEventListener.AddListener( "ConfirmSkillGachaResult", this );
		ZpEventListener.AddListener( "ConfirmPaintGachaResult", this );
	}

	private void Initialize( eGachaType gacha_type_, long Skill_ItemUID = 0 )
	{
		gacha_type = gacha_type_;
		is_open		= true;

		skill_olny_itemUID = Skill_ItemUID;

		InItGachaStartCount();

		gacha_ani.Init(gacha_type_);

		SetText();

		RefreshInfo();
	}

	void InItGachaStartCount()
	{
		// TryGetValue leaves tag_gacha_info at its default when the type has no row. The cast
		// relies on eGachaTypeInfo sharing eGachaType's numeric values.
		ZpGlobals.s_ScriptCSVDataPool.IfGachaInfo.TryGetValue( (eGachaTypeInfo)gacha_type, out tag_gacha_info );

		// The draws' prices are their gacha rows': the total gacha's normal and high ones, the
		// paint's normal one and its high-grade one (the paint's gold price).
		bool is_paint = gacha_type == eGachaType.PAINT_NORMAL_GACHA || gacha_type == eGachaType.PAINT_HIGH_GACHA;
		if( is_paint || gacha_type == eGachaType.TOTAL_GACHA )
		{
			silver_gacha_price = GetGachaPrice( is_paint ? eGachaTypeInfo.PAINT_NORMAL_GACHA : eGachaTypeInfo.TOTAL_NORMAL_GACHA, silver_gacha_count );
			gold_gacha_price = GetGachaPrice( is_paint ? eGachaTypeInfo.PAINT_HIGH_GACHA : eGachaTypeInfo.TOTAL_HIGH_GACHA, gold_gacha_count );
		}
	}

	int GetGachaPrice( eGachaTypeInfo type, int count )
	{
		tagGachaPriceInfo info;
		return ZpGlobals.s_ScriptCSVDataPool.IfGachaInfo.TryGetValue( type, out info ) ? info.GetFinalPrice( count ) : 0;
	}

	private void SetText()
	{
		string title_text = string.Empty;
		string desc_text = string.Empty;

		// NONE and any type without a case leave the title and description empty.
		switch( gacha_type )
		{
		case eGachaType.TOTAL_GACHA:
			title_text = ZpGlobalText.Instance.GetString( "Gacha_Popup_Title_Total" );
			desc_text = ZpGlobalText.Instance.GetString( "GachaDialogDesc01" );
			break;
		case eGachaType.PAINT_NORMAL_GACHA:
			title_text = ZpGlobalText.Instance.GetString( "Gacha_Popup_Title_Paint_Normal" );
			desc_text = ZpGlobalText.Instance.GetString( "GachaDialogDesc02" );
			break;
		case eGachaType.PAINT_HIGH_GACHA:
			title_text = ZpGlobalText.Instance.GetString( "Gacha_Popup_Title_Paint_High" );
			desc_text = ZpGlobalText.Instance.GetString( "GachaDialogDesc02" );
			break;
		case eGachaType.SKILL_GACHA:
			title_text = ZpGlobalText.Instance.GetString( "Gacha_Popup_Title_Skill" );
			desc_text = ZpGlobalText.Instance.GetString( "GachaDialogDesc03" );
			break;
		}
		
		txt_title.text	= title_text;
		txt_desc.text 	= desc_text;
		txt_discount_gold_desc.text = ZpGlobalText.Instance.GetString( "Discount" );
		txt_discount_silver_desc.text = ZpGlobalText.Instance.GetString( "Discount" );
	
	}

	/** 
	 * @brief		초기 값 설정
	 * @param		is_show		: 다이얼로그를 활성화 할것인지 비활성화 할것인지 확인
	 * @param		gacha_type	: 어떤 가챠 화면인지 체크
	 * @param		skill_itemUID	: 특정 스킬 가챠일 경우에만 오픈 시켜줄 itemUID 를 체크
	 */
	public void Show( bool is_show, eGachaType gacha_type_ = eGachaType.NONE, long skill_itemUID = 0 )
	{
		ZpLog.Normal( ZpLog.E_Category.Gacha, "=====ZpGachaSystem.Show()=====" );
		ZpLog.Normal( ZpLog.E_Category.Gacha, "Show : " + is_show );
		ZpLog.Normal( ZpLog.E_Category.Gacha, "GachaType : " + gacha_type_ );
		ZpLog.Normal( ZpLog.E_Category.Gacha, "ItemUID : " + skill_itemUID );
		ZpLog.Normal( ZpLog.E_Category.Gacha, "===============END===============" );
		
		if( is_show )
		{
			// "ShowGachaDialog" names the method called when the slide finishes, so renaming that
			// method breaks the callback. Initialize runs right away, so labels are filled while
			// the panel is still moving.
			Show( true, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fShowDelay, gameObject, gameObject, "ShowGachaDialog" );
			Initialize( gacha_type_, skill_itemUID );
		}
		else
		{
			Show( false, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fHideDelay, gameObject, null, null );
		}
	}

	/// <summary>
	/// Runs after the slide-in completes and blocks every collider of the shop behind the panel.
	/// </summary>
	void ShowGachaDialog()
	{
		// 상점의 콜라이더를 전부 비활성화 한다 
		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	private void ButtonEnable( bool is_enable )
	{
		btn_cancel.isEnabled		= is_enable;
		btn_gold.isEnabled			= is_enable;
		btn_silver.isEnabled		= is_enable;
		btn_coupon.isEnabled		= is_enable;
		btn_silver_high.isEnabled	= is_enable;
		btn_gold_skill.isEnabled	= is_enable;
	}

	private void RefreshInfo()
	{
		RefreshPrice();
		RefreshCoupon();
		RefreshDiscount();
	}

	public bool IsPossibleChangeMenu()
	{
		return		!is_animation;
	}


	/**
	 * @brief		Discount Gacha Infomation 갱신
	 */
	private void RefreshDiscount()
	{
	}

	/** 
	 * @brief		가챠 가격 갱신
	 */
	private void RefreshPrice()
	{
		ZpUIHelper.AutoUINumberResize( txt_gold_price, gold_gacha_price );
		ZpUIHelper.AutoUINumberResize( txt_silver_price, silver_gacha_price );

		//페인트 상점용 { 특급 ( Gold ) 가격 {보석 가격 ) 을 별도로 체크 }
		if( gacha_type == eGachaType.PAINT_NORMAL_GACHA || gacha_type == eGachaType.PAINT_HIGH_GACHA )
		{
			ZpUIHelper.AutoUINumberResize( txt_silver_high_price, gold_gacha_price );
		}

		//스킬 가챠
		if( gacha_type == eGachaType.SKILL_GACHA )
		{
			ZpUIHelper.AutoUINumberResize( txt_gold_skill_price, gold_gacha_price );

			// 특정 Skill_ItemUID에 'isOpen' 이 false ( 스킬버튼 오픈전 = 무료 오픈 )
			// 특정 Skill_ItemUID에 'isOpen' 이 true ( 스킬버튼 오픈후 = 유료 오픈 )
			if( !ZpGlobals.s_ScriptInventoryM.IsOpenSkillForItemUID( skill_olny_itemUID ) )
			{
				is_free_gacha = true;
				txt_gold_skill_price.text = ZpGlobalText.Instance.GetString( "AffectSkillGachaFreePrice" );
			}
		}

		ZpLog.Normal( ZpLog.E_Category.Gacha, "=====SetGachaPrice=====" );
		ZpLog.Normal( ZpLog.E_Category.Gacha, "SilverPrice : " + silver_gacha_price );
		ZpLog.Normal( ZpLog.E_Category.Gacha, "GoldPrice : " + gold_gacha_price );
	}

	public void RefreshCoupon()
	{
		string coupon_icon_path = string.Empty;
		// Types without a case get an empty sprite name.
		switch( gacha_type )
		{
		case eGachaType.TOTAL_GACHA:
			coupon_icon_path = "Icon_CarpartsCoupon";
			break;
		case eGachaType.PAINT_NORMAL_GACHA:
			coupon_icon_path = "Icon_PaintCoupon";
			break;
		case eGachaType.SKILL_GACHA:
			coupon_icon_path = "Icon_Upgrade";
			break;
		}
		spr_coupon_icon.spriteName = coupon_icon_path;

		// coupon_count must be refreshed here before RefreshButton reads it.
		coupon_count = GetCouponCount();

		SetCouponCount( coupon_count );
		RefreshButton();

		ZpLog.Normal( ZpLog.E_Category.Gacha, "=SetGachaCouponCount=" );
		ZpLog.Normal( ZpLog.E_Category.Gacha, "GachaCouponCount : " + coupon_count );
	}

	/**
	 * @brief		쿠폰 갯수 설정
	 * @param		coupon_count		: 쿠폰 개수
	 */
	private void SetCouponCount( int coupon_count_ )
	{
		ZpUIHelper.AutoUINumberResize( txt_coupon_count, coupon_count );
	}

	/**
	 * @brief		쿠폰을 사용가능할 경우 쿠폰버튼 활성화
	 */
	private void RefreshButton()
	{
		// Defaults are set first and the type blocks below override them, so the last SetActive
		// call for a button wins. Any coupon (count > 0) hides the paid buttons.
		bool must_use_coupon = coupon_count > 0;
		btn_coupon.gameObject.SetActive( must_use_coupon );
		btn_gold.gameObject.SetActive( !must_use_coupon );
		btn_silver.gameObject.SetActive( !must_use_coupon );

		btn_silver_high.gameObject.SetActive( false );
		btn_gold_skill.gameObject.SetActive( false );

		//페인트 상점용 { 특급 ( Gold ) 가격 {보석 가격 ) 을 별도로 체크 }
		if( gacha_type == eGachaType.PAINT_NORMAL_GACHA || gacha_type == eGachaType.PAINT_HIGH_GACHA )
		{
			btn_silver_high.gameObject.SetActive( !must_use_coupon );
			btn_gold.gameObject.SetActive( false );
		}

		//스킬 가챠
		if( gacha_type == eGachaType.SKILL_GACHA )
		{
			btn_silver_high.gameObject.SetActive( false );
			btn_silver.gameObject.SetActive( false );
			btn_gold.gameObject.SetActive( false );

			btn_gold_skill.gameObject.SetActive( !must_use_coupon );

			// Only one paid button shows for skill draws, so the gold discount badge is centred at
			// x = 0.
			Vector3 pos = obj_discount_gold.transform.localPosition;
			pos.x = 0.0f;
			obj_discount_gold.transform.localPosition = pos;
		}
	}

	/**
	 * @brief		Gacha 시작 후 사용하는 버튼 { 서버에게 가챠 요청을 보낸다 }
	 */
	private void SendGachaStart()
	{
		bool is_enough = false;
		bool is_use_coupon = false;

		// price_type comes from the pressed button. Game money is checked against the silver
		// price, and cash against the gold price.
		if( price_type == KMGoodsType.GAMEMONEY )
		{
			is_enough = ZpItemUtil.CheckEnoughGameMoney(silver_gacha_price, true);
		}
		if( price_type == KMGoodsType.CASH )
		{
			if( gacha_type == eGachaType.PAINT_NORMAL_GACHA || gacha_type == eGachaType.PAINT_HIGH_GACHA )
			{
				is_enough = ZpItemUtil.CheckEnoughGameMoney(gold_gacha_price, true);
			}
			else
			{
		        is_enough = ZpItemUtil.CheckEnoughCash(gold_gacha_price, true);
			}
		}

		// When funds are short, no request is sent and the buttons stay usable.
		if( is_enough == false )
		{
			return;
		}

		if( ZpGlobals.UsingNetwork && ZpGlobals.Network )
		{
			ZpLog.Normal( ZpLog.E_Category.Gacha, "Send Message Gacha" );

			ZpLog.Normal( ZpLog.E_Category.Gacha, "GachaType : " + gacha_type );
			ZpLog.Normal( ZpLog.E_Category.Gacha, "PriceType : " + price_type );
			ZpLog.Normal( ZpLog.E_Category.Gacha, "Is_UseCoupon : " + is_use_coupon );

			switch( gacha_type )
			{
			case eGachaType.TOTAL_GACHA:
	            ZpGlobals.Network.SendTCP_REQ_GachaTotal((byte)price_type, is_use_coupon);
				break;
			case eGachaType.PAINT_NORMAL_GACHA:
			case eGachaType.PAINT_HIGH_GACHA:
				ZpGlobals.Network.SendTCP_Tuning_GachaPaint((byte)gacha_type, (byte)price_type);
				break;
			case eGachaType.SKILL_GACHA:
				ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill( skill_olny_itemUID, is_use_coupon );
				break;
			}
		}
	}

	/** 
	 * @brief		가챠 타입별로 쿠폰 갯수를 반환
	 * @return		int			: 사용 가능한 쿠폰 갯수 리턴
	 */
	private int GetCouponCount()
	{
		int coupon_count = 0;

		switch( gacha_type )
		{
		case eGachaType.TOTAL_GACHA:
			coupon_count = ZpGlobals.PlayerM.GetCouponCount( KMCouponType.GACHA_TOTAL );
			break;
		case eGachaType.PAINT_HIGH_GACHA:
			coupon_count = ZpGlobals.PlayerM.GetCouponCount( KMCouponType.GACHA_PAINT );
			break;
		case eGachaType.SKILL_GACHA:
			coupon_count = ZpGlobals.PlayerM.GetCouponCount( KMCouponType.GACHA_HIDDEN_SKILL );
			break;
		}

		return coupon_count;
	}

	/** 
	 * @brief		일반 상점 부품 획득 완료 되면 호출 된다 { ConfirmGacha } 
	 * @param		itemID				: Server에서 받은 변수
	 * @param		itemLV				: Server에서 받은 변수
	 */
	void ConfirmGachaResult( int itemID, int itemLV )
	{
		// Results that arrive while the panel is inactive are dropped.
		if( gameObject.activeSelf == false )
			return;

		StartCoroutine( StartGachaAnimation( itemID, itemLV, 0 ) );
	}

	/** 
	 * @brief		스킬 상점 부품 획득 완료 되면 호출 된다 { ConfirmOpenHiddenSkill } 
	 * @param		PropertyID				: Server에서 받은 변수
	 * @param		itemUID					: Server에서 받은 변수
	 */
	void ConfirmSkillGachaResult( int PropertyID, long itemUID )
	{
		if( gameObject.activeSelf == false )
			return;

		StartCoroutine( StartGachaAnimation( PropertyID, 0, itemUID ) );
	}
	
	/** 
	 * @brief		상점 차체 부품용 획득 완료 되면 호출 된다 { ConfirmPaintGachaResult }
	 * @param		bodyItemUID				: Server에서 받은 변수 ( Gacha Server Send id )
	 * @param		paintItemID				: Server에서 받은 변수
	 */
	void ConfirmPaintGachaResult( long bodyItemUID, int paintItemID )
	{
		if( gameObject.activeSelf == false )
			return;

		//서버에서 상점{차체 부품 보내준다// User Invetory 갱신 
		//json 상에서 갱신 및 서버 갱신 
		AldaRo.KMUserItem body_item_uinfo;

		ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory( bodyItemUID, out body_item_uinfo );

		// The previously attached paint is read before equipping, so the grid rows for both the
		// old paint and the new paint can be refreshed.
		int befor_attach_paint_item_id = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID( body_item_uinfo.itemUid );


		// attachItemID is set to the body's own item id before the vehicle is switched.
		body_item_uinfo.attachItemID = body_item_uinfo.itemId;

		/* 원래 차량의 정보를 가지는 차량 스위칭 함수 */
		ZpInventory.Instance.EquipOriginalVehicle( body_item_uinfo );

		if( paintItemID != befor_attach_paint_item_id )
		{
			ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_TuningShopM.Category_PaintShop.RefreshGridOneItem( befor_attach_paint_item_id );


			//가챠 뽑기 이후 정보를 바로 갱신 시키도록 변경 
			ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_TuningShopM.Category_PaintShop.RefreshGridOneItem( paintItemID );
		}


		StopCoroutine( "StartGachaAnimation" );
		StartCoroutine( StartGachaAnimation( paintItemID, 0, 0 ) );
	}

	/// <summary>
	/// Ends the draw cycle: it unlocks the buttons and re-reads prices and coupons, which the draw
	/// may have changed.
	/// </summary>
	void CancelGachaPurchase()
	{
		is_free_gacha = false;
		is_animation = false;

		RefreshInfo();
		ButtonEnable( true );
		ZpGlobals.GlobalGUI.ActiveCollider( false );
	}

	/** 
	 * @brief		Gacha 연출 코루틴 : 처음 가챠 시작시 가챠 연출을 실행 후에 결과창을 표시 해준다 
	 * @param		itemID					: itemID
	 * @param		itemLV					: itemLV
	 * @param		item_uid					: 서버에서 보내준 itemUID ( 가챠시 사용 되는것은 PropertyID 이다 )
	 */
	IEnumerator StartGachaAnimation( int itemID, int itemLV = 0, long item_uid = 0 )
	{
		// Colliders are blocked and buttons disabled for the whole animation.
		// CancelGachaPurchase (the result pop-up's close) undoes both.
		ZpGlobals.GlobalGUI.ActiveCollider( true );
		ButtonEnable( false );
		is_animation = true;

		gacha_ani.StartGachaAnimation();

		// This is a fixed 2.3 s wait that does not track the animation's actual end.
		yield return new WaitForSeconds( 2.3f );

		// animation 이 끝나면 실행되는 코르틴 
		ZpGlobals.GlobalGUI.ActiveCollider( false );

		// The prefab is loaded by name from kPathMessageBox, so the asset name must match
		// kNamePrefabResultPop.
		GameObject go = zpPrefabLoadUtil.PrefabLoad( null, zpPrefabLoadUtil.kPathMessageBox + kNamePrefabResultPop );
		ZpMessageBoxGachaResultPop handle = go.GetComponent<ZpMessageBoxGachaResultPop>();
		handle.Initialize( itemID, itemLV, gacha_type, item_uid );
	}

	/// <summary>
	/// One-second press debounce: a press sets is_btn_start, and Update clears it once
	/// btn_lock_time passes 1 s.
	/// </summary>
	private bool		is_btn_start;
	private float		btn_lock_time = 0.0f;

	/**
	 * @brief		현재 gacha 진행 중에는 잠금 기능 
	 */
	void PressButtonGoldGacha()
	{
		// Repeated presses within about a second are ignored.
		if(is_btn_start == true)
			return;

		is_btn_start = true;

		price_type 	= KMGoodsType.CASH;

		SendGachaStart();
	}

	/**
	 * @brief		현재 gacha 진행 중에는 잠금 기능 
	 */
	void PressButtonSilverGacha()
	{
		if(is_btn_start == true)
			return;

		is_btn_start = true;

		price_type 	= KMGoodsType.GAMEMONEY;
		
		SendGachaStart();
	}

	void PressButtonCouponGacha()
	{
	}
	
	/**
	 * @brief		현재 gacha를 취소함 ( 취소 신호를 Server로 보낸다 ) 
	 */
	void PressButtonClose()
	{
		// OnDisable sends the same release, so any path that deactivates the panel also notifies
		// the server.
		if( ZpGlobals.Network != null )
		{
			// 서버로 가챠 취소를 보낸다 
			ZpGlobals.Network.SendTCP_ReleaseGachaState();
		}

		is_open = false;

		ZpMainMenuScene main_scene = ZpGlobals.SceneM.MainMenuScene;

		// Each scene's listener takes different argument types, so the payloads must match what
		// that scene expects.
		if( main_scene.IsInGarage() || main_scene.IsInLobby() )
		{
			ZpEventListener.Broadcast( "ShowSkillGachaDialog", false, 0 );
		}
		else if( main_scene.IsInStore() )
		{
			ZpEventListener.Broadcast( "ShowGachaDialog", false, eGachaType.NONE );
		}
		else if( main_scene.InInTuning() )
		{
			ZpEventListener.Broadcast( "ShowPaintGachaDialog", false, false );
		}
	}

	void OnDisable()
	{
		if( ZpGlobals.Network != null )
		{
			// 서버로 가챠 취소를 보낸다 
			ZpGlobals.Network.SendTCP_ReleaseGachaState();
		}
	}

	void Update()
	{
		//1초마다 한번 씩만 선택 가능 
		if( is_btn_start == true )
		{
			// btn_lock_time grows only while locked and is reset on unlock, so each press gets a
			// fresh second.
			btn_lock_time += Time.deltaTime;
			if( btn_lock_time > 1f )
			{
				btn_lock_time = 0f;
				is_btn_start = false;
			}
		}
	}
}
