/*
 * Runs one store page and the purchase flow behind it. Initialize fills the grid for a category
 * and refreshes the task bar. InAppStoreBuyConfirm receives the confirmed product and records its
 * category, price and amount in fields. It then either requests a transaction ID for real-money
 * items or buys with stars. The result handlers use those stored fields, so a confirm must precede
 * each result. Listeners are registered in OnEnable and all removed in OnDisable, and each handler
 * also returns early while the component is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpInAppStore_StoreManager : MonoBehaviour
{
	public ZpInAppStore m_Inapp;
	public ZpInAppStore_TaskBar m_TaskBar;
	public ZpInAppStore_Grid Grid;
	/// <summary>
	/// Written by InAppStoreBuyConfirm and read by NET_INAPP_BUY_RESULT to choose which task bar
	/// figure to animate.
	/// </summary>
	[HideInInspector] public ZpInAppStore_TYPE m_Category;
	private ZpInAppStore_TYPE m_CurrentType;
	private int m_StarPrice		= 0;
	/// <summary>
	/// m_RealPrice and m_Amount are also kept from the confirm for NET_INAPP_TRANSACTION_RESULT,
	/// which passes them to the in-app manager and to the store purchase.
	/// </summary>
	private int m_RealPrice		= 0;
	private int m_Amount		= 0;

	void OnEnable()
	{
		ZpEventListener.AddListener( "InAppStoreBuyConfirm", this );
		ZpEventListener.AddListener( "TaskBar_RefreshUI", this );
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_BUY_RESULT.ToString(), this );
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_TRANSACTION_RESULT.ToString(), this );
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_GET_ITEMINFO.ToString(), this );
		ZpEventListener.AddListener( NETEVENT.NET_INAPP_PURCHASE_RESULT.ToString(), this );
	}

	void OnDisable()
	{
		ZpEventListener.RemoveListener( this );
	}

	public void TaskBar_RefreshUI( ZpInAppStore_TYPE _Type )
	{
        if (false == ZpUtility.GetActive(gameObject))
        {
            return;
        }

		if( ZpGlobals.PlayerManagerIsNull() ) {
			return;
		}

		// RefreshUI already sets m_fDelay to zero after starting its count animations; the next
		// line repeats that.
		m_TaskBar.RefreshUI( _Type );
		m_TaskBar.m_fDelay = 0.0f;

		ZpLog.Error(ZpLog.E_Category.None, "RefreshUI() Star : " + ZpGlobals.PlayerM.CashStar.ToString() + "  Rara : " + ZpGlobals.PlayerM.GameMoneyGold.ToString() );
	}

	void Update() { }

	enum TITLE_TYPE
	{
		NONE = 0,
		Stations_Title_Flower,
		Stations_Title_Gold,
		Stations_Title_Star,
	};

	// Event ====================================================
	void PressButton_Flower() { Initialize( ZpInAppStore_TYPE.FLOWER); }
	void PressButton_Gold() { Initialize( ZpInAppStore_TYPE.GOLD); }
	void PressButton_Star() { Initialize( ZpInAppStore_TYPE.STAR); }
	// ========================================================== Event

	public void Initialize( ZpInAppStore_TYPE _Type )
	{
		// The start position is changed only while m_CurrentType is not NONE.
		if( m_CurrentType != ZpInAppStore_TYPE.NONE ) {
			m_Inapp.SetStartPosition(_Type);
		}
		m_CurrentType = _Type;
		ZpSingleton<ZpInAppManager>.instance.Initialize();

		TaskBar_RefreshUI( _Type );

		// Old rows are removed before new ones are added, so a category switch never mixes
		// products.
		Grid.ClearGridItem();

		List<tagInAppStoreInfo> list = new List<tagInAppStoreInfo>();
		List<tagInAppStoreInfo> listInAppData = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType(_Type);

		ZpLog.Error(ZpLog.E_Category.None, "listInAppData.Count : " + listInAppData.Count.ToString());

		// Items go two per row because i advances once in the body and once in the loop header.
		// Example: five items give rows [0,1], [2,3] and [4], and the last row has one entry.
		for(int i = 0; i < listInAppData.Count; i++)
		{
			list.Add(listInAppData[i]);
			if (++i < listInAppData.Count)
			{
				list.Add(listInAppData[i]);
			}
			
			Grid.AddGridItem(list.ToArray());
			list.Clear();
		}

		// Reposition lays out the rows just added, and the draggable panel is reset after the new
		// content is in place.
		UIGrid _Grid = Grid.GetComponent<UIGrid>();
		_Grid.Reposition();
		gameObject.GetComponentInChildren<UIDraggablePanel>().ResetPosition();
	}

	void InAppStoreBuyConfirm( ZpParameter parm )
	{
		if( enabled == false ) {
			return;
		}

		// parm[0] must hold the tagInAppStoreInfo that the confirm dialog was created with.
		tagInAppStoreInfo data	= (tagInAppStoreInfo)parm[0];

		int m_SailID			= data.SN;
		int m_ItemID			= data.ItemID;
		int m_ChargeType		= data.ChargeType;
		m_Category				= data.Category;
		m_RealPrice				= data.RealPriceWon;
		m_StarPrice				= data.StarPrice;
		m_Amount				= data.RealCount + data.BonusCount;

		ZpLog.Normal(ZpLog.E_Category.None, m_SailID);
		ZpLog.Normal(ZpLog.E_Category.None, m_ChargeType);

		// A positive won price selects the real-money path; the dollar price is not checked here.
		if( m_RealPrice > 0 ) {

			if( ZpGlobals.UsingNetwork )
			{		
				ZpGlobals.Network.SendTCP_InApp_TransactionID( m_SailID, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty );
			}
			else
			{
				// Offline no store takes the payment: the purchase ends unpaid, as a failed transaction.
				NET_INAPP_TRANSACTION_RESULT( false, m_SailID, string.Empty, string.Empty );
			}
		}
		else
		{
			if( ZpGlobals.UsingNetwork )
			{
				ZpGlobals.Network.SendTCP_InApp_BuyItem( m_SailID, m_ItemID );
			}
			else
			{
				// Offline star purchases are applied locally. Charge type 1 adds RealCount to
				// energy and type 2 adds it to gold, each costing StarPrice, and the bonus is not
				// added. Any other type changes nothing but still reports success.
				if( data.ChargeType == 1 )
				{
					ZpGlobals.PlayerM.CashStar -= data.StarPrice;
					ZpGlobals.PlayerM.Energy += data.RealCount; 
				}
				else if( data.ChargeType == 2 )
				{
					ZpGlobals.PlayerM.CashStar -= data.StarPrice;
					ZpGlobals.PlayerM.GameMoneyGold += data.RealCount;
				}

				NET_INAPP_BUY_RESULT(true);
			}
		}

	}

	public void NET_INAPP_BUY_RESULT( bool bSuccess )
	{
		if( enabled == false ) {
			return;
		}

		if( bSuccess == true ) {

			// GOLD animates the game money label through RefreshUI_Silver, and STAR animates the
			// cash label through RefreshUI_Gold.
			switch( m_Category )
			{
				case ZpInAppStore_TYPE.FLOWER:
					m_TaskBar.RefreshUI_Energy(); break;

				case ZpInAppStore_TYPE.GOLD:	
					m_TaskBar.RefreshUI_Silver(); break;

				case ZpInAppStore_TYPE.STAR:	
					m_TaskBar.RefreshUI_Gold(); break;
			}

			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString( "BuyItem_Success_Message" ), ZpGlobalText.Instance.GetString( "Store_Buy_Complete_Title" ), string.Empty );
		}
		else
		{	// 실패할 경우에는 에러 다이얼로그를 팝업한다.
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString( "InApp_Fail_Message" ), ZpGlobalText.Instance.GetString( "InApp_Fail_Title" ), string.Empty );
		}
	}

	public void NET_INAPP_TRANSACTION_RESULT( bool bSuccess, int sailId, string transactionId, string applicationId )
	{
		if( enabled == false ) {
			return;
		}

		if( bSuccess == false ) {
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString( "InApp_Fail_Message" ), ZpGlobalText.Instance.GetString( "InApp_Fail_Title" ), string.Empty );
			return;
		}

		// The store product ID comes from the table row with this sale number.
		tagInAppStoreInfo info = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN(sailId);

		// Both callbacks are installed before Purchase starts, and each assignment replaces the
		// previous handler. A FALSE result drops the pending transaction, stops the waiting circle
		// and shows the failure dialog. Any other string is wrapped in brackets to form a list and
		// sent for verification.
		ZpSingleton<IAPManager>.instance._PurchaseResult = delegate(string result){
			if(result == "FALSE"){
				ZpSingleton<ZpInAppManager>.instance.Remove(transactionId);
				ZpGlobals.GlobalGUI.StopWaitingCircle( C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID, false );
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString( "InApp_Fail_Message" ), ZpGlobalText.Instance.GetString( "InApp_Fail_Title" ), string.Empty );
			}else{
				result		= "[" + result + "]";
				AldaRo.BillingPurchaseData[] billingDataList = ZpSingleton<ZpInAppManager>.instance.MakeBillingPurchaseList(result);
				ZpGlobals.Network.SendTCP_InApp_Verify( AldaRo.BuyType.NORMAL, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty, applicationId, billingDataList );
			}
		};

		ZpSingleton<IAPManager>.instance._ConsumeResult = delegate(string result){
			return;
		};

		// The pending receipt record is stored before the purchase call, using the price and
		// amount kept from the confirm.
		ZpSingleton<ZpInAppManager>.instance.Set(INAPPSTEP.RECEIPT, INAPPTYPE.SHOP_TYPE, sailId, m_RealPrice, m_Amount, transactionId, 0);
		ZpSingleton<IAPManager>.instance.Purchase( transactionId, info.ProductId, m_RealPrice.ToString() );
	}
}
