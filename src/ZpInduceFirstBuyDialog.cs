/*
 * Dialog that takes one fixed first-purchase store item through an in-app payment. Start looks up
 * the item and fills the confirmation texts. The confirm press asks the server for a transaction
 * ID, and the reply arrives in NET_INAPP_TRANSACTION_RESULT, which installs purchase callbacks,
 * records the receipt step in ZpInAppManager and starts the store purchase. A successful store
 * result is sent to the server for verification. The "InAppVerifyResult" event then destroys the
 * dialog, whose OnDestroy broadcasts SHOW_NEXT_POPUP_DIALOG and unregisters its listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpInduceFirstBuyDialog : MonoBehaviour {
	/// <summary>
	/// Overwritten with 13 by Initialize, so a value set in the Inspector has no effect.
	/// </summary>
	public		int m_sailId;	//sailId
	private tagInAppStoreInfo m_InAppData;
	private Dictionary<string, string> m_PurchaseData = new Dictionary<string, string> ();
	private int m_RealPrice;// 부금액 (원)
	private int m_Amount;	// 부금액으로 구할 수 있는 수량 (멀루코인)
	public GameObject m_UIConfirmDialog;
	public UILabel m_UIConfirmDlgTitle;
	public UILabel m_UIConfirmDlgMessage;

	#region 구매확인 버튼 이벤트
	private void Press_Confirm()
	{		
		ZpGlobals.Network.SendTCP_InApp_TransactionID( m_InAppData.SN, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty );
	}
	//
	private void Press_Cancel()
	{
		// The first cancel shows the confirmation panel that Initialize hid; a cancel while it is
		// showing destroys the dialog.
		if (!ZpUtility.GetActive (m_UIConfirmDialog)) {
			NGUITools.SetActive(m_UIConfirmDialog, true);
		}
		else
		{
			DestroyDialog();
		}
	}
	#endregion

	void DestroyDialog()
	{
		Object.Destroy(gameObject);
	}

	void InAppVerifyResult()
	{
		DestroyDialog();
	}

	#region 이벤트 리스트
	private void Awake()
	{
		// Listeners are registered by event name; the transaction event name matches the public
		// method of the same name below.
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_TRANSACTION_RESULT.ToString() , this );	
		ZpEventListener.AddListener( "InAppVerifyResult", this );
	}

	private void OnDestroy()
	{
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
		ZpEventListener.RemoveListener(this);
	}
	#endregion

	/// <summary>
	/// 인앱결제관 배경 문구 추가
	/// </summary>
	public void Initialize_ConfirmDialog()
	{
		m_UIConfirmDlgTitle.text = ZpGlobalText.Instance.GetString("Notice");
		m_UIConfirmDlgMessage.text = ZpGlobalText.Instance.GetString("Induce_FirstBuy_Confirm");
	}

	public void Initialize()
	{
		ZpSingleton<ZpInAppManager>.instance.Initialize();

		m_sailId = 13;

		m_InAppData = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN( m_sailId );

		m_RealPrice = m_InAppData.RealPriceWon;
		// The granted amount includes the bonus: RealCount 100 with BonusCount 20 gives 120.
		m_Amount = m_InAppData.RealCount + m_InAppData.BonusCount;

		NGUITools.SetActive (m_UIConfirmDialog, false);
	}
	// Use this for initialization
	void Start () {
		Initialize();
		Initialize_ConfirmDialog();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 인앱결제 API 호출 후 콜백 함수
	public void NET_INAPP_TRANSACTION_RESULT (bool bSuccess, int sailId, string transactionId, string applicationId)
	{
		// A disabled component ignores the result even though its listener stays registered.
		if( enabled == false )	return;

		if (!bSuccess) 
		{
			// 실패. 
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerfyResult", "InAppVerfyResult",
			                                 ZpGlobalText.Instance.GetString("InApp_Fail_Message"),
			                                 ZpGlobalText.Instance.GetString("InApp_Fail_Title"));

			return;
		}
		
		//---------------------------[ IAP ]--------------------------------
		
		tagInAppStoreInfo InAppData = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN( sailId );

		//  IAP 결제 결과
		ZpSingleton<IAPManager>.instance._PurchaseResult = delegate(string result)
		{
			Debug.Log("IAPManager.instance._PurchaseResult " + result);
			// The store reports failure as the literal string "FALSE"; any other string is treated
			// as purchase data.
			if(result == "FALSE")
			{
				// 결제 오류.
				ZpSingleton<ZpInAppManager>.instance.Remove( transactionId );
				ZpGlobals.GlobalGUI.CreateDialog(	ZpGlobalGUI.DialogType.MessageBox,
				                                ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
				                                ZpGlobalText.Instance.GetString("InApp_Fail_Message"),
				                                ZpGlobalText.Instance.GetString("InApp_Fail_Title"),
				                                string.Empty);
				return;
			}

			// A result X becomes [X] before MakeBillingPurchaseList turns it into the array sent
			// for verification.
			result = "["+ result +"]";
			
			AldaRo.BillingPurchaseData[]	arrBillingPurchaseData	= ZpSingleton<ZpInAppManager>.instance.MakeBillingPurchaseList(result);
			ZpGlobals.Network.SendTCP_InApp_Verify(	AldaRo.BuyType.FIRST
			                                       ,(byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty
			                                       ,applicationId, arrBillingPurchaseData);
		};
		
		ZpSingleton<IAPManager>.instance._ConsumeResult = delegate(string result)
		{
			Debug.Log(" _ConsumeResult " + result);	
		};
		
		// Price and amount come from the item loaded in Initialize, while the product ID below
		// comes from the sailId in this result.
		ZpSingleton<ZpInAppManager>.instance.Set(	INAPPSTEP.RECEIPT
		                                         ,INAPPTYPE.FIRSTBUY_TYPE
		                                         ,sailId
		                                         ,m_RealPrice             
		                                         ,m_Amount
		                                         ,transactionId, 0);

		Debug.Log("transactionId " + transactionId);
		Debug.Log("InAppData.ProductId " + InAppData.ProductId);
		Debug.Log("m_RealPrice " + m_RealPrice);
		
		// Called last so that both callbacks are already in place when the store reports back.
		ZpSingleton<IAPManager>.instance.Purchase(transactionId, InAppData.ProductId, m_RealPrice.ToString());
	}		
	

}
