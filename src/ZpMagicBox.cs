/*
 * Runs the magic box popup, where the player opens one of several boxes with magic points or one
 * of three buy slots paid with silver or gold, and then watches a reveal sequence. A purchase sets
 * the chosen slot, clears m_bPacketRecieve, and either waits for a network result event or,
 * offline, picks a random item and calls the result handler itself. Each result handler stores the
 * buy count and passes the item id to SetMagicBoxItemInfo. That method fills the slots, hides the
 * buy buttons and moves the boxes, and starts CoroutineShowEffect. That coroutine plays the
 * animations, restores the buttons and sets discounted prices from the buy counts. Prices, buy
 * counts and the pressed slot are fields shared across these steps.
 */
using UnityEngine;
using System;
using System.Collections;

public class ZpMagicBox : ZpPopupDialogBase
{								
	#region Constant

	const string SPRITE_NAME_STAR_BUY = "Btn_Star_Pick";
	const string SPRITE_NAME_STAR_REBUY = "Btn_Con_Pick";
	/// <summary>
	/// Seconds between steps in the two count-up coroutines.
	/// </summary>
	const float m_ConstDigitInterval = 0.02f;
										
	private GameObject		m_InAppStore;									// 미사용
	#endregion

	#region Serialize Value

	public UIButton[]		m_magicBoxBtn;									// MagicBox 6개 버튼
	public ZpUIButton[]	    m_SilverBuyBtn;
	public ZpUIButton[]	    m_GoldBuyBtn;
	public UITexture[]		m_magicBoxItemImg;
	public UILabel[]		m_magicBoxItemName;
	public UILabel[]		m_LabelSilverPrice;
	public UILabel[]		m_LabelGoldPrice;
	public BoxCollider[]	m_Collider;

	public UIButton			m_CloseBtn;
	public UILabel			m_BoxMagicPoint;
	public UILabel			m_LabelTopMessage;
	public UILabel			m_LabelDownMessage;
	public UILabel			m_LabelTip;
	public UILabel			m_LabelTipContent;

	public ZpMagicBox_ProductList	m_ProductList;
	public ZpMagicBox_PointInfo		m_MagixBoxInfo;


	public GameObject m_UsePointEffectParent;
	public GameObject m_prefabPointUseEffect;
	public GameObject m_prefebSpecialEffect;
	#endregion

	#region Private Value

	private GameObject m_PointUseEffect;

	private long DEFAULT_SILVER_PRICE;					// 마법상자 가격 ( 실버로 구입 [ magicbox_gold_price ] )
	private long DEFAULT_GOLD_PRICE;						// 마법상자 가격 ( 골드로 구입 [ magicbox_star_price ] )
	/// <summary>
	/// Percent taken off when the buy count for a currency is exactly 1; the ratio on the next line
	/// applies when the count is 2 or more.
	/// </summary>
	private long DEFAULT_PRICE_DISCOUNT_RATIO;			// 마법상자 가격 할인율 (%)
	private long DEFAULT_PRICE_DISCOUNT_RATIO2;			// 마법상자 가격 할인율2 (%)
	private long GRADE_RARE;								// 최고 희귀 아이템의 RareFlag

	/// <summary>
	/// Slot that gets the real reward; box presses set 0 to 5, buy buttons set 0 to 2.
	/// </summary>
	private int	m_iPressedSlot;							// 마법상자에서 선택한 아이템의 슬롯번호

	/// <summary>
	/// Both counts come from parms[0] of a result and are zeroed by Reset; they pick the discount
	/// tier in CoroutineShowEffect and ShowDiscount.
	/// </summary>
	private int m_BuyCountBySilver;						// 실버로 상자를 구입횟수
	private int m_BuyCountByGold;							// 골드로 상자를 구입횟수

	private int m_nPriceBySilver;							// 실버 마법상자 금액
	private int m_nPriceByGold;							// 골드 마법상자 금액

	/// <summary>
	/// Balances cached at confirm time; the result handlers subtract the current price from them
	/// and show the new value.
	/// </summary>
	private int	m_nUserSilver;							// 실버
	private int m_nUserGold;								// 골드

	/// <summary>
	/// False from a purchase request until its result handler runs; GetIsOpenMagicBoxComplete
	/// reports it.
	/// </summary>
	private bool	m_bPacketRecieve = true;				// 응답 패킷 처리 완료 유무
	/// <summary>
	/// When true, CoroutineSetMagicBoxPosition moves the boxes with zero duration.
	/// </summary>
	private bool	m_bUsePoint = false;					// 마법포인트를 사용했는지 여부

	private float m_fBoxMoveDuration	= 0.3f;

	/// <summary>
	/// Lowered positions share x and z with the originals but have y fixed at -30.
	/// </summary>
	private Vector3[] m_vMoveMagicboxPos;
	private Vector3[] m_vOriMagicboxPos;

	public GameObject	m_DiscountSilverObj;
	public GameObject	m_DiscountGoldObj;
	public UILabel		m_DiscountSilverLabel;
	public UILabel		m_DiscountGoldLabel;

