/*
 * Drives one gacha panel. Awake picks the gacha type from the panel's eGACHYA_Type and zeroes the
 * price labels and counters. Start looks up the price info for that type, then Initialize reads
 * the player's coupon count for it and refreshes labels and buttons. The silver and gold buttons
 * change gacha_type or price_type and pass the current prices, coupon count and type to the store
 * set through c_Store. GachaCount raises both draw counters, and the next SetActiveBtn call turns
 * them into visible discount markers.
 */
using UnityEngine;

public class ZpCachyaItem :MonoBehaviour 
{ 
	public UILabel Lable_Title;
	public UILabel[] Lable_Sala; 

	public UILabel Lable_Btn_Silver_Title;       
	public UILabel Lable_Btn_Gold_Title;                
	public UILabel Lable_Btn_Coupon_Title;  

	public UILabel Lable_Silver_Price;
	public UILabel Lable_Gold_Price;
	public UILabel Lable_Coupon_Count;
	public UILabel Lable_Sala_Silver;
	public UILabel Lable_Sala_Gold;

	public eGACHYA_TYPE eGACHYA_Type;
	public GameObject Discount_Silver;
	public GameObject Discount_Gold;
	public GameObject Btn_Silver;
	public GameObject Btn_Gold;
	public GameObject Btn_Coupon;

	private int silver_gacha_count;
	private int gold_gacha_count;
	private int gold_gacha_price;
	private int silver_gacha_price;
	private int coupon_count;

	private tagGachaPriceInfo tag_gacha_info;

	private eGachaType gacha_type;
	private KMGoodsType price_type;
	 
	private ZpStoreNew m_store;

	/// <summary>
	/// Write-only. SendGachaStart calls through m_store, so a button press before this is assigned
	/// throws a NullReferenceException.
	/// </summary>
	public ZpStoreNew c_Store
	{
		set
		{
			m_store = value;
		}
	}

	/// <summary>
	/// 생존주기 메소드
	/// </summary>
	void Awake()
	{  
		Lable_Gold_Price.text = "0";
		Lable_Silver_Price.text = "0";
		Lable_Sala_Gold.text = "0";
		Lable_Sala_Silver.text = "0";
		// An ITEM panel draws TOTAL_GACHA. Every other panel type starts on PAINT_NORMAL_GACHA.
		if(eGACHYA_Type == eGACHYA_TYPE.ITEM)
		{
			gacha_type = eGachaType.TOTAL_GACHA;
		}
		else
		{
			gacha_type = eGachaType.PAINT_NORMAL_GACHA;
		}
	  
		Discount_Silver.SetActive(false);
		Discount_Gold.SetActive(false); 
		silver_gacha_count = 0;
		gold_gacha_count = 0;
		gold_gacha_price = 0; 
		silver_gacha_price = 0;  
	}

	void Start()
	{
		// Runs before Initialize and relies on gacha_type already being set in Awake. Its result
		// is kept only in tag_gacha_info.
		InItGachaStartCount();
		// 메세지 Init
		Initialize();
	}



	/// <summary>
	/// 갱신 메소드
	/// </summary>
	void Update()
	{

	}

	/// <summary>
	/// Public so it can be run again. It resets gacha_type to the panel default, so a
	/// PAINT_HIGH_GACHA set by the gold button does not survive it. It also zeroes both prices
	/// before drawing them.
	/// </summary>
	public void Initialize()
	{
		if(eGACHYA_Type == eGACHYA_TYPE.ITEM)
		{
			gacha_type = eGachaType.TOTAL_GACHA;
		}
		else
		{
			gacha_type = eGachaType.PAINT_NORMAL_GACHA;
		} 
		gold_gacha_price = 0;
		silver_gacha_price = 0;
		GetCouponCount();  
		RefreshPrice();
		RefreshCoupon();
		SetActiveBtn();
	}

	private void InItGachaStartCount()
	{
		// The key is gacha_type cast to eGachaTypeInfo. When the key is missing, TryGetValue
		// leaves tag_gacha_info at its default value.
		ZpGlobals.s_ScriptCSVDataPool.IfGachaInfo.TryGetValue((eGachaTypeInfo)gacha_type, out tag_gacha_info);  
	}

