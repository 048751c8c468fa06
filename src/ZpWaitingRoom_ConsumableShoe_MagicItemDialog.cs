/*
 * Shows a popup with the randomly drawn consumable item, the price of the next draw and a rebuy
 * button, and plays a short reveal animation. The shop panel creates it and calls Initialize with
 * the waiting room. The shop then calls Show and either MagicItemDialog_RefreshMagicItem or
 * SetTextureNitro. Both of those start CoroutinePlayEffect, unless SetTextureNitro destroys the
 * dialog first. The coroutine hides the item, waits, reveals it, updates the price and discount
 * balloon, and refreshes the rebuy button. Every price lookup uses the price table keyed by the
 * player's MagicItemCount, and falls back to the table's default entry when that count has no
 * entry.
 */
using System.Collections;
using UnityEngine;

public class ZpWaitingRoom_ConsumableShoe_MagicItemDialog : ZpPopupDialogBase
{
	// WaitingRoom Instance
	private ZpWaitingRoom WaitingRoom;

	// Magic Item
	public UILabel MagicItemPrice;
	public UITexture MagicItemTexture;
	public UILabel MagicItemDescription;

	public UISprite m_SuperItemRedLine;
	public GameObject m_discountPopup;
	public UISprite m_spriteDiscount;
	/// <summary>
	/// Set by MagicItemDialog_RefreshMagicItem from the item's upgrade flag, where 1 gives true.
	/// The coroutine reads it after the reveal delay to decide whether to show the red line.
	/// </summary>
	public bool m_showRedLineFlag;

	public UIButton			m_UseItemBtn;
	
	public ZpUIButton m_reBuyBtn;
	public UILabel m_LabelReBuyBtn;
	
	public GameObject m_ShuffleEffect;
	public UILabel m_LabelMessage;
	public UILabel m_LabelBoostGaugeValue;
	public UILabel m_LabelUsingText;
	/// <summary>
	/// SetDiscountSprite uses index 0 when MagicItemCount is 1 and index 1 for any other count.
	/// </summary>
	private readonly string[] mc_strDiscountBalloonName = 
	{
		"random_useitem_discount_balloon1",
		"random_useitem_discount_balloon2"
	};

	/// <summary>
	/// True from the start of CoroutinePlayEffect until its last step. While it is set, closing,
	/// the close button and the buy button all do nothing.
	/// </summary>
	private bool m_bPlayAnimation = false;

	// Init
	void Awake()
	{
		base.Initialize();

		// Registers for the event whose name matches the public method
		// MagicItemDialog_RefreshMagicItem.
		ZpEventListener.AddListener("MagicItemDialog_RefreshMagicItem", this);

		m_LabelTitle.text = ZpGlobalText.Instance.GetString("RandomUseITemBoxTitle");
		m_LabelMessage.text = ZpGlobalText.Instance.GetString("RandomUseItemMainmessage");

	    m_LabelReBuyBtn.text = ZpGlobalText.Instance.GetString("RandomUseItem_Popup__Btn_Again");
		m_LabelUsingText.text = ZpGlobalText.Instance.GetString("TEXT_USEING");

		UILabel label = m_UseItemBtn.GetComponentInChildren<UILabel>();
		if (label)
		{
			label.text = ZpGlobalText.Instance.GetString("RandomUseItem_Popup__Btn_Ok");
		}

		// The discount popup starts hidden and at zero scale. The coroutine treats zero scale as
		// "not yet shown" and plays the bounce-in in that case.
		NGUITools.SetActive(m_discountPopup.gameObject, false);
		m_discountPopup.transform.localScale = Vector3.zero;
	}

	protected override void StartActionWithStart()
	{
		// DialogBase
		base.StartActionWithStart();

		// Paired with the leave broadcast in Close.
		ZpEventListener.Broadcast("OnInAppEnter_WaitingRoom");
	}

	protected override void Close()
	{
		ZpEventListener.Broadcast("OnInAppLeave_WaitingRoom");

		// Clears the shop's reference. The shop's buy button returns early while this reference is
		// set, and the shop's RefreshMagicItem only drives the dialog when it is non-null.
		WaitingRoom.LeftMenuUI.m_ConsumableShop.MagicItemDialog = null;

		// DialogBase
		base.Close();
	}

	public override bool IsClosePossible()
	{
		// Closing is blocked while the reveal animation runs.
		if (m_bPlayAnimation == true)
			return false;

		return base.IsClosePossible();
	}