	/// <summary>
	/// Step divisor for the count-up coroutines; it is also the y scale of the point-use effect.
	/// </summary>
	private const float m_Duration				= 10.0f;

	#endregion

	#region Override Method

	/// <summary>
	/// Registers for the three network results and the UI events, then loads prices and discount
	/// ratios from the constant table and fills the labels. It also caches box positions and parks
	/// the discount badges at zero scale, so it must run before Initialize.
	/// </summary>
	void Awake()
	{
		ZpEventListener.AddListener( NETEVENT.NET_MAGICBOX_BUY_BY_MAGICPOINT_RESULT.ToString(), this );
		ZpEventListener.AddListener( NETEVENT.NET_MAGICBOX_BUY_BY_STAR_RESULT.ToString(), this );
		ZpEventListener.AddListener( NETEVENT.NET_MAGICBOX_BUY_BY_GOLD_RESULT.ToString(), this );
		ZpEventListener.AddListener( "OnRefreshMagicPoint", this );

		ZpEventListener.AddListener( "PressOpen_BuySilver", this );
		ZpEventListener.AddListener( "PressOpen_BuyGold", this );

		ZpEventListener.AddListener( "ConfirmBuySilver", this );
		ZpEventListener.AddListener(	"ConfirmBuyGold", this );

		// ScriptCSV
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("magicbox_gold_price", out DEFAULT_SILVER_PRICE);
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("magicbox_star_price", out DEFAULT_GOLD_PRICE);
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent", out DEFAULT_PRICE_DISCOUNT_RATIO);
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent2", out DEFAULT_PRICE_DISCOUNT_RATIO2);
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("gacha_grade_rare", out GRADE_RARE);

		// Shows the undiscounted prices and also stores them in m_nPriceBySilver and
		// m_nPriceByGold.
		SetLabelPrice( (int)DEFAULT_SILVER_PRICE, (int)DEFAULT_GOLD_PRICE );

		m_LabelTitle.text = ZpGlobalText.Instance.GetString( "MagicBox_Title" );

		if(ZpGlobals.PlayerM)
		{
			// The modulo result is overwritten; the label shows whole hundreds, so 250 points
			// displays 2.
			int magicPoint = ZpGlobals.PlayerM.MagicPoint%100;
			magicPoint = (int)Math.Floor( ZpGlobals.PlayerM.MagicPoint/100.0f );
			m_BoxMagicPoint.text = ZpUIHelper.GetValueToCommaNumber(magicPoint);
		}
			

		base.Initialize(true);

		m_LabelTopMessage.text = ZpGlobalText.Instance.GetString( "MagicBox_MainMessage" );
		m_LabelDownMessage.text = ZpGlobalText.Instance.GetString( "MagicBox_MessageDes1" );
		m_LabelTip.text = ZpGlobalText.Instance.GetString( "MagicBox_Tip" );
		m_LabelTipContent.text = ZpGlobalText.Instance.GetString( "MagicBox_TipContent" );


		NGUITools.SetActiveSelf(m_ProductList.gameObject, false);
		NGUITools.SetActiveSelf(m_MagixBoxInfo.gameObject, false);

		// One original and one lowered position is cached per box button; ShowBuyButton and
		// CoroutineSetMagicBoxPosition read them by index.
		m_vMoveMagicboxPos		= new Vector3[m_magicBoxBtn.Length];
		m_vOriMagicboxPos		= new Vector3[m_magicBoxBtn.Length];
		for (int i = 0; i < m_vMoveMagicboxPos.Length ; ++i)
		{
			m_vOriMagicboxPos[i]  = m_magicBoxBtn[i].transform.localPosition;
			m_vMoveMagicboxPos[i] = new Vector3(m_vOriMagicboxPos[i].x,-30,m_vOriMagicboxPos[i].z);
		}

		// 할인표시 오브젝트
		NGUITools.SetActive ( m_DiscountGoldObj ,false);
		NGUITools.SetActive ( m_DiscountSilverObj ,false);
		m_DiscountSilverLabel.text = string.Empty;
		m_DiscountGoldLabel.text = string.Empty;
		// At zero scale the badges stay invisible while active, so ShowDiscount can tween them up
		// from zero.
		m_DiscountSilverObj.transform.localScale = Vector3.zero;
		m_DiscountGoldObj.transform.localScale = Vector3.zero;
		NGUITools.SetActive ( m_DiscountSilverObj ,true);
		NGUITools.SetActive ( m_DiscountGoldObj ,true);
		
	}

	/// <summary>
	/// Resets prices and buy counts each time the popup starts.
	/// </summary>
	protected override void StartActionWithStart()
	{
		
		base.StartActionWithStart();		

		Initialize();
	}
	/// <summary>
	/// Closing is refused while the close button is disabled, for example while
	/// SetAbleMagicBoxBtn(false) has turned off child buttons during a reveal.
	/// </summary>
	public override bool IsClosePossible()
	{
		if ( base.IsClosePossible() && m_CloseBtn.isEnabled )
			return true;
		else
			return false;
	}
	/// <summary>
	/// Disables or enables the box buttons and then every UIButton under this object, which covers
	/// the buy and close buttons when they are children.
	/// </summary>
	void SetAbleMagicBoxBtn(bool _able )
	{
		SetEnableMagicboxButton(_able);

		UIButton[] allbuttons = this.GetComponentsInChildren<UIButton>();
		int	nCount = allbuttons.Length;
		for( int i = 0; i < nCount; ++i )
		{                  
			allbuttons[ i ].isEnabled = _able;
		}
	}
	#endregion

