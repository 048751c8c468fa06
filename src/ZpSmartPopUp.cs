/*
 * Fills a store popup from a smart-popup record and sells the matching in-app store product. Init
 * fills the labels and picks the store entry (m_itemInfo). Press_Comfirm opens a store confirm
 * dialog tagged "InAppStoreBuyConfirm", and InAppStoreBuyConfirm then stores price and amount on
 * the instance. A paid item asks the network for a transaction id, and
 * NET_INAPP_TRANSACTION_RESULT later reads those stored fields to record and start the platform
 * purchase. The names registered in Awake match handler methods here, and both verify results
 * close the popup, so InAppStoreBuyConfirm must run before the transaction result arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpSmartPopUp : ZpPopupDialogBase
{

	public UILabel m_LabelWarringText;
	public UILabel m_LabelStar;
	public UILabel[] m_LabelListItem;
	public UISprite m_SpritePrice;
	public UILabel m_labelCashPrice;
	[HideInInspector]
	public ZpInAppStore_TYPE m_Category;
	private ZpInAppStore_TYPE m_CurrentType;
	private tagInAppStoreInfo m_itemInfo;
	public UILabel m_LabelStarBonus;
	private int m_StarPrice;
	private int m_RealPrice;
	private int m_Amount;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Listeners are added right after base initialisation so that confirm, transaction and
		// verify events reach this instance; OnDestroy removes them all in one call.
		Initialize(true);	
		ZpEventListener.AddListener(NETEVENT.NET_INAPP_TRANSACTION_RESULT.ToString(), this);
		ZpEventListener.AddListener("InAppVerifyResult", this);
		ZpEventListener.AddListener("InAppVerifyFSResult", this);
		ZpEventListener.AddListener("InAppStoreBuyConfirm", this);
		ZpEventListener.AddListener("TaskBar_RefreshUI", this);
		SetIsStartCenterPosition(true);
	}
	/// <summary>
	/// Init the specified index.
	/// </summary>
	/// <param name="index">index</param>
	public void Init(eSmartPopUpInfo index)
	{
		//컨트롤러 초기화 
		ZpSingleton<ZpInAppManager>.instance.Initialize();

		//현재 팝업에 로딩정보 저장 
		tagSmartPopInfo tempInfo = new tagSmartPopInfo ();
		// The labels are filled only when the index has a record; otherwise they keep their prefab
		// text.
		if (ZpCSVDataPool.Instance.ISmartPopInfo.TryGetValue (index, out tempInfo)) 
		{
			//기본스타 
			ZpUIHelper.AutoUILabelResize(m_LabelStar, string.Format("{0} {1}{2}", ZpGlobals.s_ScriptCSVGlobalText.GetString("Cash_TaskTitle"), tempInfo.lGoodsCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("theNumber")),true);
			//보너스 스타 
			string StarCount = string.Format("({0}+{1})", ZpGlobals.s_ScriptCSVGlobalText.GetString("Bonus_Label"), tempInfo.lGoodsBouse);
			ZpUIHelper.AutoUILabelResize(m_LabelStarBonus, StarCount,true);
			//아이템 (0)번쨰 
			string item0 = string.Format("{0}{1}", tempInfo.sArrayGoodItem[0].SGoodsCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("DailyRewardGold"));
			// sArrayGoodItem is read at indexes 0 to 3, so each record needs at least four goods
			// and m_LabelListItem at least four labels.
			ZpUIHelper.AutoUILabelResize(m_LabelListItem[0], item0,true);
			//아이템(1)번째 
			string item1 = string.Format("{0}{1}", tempInfo.sArrayGoodItem[1].SGoodsCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("theNumber"));
			ZpUIHelper.AutoUILabelResize(m_LabelListItem[1], item1,true);
			//아이템(2)번째 
			int strid = tempInfo.sArrayGoodItem[2].SGoodsID;
			string itemname = string.Empty;
			// Items 2 and 3 show a name looked up in the item DB by SGoodsType, followed by the
			// count and a unit word.
			itemname = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(tempInfo.sArrayGoodItem[2].SGoodsType, KEY_ITEMDB.s_Name.ToString());
			string iten2 =  string.Format("{0} {1}{2}", itemname, tempInfo.sArrayGoodItem[2].SGoodsCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("theNumber"));
			ZpUIHelper.AutoUILabelResize(m_LabelListItem[2], iten2,true);
			//아이템(3)번째 
			itemname = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(tempInfo.sArrayGoodItem[3].SGoodsType, KEY_ITEMDB.s_Name.ToString());
			string iten3 =string.Format("{0} {1}{2}", itemname, tempInfo.sArrayGoodItem[3].SGoodsCount, ZpGlobals.s_ScriptCSVGlobalText.GetString("theNumber"));
			ZpUIHelper.AutoUILabelResize(m_LabelListItem[3], iten3,true);


			//기본 구매가(원)
			if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.OSXEditor))
			{	
				m_SpritePrice.spriteName="icon_store_Dollar";
				ZpUIHelper.AutoUILabelResize(m_labelCashPrice, tempInfo.RealPrice.ToString(),true);
			}
			else
			{
				m_SpritePrice.spriteName="smart_money";
				ZpUIHelper.AutoUILabelResize(m_labelCashPrice, tempInfo.PriceValue.ToString(),true);
			}
		}

		//현재 카테고리에 정보를 DB에서 받아 온다. 
		List<tagInAppStoreInfo> listinfo = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType(ZpInAppStore_TYPE.SMART);
		// Scans the SMART category for the record's ProductId; if several entries share it, the
		// last one wins, and if none matches, m_itemInfo is left as it was.
		for (int i = 0; i < listinfo.Count; ++i) 
		{
			if (listinfo[i].ProductId == tempInfo.ProductId){
				m_itemInfo = listinfo[i];
			}
		}
	}


	private void OnDestroy()
	{
		base.OnDestroy();
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
		ZpEventListener.RemoveListener(this);
	}

	// 닫기 버튼
	private void BtnClose() { PressButton_Close(); }

	// 출금 설명 버튼
	private void PressButton_DetailView()
	{             
		ZpPopupDialogBase.m_bForceStartClickPos	= true;
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.OfferWithdrawn, "", null, 
		                                 ZpGlobalText.Instance.GetString("InApp_BuyWithdrawnDetail_Message"), 
		                                 ZpGlobalText.Instance.GetString("InApp_BuyWithdrawnDetail_Title"), 
		                                 null);
	}

	//구입 버튼
	private void Press_Comfirm()
	{
		string strMessage = ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message");
		// The format arguments differ by platform: on iOS the currency word comes before the
		// price, on Android after it. Each localized string must expect that order.
		if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.OSXEditor))
		{
			strMessage = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"),m_LabelStar.text, ZpGlobalText.Instance.GetString("Dollar"),m_labelCashPrice.text);
		}
		else
		{
			strMessage = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_Android"),m_LabelStar.text, m_labelCashPrice.text, ZpGlobalText.Instance.GetString("Won"));
		}
		
		// The "InAppStoreBuyConfirm" tag matches the listener added in Awake. m_itemInfo travels
		// inside the ZpParameter and comes back as parm[0].
		ZpGlobals.GlobalGUI.CreateDialogByStore(ZpGlobalGUI.DialogType.MessageBoxStore, "InAppStoreBuyConfirm", null,
												strMessage,
												ZpGlobalText.Instance.GetString("InApp_BuyWithdrawn_Message"),
												ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"),
												new ZpParameter(m_itemInfo));
	}



	// NGUI
	private void InAppStoreBuyConfirm(ZpParameter parm)
	{
		tagInAppStoreInfo info = (tagInAppStoreInfo)parm[0];
		
		int nSail	= info.SN;
		int nItem	= info.ItemID;
		int nType	= info.ChargeType;
		
		m_Category	= info.Category;
		
		// These fields outlive this call because NET_INAPP_TRANSACTION_RESULT passes them to
		// ZpInAppManager.Set; for example, RealCount 100 and BonusCount 20 give m_Amount 120.
		m_RealPrice	= info.RealPriceWon;
		m_StarPrice	= info.StarPrice;
		m_Amount	= info.RealCount + info.BonusCount;
		
		ZpLog.Normal(ZpLog.E_Category.None, nSail);
		ZpLog.Normal(ZpLog.E_Category.None, nType);

		// 유료
		if(m_RealPrice > 0) 
		{
			if(ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_InApp_TransactionID(nSail, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty);
			}
			else
			{
				// Offline no store takes the payment: the purchase ends unpaid, as a failed transaction.
				NET_INAPP_TRANSACTION_RESULT(false, nSail, string.Empty, string.Empty);
			}
		} 
		// 무료
		else 
		{
			if(ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_InApp_BuyItem(nSail, nItem);
			}
			else
			{
				// 에너지
				if(info.ChargeType == 1)
				{
					// Without a network, a free item is applied locally: ChargeType 1 adds energy,
					// 2 adds gold, and any other type changes nothing.
					ZpGlobals.PlayerM.CashStar	-= info.StarPrice;
					ZpGlobals.PlayerM.Energy	+= info.RealCount;
				}
				else if(info.ChargeType == 2)
				{
					ZpGlobals.PlayerM.CashStar	-= info.StarPrice;	
					ZpGlobals.PlayerM.GameMoneyGold += info.RealCount;
				}
			}
		}
	}
	
	//거래 번호 팝업 응답 성공
	public void NET_INAPP_TRANSACTION_RESULT(bool bSuccess, int sailId, string transactionId, string applicationId)
	{		
		// The waiting circle is stopped before the enabled check, so it is cleared even when this
		// popup no longer handles the result.
		ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID, false);
		if (!base.enabled) return;
		
		if(!bSuccess)
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
													ZpGlobalText.Instance.GetString("InApp_Fail_Message"),
													ZpGlobalText.Instance.GetString("InApp_Fail_Title"), null);
			return;
		}		

		// The sale id maps back to a store entry, whose ProductId is sent to the platform
		// purchase.
		tagInAppStoreInfo item = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN(sailId);


		
		#region HELPER_SHINE
		// The callback is assigned before Purchase starts so the result reaches it. The text
		// "FALSE" drops the transaction and shows the failure dialog. Any other result is wrapped
		// in square brackets so MakeBillingPurchaseList receives it as a list, then sent for
		// verification.
		ZpSingleton<IAPManager>.instance._PurchaseResult = (result) => {
			if(result=="FALSE"){
				ZpSingleton<ZpInAppManager>.instance.Remove(transactionId);
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
														ZpGlobalText.Instance.GetString("InApp_Fail_Message"),
														ZpGlobalText.Instance.GetString("InApp_Fail_Title"), null);
				return;
			}
			
			string _result = "[" + result + "]";
			AldaRo.BillingPurchaseData[] list =  ZpSingleton<ZpInAppManager>.instance.MakeBillingPurchaseList(_result);
			
			ZpGlobals.Network.SendTCP_InApp_Verify(AldaRo.BuyType.NORMAL, (byte)ZpGlobals.PlayerM.Device.m_BillingStore,
			                                       string.Empty, applicationId, list);
		};
		
		ZpSingleton<IAPManager>.instance._ConsumeResult = (result) => {
		};
		
		// Records the receipt step with the sale id, stored won price, amount and transaction id
		// before the platform purchase begins.
		ZpSingleton<ZpInAppManager>.instance.Set(INAPPSTEP.RECEIPT, INAPPTYPE.SHOP_TYPE, sailId, m_RealPrice, m_Amount, transactionId, 0);
		ZpSingleton<IAPManager>.instance.Purchase(transactionId, item.ProductId, m_RealPrice.ToString());
		#endregion
	}
	// 유료 결재 검증 결과 (GooglePlay)
	private void InAppVerifyResult()
	{
		Debug.LogError("InAppVerifyResult");
		NGUIDebug.Log("ZpSmartPopUp::InAppVerifyResult : ");
		PressButton_Close();
	}
	// 유료 결재 검증 결과 (Fortune Sports)
	private void InAppVerifyFSResult(ZpParameter parm)
	{
		Debug.LogError("InAppVerifyFSResult");
		NGUIDebug.Log("ZpSmartPopUp::InAppVerifyFSResult : ");
		PressButton_Close();
	}
	
	
}