	/// <summary>
	/// The timeline is 0.9 s with the item hidden, then the reveal, then 0.7 s, then the price and
	/// discount update. After that comes either a 0.2 s bounce or a 0.3 s blink, so the whole run
	/// takes about 1.8 or 1.9 s.
	/// </summary>
	private IEnumerator CoroutinePlayEffect()
	{
		m_bPlayAnimation = true;

		ZpPlaySound effectSound = this.gameObject.GetComponent<ZpPlaySound>();
		effectSound.PlaySound();

		// Switching the effect off and then on restarts it, even if it was still active from a
		// previous draw.
		NGUITools.SetActive(m_ShuffleEffect.gameObject, false);
		NGUITools.SetActive(m_ShuffleEffect.gameObject, true);

		ZpUtility.SetActiveSelf(MagicItemDescription.gameObject, false);
		ZpUtility.SetActiveSelf(MagicItemTexture.gameObject, false);
		NGUITools.SetActive(m_SuperItemRedLine.gameObject, false);
		NGUITools.SetActive(m_LabelBoostGaugeValue.gameObject, false);

		yield return new WaitForSeconds(0.9f);

		ZpUtility.SetActiveSelf(MagicItemDescription.gameObject, true);
		ZpUtility.SetActiveSelf(MagicItemTexture.gameObject, true);

		// The boost gauge label only reappears in the speed modes, where SetTextureNitro fills its
		// text.
		if ((WaitingRoom.GameMode == SolleNixMode.SPEED) || (WaitingRoom.GameMode == SolleNixMode.LEAGUE_SPEED))
		{
			NGUITools.SetActive(m_LabelBoostGaugeValue.gameObject, true);
		}

		if (m_showRedLineFlag)
		{
			NGUITools.SetActive(m_SuperItemRedLine.gameObject, true);
		}

		yield return new WaitForSeconds(0.7f);

		SetDiscountSprite();

		tagMagicItemPriceInfo priceinfo;
		if (ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(ZpGlobals.PlayerM.MagicItemCount, out priceinfo))
		{
			MagicItemPrice.text = ZpUIHelper.GetValueToCommaNumber(priceinfo.Price);
		}
		else
		{
			MagicItemPrice.text = ZpUIHelper.GetValueToCommaNumber(ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.DefaultPriceInfo().Price);
		}

		/// show dc effect
		if( ( ZpGlobals.PlayerM.MagicItemCount == 1 ) || m_discountPopup.transform.localScale == Vector3.zero)
		{
			ShowDiscountEffect();
			yield return new WaitForSeconds(0.2f);
		}
		else if( ZpGlobals.PlayerM.MagicItemCount > 1 )
		{
			NGUITools.SetActive(m_discountPopup, false);
			yield return new WaitForSeconds(0.1f);
			NGUITools.SetActive(m_discountPopup, true);
			yield return new WaitForSeconds(0.1f);
			NGUITools.SetActive(m_discountPopup, false);
			yield return new WaitForSeconds(0.1f);
			NGUITools.SetActive(m_discountPopup, true);
		}

		// SetButtonEnable ignores its argument. It re-reads the price and sets the rebuy button
		// from affordability.
		SetButtonEnable(true);
		m_bPlayAnimation = false;
	}

	public void Initialize(ZpWaitingRoom waitingRoom)
	{
		WaitingRoom = waitingRoom;
		m_LabelBoostGaugeValue.text = string.Empty;
		// The dialog stays hidden until Show activates it.
		NGUITools.SetActive(this.gameObject, false);
	}

	public void Show(bool isShow)
	{
		// Show only activates an inactive dialog, so Show(false) does not hide one that is already
		// open.
		if (ZpUtility.GetActive(this.gameObject) == false)
		{
			NGUITools.SetActive(this.gameObject, isShow);
		}
		SetButtonEnable(false);

		if (ZpGlobals.PlayerM.MagicItemCount >= 2)
		{
			// Moves the message to x = 0 and keeps its y and z.
			m_LabelMessage.transform.localPosition =
				new Vector3(0, m_LabelMessage.transform.localPosition.y, m_LabelMessage.transform.localPosition.z);
		}

		tagMagicItemPriceInfo priceinfo;
		if (ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(ZpGlobals.PlayerM.MagicItemCount, out priceinfo))
		{
			MagicItemPrice.text = ZpUIHelper.GetValueToCommaNumber(priceinfo.Price);
		}
		else
		{
			priceinfo = ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.DefaultPriceInfo();
			MagicItemPrice.text = ZpUIHelper.GetValueToCommaNumber(priceinfo.Price);
		}
		
		int waitroomSilver = WaitingRoom.getWaitingRoomSilver;
		// The rebuy button gets true only when the waiting-room silver covers the price.
		if (ZpItemUtil.CheckEnoughGameMoney(priceinfo.Price, waitroomSilver, false) == false)
		{
			m_reBuyBtn.TransForSpriteAndLabel(false, "button_bg_on");
		}
		else
		{
			m_reBuyBtn.TransForSpriteAndLabel(true, "button_bg_on");
		}
	}

	public void MagicItemDialog_RefreshMagicItem()
	{
		int consumRandomId = ZpGlobals.PlayerM.GetConsumeRandomIDFirst();
		// An id of 0 means nothing has been drawn. The icon and description then keep their
		// previous values, but the animation still plays.
		if (consumRandomId != 0)
		{
			string itemicon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(consumRandomId, KEY_ITEMDB.s_Icon.ToString());
			string path = ZpItemUtil.GetItemResourceLocalPath(consumRandomId) + itemicon;
			MagicItemTexture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
			string itemDescription = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(consumRandomId, KEY_ITEMDB.s_Description.ToString());
			MagicItemDescription.shrinkToFit = false;
			MagicItemDescription.multiLine = true;
			MagicItemDescription.text = itemDescription;

			int upgradeFlag = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(consumRandomId, KEY_ITEMDB.i_UpgradeFlag.ToString());
			if (upgradeFlag == 1)
			{
				m_showRedLineFlag = true;
			}
			else
			{
				m_showRedLineFlag = false;
			}
		}
		this.StartCoroutine("CoroutinePlayEffect");
	}

