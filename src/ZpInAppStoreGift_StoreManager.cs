/*
 * Runs the purchase of a store item as a gift for a friend. Initialize stores the friend and fills
 * the grid with STAR category rows, two per grid item. The confirm event caches the row's prices
 * and amount, then asks the server for a transaction ID only for won-priced rows. The server reply
 * registers a store callback, records the transaction in ZpInAppManager and starts the store
 * purchase. A successful store result is then sent for verification with the friend's UID.
 * Listeners exist only while the component is enabled, and each handler also checks enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpInAppStoreGift_StoreManager : MonoBehaviour
{
    public ZpInAppStoreGift_Grid Grid;

    private Dictionary<string, string> m_PurchaseData = new Dictionary<string, string>();

    /// <summary>
    /// Written by InAppStoreGiftConfirm and read by NET_INAPP_GIFT_TRANSACTION_RESULT, so the
    /// confirm must come first.
    /// </summary>
    private ZpInAppStore_TYPE m_Category;
    private int m_StarPrice;
    private int m_RealPrice;
    private int m_Amount;

    /// <summary>
    /// Set by Initialize; its userUID goes to both ZpInAppManager.Set and the verify packet.
    /// </summary>
    AldaRo.KMAppFriendInfo FriendInfo;

    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    void OnEnable()
    {
        // The event names match the handler methods below.
        ZpEventListener.AddListener( "InAppStoreGiftConfirm", this );
        ZpEventListener.AddListener( NETEVENT.NET_INAPP_GIFT_TRANSACTION_RESULT.ToString(), this );
    }

    void OnDisable()
    {
        // One call drops both registrations made in OnEnable.
        ZpEventListener.RemoveListener( this );
    }

    public void Initialize( AldaRo.KMAppFriendInfo friendInfo )
    { 
        ZpSingleton<ZpInAppManager>.instance.Initialize();
        FriendInfo = friendInfo;

        // Clearing first keeps a reopened store from duplicating cells.
        Grid.ClearGridItem();

        List<tagInAppStoreInfo> arr = new List<tagInAppStoreInfo>();
        List<tagInAppStoreInfo> arrGachaItem = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetArrayByCategoryType( ZpInAppStore_TYPE.STAR );

        // i advances inside the body and again in the loop header, so each pass takes two rows.
        // With 5 rows the grid items are [0,1], [2,3] and [4].
        for ( int i = 0; i < arrGachaItem.Count; ++i )
        {
            arr.Add( arrGachaItem[i] );

            ++i;

            if ( i < arrGachaItem.Count )
            {
                arr.Add( arrGachaItem[i] );
            }

            Grid.AddGridItem( arr.ToArray() );

            arr.Clear();
        }

        // Repositions once, after every item has been added.
        UIGrid uiGridObject = Grid.GetComponent<UIGrid>();
        uiGridObject.Reposition();
    }

    void InAppStoreGiftConfirm( ZpParameter parm )
    {
        if ( enabled == false )
            return;

        tagInAppStoreInfo info = ( tagInAppStoreInfo )parm[ 0 ];

        int sailID  =	info.SN;
		int chargeType  =	info.ChargeType;
        m_Category	=	info.Category;
        m_RealPrice	=	info.RealPriceWon;
        m_StarPrice =   info.StarPrice;
        // This is the total count handed to ZpInAppManager.Set; for example, RealCount 100 and
        // BonusCount 10 give 110.
        m_Amount    =   info.RealCount + info.BonusCount;

        ZpLog.Normal( ZpLog.E_Category.None, sailID );
        ZpLog.Normal( ZpLog.E_Category.None, chargeType );

        // Only won-priced rows start a transaction; for rows with RealPriceWon 0 nothing is sent.
        if ( m_RealPrice > 0 )
        {
            ZpGlobals.Network.SendTCP_InApp_Gift_TransactionID( sailID, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty );
        }
    }

    // TCP Packet Process
    public void NET_INAPP_GIFT_TRANSACTION_RESULT( bool bSuccess , int sailId, string transactionId, string applicationId )
    {
        if ( enabled == false )
            return;

        if ( bSuccess == false )
        {
            // Stops the waiting circle tied to the transaction-ID request and shows the failure
            // dialog; nothing is recorded or purchased.
            ZpGlobals.GlobalGUI.StopWaitingCircle( C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseTransactionID, false );
            ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("InApp_Fail_Message"), ZpGlobalText.Instance.GetString("InApp_Fail_Title"), string.Empty );
            return;
        }

        // The row is looked up again by SN to get the ProductId for the store purchase.
        tagInAppStoreInfo info = ZpGlobals.s_ScriptCSVDataPool.IfInAppStoreInfo.GetAppStoreInfoBySN( sailId );

        // Replaces any earlier callback on the singleton and captures sailId, transactionId and
        // applicationId from this reply.
        ZpSingleton<IAPManager>.instance._PurchaseResult = (string result) => 
        {
            if(result == "FALSE")
            {   
                // Drops the transaction that Set recorded below before Purchase was called.
                ZpSingleton<ZpInAppManager>.instance.Remove( transactionId );
                ZpGlobals.GlobalGUI.StopWaitingCircle( C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseTransactionID, false );
                ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Send_Present_Star_Send_Failed"), ZpGlobalText.Instance.GetString("Send_Present_Star_Title"), string.Empty );
            }
            else
            {
                // Wrapping the single result in square brackets turns it into a one-element list
                // for MakeBillingPurchaseList.
                result = "[" + result + "]";

                AldaRo.BillingPurchaseData[] aData = ZpSingleton<ZpInAppManager>.instance.MakeBillingPurchaseList(result);

                ZpGlobals.Network.SendTCP_InApp_Gift_Verify( FriendInfo.userUID, sailId, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty, applicationId, aData );
            }
        };

        // Consume results are ignored for gifts.
        ZpSingleton<IAPManager>.instance._ConsumeResult = (string result) =>
        {                           
            return;
        };

        // The record is made before Purchase so the FALSE path can remove it by transactionId; the
        // friend's UID marks it as a present.
        ZpSingleton<ZpInAppManager>.instance.Set( INAPPSTEP.RECEIPT, INAPPTYPE.PRESENT_TYPE, sailId, m_RealPrice, m_Amount, transactionId, FriendInfo.userUID );
        // The store is asked to charge, as the purchase for oneself does; its answer comes to
        // _PurchaseResult.
        ZpSingleton<IAPManager>.instance.Purchase( transactionId, info.ProductId, m_RealPrice.ToString() );
    }
}
