/*
 * Shows the monthly fixed-cash offer in the item gacha store and starts its purchase. Start finds
 * the product ID in the monthly table, looks up the store entry for it, fills the labels and
 * price, sets the mask, and registers for the SetFixedCashMask and BuyConfirmFixedCash events,
 * whose names match methods here. The buy button opens a confirmation dialog named after
 * BuyConfirmFixedCash, and that method sends the transaction request only when the network is in
 * use. While the subscription is active, a mask covers the offer and a coroutine refreshes the
 * time left every second.
 */
using AldaRo;
using System;
using System.Collections;
using UnityEngine;

public class ZpItemGachaInappStore_CashFixed : MonoBehaviour
{
	public UILabel txt_title;

	public UILabel txt_title2;

	public UILabel txt_price;

	public UILabel txt_item1_title;

	public UILabel txt_item2_title;

	public UILabel txt_item3_title;

	public UILabel txt_item1_desc;

	public UILabel txt_item2_desc;

	public UILabel txt_item3_desc;

	public GameObject obj_mask;

	public UILabel txt_fixed_dayleft;

	/// <summary>
	/// Store entry for sailID, set in Start; the price, the confirmation text and the purchase all
	/// read it, so they depend on Start having run.
	/// </summary>
	private tagInAppStoreInfo inapp_store_info;

	/// <summary>
	/// Start replaces this with the product ID from the monthly table before anything reads it.
	/// </summary>
	private int sailID = 37;

	public ZpItemGachaInappStore_CashFixed()
	{
	}

	/// <summary>
	/// Reads the expiration tick once and then loops until the coroutine is stopped or the object
	/// is disabled, so a later change to the expiration is not picked up.
	/// </summary>
	private IEnumerator SetDayLeftTime()
	{
		DateTime refreshTime = new DateTime(ZpGlobals.PlayerM.CashFixed.ExpirationDateTick);
		string format = ZpGlobalText.Instance.GetString("MonthlyFee_Store_UnPurchase");
		while (true)
		{
			TimeSpan timeLeft = refreshTime.Subtract(ZpRealTime.NowRealTime());
			// The localized format gets days, hours, minutes and seconds as arguments 0 to 3; for
			// example, 1 day 2 h 3 m 4 s left passes 1, 2, 3, 4.
			this.txt_fixed_dayleft.text = string.Format(format, new object[] { timeLeft.Days, timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds });
			yield return new WaitForSeconds(1f);
		}
	}

	private void BuyConfirmFixedCash()
	{
		UnityEngine.Debug.LogError("In BuyConfirmFixedCash");
		ZpLog.Normal(ZpLog.E_Category.None, this.inapp_store_info.SN);
		ZpLog.Normal(ZpLog.E_Category.None, this.inapp_store_info.ChargeType);
		if (ZpGlobals.UsingNetwork)
		{
			// Sends the entry's SN, the device's billing store cast to a byte and an empty string.
			ZpGlobals.Network.SendTCP_InApp_TransactionID(this.inapp_store_info.SN, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty);
		}
	}

	private void PressButtonBuyFixedItem()
	{
		string @string = ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message");
		// The Mac editor takes the iOS path too. The two formats order their arguments
		// differently: iOS gets title, dollar text, price, and Android gets title, price, won
		// text.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
		{
			@string = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"), ZpGlobalText.Instance.GetString("MonthlyFee_Store_Title"), ZpGlobalText.Instance.GetString("Dollar"), this.inapp_store_info.RealPriceWon);
		}
		else
		{
			@string = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_Android"), ZpGlobalText.Instance.GetString("MonthlyFee_Store_Title"), this.inapp_store_info.RealPriceWon, ZpGlobalText.Instance.GetString("Won"));
		}
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		// The dialog is named after the BuyConfirmFixedCash listener registered in Start.
		ZpGlobals.GlobalGUI.CreateDialogByStoreFixed(ZpGlobalGUI.DialogType.MessageBoxStore, "BuyConfirmFixedCash", null, @string, ZpGlobalText.Instance.GetString("MonthlyFee_Popup_Warring"), ZpGlobalText.Instance.GetString("InApp_BuyWithdrawn_Message"), ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), null);
	}

	private void SetFixedCashMask()
	{
		// While the subscription is active, the mask covers the offer and shows the countdown;
		// offline no subscription is known (only the server's user info tells it).
		if (ZpGlobals.UsingNetwork && ZpGlobals.PlayerM.CashFixed.bUsed)
		{
			this.obj_mask.SetActive(true);
			// The coroutine is started by name, so it can also be stopped by that same name.
			base.StartCoroutine("SetDayLeftTime");
		}
		else
		{
			this.obj_mask.SetActive(false);
		}
	}

	private void SetPrice()
	{
		ZpUIHelper.AutoUILabelResize(this.txt_price, ZpUtility.ConvertToString(this.inapp_store_info.RealPriceWon), true);
	}

	private void SetText()
	{
		ZpUIHelper.AutoUILabelResize(this.txt_title, ZpGlobalText.Instance.GetString("MonthlyFee_Store_Title"), true);
		ZpUIHelper.AutoUILabelResize(this.txt_title2, ZpGlobalText.Instance.GetString("MonthlyFee_DESC1"), true);
		ZpUIHelper.AutoUILabelResize(this.txt_item1_title, ZpGlobalText.Instance.GetString("MonthlyFee_1Day"), true);
		ZpUIHelper.AutoUILabelResize(this.txt_item2_title, ZpGlobalText.Instance.GetString("MonthlyFee_0Day"), true);
		ZpUIHelper.AutoUILabelResize(this.txt_item3_title, ZpGlobalText.Instance.GetString("MonthlyFee_30Day"), true);
		ZpUIHelper.AutoUILabelResize(this.txt_item1_desc, string.Concat(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("FixedCash_FirstDay").ToString(), ZpGlobalText.Instance.GetString("Cash_TaskTitle")), true);
		ZpUIHelper.AutoUILabelResize(this.txt_item2_desc, string.Concat(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("FixedCash_Month").ToString(), ZpGlobalText.Instance.GetString("Cash_TaskTitle")), true);
		ZpUIHelper.AutoUILabelResize(this.txt_item3_desc, string.Concat(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("FixedCash_LastDay").ToString(), ZpGlobalText.Instance.GetString("Cash_TaskTitle")), true);
	}

	private void Start()
	{
		// Order matters: the SN must be known before the entry lookup, and the entry before
		// SetPrice reads its price.
		this.sailID = ZpGlobals.s_ScriptCSVDataPool.IfMonthFreeInfo.OnProductID();
		this.inapp_store_info = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN(this.sailID);
		this.SetText();
		this.SetPrice();
		this.SetFixedCashMask();
		// After this, broadcasts of SetFixedCashMask re-evaluate the mask and the countdown.
		ZpEventListener.AddListener("SetFixedCashMask", this);
		ZpEventListener.AddListener("BuyConfirmFixedCash", this);
		// Gives the mask its own NGUI panel.
		this.obj_mask.AddComponent<UIPanel>();
	}
}