	public void SetTextureNitro()
	{
		int consumRandomId = ZpGlobals.PlayerM.GetConsumeRandomIDFirst();

		// Integer division gives 1 only for ids from 52000000 to 103999999. Any other id logs an
		// error and destroys the dialog, and no animation runs.
		int itemType = consumRandomId / 52000000;
		if (itemType != 1)
		{
			Debug.LogWarning("Not Speed Mode Item id   item_id is :" + consumRandomId);
			ZpLog.Error(ZpLog.E_Category.None, "Is ConsumeRandom ID is not Speedmode Item   item_id is :" + consumRandomId);
			Destroy(this.gameObject);
			return;
		}

		string resourcePath = ZpItemUtil.GetItemResourcePath(consumRandomId);
		string nameIcon = (string)ZpItemDB.Instance.GetItemDB(consumRandomId, KEY_ITEMDB.s_Icon.ToString());
		MagicItemTexture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(resourcePath + nameIcon);

		string speedItemDescription = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(consumRandomId, KEY_ITEMDB.s_Description.ToString());
		MagicItemDescription.shrinkToFit = false;
		MagicItemDescription.multiLine = true;
		MagicItemDescription.text = speedItemDescription;

		// For example, id 52000003 leaves a remainder of 3, which becomes 30, so the label shows
		// the BoosterText string followed by "30%".
		m_LabelBoostGaugeValue.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("BoosterText") + ((consumRandomId % 52000000) * 10).ToString() + "%";

		this.StartCoroutine("CoroutinePlayEffect");
	}

	// Event
	public override bool PressButton_Close()
	{
		// The close succeeds only when no animation is running and the base class allows it. On
		// success it broadcasts SetRandomItemTexture so the shop panel shows the drawn item's
		// icon.
		if (m_bPlayAnimation == false)
		{
			if (base.PressButton_Close())
			{
				ZpEventListener.Broadcast("SetRandomItemTexture");
				return true;
			}
		}

		return false;
	}

	public void PressButton_MagicItem()
	{
		// Buying is ignored during the reveal.
		if (m_bPlayAnimation)
			return;

		tagMagicItemPriceInfo priceinfo;
		int shoesCount = ZpGlobals.PlayerM.MagicItemCount;
		int price = 0;
		if (ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(shoesCount, out priceinfo))
		{
			price = priceinfo.Price;
		}
		else
		{
			price = ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.DefaultPriceInfo().Price;
		}

		int waitroomSilver = WaitingRoom.getWaitingRoomSilver;
		// Compares the price against the waiting room's silver, the same check the shop panel
		// makes.
		if (ZpItemUtil.CheckEnoughGameMoney(price, waitroomSilver, false) == false)
		{
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver"), 3f);
			return;
		}

		// Animation ChangeMagic
		WaitingRoom.REQ_BuyMagicItem();
		// Refreshes the price and rebuy button right after the request is sent.
		SetButtonEnable(false);
	}

	private void SetButtonEnable(bool _bEnable)
	{
		tagMagicItemPriceInfo priceinfo;
		if (ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(ZpGlobals.PlayerM.MagicItemCount, out priceinfo))
		{
			MagicItemPrice.text = ZpUIHelper.GetValueToCommaNumber(priceinfo.Price);
		}
		else
		{
			priceinfo = ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.DefaultPriceInfo();
			MagicItemPrice.text = ZpUIHelper.GetValueToCommaNumber(priceinfo.Price);
		}

		int waitroomSilver = WaitingRoom.getWaitingRoomSilver;
		if (ZpItemUtil.CheckEnoughGameMoney(priceinfo.Price, waitroomSilver, false) == false)
		{
			m_reBuyBtn.TransForSpriteAndLabel(false, "button_bg_on");
		}
		else
		{
			m_reBuyBtn.TransForSpriteAndLabel(true, "button_bg_on");
		}
	}

	private void ShowDiscountEffect()
	{
		NGUITools.SetActive(this.m_discountPopup, true);

		// The popup grows to full size over 0.5 s with a bounce.
		TweenScale.Begin(this.m_discountPopup, 0.5f, Vector3.one).method = UITweener.Method.BounceIn;
		m_discountPopup.transform.localScale = Vector3.zero;
	}

	private void SetDiscountSprite()
	{
		if( m_spriteDiscount != null )
		{
			m_spriteDiscount.spriteName = mc_strDiscountBalloonName[ZpGlobals.PlayerM.MagicItemCount == 1 ? 0 : 1];
			// Resizes the sprite to the dimensions of the newly chosen balloon.
			m_spriteDiscount.MakePixelPerfect();
		}
	}
}