	void SetActiveBtn()
	{
		// Coupons take precedence. With one or more coupons only the coupon button shows; with
		// zero or fewer, the silver and gold buttons show.
		if(coupon_count > 0)
		{ 
			Btn_Silver.SetActive(false);			
			Btn_Gold.SetActive(false);  
			Btn_Coupon.SetActive(true);   
		}
		else
		{
			Btn_Silver.SetActive(true);        
			Btn_Gold.SetActive(true);   
			Btn_Coupon.SetActive(false);
		}

		// The discount markers follow the counters raised by GachaCount and change only when this
		// method runs again.
		if(silver_gacha_count>0)
		{
			Discount_Silver.SetActive(true);
		}
		else
		{
			Discount_Silver.SetActive(false);
		}

		if(gold_gacha_count>0)
		{
			Discount_Gold.SetActive(true);
		}
		else
		{
			Discount_Gold.SetActive(false);
		}
	}

	/// <summary>
	/// 가챠 가격을 갱신합니다.
	/// </summary>
	void RefreshPrice()
	{ 
		Lable_Gold_Price.text = gold_gacha_price.ToString();  
		Lable_Silver_Price.text = silver_gacha_price.ToString();    
		ZpLog.Normal(ZpLog.E_Category.Gacha, "=====SetGachaPrice=====");
		ZpLog.Normal(ZpLog.E_Category.Gacha, "SilverPrice : " + silver_gacha_price);
		ZpLog.Normal(ZpLog.E_Category.Gacha, "GoldPrice : " + gold_gacha_price);
	}

	/// <summary>
	/// 쿠폰 갯수를 갱신합니다.
	/// </summary>
	void RefreshCoupon()
	{
		Lable_Coupon_Count.text = ZpUIHelper.GetValueToCommaNumber(coupon_count);    
		ZpLog.Normal(ZpLog.E_Category.Gacha, "=SetGachaCouponCount=");
		ZpLog.Normal(ZpLog.E_Category.Gacha, "GachaCouponCount : " + coupon_count);
	}

	/// <summary>
	/// 가챠 쿠폰 갯수를 가져옴.
	/// </summary>
	void GetCouponCount()
	{
		int _count = 0;
		// Types not listed keep a count of 0. For example, an ITEM panel uses TOTAL_GACHA and
		// reads GACHA_TOTAL coupons, while both paint types share GACHA_PAINT coupons.
		switch(gacha_type)
		{
			case eGachaType.TOTAL_GACHA:
			{
				_count = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_TOTAL);
			}
			break;
			case eGachaType.PAINT_NORMAL_GACHA:
			case eGachaType.PAINT_HIGH_GACHA:
			{
				_count = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_PAINT);
			}
			break;
			case eGachaType.SKILL_GACHA:
			{
				_count = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_HIDDEN_SKILL);
			}
			break;
		}
		coupon_count = _count;
	}

	void PressButtonSilverGacha()
	{
		// On a PAINT panel only the gacha type changes and price_type keeps its last value. On
		// other panels the type stays the same and silver selects GAMEMONEY.
		if(eGACHYA_Type == eGACHYA_TYPE.PAINT)
		{
			gacha_type = eGachaType.PAINT_NORMAL_GACHA;
		}
		else
		{
			price_type = KMGoodsType.GAMEMONEY; 
		}
		SendGachaStart();
	}

	void PressButtonGoldGacha()
	{ 
		if(eGACHYA_Type == eGACHYA_TYPE.PAINT)
		{
			gacha_type = eGachaType.PAINT_HIGH_GACHA;
		}
		else
		{
			price_type = KMGoodsType.CASH; 
		} 
		SendGachaStart();
	}

	void PressButtonCouponGacha()
	{ 
	}

	void SendGachaStart()
	{
		// Both prices and the coupon count are sent whichever button was pressed.
		m_store.SendGachaStart(price_type, gold_gacha_price, silver_gacha_price,coupon_count, gacha_type);
	}

	public void GachaCount()
	{
		if(eGACHYA_Type == eGACHYA_TYPE.PAINT)
		{
			silver_gacha_count++;
			gold_gacha_count++;
		}
		else
		{
			silver_gacha_count++;
			gold_gacha_count++;
		} 
	}
}
