/*
 * Shows one item gacha offer in the in-app store and runs its purchase. Initialize reads an
 * ItemGachaUIinfo from its parameter and styles the card from the coupon flag, price type and
 * gacha type, or switches to a gauge view for GACHA_GAGE offers. Pressing purchase checks money,
 * registers listeners, and opens a yes/no dialog that names the SendGachaPurchasePacket and
 * CancelGachaPurchase events. The send path checks inventory space, registers the result and
 * failure events, and sends a network request chosen by gacha type. The result handlers play the
 * effect animation, raise PurchaseCount, animate the sale badge and unregister themselves; these
 * listeners are registered under names that match the handler methods here. m_itemGachaUIinfo is
 * shared by almost every method, and m_bTutorial links the tutorial setup to the next result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AldaRo;

/// <summary>
/// Initialize must run before the other methods, because most of them read m_itemGachaUIinfo
/// without a null check.
/// </summary>
public class ZpItemGachaInappStore_ItemGachaContents : ZpGeneralContents
{
	#region UIItemObjects

	// client data
	ItemGachaUIinfo m_itemGachaUIinfo;

	// title
	public UILabel m_labelTitle;

	// desc
	public UILabel m_labelDesc;
	/// <summary>
	/// Set to m_strIconName in Initialize and then resized to the sprite's native size.
	/// </summary>
	public UISprite m_spriteItemIcon;
	public ZpUIButton m_btnPurchase;

	// purchase button
	public UILabel m_labelPurchaseBtnPrice;
	/// <summary>
	/// Gets the star icon for cash prices, the gold icon for other non-coupon prices, and a coupon
	/// icon for coupon offers; the tutorial hides it.
	/// </summary>
	public UISprite m_spritePurchaseBtnIcon;

	// about sale
	public GameObject m_objSaleRoot;
	/// <summary>
	/// Sized once in Awake with the Discount_English text.
	/// </summary>
	public UILabel m_labelGachaSaleName;
	/// <summary>
	/// Shows discount_rate multiplied by PurchaseCount, filled in by RefreshPrice; coupon offers
	/// never update it.
	/// </summary>
	public UILabel m_labelGachaSalePercent;

	/// <summary>
	/// The purchase button's hit area; SetButtenRelease(true) enables it again when a purchase is
	/// cancelled or fails.
	/// </summary>
	public BoxCollider m_BoxCollider;
	/// <summary>
	/// These three backgrounds get their sprite names from the enum member names below through
	/// ToString, so the names must match sprites in the atlas.
	/// </summary>
	public UISprite m_sprBGImg;
	public UISprite m_sprBGClassImg;
	public UISprite m_sprBGBtnImg;

	/// <summary>
	/// Set by SetInfoForTutorial when this card matches the tutorial's gacha type. While it is set,
	/// ConfirmGachaResult skips the SetBuyItemGachaState broadcast and the purchase count; the
	/// result or failure handler clears it again.
	/// </summary>
	private bool m_bTutorial = false;

	/// <summary>
	/// Only the member names matter, as sprite names. type1 is used for coupon and non-cash offers,
	/// type2 for single high cash pulls, and type3 for high cash ten-pulls.
	/// </summary>
	private enum BGBOXNAMETYPE
	{
		bg_type1 = 0,
		bg_type2,
		bg_type3,
	};

	private enum BGBTNNAMETYPE
	{
		btn_type1 = 0,
		btn_type2,
		btn_type3,
	};

	private enum BGCLASSNAMETYPE
	{
		Assistance_type1_bg = 0,
		Assistance_type2_bg,
		Assistance_type3_bg,
	};

	#endregion

	#region Awake & OnDestroy

	/// <summary>
	/// Registers the tutorial event for the object's whole lifetime and sets the localised labels.
	/// The sale badge starts at scale zero, so it stays hidden until RefreshPrice or the result
	/// coroutine scales it up.
	/// </summary>
	void Awake()
	{
		ZpEventListener.AddListener("SetInfoForTutorial", this);
		ZpUIHelper.AutoUILabelResize(m_labelGachaSaleName, ZpGlobals.s_ScriptCSVGlobalText.GetString("Discount_English"));
		// mUILbGet is read without a null check; each label in it gets the ItemGet text.
		for (int i = 0; i < mUILbGet.Length; i++)
		{
			ZpUIHelper.AutoUILabelResize(mUILbGet[i], ZpGlobalText.Instance.GetString("ItemGet"));
		}
		
		if (m_objSaleRoot != null)
		{
			m_objSaleRoot.transform.localScale = Vector3.zero;
		}
	}

	void OnDestroy()
	{
		// Pairs with the registrations made in Awake and during a purchase; unlike the other
		// removals in this class, it passes no event name.
		ZpEventListener.RemoveListener(this);
	}

	#endregion

	/// <summary>
	/// _param[0] is cast to ItemGachaUIinfo. A null or empty parameter, or a null info, hides the
	/// whole card and leaves the rest of the setup undone.
	/// </summary>
	public override void Initialize(ZpParameter _param)
	{
		if (_param == null || _param.Length() < 1)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}

		//* client data about gachainfo (consumtype, mincount ... etc.)
		m_itemGachaUIinfo = (ItemGachaUIinfo)_param[0];
		if (m_itemGachaUIinfo == null)
		{
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}
		
		//* name
		if (m_labelTitle)
		{
			m_labelTitle.text = m_itemGachaUIinfo.m_strTitle;
		}
		
		//* description
		if (m_labelDesc)
		{
			m_labelDesc.text = m_itemGachaUIinfo.m_strDesc;
		}

		//* actived root
		if (m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.GACHA_GAGE)			// boost gacha
		{
			// Gauge offers return early, so none of the price styling below runs for them. Without
			// a gauge component the card is simply hidden.
			if (m_gachaGage == null)
			{
				NGUITools.SetActiveSelf(gameObject, false);
			}
			else
			{
				///*****************************************
				///* m_gachaGage가 이 클래스를 참조한다. ///
				///*****************************************
				ZpEventListener.AddListener("RefreshGachyaGauge", this);
				NGUITools.SetActiveSelf(m_objGachaRoot, false);
				NGUITools.SetActiveSelf(m_gachaGage.gameObject, true);
				// Fills the gauge right away; later RefreshGachyaGauge events keep it updated.
				RefreshGachyaGauge();
			}
			return;
		}
		else																					// normal gacha
		{
			// A card that was earlier initialized as a gauge offer stops receiving gauge refreshes
			// once it is set up as a normal offer.
			ZpEventListener.RemoveListener("RefreshGachyaGauge", this);
			NGUITools.SetActiveSelf(m_objGachaRoot, true);
			if (m_gachaGage != null)
				NGUITools.SetActiveSelf(m_gachaGage.gameObject, false);
			// IsTotalGachaType is true for every non-paint type, so those show class sprites taken
			// from the description. Paint offers hide them.
			SetClassImg(this.IsTotalGachaType());
		}

		// clear
		m_objEffet.SetActive(false);
		// For single pulls and total gachas, PurchaseCount goes up once on each Initialize while
		// the player's CashGuide is GACHA. That count then changes the discount text and the final
		// price computed below.
		switch (m_itemGachaUIinfo.m_priceinfo.gacha_type)
		{
			case eGachaTypeInfo.BODY_NOMAL_ONE:
			case eGachaTypeInfo.BODY_HIGH_ONE:
			case eGachaTypeInfo.SPOILER_WHEEL_NOMAL_ONE:
			case eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE:
			case eGachaTypeInfo.TOTAL_NORMAL_GACHA:
			case eGachaTypeInfo.TOTAL_HIGH_GACHA:
				if (ZpGlobals.PlayerM.CashGuide == CASHGUIDE.GACHA)
				{
                    m_itemGachaUIinfo.AddPurchaseCount();
				}
				break;
		}		

		//! Refresh
		m_spriteItemIcon.spriteName = m_itemGachaUIinfo.m_strIconName;
        m_spriteItemIcon.MakePixelPerfect();

		string strBtnSpriteName = string.Empty;
        string strBillIconSpirteName = string.Empty;

        // Coupon offers always get the type1 backgrounds. Every type is either total or paint, so
        // one of the two icon names is always chosen.
        if( m_itemGachaUIinfo.m_bCoupon )
        {
            m_sprBGImg.spriteName = BGBOXNAMETYPE.bg_type1.ToString();
            m_sprBGClassImg.spriteName = BGCLASSNAMETYPE.Assistance_type1_bg.ToString();
            m_sprBGBtnImg.spriteName = BGBTNNAMETYPE.btn_type1.ToString();
            strBtnSpriteName = "Btn_Buy_Coupon";
            if (this.IsTotalGachaType() == true)
                strBillIconSpirteName = "icon_store_itemcoupon";
            else if (this.IsPaintGachaType() == true)
                strBillIconSpirteName = "icon_store_paintcoupon";
        }
        else if( m_itemGachaUIinfo.m_priceinfo.default_price.GetPriceType() == KMGoodsType.CASH )
		{
			// Cash offers split by tier. Single high pulls get type2 and a price colour of RGB
			// 155,91,0; high ten-pulls get type3 and a colour of 0,107,142. Both turn on
			// m_objEffet. Any other cash type takes the default case.
			switch (m_itemGachaUIinfo.m_priceinfo.gacha_type)
			{
			case eGachaTypeInfo.BODY_HIGH_ONE:
			case eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE:
			case eGachaTypeInfo.CHARACTER_HIGH_GACHA:
				m_objEffet.SetActive(true);
				m_sprBGImg.spriteName = BGBOXNAMETYPE.bg_type2.ToString();
                m_sprBGClassImg.spriteName = BGCLASSNAMETYPE.Assistance_type2_bg.ToString();
                m_sprBGBtnImg.spriteName = BGBTNNAMETYPE.btn_type2.ToString();
				// Color takes floats from 0 to 1, so each byte value is divided by 255; alpha
				// defaults to 1.
				m_labelPurchaseBtnPrice.color = new Color(155f / 255f, 91f / 255f, 0 / 255f);
				break;
			case eGachaTypeInfo.TOTAL_HIGH_GACHA_TEN:
			case eGachaTypeInfo.BODY_HIGH_TEN:
			case eGachaTypeInfo.SPOILER_WHEEL_HIGH_TEN:
				m_objEffet.SetActive(true);
				m_sprBGImg.spriteName = BGBOXNAMETYPE.bg_type3.ToString();
                m_sprBGClassImg.spriteName = BGCLASSNAMETYPE.Assistance_type3_bg.ToString();
                m_sprBGBtnImg.spriteName = BGBTNNAMETYPE.btn_type3.ToString();
				m_labelPurchaseBtnPrice.color = new Color(0 / 255f, 107f / 255f, 142f / 255f);
				break;
			default:
				// Only the highlighted cash tiers keep their ZpClippingCheck component; every
				// other cash offer removes it here.
				ZpClippingCheck clip = GetComponent<ZpClippingCheck>();
				Destroy(clip);
				break;
			}			
			// BillIconType is 1 for cash and 2 for other paid offers, and IconType returns it.
			// Coupon offers leave whatever value the info already held.
			m_itemGachaUIinfo.BillIconType = 1;
			strBtnSpriteName = "Btn_Buy_Star";
			strBillIconSpirteName = "icon_store_star";
		}
		else
		{
			// Non-coupon offers that are not paid in cash take this branch. They get the gold
			// styling and also lose the clipping check.
			ZpClippingCheck clip = GetComponent<ZpClippingCheck>();
			Destroy(clip);

			m_sprBGImg.spriteName = BGBOXNAMETYPE.bg_type1.ToString();
            m_sprBGClassImg.spriteName = BGCLASSNAMETYPE.Assistance_type1_bg.ToString();
            m_sprBGBtnImg.spriteName = BGBTNNAMETYPE.btn_type1.ToString();
			m_itemGachaUIinfo.BillIconType = 2;
			strBtnSpriteName = "Btn_Buy_Gold";
			strBillIconSpirteName = "icon_store_gold";
		}

		//! Refresh
		m_spritePurchaseBtnIcon.spriteName = strBillIconSpirteName;
        m_spritePurchaseBtnIcon.MakePixelPerfect();
		// Passes false, so RefreshPrice sets the sale badge's scale at once instead of leaving it
		// to the result coroutine's tween.
		RefreshGachaInfo(false);
	}

	private void RefreshGachaInfo(bool _gachaResult)
	{
		// Guards the direct RefreshPrice call for cards that were never given an info.
		if (m_itemGachaUIinfo == null)
			return;

		// Refresh Price
		RefreshPrice(_gachaResult);
	}

	/// <summary>
	/// Example: a discount_rate of 5 and a PurchaseCount of 3 give 15 as the format argument of
	/// Discount_Price. The button price comes from GetFinalPrice for the same count.
	/// </summary>
	private void RefreshPrice(bool _gachaResult)
	{
		if (!m_itemGachaUIinfo.m_bCoupon)
			ZpUIHelper.AutoUILabelResize(m_labelGachaSalePercent, string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Discount_Price"), m_itemGachaUIinfo.m_priceinfo.discount_rate * m_itemGachaUIinfo.PurchaseCount));

		ZpUIHelper.AutoUILabelResize(m_labelPurchaseBtnPrice, m_itemGachaUIinfo.m_priceinfo.GetFinalPrice(m_itemGachaUIinfo.PurchaseCount).ToString());

		// On a normal refresh the badge snaps to full size when the offer is not a coupon and
		// discount is enabled, and to zero otherwise. After a result, CoroutineGachaResult
		// animates it instead.
		if (!_gachaResult)
			m_objSaleRoot.transform.localScale = (!m_itemGachaUIinfo.m_bCoupon && m_itemGachaUIinfo.IsEnableDiscount()) ? Vector3.one : Vector3.zero;
	}

	/// <summary>
	/// Splits m_strDesc on '~', and each piece names a sprite as "Class_" plus that piece. For
	/// example, "A~B" gives Class_A in m_sprClass[0] and Class_B in m_sprClass[1]. m_sprClass needs
	/// at least as many entries as there are pieces, and a description with no '~' gives one piece.
	/// Sprites past the piece count keep their previous state.
	/// </summary>
	void SetClassImg(bool _view)
	{
		string[] strClass = m_itemGachaUIinfo.m_strDesc.Split('~');
		if (_view)
		{
			for (int i = 0; i < strClass.Length; i++)
			{
				// Replaces the description set in Initialize with just "~" whenever there is at
				// least one piece.
				m_labelDesc.text = "~";
				m_sprClass[i].enabled = true;
				m_sprClass[i].spriteName = "Class_" + strClass[i];
			}
		}
		else
		{
			for (int i = 0; i < m_sprClass.Length; i++)
				m_sprClass[i].enabled = false;
		}
	}
	
	/// <summary>
	/// Only the two paint types get their own effect type. Every other value, including body, wheel
	/// and ten-pull types, falls through to TOTAL_GACHA.
	/// </summary>
	eGachaType GetGachaTypeForEffect(eGachaTypeInfo _eGachaType)
	{
		switch (_eGachaType)
		{
			case eGachaTypeInfo.TOTAL_NORMAL_GACHA:
			case eGachaTypeInfo.TOTAL_HIGH_GACHA:
			case eGachaTypeInfo.TOTAL_NORMAL_GACHA_TEN:
			case eGachaTypeInfo.TOTAL_HIGH_GACHA_TEN:
			default:
				return eGachaType.TOTAL_GACHA;
			case eGachaTypeInfo.PAINT_NORMAL_GACHA:
				return eGachaType.PAINT_NORMAL_GACHA;
			case eGachaTypeInfo.PAINT_HIGH_GACHA:
				return eGachaType.PAINT_HIGH_GACHA;
		}
	}

	/// <summary>
	/// Returns false only for the two paint types, so body, wheel, ten-pull and gauge types all
	/// count as total here.
	/// </summary>
	bool IsTotalGachaType()
	{
		if (m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.PAINT_HIGH_GACHA ||
			m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.PAINT_NORMAL_GACHA)
			return false;
		return true;
	}

    bool IsPaintGachaType()
    {
        if (m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.PAINT_NORMAL_GACHA ||
            m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.PAINT_HIGH_GACHA)
            return true;
        return false;
    }
	
	public int IconType()
	{
		return m_itemGachaUIinfo.BillIconType;
	}
	
	/// <summary>
	/// Covers only the body and wheel high types; TOTAL_HIGH_GACHA and CHARACTER_HIGH_GACHA return
	/// false.
	/// </summary>
	public bool IsHighGacha()
	{
		return m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.BODY_HIGH_ONE
			|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.BODY_HIGH_TEN
			|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE
			|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.SPOILER_WHEEL_HIGH_TEN;
	}

	#region Check Process

	void HideSaleInfo()
	{
		// Shrinks the badge over 0.2 seconds only when it is fully shown, the offer is not a
		// coupon, and the count is still below max_discount. A badge that has reached max_discount
		// stays visible.
		if (!m_itemGachaUIinfo.m_bCoupon && 
			m_itemGachaUIinfo.PurchaseCount < m_itemGachaUIinfo.m_priceinfo.max_discount && 
			m_objSaleRoot.transform.localScale == Vector3.one)
		{
			TweenScale scale = TweenScale.Begin(m_objSaleRoot, 0.2f, Vector3.zero);
			scale.method = UITweener.Method.EaseOut;
		}
	}

	// Action : initialization
	void InitGachaResult()
	{
		// A hidden or uninitialized card only releases the global collider, so input is not left
		// blocked.
		if (!gameObject.activeSelf || m_itemGachaUIinfo == null)
		{
			ZpGlobals.GlobalGUI.ActiveCollider(false);
			return;
		}

		HideSaleInfo();
	}
	
	/// <summary>
	/// Runs on the ConfirmGachaResult event. The order is: hide the badge, broadcast the purchase
	/// state unless in the tutorial, play the animation, count the purchase, then unregister so a
	/// later result does not reach this card.
	/// </summary>
	void ConfirmGachaResult(ZpParameter parms, int InNum)
	{
		InitGachaResult();
		if (!m_bTutorial)
			ZpEventListener.Broadcast("SetBuyItemGachaState", m_itemGachaUIinfo.m_bCoupon);
		
		InAppGachaAnimation(parms, InNum);

		if (!m_bTutorial)
		{
			// Only non-coupon single pulls count toward PurchaseCount; ten-pulls and tutorial
			// pulls do not.
			if (!m_itemGachaUIinfo.m_bCoupon && (m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.TOTAL_NORMAL_GACHA
				|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.TOTAL_HIGH_GACHA
				|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.BODY_HIGH_ONE
				|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.BODY_NOMAL_ONE
				|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE
				|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.SPOILER_WHEEL_NOMAL_ONE))
				m_itemGachaUIinfo.AddPurchaseCount();
		}

		ZpEventListener.RemoveListener("ConfirmGachaResult", this);
		m_bTutorial = false;
	}

	void InAppGachaAnimation(ZpParameter parms, int InNum)
	{
		// parms[0] must be a KMBuyItemInfo array.
		KMBuyItemInfo[] kBuyItemInfo = (KMBuyItemInfo[])parms[0];
		// InNum 0 plays the single-item effect from the first entry, and InNum 1 plays the effect
		// for the whole array; any other value shows nothing.
		switch (InNum)
		{
			case 0:
				int ItemId = kBuyItemInfo[0].itemID;
				int upgradeLevel = kBuyItemInfo[0].upgradeLevel;

				ItemType eType = ZpItemUtil.GetItemType(kBuyItemInfo[0].itemID);
				// For costumes that carry property data, the level shown is the first property's
				// MasteryLevel instead of upgradeLevel.
				if (eType == ItemType.COSTUME && kBuyItemInfo[0].PropertyInfoArray != null && kBuyItemInfo[0].PropertyInfoArray.Length > 0)
					upgradeLevel = kBuyItemInfo[0].PropertyInfoArray[0].MasteryLevel;

				ZpGlobals.GlobalGUI.GachaEffectAnimation(ItemId, upgradeLevel, 0, GetGachaTypeForEffect(m_itemGachaUIinfo.m_priceinfo.gacha_type));
				break;
			case 1:
				ZpGlobals.GlobalGUI.GachaEffectAnimation(kBuyItemInfo, GetGachaTypeForEffect(m_itemGachaUIinfo.m_priceinfo.gacha_type));
				break;
		}		
	}
	
	/// <summary>
	/// Runs on ConfirmPaintGachaResult. It looks up the painted vehicle by UID, equips it, plays
	/// the paint effect, counts the purchase, and then unregisters.
	/// </summary>
	void ConfirmPaintGachaResult(long _bodyItemUID, int _nPaintItemID)
	{
		InitGachaResult();

		// 1. Create equip vehicle info
		KMUserItem vehicleItem;
		ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_bodyItemUID, out vehicleItem);
		int partsItemID = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID(vehicleItem.itemUid);
		// The vehicle is attached to its own item id before it is equipped.
		vehicleItem.attachItemID = vehicleItem.itemId;
		ZpInventory.Instance.EquipOriginalVehicle(vehicleItem);
		
		// 2. Create gacha animation
		ZpEventListener.Broadcast("SetBuyItemGachaState", m_itemGachaUIinfo.m_bCoupon);
		ZpGlobals.GlobalGUI.GachaEffectAnimation(_nPaintItemID, 0, 0, GetGachaTypeForEffect(m_itemGachaUIinfo.m_priceinfo.gacha_type));
		
		// 3. Purchase count up

		if (!m_itemGachaUIinfo.m_bCoupon)
		{
			// The paint types are counted here along with the single body and wheel types; coupon
			// offers never are.
			if (m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.PAINT_NORMAL_GACHA
					|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.PAINT_HIGH_GACHA
					|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.BODY_HIGH_ONE
					|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.BODY_NOMAL_ONE
					|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE
					|| m_itemGachaUIinfo.m_priceinfo.gacha_type == eGachaTypeInfo.SPOILER_WHEEL_NOMAL_ONE)
					m_itemGachaUIinfo.AddPurchaseCount();
		}

		ZpEventListener.RemoveListener("ConfirmPaintGachaResult", this);
	}

	#endregion

	#region Check Process
	
	void ShowGachaSaleInfo()
	{
		// StopCoroutine with a name stops only coroutines started by that name, which matches the
		// StartCoroutine call below, so a second event restarts the animation rather than running
		// it twice.
		StopCoroutine("CoroutineGachaResult");
		StartCoroutine("CoroutineGachaResult");
		// Unregistered after the first call, so the badge animates once per purchase.
		ZpEventListener.RemoveListener("ShowGachaSaleInfo", this);
	}
	
	/// <summary>
	/// Blocks global input during the badge animation and releases it at the end. If discount is
	/// enabled and the badge is hidden, it bounces in over 0.4 seconds. Otherwise, at the maximum
	/// count, it blinks hide, show, hide, show over 0.5 seconds in total.
	/// </summary>
	IEnumerator CoroutineGachaResult()
	{
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		RefreshGachaInfo(true);

		if (m_itemGachaUIinfo.IsEnableDiscount() && 
			m_objSaleRoot.transform.localScale == Vector3.zero)
		{
			TweenScale tween = TweenScale.Begin(m_objSaleRoot, 0.4f, Vector3.one);
			tween.method = UITweener.Method.BounceIn;			

			yield return new WaitForSeconds(0.4f);
		}
		else if (m_itemGachaUIinfo.IsMaxPurchaseCount())
		{
			NGUITools.SetActiveSelf(m_objSaleRoot, false);
			yield return new WaitForSeconds(0.15f);
			NGUITools.SetActiveSelf(m_objSaleRoot, true);
			yield return new WaitForSeconds(0.2f);
			NGUITools.SetActiveSelf(m_objSaleRoot, false);
			yield return new WaitForSeconds(0.15f);
			NGUITools.SetActiveSelf(m_objSaleRoot, true);
		}

		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	#endregion

	#region Gacha Sequence Control
	
	/// <summary>
	/// Handles the dialog's yes event. _param[0] is a bool; when it is true, money is checked again
	/// and a cancel listener is added. PressButton_PurchaseGacha builds its dialog with false as
	/// the parameter.
	/// </summary>
	void SendGachaPurchasePacket(ZpParameter _param)
	{
		if (_param == null || _param.Length() < 1)
		{
			CancelGachaPurchase(null);
			return;
		}

		if (ZpGlobals.UsingNetwork)
		{
			// nCount is 1 for single pulls and 10 for ten-pulls; other types keep 0.
			// CheckInventoryItemMAX ignores paint types anyway.
			int nCount = 0;
			switch (m_itemGachaUIinfo.m_priceinfo.gacha_type)
			{
				case eGachaTypeInfo.TOTAL_NORMAL_GACHA:
				case eGachaTypeInfo.TOTAL_HIGH_GACHA:
				case eGachaTypeInfo.BODY_NOMAL_ONE:
				case eGachaTypeInfo.BODY_HIGH_ONE:
				case eGachaTypeInfo.SPOILER_WHEEL_NOMAL_ONE:
				case eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE:
					nCount = 1;
					break;
				case eGachaTypeInfo.TOTAL_NORMAL_GACHA_TEN:
				case eGachaTypeInfo.TOTAL_HIGH_GACHA_TEN:
				case eGachaTypeInfo.BODY_NOMAL_TEN:
				case eGachaTypeInfo.BODY_HIGH_TEN:
				case eGachaTypeInfo.SPOILER_WHEEL_NOMAL_TEN:
				case eGachaTypeInfo.SPOILER_WHEEL_HIGH_TEN:
					nCount = 10;
					break;
			}

			// When the inventory is full, it shows a message formatted with the Item_Inventory_MAX
			// constant, cancels, and sends nothing.
			if (CheckInventoryItemMAX(nCount))
			{
				long lInventoryMaxCount = 0;
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out lInventoryMaxCount);
				string strMsg = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
				string strPopupMsg = string.Empty;
				strPopupMsg = string.Format(strMsg, (int)lInventoryMaxCount);

				ZpPopupDialogBase.m_bForceStartClickPos = true;
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, strPopupMsg, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"));
				CancelGachaPurchase(null);
				return;
			}

			if ((bool)_param[0])
			{
                if (!CheckMoney())
                {
                    CancelGachaPurchase(null);
                    return;
                }

				ZpEventListener.AddListener("CancelGachaPurchase", this);
			}
            			
			// Makes this card the global GUI's current gacha contents; CancelGachaPurchase clears
			// that reference again.
			ZpGlobals.GlobalGUI.ItemGachaContents = this;			
			if (!m_itemGachaUIinfo.m_bCoupon)
				ZpEventListener.AddListener("ShowGachaSaleInfo", this);

			if (IsTotalGachaType())
			{
				ZpEventListener.AddListener("ConfirmGachaResult", this);
			}
			else if (IsPaintGachaType())
			{
				ZpEventListener.AddListener("ConfirmPaintGachaResult", this);
			}

			ZpEventListener.AddListener("RecvErrMsg_GachaFail", this);
			// Input stays blocked until a result or failure handler releases it.
			ZpGlobals.GlobalGUI.ActiveCollider(true);
			// Total single pulls send the price type as a byte plus the coupon flag, and total
			// ten-pulls send only the price type. Body and wheel types send the gacha type as an
			// int. Paint types send no request here.
			switch (m_itemGachaUIinfo.m_priceinfo.gacha_type)
			{
				case eGachaTypeInfo.TOTAL_NORMAL_GACHA:
				case eGachaTypeInfo.TOTAL_HIGH_GACHA:
					ZpGlobals.Network.SendTCP_REQ_GachaTotal((byte)m_itemGachaUIinfo.m_priceinfo.default_price.GetPriceType(), m_itemGachaUIinfo.m_bCoupon);
					break;
				case eGachaTypeInfo.PAINT_NORMAL_GACHA:
				case eGachaTypeInfo.PAINT_HIGH_GACHA:
					break;
				case eGachaTypeInfo.TOTAL_NORMAL_GACHA_TEN:
				case eGachaTypeInfo.TOTAL_HIGH_GACHA_TEN:
					ZpGlobals.Network.SendTCP_REQ_TenGachaTotal((byte)m_itemGachaUIinfo.m_priceinfo.default_price.GetPriceType());
					break;
				case eGachaTypeInfo.BODY_NOMAL_ONE:
				case eGachaTypeInfo.BODY_HIGH_ONE:
				case eGachaTypeInfo.SPOILER_WHEEL_NOMAL_ONE:
				case eGachaTypeInfo.SPOILER_WHEEL_HIGH_ONE:
				case eGachaTypeInfo.BODY_NOMAL_TEN:
				case eGachaTypeInfo.BODY_HIGH_TEN:
				case eGachaTypeInfo.SPOILER_WHEEL_NOMAL_TEN:
				case eGachaTypeInfo.SPOILER_WHEEL_HIGH_TEN:
					ZpGlobals.Network.SendTCP_REQ_PartsGacha((int)m_itemGachaUIinfo.m_priceinfo.gacha_type);
					break;
			}
		}
		else
		{
			CancelGachaPurchase(null);
		}
	}

	/// <summary>
	/// Re-enables the button and removes the dialog listeners; the result, sale and failure
	/// listeners stay registered.
	/// </summary>
	void CancelGachaPurchase(ZpParameter _param)
	{
		SetButtenRelease(true);
		ZpGlobals.GlobalGUI.ItemGachaContents = null;
		ZpEventListener.RemoveListener("SendGachaPurchasePacket", this);
		ZpEventListener.RemoveListener("CancelGachaPurchase", this);
	}

	#endregion

	#region Check Logic
	
	bool CheckMoney()
	{
		// Returns false without any message while the store popup still has a gacha animation or
		// result popup open.
		ZpItemGachaInappStorePopup gachaPopup = ZpGlobals.GlobalGUI.ItemGachaInappStorePopup;

		// 뽑기가 진행중이면 return
		if (gachaPopup != null)
		{
			if (gachaPopup.GachaAnimation != null || gachaPopup.ResultPopup != null)
				return false;
		}
		
		if (m_itemGachaUIinfo == null)
		{
			SetButtenRelease(true);
			return false;
		}
		
		// Coupon offers fail when the player has no matching coupon, and a three-second notice
		// appears only if none is already showing. Total offers check the discounted final price
		// for the current count, while paint offers check the undiscounted default_price.
		if (IsTotalGachaType())
		{
			if (m_itemGachaUIinfo.m_bCoupon && !ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.GACHA_TOTAL))
			{
				if (ZpGlobals.GlobalGUI.GetSetTweet == null)
					ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("noCupon_messege"), 3.0f);

				return false;
			}
            ZpPrice price = new ZpPrice(m_itemGachaUIinfo.m_priceinfo.default_price.GetPriceType(), m_itemGachaUIinfo.m_priceinfo.GetFinalPrice(m_itemGachaUIinfo.PurchaseCount));
            if (!ZpItemUtil.CheckEnoughMoney(price, true))
				return false;
		}
		else if (IsPaintGachaType())
		{
			if (m_itemGachaUIinfo.m_bCoupon && !ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.GACHA_PAINT))
			{
				if (ZpGlobals.GlobalGUI.GetSetTweet == null)
					ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("noCupon_messege"), 3.0f);

				return false;
			}

			if (!ZpItemUtil.CheckEnoughMoney(m_itemGachaUIinfo.m_priceinfo.default_price, true))
				return false;
		}

		return true;
	}

	/// <summary>
	/// Paint gachas are never treated as a full inventory. For other types, the inventory manager
	/// decides whether addPartCount more items would exceed the limit.
	/// </summary>
	bool CheckInventoryItemMAX(int addPartCount)
	{
		bool bInvenMax = false;

		if (m_itemGachaUIinfo.m_priceinfo.gacha_type != eGachaTypeInfo.PAINT_HIGH_GACHA
			&& m_itemGachaUIinfo.m_priceinfo.gacha_type != eGachaTypeInfo.PAINT_NORMAL_GACHA)
		{
			int nRemove = 0;
			bInvenMax = ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX(addPartCount, out nRemove);
		}

		return bInvenMax;
	}

	#endregion

	#region BoostGacha

	// m_gachaGage가 이 클래스를 참조한다.
	public ZpItemGachaInappStore_GachyaGage m_gachaGage;

	void RefreshGachyaGauge()
	{
		// The gauge reads its number itself; this card only triggers it.
		if (m_gachaGage != null)
			m_gachaGage.SetGachyaNumber();
	}

	#endregion

	/// <summary>
	/// The yes/no dialog fires the SendGachaPurchasePacket or CancelGachaPurchase event, so both
	/// listeners are registered before it opens.
	/// </summary>
	void PressButton_PurchaseGacha()
	{
		if (CheckMoney())
		{			
			ZpEventListener.AddListener("SendGachaPurchasePacket", this);
			ZpEventListener.AddListener("CancelGachaPurchase", this);

			// 멘트가 달라야한다.
			string strMsg = ZpGlobals.s_ScriptCSVGlobalText.GetString("InApp_BuyConfirm_Message2");
            if (IsPaintGachaType() == true)
            {
                // For paint offers the format argument is the description, a space, then the
                // title; for example "Red" and "Paint" give "Red Paint". The warning text follows
                // after a blank line.
                StringBuilder strBuilder = new StringBuilder(m_itemGachaUIinfo.m_strDesc);
                strBuilder.Append(" ");
                strBuilder.Append(m_itemGachaUIinfo.m_strTitle);
                strMsg = string.Format(strMsg, strBuilder.ToString());
                // Empties the builder so it can be reused to build the final message.
                strBuilder.Remove(0, strBuilder.Length);
                strBuilder.Append(strMsg);
                strBuilder.AppendLine();
                strBuilder.AppendLine();
                strBuilder.Append( ZpGlobals.s_ScriptCSVGlobalText.GetString("Tuning_PaintShop_GachaWarning") );
                strMsg = strBuilder.ToString();
            }
            else
            {
                strMsg = string.Format(strMsg, m_itemGachaUIinfo.m_strTitle);
            }

			ZpPopupDialogBase.m_bForceStartClickPos = true;
			GameObject obj = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
					"SendGachaPurchasePacket",
					"CancelGachaPurchase",
					strMsg,
					ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"),
					new ZpParameter(new object[] { false }));

			if (obj != null)
			{
				ZpMessageBox messageBox = obj.GetComponent<ZpMessageBox>();
				if (messageBox != null)
				{
                    // Shows the star icon for cash prices and the gold icon otherwise, together
                    // with the final price for the current PurchaseCount.
                    messageBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null, ZpUtility.ConvertToString((m_itemGachaUIinfo.m_priceinfo.default_price.GetPriceType() == KMGoodsType.CASH) ? ZpMessageBox.ICON_NAME.icon_star_up : ZpMessageBox.ICON_NAME.icon_gold_up), null, ZpUtility.ConvertToString(m_itemGachaUIinfo.m_priceinfo.GetFinalPrice(m_itemGachaUIinfo.PurchaseCount))));
				}
			}
		}
	}
	
	/// <summary>
	/// Enables or disables the purchase button's collider.
	/// </summary>
	void SetButtenRelease(bool _setting)
	{
		m_BoxCollider.enabled = _setting;
	}

	/// <summary>
	/// Whatever caused the failure, it shows the inventory-full message, cancels the purchase, and
	/// removes the ConfirmGachaResult and failure listeners.
	/// </summary>
	void RecvErrMsg_GachaFail()
	{
		ZpGlobals.GlobalGUI.ActiveCollider(false);

		if (!m_bTutorial)
			ZpEventListener.Broadcast("SetBuyItemGachaState", m_itemGachaUIinfo.m_bCoupon);

		long lInventoryMaxCount = 0;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out lInventoryMaxCount);
		string strMsg = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
		string strPopupMsg = string.Empty;
		strPopupMsg = string.Format(strMsg, (int)lInventoryMaxCount);
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, strPopupMsg, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"));
		CancelGachaPurchase(null);

		ZpEventListener.RemoveListener("ConfirmGachaResult", this);
		ZpEventListener.RemoveListener("RecvErrMsg_GachaFail", this);
		m_bTutorial = false;
	}
		
	/// <summary>
	/// One sprite per '~' piece of the description, filled by SetClassImg.
	/// </summary>
	public UISprite[] m_sprClass;
	
	public UILabel[] mUILbGet;

	/// <summary>
	/// Shown for normal offers and hidden when the gauge view is used.
	/// </summary>
	public GameObject m_objGachaRoot;

	/// <summary>
	/// Turned off at the start of each normal Initialize and turned on again only for the high cash
	/// tiers.
	/// </summary>
	public GameObject m_objEffet;

	#region Tutorial

	//! Use Event
	void SetInfoForTutorial(eGachaTypeInfo _eGachaType)
	{
		// Cards without an info ignore the tutorial event.
		if (m_itemGachaUIinfo == null)
			return;

		// Only the card whose type matches the tutorial reacts. Body types listen for
		// ConfirmGachaResult and paint types for ConfirmPaintGachaResult, and both listen for the
		// tutorial highlight request.
		if (m_itemGachaUIinfo.m_priceinfo.gacha_type == _eGachaType)
		{
			switch (_eGachaType)
			{
                case eGachaTypeInfo.BODY_NOMAL_ONE:
                case eGachaTypeInfo.BODY_HIGH_ONE:
                case eGachaTypeInfo.BODY_NOMAL_TEN:
                case eGachaTypeInfo.BODY_HIGH_TEN:
                    ZpEventListener.AddListener("ConfirmGachaResult", this);
                    break;
				case eGachaTypeInfo.PAINT_NORMAL_GACHA:
				case eGachaTypeInfo.PAINT_HIGH_GACHA:
					ZpEventListener.AddListener("ConfirmPaintGachaResult", this);
					break;
			}

			// The event is registered under the enum member's name, which is also the name of the
			// handler method below.
			ZpEventListener.AddListener(E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this);
			// Turns the price label into tutorial text. It widens the label by 30, switches to the
			// GUI text font, centres it horizontally, raises it by 10, and hides the price icon.
			m_labelPurchaseBtnPrice.lineWidth += 30;
			ZpUIHelper.AutoUILabelResize(m_labelPurchaseBtnPrice, ZpGlobals.s_ScriptCSVGlobalText.GetString("Tutorial_GachaStore_Btn"));
			m_labelPurchaseBtnPrice.font = ZpGlobals.GlobalGUI.m_fontText;

			Vector3 vectorPurchaseBtnPriceLabel = m_labelPurchaseBtnPrice.transform.localPosition;
			vectorPurchaseBtnPriceLabel.x = 0f;
			vectorPurchaseBtnPriceLabel.y += 10f;
			m_labelPurchaseBtnPrice.transform.localPosition = vectorPurchaseBtnPriceLabel;			
			NGUITools.SetActive(m_spritePurchaseBtnIcon.gameObject, false);

			m_bTutorial = true;
		}
	}

	//! Use Event
	void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST(eTutorialInorderProgressType _eTutorialType, object _step)
	{
		// Highlights this card only at the GACHASTORE PICK step or the PAINT START step; every
		// other step or tutorial type is ignored.
		switch (_eTutorialType)
		{
		case eTutorialInorderProgressType.INORDER_PROGRESS_GACHASTORE:
			ZpTutorial_GACHASTORE.E_Step eStep = (ZpTutorial_GACHASTORE.E_Step)_step;
			if (eStep != ZpTutorial_GACHASTORE.E_Step.PICK)
				break;
			
			ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist(new GameObject[] { gameObject });
			break;
		case eTutorialInorderProgressType.INORDER_PROGRESS_PAINT:
			ZpTutorial_PAINT.E_Step ePaintStep = (ZpTutorial_PAINT.E_Step)_step;
			if (ePaintStep != ZpTutorial_PAINT.E_Step.START)
				break;
			
			ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist(new GameObject[] { gameObject });
			break;
		}
	}
	#endregion
}
