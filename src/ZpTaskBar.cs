/*
 * Drives the top task bar shared by the main-menu screens. TaskBar() loads a single instance from
 * a prefab and reuses it. SetReplacingForMenuType and the mode-specific setters choose which
 * currency groups, buttons, title and guide button are visible, and set the task bar camera depth.
 * Currency labels are refreshed either at once or by a coroutine that counts toward the new value
 * while bouncing the matching icon. Awake registers event names with ZpEventListener that match
 * handler methods here, and the button handlers broadcast some of those same names to open store
 * popups.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Showing and hiding use the base class move animation, but always applied to MoveTaskBar rather
/// than this object. The show position is wherever MoveTaskBar sits when Awake runs.
/// </summary>
public class ZpTaskBar : ZpMoveMenuUI 
{
	// Member Variables.	
	public GameObject MoveTaskBar = null;				//!< Move GameObject (안쪽 UI와 TaskBearAll 한꺼번에 묶은 것.) 이렇게 하면 UI가 탭되지 않는 현상이 해결이 됨.

	// [LabelTitle] 
	public UILabel LabelEnergyEffect = null;			//!< 에너지 감소 UI 라벨
	public UILabel LabelEnergyHaveCount = null;
	public UILabel LabelEnergyRemainTime = null;

	/// 칩
	public UILabel LabelSilver = null;
	public UILabel LabelGold = null;
	public UILabel LabelPremiumPoint = null;

	// [MagicBox] 
	public ZpLobby_MagicBox MagicBoxManager = null;

	public GameObject Energy = null;
	public GameObject Silver = null;
	public GameObject Gold = null;
	public GameObject PremiumPoint = null;

	public GameObject SilverIcon;	/// 은화 아이콘
	public GameObject PremiumPointIcon;	/// 특별 포인트 아이콘
	public GameObject GoldIcon;	/// 금화 아이콘
	public GameObject btn_coupon = null;
	public GameObject btn_option_root = null;
	public GameObject btn_golobby_ = null;
	public GameObject Goods;
	/// <summary>
	/// Title line width used on the channel, mode-select, league, waiting-room and friend screens
	/// and in career mode. Every other layout restores the width captured from the prefab in Awake.
	/// </summary>
	private const int TitleLabelMaxWidth = 200;
	private const float BTN_GRID_SIZE = 10f;
	public UILabel LabelTitle;
	public UIButtonMessage	m_BtnMessageGoLobby = null;
	public GameObject Post_Full = null;	/// 연표 가방 꽉찬 아이콘

	/// <summary>
	/// Resource name appended to zpPrefabLoadUtil.kPathPrefabs when TaskBar() first builds the
	/// instance.
	/// </summary>
	private const string kNamePrefab = "prefabTaskBar";
	public static ZpTaskBar Task_Bar_ = null;		//!< ZpTaskBar 객체. 씬 하나에 하나만 있으면 되기 때문에 이렇게 처리.

	/// <summary>
	/// Loaded on first use from the popup prefab path by LoadInapp, then kept in InAppStore and
	/// reused.
	/// </summary>
	const string kNameInAppStore = "prefabInAppStore";
	[HideInInspector]
	public ZpInAppStore InAppStore = null;

	const string kNameInAppStroeGift = "prefabInAppStore_Gift";
	[HideInInspector]
	public ZpInAppStoreGift InAppStoreGift = null;

	public GameObject m_objNoticePost;			/// 메일함

	/// <summary>
	/// Line width the title label had in the prefab. It is saved in Awake so
	/// SetReplacingForMenuType can reset it before each state applies its own width.
	/// </summary>
	int TitleLabelOriMaxWidth = 0;

	public ZpMainMenuScene.MENU GetTaskBarState
	{
		get{ return m_TaskBarState; }
	}

	/// <summary>
	/// Menu the bar is currently laid out for. It changes only when SetReplacingForMenuType gets a
	/// value other than NULL, so a NULL call re-applies the last layout.
	/// </summary>
	ZpMainMenuScene.MENU m_TaskBarState = ZpMainMenuScene.MENU.LOBBY;

	[HideInInspector]
	public float	m_fDelay = 0.3f;

	/// <summary>
	/// True while CoroutineDigitSliderValue is flashing a slider. While it is set,
	/// TaskBar_RefreshUI returns early and Update skips UpdateEnergy.
	/// </summary>
	bool	m_bRefreshUI = false;


	public ZpSystemGuide_GuideBtn m_btnGuide;


	public bool IsModelViewMode
	{
		set{m_bModelViewMode = value;}
		get{return m_bModelViewMode; }
	}

	public bool IsOpenGachaByPost
	{
		set{m_bOpenGachaByPost = value;}
		get{return m_bOpenGachaByPost; }
	}

	private bool m_bModelViewMode = false;
	private bool m_bOpenGachaByPost = false;	/// 우편함에서 연표 뽑기 창을 열었는지?

	/// <summary>
	/// Captured in Awake so the bounce tweens can return icons to their rest size, and so the lobby
	/// layout can move Goods back to where the prefab placed it.
	/// </summary>
	Vector3 m_vGameMoneyIconOriScale;
	Vector3 m_vCashIconOriScale;
	Vector3	m_vGoodsOriPos;

    
    /// <summary>
    /// Its depth is changed per screen so the bar draws above or below other UI. The depths are 0.5
    /// for lobby, garage, store and tuning, 2 for waiting rooms, 9 for channel and mode selection,
    /// 10 for model view and career mode, and 12 for friends.
    /// </summary>
    public Camera task_bar_camera_ = null;

    /*
        @ brief 싱글톤 객체 호출. 유일한 객체가 없으면 생성함.
        @ note 액션스타는 NGUI 씬이 단 하나이므로 다른 패널이 필요한 경우
               이미 생성된 패널을 가져다 쓰기 위해 이런 방식을 사용함. 
     */
	public static ZpTaskBar TaskBar()
	{
		// The first call loads the prefab and stores its component in Task_Bar_, and later calls
		// return that same object. MoveTaskBar is placed at the hide position so the bar stays off
		// screen until Show(true) moves it in.
		if (Task_Bar_ == null)
		{
			GameObject PrefabObj = zpPrefabLoadUtil.PrefabLoad( null , zpPrefabLoadUtil.kPathPrefabs + kNamePrefab );
			ZpTaskBar obj_taskbar = PrefabObj.GetComponent<ZpTaskBar>();

			obj_taskbar.MoveTaskBar.transform.localPosition = obj_taskbar.m_HidePos;

			if( obj_taskbar == null )
			{
				Debug.LogError( "ZpTaskBar Script is null" );
				return null;
			}

			// 전역 변수에 값 설정.
			Task_Bar_ = obj_taskbar;			
		}

		return Task_Bar_;
	}

	[HideInInspector]
	public bool m_bTest = false;

	//---------------------------------------------------------------------------------------------------
	// Monobehaviour Function.

	void Awake()
	{
		// Each name registered here matches a method on this class. The store names are also
		// broadcast by the Press handlers below, so a button press reaches the store handlers
		// through the event system rather than through a direct call.
		ZpEventListener.AddListener(NETEVENT.NET_POST_NEW_CHECK.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this);
		ZpEventListener.AddListener("TaskBar_RefreshUI", this);
		ZpEventListener.AddListener("ShowInAppStoreGift", this);
		ZpEventListener.AddListener("ShowInAppStore_Flower", this);
		ZpEventListener.AddListener("ShowInAppStore_PremiumPoint", this);
		ZpEventListener.AddListener("ShowInAppStore_Gold", this);
		ZpEventListener.AddListener("ShowInAppStore_Star", this);
		ZpEventListener.AddListener("ShowInAppStore_Gift", this);

		// Without a player manager the currency labels keep their prefab text. The energy effect
		// label gets the text 1 and is hidden below until TaskBar_RefreshUIForEnergy fills it.
		if( ZpGlobals.PlayerManagerIsNull() == false )
		{
			ZpUIHelper.AutoUILabelResize( LabelSilver, ZpUtility.ConvertToString(ZpGlobals.PlayerM.GameMoneyGold), true );
			ZpUIHelper.AutoUILabelResize( LabelGold, ZpUtility.ConvertToString(ZpGlobals.PlayerM.CashStar), true );
			ZpUIHelper.AutoUILabelResize( LabelPremiumPoint, ZpUtility.ConvertToString(ZpGlobals.PlayerM.PremiumPoint), true );
			ZpUIHelper.AutoUILabelResize( LabelEnergyEffect, 1 +string.Empty, true );
			
			UpdateEnergy( false );
			Post_Full.SetActive( false );		/// 우편 가방 full이 아닌 상태로 초기화.
		}
		
		// The position authored in the prefab becomes the show target. The hide target is 150
		// units up, which places the bar above its shown spot.
		m_ShowPos = MoveTaskBar.transform.localPosition;
		m_HidePos = new Vector3( 0.0f, 150.0f, 0.0f );
		
		// Saved before any layout runs, because every call to SetReplacingForMenuType starts by
		// restoring this width.
		TitleLabelOriMaxWidth = LabelTitle.lineWidth;
		
		// 해당 UI들은 처음에 안보이고 시작하길 바라는 Label들입니다.
		NGUITools.SetActive( m_objNoticePost, false );
		NGUITools.SetActive( LabelEnergyEffect, false );

		// Effect 스케일 값 저장 
		m_vGameMoneyIconOriScale = SilverIcon.transform.localScale;
		m_vCashIconOriScale = GoldIcon.transform.localScale;
		m_vGoodsOriPos = Goods.transform.localPosition;
	}

	void Start()
	{
		// Applies the player's new-post and full-bag flags once at startup. This reads
		// ZpGlobals.PlayerM directly, so a player manager must exist by the time Start runs.
		NET_POST_NEW_CHECK( ZpGlobals.PlayerM.NewPostNoti );
		EnablePostFullMark( ZpGlobals.PlayerM.isPostFull_Mark );
	}

	/// <summary>
	/// Static so other code can toggle the full-bag mark without a reference. It goes through
	/// Task_Bar_, so TaskBar() must have created the instance first.
	/// </summary>
	public static void EnablePostFullMark( bool is_enable )
	{
		if( Task_Bar_.Post_Full != null )
			Task_Bar_.Post_Full.SetActive( is_enable );
	}
	//---------------------------------------------------------------------------------------------------

	//---------------------------------------------------------------------------------------------------
	// 함수.
	public override void Show( bool _bShow, float _fDuration, float _fDelay = 0f,
	                          GameObject _Target = null, GameObject _Recieve = null, string _Function = null )
	{
		// The object is activated first because Unity does not run tweens or coroutines on an
		// inactive object. The hide path leaves the object active, and HideEnd deactivates it.
		if( _bShow == true )
		{
			NGUITools.SetActiveSelf( gameObject, true );
		}

		// The caller's target is replaced with MoveTaskBar, so the slide always moves the inner
		// group.
		base.Show( _bShow, _fDuration, _fDelay, MoveTaskBar, _Recieve, _Function );

		if( _bShow == false )
		{
			// Buttons are disabled as soon as hiding starts. SetReplacingForMenuType turns them
			// back on.
			SetButtonEnable( false );

			// Effect가 멈추지 않는 문제가 발생하여 강제로 꺼버림!
			ZpNotification.CloseNotification();
			ZpRewardNotification.CloseNotification();
		}
	}

	/// <summary>
	/// Deactivates the whole task bar object. Show(true) reactivates it before animating.
	/// </summary>
	override protected void HideEnd()
	{
		NGUITools.SetActiveSelf( gameObject, false );
	}
	
	// type에 따른 tap bar의 요소 replacing
	public void SetReplacingForMenuType( ZpMainMenuScene.MENU type = ZpMainMenuScene.MENU.NULL )
	{
		// Every layout first re-enables buttons, undoing the disable done by Show(false) and
		// LoadItemGachaInappStorePopup. It also resets the title width and time-scale handling;
		// states that need something else then widen the title or ignore time scale.
		SetButtonEnable( true );

		if( type != ZpMainMenuScene.MENU.NULL )
		{
			// 상태 갱신
			m_TaskBarState = type;
		}
		
		LabelTitle.lineWidth = TitleLabelOriMaxWidth;

		SetIgnoreTimeScale( false );

		// 예외 case 처리 시작
		switch( m_TaskBarState )
		{
		// The lobby hides the title, so the resize after the switch works on hidden text.
		case ZpMainMenuScene.MENU.LOBBY:
			task_bar_camera_.depth = 0.5f;
			SetReplacingForLobbyMenu();
		break;

		case ZpMainMenuScene.MENU.MYROOM:
        case ZpMainMenuScene.MENU.MYROOM_VEHICLE:
        case ZpMainMenuScene.MENU.MYROOM_AVATAR:
        case ZpMainMenuScene.MENU.MYROOM_DISNEY:
			task_bar_camera_.depth = 0.5f;
			SetGuideButtonState( true, m_TaskBarState );
			SetReplacingForMyRoomNShopNTuning( true );
			LabelTitle.text = ZpGlobalText.Instance.GetString( "Garage_TaskTitle" );
			ZpEventListener.Broadcast( "SetGarageGoLobbyButtonEvent" );
		break;

		case ZpMainMenuScene.MENU.STORE:
        case ZpMainMenuScene.MENU.STORE_VEHICLE:
        case ZpMainMenuScene.MENU.STORE_AVATAR:
        case ZpMainMenuScene.MENU.STORE_DISNEY:
			task_bar_camera_.depth = 0.5f;
			SetGuideButtonState( false );
			SetReplacingForMyRoomNShopNTuning( false );
			LabelTitle.text = ZpGlobalText.Instance.GetString( "Store_TaskTitle" );
			ZpEventListener.Broadcast( "SetStoreGoLobbyButtonEvent" );
		break;

		case ZpMainMenuScene.MENU.TUNING_SHOP:
			task_bar_camera_.depth = 0.5f;
			SetGuideButtonState( false );
			SetReplacingForMyRoomNShopNTuning( false );
			LabelTitle.text = ZpGlobalText.Instance.GetString( "Tuning_TaskTitle" );
			ZpEventListener.Broadcast( "SetTuningShopGoLobbyButtonEvent" );
		break;

		// Mode-select layouts set their guide button inside SetReplacingForModeSelectNWaitingRoom,
		// so the switch does not call SetGuideButtonState here.
		case ZpMainMenuScene.MENU.CHANNEL_SELECT:
			task_bar_camera_.depth = 9;
			LabelTitle.lineWidth = TitleLabelMaxWidth;
			SetReplacingForModeSelectNWaitingRoom( true );
			LabelTitle.text = ZpGlobalText.Instance.GetString( "Channel_Title" );
		break;

		case ZpMainMenuScene.MENU.GAMEMODE_SELECT:
			task_bar_camera_.depth = 9;
			LabelTitle.lineWidth = TitleLabelMaxWidth;
			SetReplacingForModeSelectNWaitingRoom( true );
			LabelTitle.text = ZpGlobalText.Instance.GetString( "GameMode_Title" );
		break;

		case ZpMainMenuScene.MENU.GAMEMODELEAGUE:
			task_bar_camera_.depth = 9;
			LabelTitle.lineWidth = TitleLabelMaxWidth;
			SetReplacingForModeSelectLeague( true );
		break;

		// Waiting rooms set no title text here. Callers such as SetWaitingRoomTaskBarForMode write
		// the title before calling, and the resize after the switch applies it.
		case ZpMainMenuScene.MENU.WAITING_ROOM_TOGETHER:
		case ZpMainMenuScene.MENU.WAITING_ROOM_FRIEND:
			task_bar_camera_.depth = 2;
			LabelTitle.lineWidth = TitleLabelMaxWidth;
			SetReplacingForModeSelectNWaitingRoom( false );			//	왼쪽에 안내 버튼을 만들라는 오더를 받지 않았기 떄문에 false로 지정함.
			ZpEventListener.Broadcast( "SetWaitingRoomGoLobbyButtonEvent" );
			SetIgnoreTimeScale( true );
		break;
		
		case ZpMainMenuScene.MENU.FRIEND:
			task_bar_camera_.depth = 12;
			// Switching the object off and on makes Unity run its OnDisable and OnEnable handlers
			// again before the friend layout is applied.
			gameObject.SetActive( false );
			gameObject.SetActive( true );
			LabelTitle.lineWidth = TitleLabelMaxWidth;
			SetGuideButtonState( false );
			SetReplacingForModeSelectMainPopup();
			ZpEventListener.Broadcast( "SetTaskButtonEvent" );	//	ZpEventListener로 카드함 버튼 정보를 넘김.
			LabelTitle.text = ZpGlobalText.Instance.GetString( "TaskbarFriends" );

			SetIgnoreTimeScale( true );
		break;

		}	// switch

		// Runs for every state, including NULL and states with no case, so the title is resized to
		// whatever text it holds at this point.
		ZpUIHelper.AutoUILabelResize( LabelTitle, LabelTitle.text, true );
	}
	
	// 레벨, 닉네임, 꽃송이, 금화, 은화 표시십치 갱신.
	public void TaskBar_RefreshUI( bool _bImmediate = false )
	{
		// Skipped while a slider flash is running or while the bar is inactive, since Unity cannot
		// start coroutines on an inactive object.
		if( m_bRefreshUI || ZpUtility.GetActive( gameObject ) == false )
			return;
		
		if( ZpGlobals.PlayerManagerIsNull() == true )
			return;

		// Asks the flower manager to refresh its charge time. Update later copies the resulting
		// strings into the energy labels.
		ZpSingleton<ZpFlowerManager>.instance.RequestRemainFlowerChargeTime();
		
		// With _bImmediate false, each currency counts toward the player's value. With true, the
		// label is set directly to the converted number.
		if( _bImmediate == false )StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.GameMoneyGold, LabelSilver, SilverIcon.gameObject, m_vGameMoneyIconOriScale ) );
		else ZpUIHelper.AutoUILabelResize( LabelSilver, ZpUtility.ConvertToString(ZpGlobals.PlayerM.GameMoneyGold), true );

		if( _bImmediate == false )StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.CashStar, LabelGold, GoldIcon.gameObject , m_vCashIconOriScale) );
		else ZpUIHelper.AutoUILabelResize( LabelGold, ZpUtility.ConvertToString(ZpGlobals.PlayerM.CashStar), true );

		if( _bImmediate == false )StartCoroutine( CoroutineDigitCount( ZpGlobals.PlayerM.PremiumPoint, LabelPremiumPoint, PremiumPointIcon.gameObject , m_vGameMoneyIconOriScale) );
		else ZpUIHelper.AutoUILabelResize( LabelPremiumPoint, ZpUtility.ConvertToString(ZpGlobals.PlayerM.PremiumPoint), true );

		ZpEventListener.Broadcast( "OnRefreshEnergy" );

		ZpEventListener.Broadcast( "InitializeSpecialStorePoint" );

		m_fDelay = 0.2f;
	}

	private const float m_ConstDigitInterval = 0.02f;

	/// <summary>
	/// Counts a label from the number it shows to _InValue, in steps of one tenth of the gap, every
	/// 0.02 seconds. For example, label 1,000 and value 1,500 give a step of 50, so after the
	/// m_fDelay wait the label reads 1,050, 1,100 and so on up to 1,500 in ten steps. A gap of 3
	/// gives a step of 0.3, still ten steps, with rounding repeating numbers.
	/// </summary>
	IEnumerator CoroutineDigitCount( int _InValue, UILabel _InLabel, GameObject _ScaleObj, Vector3 _vOriScale )
	{
		// Negative values, and labels that already show the comma-formatted target, exit without
		// animating.
		if( _InValue < 0 ||_InLabel.text.CompareTo( ZpUIHelper.GetValueToCommaNumber( _InValue ) ) == 0 )
			yield break;

		// The icon bounces to 1.3 times its rest scale and back. The tween at the end targets the
		// rest scale so the icon settles at its saved size.
		TweenScale _tweenScale = TweenScale.Begin( _ScaleObj, 0.1f, _vOriScale * 1.3f );
		_tweenScale.method = UITweener.Method.BounceOut;
		_tweenScale.style = UITweener.Style.PingPong;

		yield return new WaitForSeconds( m_fDelay );

		// Commas are stripped so int.Parse can read the shown number. The label must hold only
		// digits apart from commas, or the parse throws.
		string strText = _InLabel.text.Replace( "," , string.Empty );

		int LastCount = int.Parse(strText);
		double CountCurrent = LastCount;

		// 우선, Influence를 구하겠습니다.
		double Add = ( System.Math.Abs( LastCount - _InValue ) / 10d );

		if( _InValue < LastCount )
		{
			while( CountCurrent > _InValue )
			{
				CountCurrent -= Add;
				// The running value is a double so small steps accumulate; only the displayed
				// number is rounded to an int.
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber( Mathf.RoundToInt( (float)CountCurrent ) );
				ZpUIHelper.AutoUILabelResize( _InLabel, _InLabel.text, true );
				yield return new WaitForSeconds( m_ConstDigitInterval );
			}
		}
		else
		{
			while( CountCurrent < _InValue )
			{
				CountCurrent += Add;
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber( Mathf.RoundToInt( (float)CountCurrent ) );
				ZpUIHelper.AutoUILabelResize( _InLabel, _InLabel.text, true );
				yield return new WaitForSeconds( m_ConstDigitInterval );
			}
		}

		// Rounding can leave the last displayed number off the target, so the exact value is
		// written after the loop.
		_InLabel.text = ZpUIHelper.GetValueToCommaNumber( _InValue );
		ZpUIHelper.AutoUILabelResize( _InLabel, _InLabel.text, true );

		TweenScale _tweenScale2 = TweenScale.Begin( _ScaleObj, 0.2f, _vOriScale );
		_tweenScale2.method = UITweener.Method.EaseOut;
		// Requires the scaled object to carry a UISprite.
		_ScaleObj.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	private const float m_Duration = 10.0f;

	/// <summary>
	/// Flashes a slider between the new value and its previous one, 0.3 seconds apart, and ends at
	/// the new value, about 1.2 seconds in all. m_bRefreshUI blocks other energy refreshes during
	/// the flash.
	/// </summary>
	IEnumerator CoroutineDigitSliderValue( float _InSliderValue, UISlider _InSlider )
	{
		if( _InSlider.sliderValue == _InSliderValue )
			yield break;

		m_bRefreshUI = true;

		float fBeforeSlider = _InSlider.sliderValue;

		_InSlider.sliderValue = _InSliderValue;
		yield return new WaitForSeconds( 0.3f );

		_InSlider.sliderValue = fBeforeSlider;
		yield return new WaitForSeconds( 0.3f );

		_InSlider.sliderValue = _InSliderValue;
		yield return new WaitForSeconds( 0.3f );

		_InSlider.sliderValue = fBeforeSlider;
		yield return new WaitForSeconds( 0.3f );

		_InSlider.sliderValue = _InSliderValue;

		m_bRefreshUI = false;
	}

	// ( TaskBar ) Refresh UI at Target.
	public void TakBar_RefreshUIForSilver( int _Silver, bool _bImmediately = false )
	{
		if( _bImmediately == true )
			ZpUIHelper.AutoUILabelResize( LabelSilver, ZpUtility.ConvertToString(_Silver), true  );
		else
			StartCoroutine( CoroutineDigitCount( _Silver, LabelSilver, SilverIcon.gameObject, m_vGameMoneyIconOriScale ) );
	}
	
	public void TakBar_RefreshUIForGold( int _Gold, bool _bImmediately = false )
	{
		if( _bImmediately == true )
			ZpUIHelper.AutoUILabelResize( LabelGold, ZpUtility.ConvertToString(_Gold), true );
		else
			StartCoroutine( CoroutineDigitCount( _Gold, LabelGold, GoldIcon.gameObject, m_vCashIconOriScale) );	
	}

	public void TakBar_RefreshUIForPremiumPoint( int _PremiumPoint, bool _bImmediately = false )
	{
		if( _bImmediately == true )
			ZpUIHelper.AutoUILabelResize( LabelPremiumPoint, ZpUtility.ConvertToString(_PremiumPoint), true );
		else
			StartCoroutine( CoroutineDigitCount( _PremiumPoint, LabelPremiumPoint, PremiumPointIcon.gameObject, m_vGameMoneyIconOriScale) );	
	}

	// Victory로 인해 에너지가 차감되었음을 표시함.
	public void TaskBar_RefreshUIForEnergy( float _Energy , int _effectEngergy = 0 )
	{
		if( _effectEngergy > 0 )
		{
			LabelEnergyEffect.text = "-" +_effectEngergy;

			TweenAlpha.Begin( LabelEnergyEffect.gameObject , 1.0f, 1f, 0f , UITweener.Style.Once, UITweener.Method.EaseOut );
			TweenPosition.Begin( LabelEnergyEffect.gameObject , 1.0f , Vector3.zero, new Vector3( 0f, 12f, 0f), UITweener.Method.EaseOut );
			
			NGUITools.SetActive( LabelEnergyEffect , true );
		}

		ZpEventListener.Broadcast( "OnRefreshEnergy" );
	}
	
	/// <summary>
	/// Redirects the go-lobby button to call _CallFunction on _Target. It does nothing if no button
	/// message is assigned.
	/// </summary>
	public void SetCloseButtonEvent( GameObject _Target , string _CallFunction )
	{
		if ( m_BtnMessageGoLobby )
		{
			m_BtnMessageGoLobby.target = _Target;
			m_BtnMessageGoLobby.functionName = _CallFunction;
		}
	}

	//---------------------------------------------------------------------------------------------------
	// [.33] 에너지 표시 UI 갱신 

	void Update()
	{
		// m_bTest turns off the per-frame label sync and energy refresh.
		if( m_bTest == true )return;

		// Comparing before writing stops the label resize from running every frame when the text
		// has not changed.
		if( LabelEnergyHaveCount.text.Equals(ZpSingleton<ZpFlowerManager>.instance.m_FlowerHaveCountString ) == false  )
		{
			ZpUIHelper.AutoUILabelResize( LabelEnergyHaveCount, ZpSingleton<ZpFlowerManager>.instance.m_FlowerHaveCountString, true );
		}

		if( LabelEnergyRemainTime.text.Equals(ZpSingleton<ZpFlowerManager>.instance.m_FlowerChargeTimeString) == false )
		{
			ZpUIHelper.AutoUILabelResize( LabelEnergyRemainTime, ZpSingleton<ZpFlowerManager>.instance.m_FlowerChargeTimeString, true );
		}

		if( m_bRefreshUI == false )
			UpdateEnergy(true);
	}

	/// <summary>
	/// Broadcasts OnRefreshEnergy only when the flower manager singleton exists. The gauge itself
	/// is redrawn by the listeners of that event.
	/// </summary>
	void UpdateEnergy( bool _bCoroutine = false )
	{
		// 꽃가루 게이지 
		if( ZpSingleton<ZpFlowerManager>.instance )
		{
			ZpEventListener.Broadcast( "OnRefreshEnergy" );
		}
	}

	void DestroyEnergySpriteTween()
	{
	}
	//--------------------------------------------------------------------------------------------------

	//--------------------------------------------------------------------------------------------------
	// Replace 관련 함수

	// type에 따른 tap bar의 요소 replacing
	void SetReplacingForLobbyMenu()
	{
		// The lobby layout shows energy, silver, gold, the coupon and option buttons and the magic
		// box. It hides premium point, the go-lobby button and the title.
		NGUITools.SetActive( Energy.gameObject, true );
		NGUITools.SetActive( Silver.gameObject, true );
		NGUITools.SetActive( Gold.gameObject, true );
		NGUITools.SetActive( PremiumPoint.gameObject, false );
		NGUITools.SetActive( btn_coupon, true );
		NGUITools.SetActive( btn_option_root, true );
		NGUITools.SetActive( btn_golobby_, false );
		NGUITools.SetActive( LabelTitle.gameObject, false );
		Goods.transform.localPosition = m_vGoodsOriPos;

		// The magic box waits 0.4 seconds before appearing.
		MagicBoxManager.m_fDelay = 0.4f;
		MagicBoxManager.Show(true);

		ZpUIHelper.SetGuideButtonState( m_btnGuide, true, eSystemGuideMenuType.GAME_CONTROL );

		// 연표함 갯수 확인
		if( ZpGlobals.PlayerM.NewPostNoti == true )
		{
			NET_POST_NEW_CHECK(true);
		}
	}
	void SetReplacingForMyRoomNShopNTuning( bool is_myroom )
	{
		NGUITools.SetActive( Energy.gameObject, true );
		NGUITools.SetActive( Silver.gameObject, true );
		NGUITools.SetActive( Gold.gameObject, true );
		NGUITools.SetActive( PremiumPoint.gameObject, false );
		NGUITools.SetActive( btn_coupon, false );
		NGUITools.SetActive( btn_option_root, false );
		NGUITools.SetActive( btn_golobby_, true );
		NGUITools.SetActive( LabelTitle.gameObject, true );

		// Goods shifts right to make room for the title. It goes to 240 for the garage, which also
		// shows the guide button, and to 400 for store and tuning.
		Goods.transform.localPosition = new Vector3( is_myroom? 240 : 400, 0,0 );
		
		MagicBoxManager.Show(false);
	}
	
	void SetReplacingForModeSelectNWaitingRoom( bool _bShowGuide )
	{
		NGUITools.SetActive( Energy.gameObject, true );
		NGUITools.SetActive( Silver.gameObject, true );
		NGUITools.SetActive( Gold.gameObject, true );
		NGUITools.SetActive( PremiumPoint.gameObject, false );
		NGUITools.SetActive( btn_coupon, false );
		NGUITools.SetActive( btn_option_root, false );
		NGUITools.SetActive( btn_golobby_, true );
		NGUITools.SetActive( LabelTitle.gameObject, true );

		// Goods sits at 240 when the guide button is shown and at 320 otherwise.
		Goods.transform.localPosition = new Vector3(_bShowGuide ? 240: 320, 0,0);

		MagicBoxManager.Show(false);

		SetGuideButtonState( _bShowGuide, m_TaskBarState );
	}

	void SetReplacingForModeSelectLeague( bool _bShowGuide )
	{
		// League selection shows premium point in place of silver, and puts Goods at 240 with the
		// guide button or 400 without it.
		NGUITools.SetActive( Energy.gameObject, true );
		NGUITools.SetActive( Silver.gameObject, false );
		NGUITools.SetActive( Gold.gameObject, true );
		NGUITools.SetActive( PremiumPoint.gameObject, true );
		NGUITools.SetActive( btn_coupon, false );
		NGUITools.SetActive( btn_option_root, false );
		NGUITools.SetActive( btn_golobby_, true );
		NGUITools.SetActive( LabelTitle.gameObject, true );

		Goods.transform.localPosition = new Vector3(_bShowGuide ? 240: 400, 0,0);

		MagicBoxManager.Show(false);

		SetGuideButtonState( _bShowGuide, m_TaskBarState );
	}

	void SetReplacingForModeSelectMainPopup()
	{
		// The friend popup uses the mode-select set of groups with Goods fixed at 320 and no guide
		// handling here; the friend case hides the guide button itself.
		NGUITools.SetActive( Energy.gameObject, true );
		NGUITools.SetActive( Silver.gameObject, true );
		NGUITools.SetActive( Gold.gameObject, true );
		NGUITools.SetActive( PremiumPoint.gameObject, false );
		NGUITools.SetActive( btn_coupon, false );
		NGUITools.SetActive( btn_option_root, false );
		NGUITools.SetActive( btn_golobby_, true );
		NGUITools.SetActive( LabelTitle.gameObject, true );

		Goods.transform.localPosition = new Vector3(320, 0,0);

		MagicBoxManager.Show(false);
	}
	//--------------------------------------------------------------------------------------------------

	//--------------------------------------------------------------------------------------------------
	// Additional Function

	public void SetModelViewMode( bool _bMyRoom )
	{
		// Model view hides every currency group and keeps only the go-lobby button, drawing at
		// depth 10.
		task_bar_camera_.depth = 10;

		// 타이틀 Label
		NGUITools.SetActiveSelf( LabelTitle.gameObject, false );
		
		NGUITools.SetActive( Energy.gameObject, false );
		NGUITools.SetActive( Silver.gameObject, false );
		NGUITools.SetActive( Gold.gameObject, false );
		NGUITools.SetActive( PremiumPoint.gameObject, false );
		NGUITools.SetActive( btn_coupon, false );
		NGUITools.SetActive( btn_option_root, false );
		NGUITools.SetActive( btn_golobby_.gameObject, true );
		
		// tap은 ZpLobby_MagicBox 은의 상자. 
		MagicBoxManager.Show(false);

		LabelTitle.text = _bMyRoom ? ZpGlobals.s_ScriptCSVGlobalText.GetString( "FullScreen_Task_MyRoom" ) : ZpGlobals.s_ScriptCSVGlobalText.GetString( "FullScreen_Taxk_ShowRoom" );
		ZpUIHelper.AutoUILabelResize( LabelTitle, LabelTitle.text, true );
		

		// IsModelViewMode reads this flag; within this class it is set back to false only through
		// that property's setter.
		m_bModelViewMode = true;
		SetGuideButtonState( false );
	}

	public void SetWaitingRoomTaskBarForMode( SolleNixMode mode )
	{
		// Writes the title for the mode first, then applies the waiting-room layout, whose case
		// leaves the text alone and resizes it. Modes with no case of their own fall to the ITEM
		// title through default.
		Debug.Log( mode.ToString() );

		switch( mode )
		{
			default:
			case SolleNixMode.ITEM:			LabelTitle.text = ZpGlobalText.Instance.GetString( "WaitingRoom_ITEM_Title2" );	break;
			case SolleNixMode.SPEED:			LabelTitle.text = ZpGlobalText.Instance.GetString( "WaitingRoom_Task_Speed" );		break;
			case SolleNixMode.LEAGUE_SPEED:	LabelTitle.text = ZpGlobalText.Instance.GetString( "WaitingRoom_Task_Speed" );		break;
			case SolleNixMode.TIMEATTACK:		LabelTitle.text = ZpGlobalText.Instance.GetString( "WaitingRoom_Task_TimeAttack" );	break;
		}

		SetReplacingForMenuType( ZpMainMenuScene.MENU.WAITING_ROOM_FRIEND );
		MagicBoxManager.Show( false );
	}

	public void SetTitleLabelLeagueMode( SolleNixMode mode )
	{
		// Writes the league title, then applies the league layout, whose case also sets no text,
		// so this title survives and is resized.
		Debug.Log( mode.ToString() );

		switch( mode )
		{
			default:
			case SolleNixMode.ITEM:			LabelTitle.text = ZpGlobalText.Instance.GetString( "League_Main2_Item" );			break;
			case SolleNixMode.SPEED:			LabelTitle.text = ZpGlobalText.Instance.GetString( "League_Main2_Speed" );			break;
			case SolleNixMode.LEAGUE_SPEED:	LabelTitle.text = ZpGlobalText.Instance.GetString( "League_Main2_Speed" );			break;
			case SolleNixMode.TIMEATTACK:		LabelTitle.text = ZpGlobalText.Instance.GetString( "WaitingRoom_Task_TimeAttack" );	break;
		}
		
		SetReplacingForMenuType( ZpMainMenuScene.MENU.GAMEMODELEAGUE );			
		MagicBoxManager.Show( false );
	}

	public void SetCareerMode( GameObject _Target, string _CallFunction )
	{
		// Depth is set before the mode-select layout, which does not change it. The title width is
		// set after, because the layout does not touch it either.
		task_bar_camera_.depth = 10;
		SetReplacingForModeSelectNWaitingRoom( true );
		SetCloseButtonEvent( _Target , _CallFunction );
		LabelTitle.text = ZpGlobalText.Instance.GetString( "WaitingRoom_Task_Career" );
		LabelTitle.lineWidth = TitleLabelMaxWidth;
		ZpUIHelper.AutoUILabelResize( LabelTitle, LabelTitle.text, true );
		MagicBoxManager.Show(false);

		ZpUIHelper.SetGuideButtonState( m_btnGuide, true, eSystemGuideMenuType.GAME_CONTROL );
	}

	/// <summary>
	/// Maps the menu to a guide type through the system guide table. Callers that hide the button
	/// pass no menu, so NULL is mapped.
	/// </summary>
	private void SetGuideButtonState( bool _bShow, ZpMainMenuScene.MENU _eMenu = ZpMainMenuScene.MENU.NULL )
	{
		ZpUIHelper.SetGuideButtonState( m_btnGuide, _bShow, 
										ZpGlobals.s_ScriptCSVDataPool.IfSystemGuideInfo.
										GetSystemGuideMenuTypeInMainMenuType( _eMenu ) );
	}

	//--------------------------------------------------------------------------------------------------

	//--------------------------------------------------------------------------------------------------
	// Function.
	
	private void LoadInapp(ZpInAppStore_TYPE _type)
	{
		// Loads the store prefab on first use and reuses it afterward. Each call shows it on the
		// given tab type.
		if( null == InAppStore )
		{
			GameObject obj = zpPrefabLoadUtil.PrefabLoad( null , zpPrefabLoadUtil.kPathPopPrefabs + kNameInAppStore ); 
			InAppStore = obj.GetComponent<ZpInAppStore>();
		}
		
		InAppStore.Show(true,_type);
	}

	/// 아이템 뽑기 인앤 스토어 로드
	public ZpItemGachaInappStorePopup LoadItemGachaInappStorePopup( ZpItemGachaInappStorePopup.eStoreInappTabMenuType _eType , bool is_gift = false )
	{
		// The popup is given the bar's current camera depth. The bar's buttons stay disabled until
		// SetReplacingForMenuType runs again.
		ZpItemGachaInappStorePopup obj_inapp = ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup( _eType ,is_gift );

		if( obj_inapp != null )
		{
			obj_inapp.SetPrevTaskBarCamDepth = task_bar_camera_.depth;
			TaskBar().SetButtonEnable( false );		/// 뽑기창 인앱 스토어 창이 열린 상태에서 task bar 버튼 비활성화!
		}

		return obj_inapp;
	}

	public void ShowInAppStoreGift( AldaRo.KMAppFriendInfo friendInfo)
	{
		// Loads the gift store prefab on first use and reuses it afterward, showing it for the
		// given friend each time.
		if( null == InAppStoreGift )
		{
			GameObject obj = zpPrefabLoadUtil.PrefabLoad( null , zpPrefabLoadUtil.kPathPopPrefabs + kNameInAppStroeGift); 
			InAppStoreGift = obj.GetComponent<ZpInAppStoreGift>();
		}
		
		InAppStoreGift.Show(true, friendInfo);
	}
	
	
	/// <summary>
	/// These handle the store events registered in Awake. Flower opens the energy tab, star the
	/// cash tab, gift the cash tab as a gift, gold the game-money tab, and premium point the
	/// special store's league-point tab.
	/// </summary>
	void ShowInAppStore_Flower()
	{
		LoadItemGachaInappStorePopup( ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Energy);
	}
	
	void ShowInAppStore_Star()
	{
		LoadItemGachaInappStorePopup( ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Cash );	// 아이템
	}

	void ShowInAppStore_Gift()
	{
		LoadItemGachaInappStorePopup( ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Cash , true);	// 아이템
	}

	void ShowInAppStore_Gold()
	{
		LoadItemGachaInappStorePopup( ZpItemGachaInappStorePopup.eStoreInappTabMenuType.GameMoney );
	}

	void ShowInAppStore_PremiumPoint()
	{
		ZpSpecialStorePopup obj_ss = ZpGlobals.GlobalGUI.ShowSpecailStorePopup( ZpSpecialStorePopup.eShopTabMenuType.LeaguePoint );
	}

	//-----------------------------------------------------------------------------------------------
	// BuyFlower와 연관.
	public void ShowInAppPopup_BuyFlower()
	{
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		// Sets the forced click position flag before opening the yes/no dialog. The dialog is
		// passed ShowInAppStore_Flower, the name of the event this bar handles to open the energy
		// tab.
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ShowInAppStore_Flower",null, ZpGlobalText.Instance.GetString( "Goods_NotEnough_Energy_Message" ), ZpGlobalText.Instance.GetString( "Goods_NotEnough_Energy_Title" ), null);
	}
	//-----------------------------------------------------------------------------------------------

	void NET_POST_NEW_CHECK(bool hasItem)
	{
		// Also called from Start and the lobby layout, so the notice reflects the flag whether it
		// arrives by event or from stored player data.
		ZpUIHelper.ShowNoticeEffect( this, m_objNoticePost, hasItem );
	}
	
	void PressButtonFlower()
	{
		// The Press handlers only broadcast. Store events return to the handlers above through the
		// registration in Awake, while ShowPostBox and PressButtonOption are not registered by
		// this class.
		ZpEventListener.Broadcast("ShowInAppStore_Flower");
	}
	
	void PressButtonGold()
	{
		ZpEventListener.Broadcast("ShowInAppStore_Gold");
	}

	void PressButtonPremiumPoint()
	{
		ZpEventListener.Broadcast("ShowInAppStore_PremiumPoint");
	}
	
	void PressButtonStar()
	{
		ZpEventListener.Broadcast("ShowInAppStore_Star");
	}
	
	void PressShowPostBox()
	{
		ZpEventListener.Broadcast("ShowPostBox");
	}
	
	void PressButtonOption()
	{
		ZpEventListener.Broadcast("PressButtonOption");
	}

	void PressButton_Coupon()
	{
		// Opens the coupon view and reacts to its state changes. On REWARDED the client sends the
		// reward request over TCP; the other states are only logged.
		NMUiView.ShowCouponView(viewState => {
			if (viewState == NMUiViewState.OPENED) {
				/** Called when the view is opened. */
				Debug.Log ("Coupon view is opened.");
				

			} else if (viewState == NMUiViewState.FAILED) {
				/** Called when the view is failed. */
				Debug.Log ("Coupon view is failed.");
			} else if (viewState == NMUiViewState.CLOSED) {
				/** Called when the view is closed. */
				Debug.Log ("Coupon view is closed.");			
			} else if (viewState == NMUiViewState.REWARDED) {
				/** Called when the reward requests are responsed. */
				Debug.Log ("Rewarded.");
				ZpGlobals.Network.SendTcp_AddReward_postToSender();
			}
		});
	}

	//---------------------------------------------------------------------------------------------------
	// 튜토리얼 emit table
	void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
	{
		// Answers only step 1 of the lobby manual, highlighting energy, silver, gold and the magic
		// box. Other manual types and steps send nothing.
		switch(_eManualType)
		{
		case eTutorial_ManualType.MANUAL_LOBBY:
			switch(_nStep)
			{
			case 1:	ZpGlobals.TutorialSystem.SendManualHighLightUIlist(new GameObject[]{Energy.gameObject, Silver.gameObject, Gold.gameObject, MagicBoxManager.gameObject });break;
			}
			break;
		}
	}
	//---------------------------------------------------------------------------------------------------
}