	void SetEnableMagicboxButton(bool _bEnable)
	{
		for(int i=0; i<m_magicBoxBtn.Length; i++)
		{
			m_magicBoxBtn[i].isEnabled = _bEnable;
		}
	}

	/// <summary>
	/// Assumes m_GoldBuyBtn is at least as long as m_SilverBuyBtn; the discount badges are shown or
	/// hidden along with the buttons.
	/// </summary>
	void SetEnableBuyButton(bool _bEnable)
	{
		for(int i = 0; i < m_SilverBuyBtn.Length; ++i)
		{
			m_SilverBuyBtn[i].isEnabled = _bEnable;
			m_GoldBuyBtn[i].isEnabled = _bEnable;
		}

		ShowDiscount( _bEnable );
	}

	void HideMagicBoxItemInfo()
	{
		for(int i=0; i<m_magicBoxItemImg.Length; i++)
		{
			m_magicBoxItemImg[i].gameObject.SetActive(false);
			m_magicBoxItemName[i].gameObject.SetActive(false);
		}
	}

	void ShowMagicBoxItemInfo()
	{
		for(int i=0; i<m_magicBoxItemImg.Length; i++)
		{
			m_magicBoxItemImg[i].gameObject.SetActive(true);
			m_magicBoxItemName[i].gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// The pressed slot gets the real reward's icon and name, and every other slot gets a random
	/// entry from the magic box table. Then all buttons are disabled, the buy buttons fade out, and
	/// the boxes are tweened before the reveal effect. The fade coroutine is started by name.
	/// </summary>
	public void SetMagicBoxItemInfo( int _itemID )
	{
		ItemUIInfo[]	Rewards	= ZpItemUtil.GetItemUIInfoWithReward(_itemID);
		ItemUIInfo info			= Rewards[0];
				
		m_magicBoxItemImg[m_iPressedSlot].mainTexture = ZpGlobals.AssetM.LoadIconTexture( info.iconPath );
		m_magicBoxItemName[m_iPressedSlot].text = info.name;
				
				
		

		// pressed slot 제외하고 random 아이템 출력 함수에 영향을 주지 않기 위해 다른 방식으로 접근
		for(int i = 0; i < m_magicBoxItemImg.Length; i++ )
		{
			// The real reward was written above, so this slot is skipped.
			if( i == m_iPressedSlot )
				continue;
			
			// With Random.Range's exclusive upper bound, the rows drawn run from 1 to Info_Row-2;
			// for Info_Row 10 that is 1 to 8.
			int magicboxindex = ZpGlobals.s_ScriptCSVDataPool.IfMagicBoxInfo.Info_Row-1;
			
			int rand = UnityEngine.Random.Range(1, magicboxindex);
			tagMagicBoxItemInfo tagmagicbox; // 박스를 선택했을때 쓸 구조체 정의
			// A failed lookup returns early, before the buttons are disabled and before any
			// animation starts.
			if( ZpGlobals.s_ScriptCSVDataPool.IfMagicBoxInfo.GetMagicBoxItem( rand , out tagmagicbox ) == false )
			{
				ZpLog.Normal( ZpLog.E_Category.None, "don't find MagicBoxItem at script" );
				return;
			}
			
			ItemUIInfo[] infos = ZpItemUtil.GetItemUIInfoWithReward(tagmagicbox.m_nRewardId);

			if(infos!=null && infos.Length>0)
			{
				m_magicBoxItemImg[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture( infos[0].iconPath );
			}

			m_magicBoxItemName[i].text  = infos[0].name ;
				
		}
		// 버튼 비활성화
		SetAbleMagicBoxBtn(false);
		// 구매버튼 사라지는 애니메이션 재생
		StartCoroutine( "CoroutineButtonShowHide", false );
		// 슬롯 위치 및 마법상자 이펙트
		StartCoroutine( CoroutineSetMagicBoxPosition( true, _itemID ) );
	}

	/// <summary>
	/// Tweens every box to its lowered or original position, waits out the tween, then starts the
	/// reveal on the pressed slot.
	/// </summary>
	IEnumerator CoroutineSetMagicBoxPosition(bool _bEffectShow, int _itemID )
	{
		// A magic point opening uses zero duration, because with 100 or more points Initialize and
		// ShowBuyButton already placed the boxes lowered.
		float fDuration = m_bUsePoint ? 0f : m_fBoxMoveDuration;
		int nLast = m_magicBoxBtn.Length - 1;
		for( int i = 0; i < m_magicBoxBtn.Length; ++i )
		{
			Vector3 vTo = _bEffectShow ? m_vMoveMagicboxPos[i] : m_vOriMagicboxPos[i];
			TweenPositionEffect(m_magicBoxBtn[i].gameObject, _bEffectShow, fDuration, vTo, null, null);
		}
			
		yield return new WaitForSeconds(fDuration);
		ShowEffect(_itemID);
	}

	void ShowEffect( int _itemID )
	{
		StartCoroutine(CoroutineShowEffect(m_iPressedSlot,_itemID));	// 선택한 상자에서 이펙트 재생
	}

	/// <summary>
	/// Eases in when showing and out when hiding; the receiver and callback default to none.
	/// </summary>
	void TweenPositionEffect(GameObject _Go, bool _bShow, float _fDuration, Vector3 _vTo, GameObject _Receive = null, string _strFinished = null)
	{
		TweenPosition twSP = TweenPosition.Begin(_Go, _fDuration, _vTo);
		twSP.method					= _bShow ? UITweener.Method.EaseIn : UITweener.Method.EaseOut;
		twSP.eventReceiver			= _Receive;
		twSP.callWhenFinished		= _strFinished;
	}

	/// <summary>
	/// Fades every widget under the buy buttons over m_fBoxMoveDuration, 0.3 s, and when showing
	/// first waits 0.1 s. Buy buttons are disabled at the start, and the discount badges hide with
	/// them. Only a show re-enables the buttons, after the fade.
	/// </summary>
	IEnumerator CoroutineButtonShowHide(bool _bShow)
	{
		SetEnableBuyButton(false);

		// Silver and gold widget sets alternate in this array: silver slot 0, gold slot 0, silver
		// slot 1, and so on.
		UIWidget[][] wigets = new UIWidget[m_SilverBuyBtn.Length+m_GoldBuyBtn.Length][];

		int n = 0;
		for(int i = 0; i < m_SilverBuyBtn.Length; ++i )
		{
			wigets[n++] = m_SilverBuyBtn[i].GetComponentsInChildren<UIWidget>(true);
			wigets[n++] = m_GoldBuyBtn[i].GetComponentsInChildren<UIWidget>(true);
		}
				
		float fDelta		= 0f;
		float fDuration	= m_fBoxMoveDuration;
		for(int i = 0; i < wigets.Length; ++i )
		{
			for(int j = 0; j < wigets[i].Length; ++j )
				wigets[i][j].alpha = _bShow ? 0f : 1f;
		}
		
		// Alpha is fDelta/0.3 each frame, so after 0.15 s the widgets are half visible.
		if(_bShow)
		{
			yield return new WaitForSeconds(0.1f);
			while(fDelta < fDuration)
			{
				fDelta += Time.deltaTime;
				for(int i = 0; i < wigets.Length; ++i )
				{
					for(int j = 0; j < wigets[i].Length; ++j )
						wigets[i][j].alpha = fDelta/fDuration;
				}
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			while(fDelta < fDuration)
			{
				fDelta += Time.deltaTime;
				for(int i = 0; i < wigets.Length; ++i )
				{
					for(int j = 0; j < wigets[i].Length; ++j )
						wigets[i][j].alpha = 1.0f-(fDelta/fDuration);
				}
				yield return new WaitForEndOfFrame();
			}
		}
		// Re-enabling here also runs ShowDiscount(true), which by then sees the buy counts set by
		// the latest result.
		if(_bShow) SetEnableBuyButton(true);
	}

	//--------------------------------------------
	// [ 함수명			] : Initialize
	// [ 함수설명	 ] : 마법상자를 사용하여 아이템 얻기 전에 UI, 데이터 초기화
	// [ 리턴값			] : 
	//--------------------------------------------
	public void Initialize()
	{
		// Reset must run first so the buy counts are zero before the buttons are shown.
		Reset();

		// With fewer than 100 points the buy buttons show and the boxes sit in place; otherwise
		// the buy buttons are hidden and the boxes are lowered for point openings.
		if(100 > ZpGlobals.PlayerM.MagicPoint)
		{
			ShowBuyButton(true, true);
		}
		else
		{
			ShowBuyButton(false, true);
		}
	}
	/// <summary>
	/// The broadcast updates the point label, and the price labels and buy counts go back to the
	/// undiscounted state.
	/// </summary>
	void Reset()
	{
		// 마법포인트 재갱신
		ZpEventListener.Broadcast("OnRefreshMagicPoint");
		
		// 버튼에 배정된 금액 초기화
		SetLabelPrice( (int)DEFAULT_SILVER_PRICE, (int)DEFAULT_GOLD_PRICE );

		m_BuyCountByGold = 0;
		m_BuyCountBySilver = 0;
	}

	/// <summary>
	/// Clears the lobby's reference to this popup once the base close has run.
	/// </summary>
	protected override void Close()
	{
		base.Close();

		if(ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
		{
			ZpGlobals.SceneM.MainMenuScene.Lobby.MagicBox = null;
		}
		
	}

	/// <summary>
	/// Toggles the buy buttons and their colliders per slot, so m_Collider must be as long as
	/// m_SilverBuyBtn.
	/// </summary>
	void ShowBuyButton(bool _bShow, bool _bInit)
	{
		for(int i=0; i<m_SilverBuyBtn.Length; i++)
		{
			NGUITools.SetActive( m_SilverBuyBtn[i].gameObject, _bShow);
			NGUITools.SetActive( m_GoldBuyBtn[i].gameObject, _bShow);
			m_Collider[i].enabled = _bShow;
		}

		for(int i = 0; i < m_magicBoxBtn.Length; ++i )
		{
			// _bInit places the boxes instantly; otherwise they tween and the buy buttons fade.
			if( _bInit ) m_magicBoxBtn[i].transform.localPosition = _bShow ? m_vOriMagicboxPos[i] : m_vMoveMagicboxPos[i];
			else TweenPositionEffect( m_magicBoxBtn[i].gameObject, _bShow, m_fBoxMoveDuration, _bShow ? m_vOriMagicboxPos[i] : m_vMoveMagicboxPos[i] );
		}

		if( !_bInit ) StartCoroutine( "CoroutineButtonShowHide", _bShow );
	}

	//--------------------------------------------
	public void OnRefreshMagicPoint()
	{
		// Same floor-by-100 display as in Awake, so 1,234 points shows 1.
		if(ZpGlobals.PlayerM)
		{
			int magicPoint = ZpGlobals.PlayerM.MagicPoint%100;
			magicPoint = (int)Math.Floor( ZpGlobals.PlayerM.MagicPoint/100.0f );
			m_BoxMagicPoint.text = ZpUIHelper.GetValueToCommaNumber(magicPoint);

		}
	}

	//--------------------------------------------구매 팝업창-------------------------------------------------------------------
	IEnumerator CoroutineDigitCount(int _InValue, UILabel _InLabel, string _Add = null)
	{
		// The value grows in m_Duration equal steps, 0.02 s apart; for 1000 each step adds 100,
		// about 0.2 s in all, and the label ends on the exact value. A value of zero or below
		// skips the loop.
		float fCountCurrent = 0;
		float fAdd = _InValue / m_Duration;
		
		while (fCountCurrent < _InValue)
		{
			fCountCurrent += fAdd;
			
			if (_Add != null)
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber(Mathf.RoundToInt(fCountCurrent)) + _Add;
			else
				_InLabel.text = ZpUIHelper.GetValueToCommaNumber(Mathf.RoundToInt(fCountCurrent));
			
			yield return new WaitForSeconds(m_ConstDigitInterval);
		}
		
		if (_Add != null)
			_InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue) + _Add;
		else
			_InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue);
	}
	
	/// <summary>
	/// Fills the slider from zero in m_Duration steps, then snaps it to the exact target.
	/// </summary>
	IEnumerator CoroutineDigitSliderValue(float _InSliderValue, UISlider _InSlider)
	{
		_InSlider.sliderValue = 0;
		float fCurrentSlider = 0;
		float fAddSlider = _InSliderValue / m_Duration;
		
		while (fCurrentSlider < _InSliderValue)
		{
			fCurrentSlider += fAddSlider;
			_InSlider.sliderValue = fCurrentSlider;
			
			yield return new WaitForSeconds(m_ConstDigitInterval);
		}
		
		_InSlider.sliderValue = _InSliderValue;
	}

	//-------------------------------------------------------------------------------------------

	IEnumerator CoroutineShowEffect(int _index, int _itemID)
	{
		// Timeline after the box move: 0.1 s delay, then sound and box animations, 1.0 s to the
		// reward slot, 0.7 s to all slots, and 1.5 s more. A rare item adds 2.2 s for the special
		// effect, so a silver purchase takes 3.6 s without it.
		Debug.Log( "MagicBoxResult CoroutineShowEffect" );
		// 0.1초 딜레이 이후 Effect 출력
		yield return new WaitForSeconds(0.1f);

		
		ZpPlaySound effectSound = gameObject.GetComponent<ZpPlaySound>();
		effectSound.PlaySound();

		// Only the pressed slot plays the chosen animation; every other box plays the fail
		// animation.
		for(int i = 0; i < m_magicBoxBtn.Length; ++i )
		{
			if(i == _index) m_magicBoxBtn[i].animation.Play("MagicBox_Chosen");
			else m_magicBoxBtn[i].animation.Play("MagicBox_Fail");
		}

		yield return new WaitForSeconds(1.0f);

		ShowReceivedItem(m_iPressedSlot);

		yield return new WaitForSeconds(0.7f);

		ShowMagicBoxItemInfo();			// 등급 effect 보여줌


		yield return new WaitForSeconds(1.5f);

		// Compares the item's rare flag with gacha_grade_rare from the constant table.
		if(GRADE_RARE == (int)ZpItemDB.Instance.GetItemDB(_itemID, KEY_ITEMDB.i_RareFlag.ToString()))
		{
			Instantiate(m_prefebSpecialEffect);
			yield return new WaitForSeconds(2.2f);
		}




		// Returns the boxes to idle, re-enables the buttons and removes any point-use effect.
		HideEffect();
		SetAbleMagicBoxBtn(true);

		Destroy(m_PointUseEffect);


		ZpEventListener.Broadcast("OnRefreshMagicPoint");
		
		// The same 100-point rule as Initialize, but animated, so the buy-button fade runs again.
		if(100 > ZpGlobals.PlayerM.MagicPoint)
		{
			ShowBuyButton(true, false);
		}
		else
		{
			ShowBuyButton(false, false);
		}

		// Prices for the next purchase use the counts from the last result, for example a silver
		// price of 1000 with one prior buy at 10 percent becomes 900.
		int nSilver = (int)DEFAULT_SILVER_PRICE;
		int nGold = (int)DEFAULT_GOLD_PRICE;
		if(m_BuyCountBySilver >= 2)	nSilver = GetDiscountPrice(DEFAULT_SILVER_PRICE, DEFAULT_PRICE_DISCOUNT_RATIO2);
		else if(m_BuyCountBySilver == 1) nSilver = GetDiscountPrice(DEFAULT_SILVER_PRICE, DEFAULT_PRICE_DISCOUNT_RATIO);

		if(m_BuyCountByGold >= 2)		nGold = GetDiscountPrice(DEFAULT_GOLD_PRICE, DEFAULT_PRICE_DISCOUNT_RATIO2);
		else if(m_BuyCountByGold == 1) nGold = GetDiscountPrice(DEFAULT_GOLD_PRICE, DEFAULT_PRICE_DISCOUNT_RATIO);
			
		SetLabelPrice( nSilver, nGold );
	}

	void ShowDiscount(bool _bShow)
	{
		if( _bShow )
		{
			// The badge text uses the Discount_Price format, with the percent read again from the
			// same keys as the price ratios.
			string strFormat = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Discount_Price" );
			if( m_BuyCountBySilver >= 2 ) 
			{
				long nDiscountPer;
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent2", out nDiscountPer);
				string strResult = string.Format( strFormat, nDiscountPer );
				m_DiscountSilverLabel.text = strResult;
			}
			else if( m_BuyCountBySilver == 1 ) 
			{
				long nDiscountPer;
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent", out nDiscountPer);
				string strResult = string.Format( strFormat, nDiscountPer );
				m_DiscountSilverLabel.text = strResult;
			}

			if( m_BuyCountByGold >= 2 )
			{
				long nDiscountPer;
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent2", out nDiscountPer);
				string strResult = string.Format( strFormat, nDiscountPer );
				m_DiscountGoldLabel.text = strResult;
			}
			else if( m_BuyCountByGold == 1 ) 
			{
				long nDiscountPer;
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent", out nDiscountPer);
				string strResult = string.Format( strFormat, nDiscountPer );
				m_DiscountGoldLabel.text = strResult;
			}

			// label 크기 보정
			if( m_BuyCountBySilver > 0 )
			{
				// Briefly set to full scale to measure the label bounds, then returned to zero so
				// the tween below grows from nothing.
				m_DiscountSilverObj.transform.localScale = Vector3.one;
				Bounds bd = NGUIMath.CalculateAbsoluteWidgetBounds( m_DiscountSilverObj.transform );
				Vector3 w0 = m_DiscountSilverObj.transform.InverseTransformPoint(bd.min);
				Vector3 w1 = m_DiscountSilverObj.transform.InverseTransformPoint(bd.max);
				
				// 최종적으로 나와야하는 너비/높이
				Vector3 min = w1 - w0;
				m_DiscountSilverObj.transform.localScale = Vector3.zero;
			}
			if( m_BuyCountByGold > 0 )
			{
				m_DiscountGoldObj.transform.localScale = Vector3.one;
				Bounds bd = NGUIMath.CalculateAbsoluteWidgetBounds( m_DiscountGoldObj.transform );
				Vector3 w0 = m_DiscountGoldObj.transform.InverseTransformPoint(bd.min);
				Vector3 w1 = m_DiscountGoldObj.transform.InverseTransformPoint(bd.max);
				
				// 최종적으로 나와야하는 너비/높이
				Vector3 min = w1 - w0;
				m_DiscountGoldObj.transform.localScale = Vector3.zero;
			}
		}


		// Hiding always shrinks both badges over 0.2 s; showing bounces a badge up over 0.4 s only
		// when its currency has a buy count above zero.
		if( !_bShow || m_BuyCountBySilver > 0 )
		{
			TweenScale twSS		= TweenScale.Begin( m_DiscountSilverObj, _bShow ? 0.4f : 0.2f, _bShow ? Vector3.one : Vector3.zero );
			twSS.method			= _bShow ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;
		}
		if( !_bShow || m_BuyCountByGold > 0 )
		{
			TweenScale twSG		= TweenScale.Begin( m_DiscountGoldObj, _bShow ? 0.4f : 0.2f, _bShow ? Vector3.one : Vector3.zero );
			twSG.method			= _bShow ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;
		}
	}
	/// <summary>
	/// Puts every box back on its idle animation after a reveal.
	/// </summary>
	void HideEffect()
	{
		for(int i = 0; i < m_magicBoxBtn.Length; ++i )
			m_magicBoxBtn[i].animation.Play("MagicBox_Idle");
	}

	/// <summary>
	/// Reveals only the given slot's icon and name, ahead of the other slots.
	/// </summary>
	void ShowReceivedItem(int _index)
	{

		m_magicBoxItemImg[_index].gameObject.SetActive(true);
		m_magicBoxItemName[_index].gameObject.SetActive(true);
	}

	//--------------------------------------------------------------------------------------------
	void PressOpen_BuySilver0()
	{
		// The numbered wrappers fix the slot index for each button's callback.
		PressOpen_BuySilver(0);
	}
	void PressOpen_BuySilver1()
	{
		PressOpen_BuySilver(1);
	}
	void PressOpen_BuySilver2()
	{
		PressOpen_BuySilver(2);
	}
	void PressOpen_BuyGold0()
	{
		PressOpen_BuyGold(0);
	}
	void PressOpen_BuyGold1()
	{
		PressOpen_BuyGold(1);
	}
	void PressOpen_BuyGold2()
	{
		PressOpen_BuyGold(2);
	}

	/// <summary>
	/// The slot is recorded before the confirm, because SetMagicBoxItemInfo later writes the reward
	/// into m_iPressedSlot.
	/// </summary>
	void PressOpen_BuySilver(int _slotIndex)
	{
		m_iPressedSlot = _slotIndex;
		ConfirmBuySilver();
	}

	void PressOpen_BuyGold(int _slotIndex)
	{
		m_iPressedSlot = _slotIndex;
		ConfirmBuyGold();
	}

	/// <summary>
	/// Opens a box with magic points: the slot is recorded and the box buttons are disabled. The
	/// request only goes out with at least 100 points.
	/// </summary>
	void PressMagicBox( int _slotIndex )
	{
		m_iPressedSlot = _slotIndex;

		SetEnableMagicboxButton(false);

		// 마법포인트 100 이상?
		if(100 <= ZpGlobals.PlayerM.MagicPoint)
		{
			// Offline, 100 points are taken locally and the result handler is called directly with
			// a random item; online, the handler runs when the result event arrives.
			m_bPacketRecieve = false;

			if(!ZpGlobals.UsingNetwork)
			{
				ZpGlobals.PlayerM.MagicPoint -= 100;
				ZpEventListener.Broadcast("OnRefreshMagicPoint");

				int itemId = ZpGlobals.s_ScriptCSVDataPool.IfMagicBoxInfo.GetRandomMagicBoxItemSerial();
				Debug.Log("magicbox item id : " + itemId);
				ItemType type = ZpItemUtil.GetItemType(itemId);
				NET_MAGICBOX_BUY_BY_MAGICPOINT_RESULT(new ZpParameter(itemId));
			}
		}
	}

	/// <summary>
	/// Checks the current silver price, caches the balance from GameMoneyGold, and closes any item
	/// message box. Offline, it reports a count of 1 through NET_MAGICBOX_BUY_BY_GOLD_RESULT.
	/// </summary>
	void ConfirmBuySilver()
	{
		if(ZpItemUtil.CheckEnoughGameMoney(m_nPriceBySilver))
		{
			m_bPacketRecieve = false;

			// 입력받은 Gold 저장
			m_nUserSilver = ZpGlobals.PlayerM.GameMoneyGold;

			ZpEventListener.Broadcast("CloseSelectItemMessgaBox");
				
			if(!ZpGlobals.UsingNetwork)
			{
				int itemId = ZpGlobals.s_ScriptCSVDataPool.IfMagicBoxInfo.GetRandomMagicBoxItemSerial();
				ItemType type = ZpItemUtil.GetItemType(itemId);
				NET_MAGICBOX_BUY_BY_GOLD_RESULT(new ZpParameter(1, itemId));
			}
		}
	}
		
	/// <summary>
	/// The gold path mirrors the silver one, using CashStar and NET_MAGICBOX_BUY_BY_STAR_RESULT.
	/// </summary>
	void ConfirmBuyGold()
	{
		if(ZpItemUtil.CheckEnoughCash(m_nPriceByGold))
		{
			m_bPacketRecieve = false;

			// 입력받은 Gold 저장
			m_nUserGold = ZpGlobals.PlayerM.CashStar;

			ZpEventListener.Broadcast("CloseSelectItemMessgaBox");
				
			if(!ZpGlobals.UsingNetwork)
			{
				int itemId = ZpGlobals.s_ScriptCSVDataPool.IfMagicBoxInfo.GetRandomMagicBoxItemSerial();
				ItemType type = ZpItemUtil.GetItemType(itemId);
				NET_MAGICBOX_BUY_BY_STAR_RESULT(new ZpParameter(1, itemId));
			}
		}		
	}

	/// <summary>
	/// Opens the product list at the pressed button's position, converted into this popup's local
	/// space.
	/// </summary>
	void PressButton_ProductList(GameObject _InObj)
	{
		m_ProductList.ShowPopup(transform.InverseTransformPoint(_InObj.transform.position));
	}
	void PressButton_Info(GameObject _InObj)
	{
		m_MagixBoxInfo.ShowPopup(transform.InverseTransformPoint(_InObj.transform.position));
	}

	void OnPressMagicBox0()
	{
		PressMagicBox(0);
	}
	void OnPressMagicBox1()
	{
		PressMagicBox(1);
	}
	void OnPressMagicBox2()
	{
		PressMagicBox(2);
	}
	void OnPressMagicBox3()
	{
		PressMagicBox(3);
	}
	void OnPressMagicBox4()
	{
		PressMagicBox(4);
	}
	void OnPressMagicBox5()
	{
		PressMagicBox(5);
	}

	/// <summary>
	/// The stored prices are what the confirm checks and result handlers use, so labels and charges
	/// stay in step.
	/// </summary>
	void SetLabelPrice( int _nilver, int nGold )
	{
		m_nPriceBySilver = _nilver;
		m_nPriceByGold = nGold;

		for(int i = 0; i < m_LabelSilverPrice.Length; ++i )
			m_LabelSilverPrice[i].text = ZpUIHelper.GetValueToCommaNumber( m_nPriceBySilver );
		for(int i = 0; i < m_LabelGoldPrice.Length; ++i )
			m_LabelGoldPrice[i].text = ZpUIHelper.GetValueToCommaNumber( m_nPriceByGold );
	}

	/// <summary>
	/// Spawns the point-use effect under its parent with a fixed scale and position. It turns on
	/// emission only for emitters named "-1", and CoroutineShowEffect destroys it.
	/// </summary>
	public void ShowStartEffect_UseMagicPoint()
	{
		m_PointUseEffect = NGUITools.AddChild(m_UsePointEffectParent, m_prefabPointUseEffect);

		m_PointUseEffect.transform.localScale = new Vector3(13.36f, m_Duration, 7.0f);
		m_PointUseEffect.transform.localPosition = new Vector3(360f, 167f, -10f);

		ParticleEmitter[] particleArr = m_PointUseEffect.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter particle in particleArr)
		{
			if (particle.name.Equals("-1"))
				particle.emit = true;
		}
	}

	/// <summary>
	/// Keeps (100 - ratio) percent of the price and truncates; 999 at 15 percent gives 849.15,
	/// shown as 849.
	/// </summary>
	int GetDiscountPrice(long _OriPrice, long _DiscountRatio)
	{
		return (int)((float)_OriPrice * ((100 - _DiscountRatio) / 100f));
	}

	//--------------------------------------------
	// [ 함수명		] : GetIsOpenMagicBoxComplete()
	// [ 함수설명	 ] : 패킷 처리 완료 유무 체크
	// [ 리턴값		] : true(완료), false(미완료)
	//--------------------------------------------
	public bool GetIsOpenMagicBoxComplete()
	{
		// Lets callers wait until the pending purchase result has been handled.
		return m_bPacketRecieve;
	}
	
	#region Packet Registration
	/// <summary>
	/// Marks the request done, starts the point-use effect, and reveals the item in parms[0].
	/// </summary>
	private void NET_MAGICBOX_BUY_BY_MAGICPOINT_RESULT(ZpParameter parms)
	{

		m_bPacketRecieve = true;

		// 마법포인트로 구매
		m_bUsePoint = true;

		ShowStartEffect_UseMagicPoint();

		SetMagicBoxItemInfo( (int)parms[0] );
	}


	private void NET_MAGICBOX_BUY_BY_STAR_RESULT(ZpParameter parms)
	{

		m_bPacketRecieve = true;

		// Gold 업데이트
		m_nUserGold -= m_nPriceByGold;
		ZpTaskBar.TaskBar().TakBar_RefreshUIForGold(m_nUserGold);
		
		m_bUsePoint = false;

		// parms[0] is the count that selects the discount tier for the next gold purchase.
		m_BuyCountByGold = (int)parms[0];

		SetMagicBoxItemInfo( (int)parms[1] );

		// Offline only, the reduced balance is written back to the player.
		if(!ZpGlobals.UsingNetwork)
			ZpGlobals.PlayerM.CashStar = m_nUserGold;


	}
	
	/// <summary>
	/// The silver path: it charges m_nPriceBySilver, sets the silver buy count from parms[0], and
	/// reveals the item in parms[1].
	/// </summary>
	private void NET_MAGICBOX_BUY_BY_GOLD_RESULT(ZpParameter parms)
	{

		m_bPacketRecieve = true;

		// Gold 업데이트
		m_nUserSilver -= m_nPriceBySilver;
		ZpTaskBar.TaskBar().TakBar_RefreshUIForSilver(m_nUserSilver);

		m_bUsePoint = false;

		m_BuyCountBySilver =(int)parms[0];
		
		SetMagicBoxItemInfo( (int)parms[1] );

		// Offline only, the reduced silver balance is written back to GameMoneyGold.
		if(!ZpGlobals.UsingNetwork)
			ZpGlobals.PlayerM.GameMoneyGold = m_nUserSilver;


	}


	#endregion
}
