/*
 * Tracks in-app purchase transactions from store receipt through server verification to
 * consumption, and keeps per-transaction records in a binary file in the temporary cache so
 * purchases still in progress survive a restart. Set, Get and Remove edit an in-memory list and
 * save after every change, while Init loads that list and subscribes to the verify-result events.
 * Initialize starts the store plugin and asks it for transactions that are still unconsumed. A
 * coroutine then sends them to the server one at a time, waiting on the m_InAppVerify flag between
 * sends. The NET_* handlers receive the server's answer, hand the raw purchase JSON kept in
 * m_PurchaseData to the plugin's Consume, and show result dialogs.
 */
using UnityEngine;
using System.Collections;

using AldaRo;
using System.Collections.Generic;
using System;

public class ZpInAppManager : ZpSingleton<ZpInAppManager>
{
	/// <summary>
	/// Mutable per-transaction record; being a class lets Set update list entries in place instead
	/// of replacing them.
	/// </summary>
	public class InAppStepStruct
	{
		public INAPPSTEP	step;
		public INAPPTYPE	type;
		public int			sailid;
		public int			realprice;
		public int 			amount;
		public string	   	transactionid;
		public long			frienduid;
		public InAppStepStruct(INAPPSTEP step, INAPPTYPE type, int sailid, int realprice, int amount, string transactionid, long frienduid)
		{
			this.step  = step;
			this.type  = type;
			this.sailid  = sailid;
			this.amount  = amount;
			this.realprice  = realprice;
			this.transactionid  = transactionid;
			this.frienduid  = frienduid;
		}
	}

	/// <summary>
	/// File name under Application.temporaryCachePath shared by Load and Save.
	/// </summary>
	private readonly string		_FILENAME_ = "ZPDATA";

	/// <summary>
	/// Seconds; after the first Initialize, a call made within this window of the previous run
	/// returns without doing anything.
	/// </summary>
	private const int			m_InitTimeout = 30;

	/// <summary>
	/// Searched linearly by transactionid; Set adds a new entry only when no existing entry has the
	/// same id.
	/// </summary>
	List<InAppStepStruct>		m_InAppStepList = new List<InAppStepStruct>();

	DateTime					m_LastInitTime = new DateTime();

	/// <summary>
	/// Cleared before each recovery send and set true by InAppVerifyResult, InAppVerifyFSResult or
	/// the recovery consume callback; CoroutineRecoverPurchase cannot move to the next purchase
	/// until it is true.
	/// </summary>
	private bool                m_InAppVerify = false;

    /// <summary>
    /// Set when recovery starts; the verify handlers check it to decide whether a rejected
    /// verification should still consume the purchase being recovered.
    /// </summary>
    private bool                m_Recovering = false;

	/// <summary>
	/// Transaction the recovery coroutine is currently verifying; the recovery consume callback
	/// sets it back to null.
	/// </summary>
	private string              m_RecoveringTransactionId;

	private bool                m_Initialize = false;

	/// <summary>
	/// Raw JSON of each purchase keyed by transaction id, filled by MakeBillingPurchaseList and
	/// emptied entry by entry as purchases are passed to Consume.
	/// </summary>
	private Dictionary<string, string> m_PurchaseData = new Dictionary<string, string>();

	public override void Init()
	{
		DontDestroyOnLoad(transform.gameObject);

		// Loading before subscribing means saved records are already present when a verify result
		// arrives.
		Load ();
		ZpEventListener.AddListener(NETEVENT.NET_INAPP_VERIFY_RESULT.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_INAPP_GIFT_VERIFY_RESULT.ToString(), this);
		ZpEventListener.AddListener("InAppVerifyResult", this);
		ZpEventListener.AddListener("InAppVerifyFSResult", this);		
	}

	public override void OnApplicationQuit()
	{
		base.OnApplicationQuit ();
		// Also persisted when the app goes to the background, since a quit notification may never
		// come on mobile.
		Save ();
	}

	public void OnApplicationPause(bool bPause)
	{
		if(bPause) 
		{
			Save ();
		}
	}

	/// <summary>
	/// Adds or updates the record for transactionid (the id itself is the match key and is never
	/// changed), then saves immediately so progress is on disk before the next step.
	/// </summary>
	public void Set( INAPPSTEP step, INAPPTYPE type, int sailid, int realprice, int amount, string transactionid, long frienduid )
	{
		for(int i=0; i<m_InAppStepList.Count; i++)
		{
			InAppStepStruct	es = m_InAppStepList[i];
			if(es.transactionid == transactionid)
			{
				es.step = step;
				es.type = type;
				es.sailid = sailid;
				es.realprice = realprice;
				es.amount = amount;
				es.frienduid = frienduid;
				Save ();
				return;
			}
		}
		m_InAppStepList.Add (new InAppStepStruct( step, type, sailid, realprice, amount, transactionid, frienduid ) );
		Save ();
	}
	/// <summary>
	/// Never returns null.
	/// </summary>
	public InAppStepStruct Get(string transactionid)
	{
		for(int i=0; i<m_InAppStepList.Count; i++)
		{
			InAppStepStruct	es = m_InAppStepList[i];
			if(es.transactionid == transactionid)
				return es;
		}
		// An unknown id gets a fresh RECEIPT/SHOP_TYPE record that is not added to the list, so
		// recovering a purchase with no saved record follows the normal shop path.
		return new InAppStepStruct( INAPPSTEP.RECEIPT, INAPPTYPE.SHOP_TYPE, 0, 0, 0, transactionid,0);
	}

	public void Remove(string transactionid)
	{
		// Iterates over a copy because removing from the list while enumerating it with foreach
		// would throw; every entry with the id is removed.
		List<InAppStepStruct> tmpInAppStep = new List<InAppStepStruct>(m_InAppStepList);
		foreach (var temp in tmpInAppStep)
		{
			if(temp.transactionid == transactionid)
			{
				m_InAppStepList.Remove(temp);
			}
		}
		Save ();
	}

	public void Load()
	{
		// Cleared first, so a missing file leaves an empty list instead of stale entries.
		m_InAppStepList.Clear ();
		string	strpath = Application.temporaryCachePath + "/" + _FILENAME_;
		if(System.IO.File.Exists(strpath))
		{
			try
			{
				using ( System.IO.FileStream file = System.IO.File.OpenRead (strpath) )
				using ( System.IO.BinaryReader reader = new System.IO.BinaryReader (file) )
				{
					// Layout, which must match Save: an Int32 count, then per record step, type,
					// sailid, realprice and amount as Int32, transactionid as a length-prefixed
					// string, and frienduid as Int64.
					int count = reader.ReadInt32 ();
					for (int i = 0; i < count; ++i)
					{
						INAPPSTEP  step = (INAPPSTEP)reader.ReadInt32();
						INAPPTYPE  type = (INAPPTYPE)reader.ReadInt32();
						int sailid = reader.ReadInt32 ();
						int realprice = reader.ReadInt32 ();
						int amount = reader.ReadInt32 ();
						string transactionid = reader.ReadString();
						long frienduid = reader.ReadInt64();
						m_InAppStepList.Add (new InAppStepStruct(step, type, sailid, realprice, amount, transactionid, frienduid));
					}
					reader.Close ();
				}
			}
			catch
			{
				// Any read error, such as a truncated file, deletes the file and drops all records
				// instead of keeping a partial list.
				System.IO.File.Delete(strpath);
				m_InAppStepList.Clear ();
			}
		}
	}

	public void Save()
	{
		string strpath = Application.temporaryCachePath + "/" + _FILENAME_;	
		try
		{
			// File.Create truncates, so each save rewrites the whole list.
			using ( System.IO.FileStream file = System.IO.File.Create (strpath) )
			using ( System.IO.BinaryWriter writer = new System.IO.BinaryWriter (file) )
			{
				int count = m_InAppStepList.Count;
				writer.Write (count);
				foreach (var step in m_InAppStepList)
				{
					writer.Write ((int)step.step);
					writer.Write ((int)step.type);
					writer.Write (step.sailid);
					writer.Write (step.realprice);
					writer.Write (step.amount);
					// BinaryWriter.Write(string) throws on null, which lands in the catch below.
					writer.Write (step.transactionid);
					writer.Write (step.frienduid);
				}
				writer.Close ();
			}
		}
		catch
		{
			// A failed write deletes the file so a half-written one is never loaded; the in-memory
			// list is kept.
			System.IO.File.Delete(strpath);
		}
	}

	/// <summary>
	/// Throttled: with m_InitTimeout at 30, a second call 10 seconds after the first returns early
	/// (10 &lt; 30), while a call 31 seconds later runs again.
	/// </summary>
	public void Initialize()
	{
		if (m_Initialize)
		{
			TimeSpan ts = ZpRealTime.NowRealTime().Subtract(m_LastInitTime);
			if (ts.TotalSeconds < m_InitTimeout)
				return;
		}
		else
			m_Initialize = true;

		m_LastInitTime = ZpRealTime.NowRealTime();

		ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_NONE, 2f, 15f, 0f, true, true, null);

		ZpSingleton<IAPManager>.instance._DebugOut = Debug.Log;
		
		// Callbacks are assigned before IAPManager.Initialize so its init result can request
		// remaining transactions and the reply reaches this lambda.
		ZpSingleton<IAPManager>.instance._RemainResult = (result) =>
		{
			if (result != "FALSE")
			{
				Debug.Log("_RemainResult " + result);
				result = ZpUtility.NomalizeJsonString(result);
				Debug.Log("NomalizeJsonString " + result);

				BillingPurchaseData[] billingPurchaseData = MakeBillingPurchaseList(result);
				
				// Starting by name is what lets StopCoroutine by name stop an earlier run, so only
				// one recovery loop processes the list.
				StopCoroutine("CoroutineRecoverPurchase");
				StartCoroutine("CoroutineRecoverPurchase", billingPurchaseData);
			}
			else
			{
				// "FALSE" means nothing to recover, so the waiting circle is dismissed here.
				ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE, false);
			}
		};

		ZpSingleton<IAPManager>.instance._InitResult = 
		(result) => 
		{ 
			ZpSingleton<IAPManager>.instance.GetRemainTransactions(); 
		};

		ZpSingleton<IAPManager>.instance.Initialize();
	}

	/// <summary>
	/// Verifies one purchase at a time: each send is followed by a wait until a result handler sets
	/// m_InAppVerify.
	/// </summary>
	System.Collections.IEnumerator CoroutineRecoverPurchase(BillingPurchaseData[] billingPurchaseData)
	{
		m_Recovering = true;

		foreach (var bill in billingPurchaseData)
		{
			m_RecoveringTransactionId = bill.transactionID;
			InAppStepStruct	appstruct = Get(bill.transactionID);
			BillingPurchaseData[] bills = new BillingPurchaseData[] { bill };
			// The saved record decides which server request is sent; Get's default makes unknown
			// purchases use SHOP_TYPE.
			switch (appstruct.type)
			{
			case INAPPTYPE.SHOP_TYPE:
				m_InAppVerify = false;
				ZpGlobals.Network.SendTCP_InApp_Verify(BuyType.NORMAL, (byte)ZpGlobals.PlayerM .Device.m_BillingStore, string.Empty , ZpConst.APP_ID, bills);
				break;
			case INAPPTYPE.PRESENT_TYPE:
				m_InAppVerify = false;
				ZpGlobals.Network.SendTCP_InApp_Gift_Verify(appstruct.frienduid, appstruct.sailid, (byte)ZpGlobals.PlayerM.Device.m_BillingStore, string.Empty, ZpConst.APP_ID, bills);
				break;
			case INAPPTYPE.FIRSTBUY_TYPE:
				m_InAppVerify = false;
				ZpGlobals.Network.SendTCP_InApp_Verify(BuyType.FIRST, (byte)ZpGlobals.PlayerM .Device.m_BillingStore, string.Empty, ZpConst.APP_ID, bills);
				break;
			}

			// Polls once per frame; if no result ever arrives, the coroutine keeps waiting.
			while (!m_InAppVerify)
			{
				yield return new WaitForEndOfFrame();
			}
		}

	}

	/// <summary>
	/// Releases the recovery coroutine to move on to the next purchase.
	/// </summary>
	void InAppVerifyResult()
	{
		m_InAppVerify = true;
	}

	/// <summary>
	/// Same release as InAppVerifyResult, for the friendship-star dialog path.
	/// </summary>
	void InAppVerifyFSResult(ZpParameter parm)
	{
		m_InAppVerify = true;
	}

	/// <summary>
	/// Expects a JSON array of objects. iOS reads tId, tIdMarket and receipt, Android reads
	/// transactionId, marketTID, purchaseData and signature, and any other platform leaves every
	/// field empty.
	/// </summary>
	public BillingPurchaseData[] MakeBillingPurchaseList(string purchase)
	{
		List<object> purchaseList = MiniJSON.Json.Deserialize(purchase) as List<object>;

		BillingPurchaseData[] billingPurchaseData = new BillingPurchaseData[purchaseList.Count];

		for(var i = 0; i < purchaseList.Count; i++)
		{
			Dictionary<string, object> billingItem = (Dictionary<string, object>)purchaseList[i];

			string transactionId  	= string.Empty;
			string purchaseData		= string.Empty;
			string signatrue    	= string.Empty;
			string receipt      	= string.Empty;
			string marketTID    	= string.Empty;

			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				transactionId 	= (string)billingItem["tId"];
				marketTID   	= (string)billingItem["tIdMarket"];
				receipt     	= (string)billingItem["receipt"]; 
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				transactionId 	= (string)billingItem["transactionId"];
				marketTID  		= (string)billingItem["marketTID"];
				purchaseData 	= (string)billingItem["purchaseData"];
				signatrue    	= (string)billingItem["signature"];
			}

			// The whole item is re-serialized and kept for Consume; a repeated transaction id
			// overwrites the earlier entry.
			m_PurchaseData[transactionId] = MiniJSON.Json.Serialize(billingItem);
			billingPurchaseData[i] = new BillingPurchaseData(transactionId, purchaseData, signatrue, receipt, marketTID);
		}

		return billingPurchaseData;
	}

	public void	NET_INAPP_VERIFY_RESULT(ZpParameter parm)
	{
		// Server-confirmed transactions; null or empty means verification failed.
		KMBillingData[] transactionIDs = (KMBillingData[])parm[0];

		bool success = (transactionIDs != null && transactionIDs.Length > 0);

		bool bFirstBuyEvent = false;

		// Assigned before Consume is called below, so the plugin's reply for this batch runs this
		// lambda.
		ZpSingleton<IAPManager>.instance._ConsumeResult = (result) =>
		{	
			if (result == "TRUE")
			{
				// Every confirmed record is removed; bFirstBuyEvent ends up reflecting only the
				// last transaction checked.
				foreach (var item in transactionIDs)
				{
					InAppStepStruct check = ZpSingleton<ZpInAppManager>.instance.Get(item.transactionID);
	                bFirstBuyEvent = check.type == INAPPTYPE.FIRSTBUY_TYPE;
	                if (bFirstBuyEvent)
	                {
	                    ZpGlobals.PlayerM.IsFirstBuy = true;
	                }
	                ZpSingleton<ZpInAppManager>.instance.Remove(item.transactionID);
				}		
			}
			else
			{
				// On a failed consume the local records are kept, so those purchases can be
				// recovered on a later Initialize.
				ZpEventListener.Broadcast("InAppConsumeResult", false );	
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
					ZpGlobalText.Instance.GetString("InApp_Fail_Message"), 
					ZpGlobalText.Instance.GetString("InApp_Fail_Title"), null);
                return;
			}

			Debug.Log("NET_INAPP_VERIFY_RESULT option - isFriendshipStarEnable : " + ZpGlobals.PlayerM.isFriendshipStarEnable  );
			Debug.Log("NET_INAPP_VERIFY_RESULT option - bFirstBuyEvent : " + bFirstBuyEvent  );

			ZpEventListener.Broadcast("InAppConsumeResult", true );

			// A first-buy purchase always gets the plain dialog even when friendship stars are
			// enabled.
			if (ZpGlobals.PlayerM.isFriendshipStarEnable && bFirstBuyEvent == false)
			{
				Debug.Log("NET_INAPP_VERIFY_RESULT message - InAppVerifyFSResult");

                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyFSResult", "InAppVerifyFSResult",
                                                 ZpGlobalText.Instance.GetString("InApp_Success_Message"), 
                                                 ZpGlobalText.Instance.GetString("InApp_Success_Title"), parm);
			}     
			else
			{
				Debug.Log("NET_INAPP_VERIFY_RESULT message - InAppVerifyResult");
	
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
                                                 ZpGlobalText.Instance.GetString("InApp_Success_Message"), 
                                                 ZpGlobalText.Instance.GetString("InApp_Success_Title"), null);
			}
		};

		ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseVerify, false);

		if (success)
		{
			// Only ids whose raw JSON was captured in this session are consumed. Example: the
			// server confirms A and B but only A was parsed, so Consume receives a one-element
			// array holding A.
			List<string> purchaseList = new List<string>();
			foreach (var item in transactionIDs)
			{
				string transactionId = item.transactionID;
				if (m_PurchaseData.ContainsKey(transactionId))
				{
					purchaseList.Add(m_PurchaseData[transactionId]);
					m_PurchaseData.Remove(transactionId);
				}
			}

			string purchase = MiniJSON.Json.Serialize(purchaseList);
			purchase = ZpUtility.NomalizeJsonString(purchase);

			ZpSingleton<IAPManager>.instance.Consume(purchase);
		}
		else if (m_Recovering && string.IsNullOrEmpty(m_RecoveringTransactionId) == false)
		{
			ZpSingleton<IAPManager>.instance._ConsumeResult = (result) =>
			{
				m_InAppVerify = true;
				m_RecoveringTransactionId = null;
			};

			List<string> purchaseList = new List<string>();
			if (m_PurchaseData.ContainsKey(m_RecoveringTransactionId))
			{
				purchaseList.Add(m_PurchaseData[m_RecoveringTransactionId]);
				m_PurchaseData.Remove(m_RecoveringTransactionId);
			}

			string purchase = MiniJSON.Json.Serialize(purchaseList);
			purchase = ZpUtility.NomalizeJsonString(purchase);
			
			ZpSingleton<IAPManager>.instance.Consume(purchase);
		}
		else
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
				ZpGlobalText.Instance.GetString("InApp_Fail_Message"), 
				ZpGlobalText.Instance.GetString("InApp_Fail_Title"), null);
		}
	}

	public void NET_INAPP_GIFT_VERIFY_RESULT(ZpParameter parm)
	{
		KMBillingData[] transactionIDs = (KMBillingData[])parm[0];

		bool success = (transactionIDs != null && transactionIDs.Length > 0);

		ZpSingleton<IAPManager>.instance._ConsumeResult = (result) =>
		{	
			if (result == "TRUE")
			{
				string platformID = "0";
				string nickName = string.Empty;
				int earnPoint = 0;

				foreach (var item in transactionIDs)
				{
					InAppStepStruct check = ZpSingleton<ZpInAppManager>.instance.Get(item.transactionID);
					// When several transactions carry bonus points, the last positive value wins.
					if (item.BonusPoint > 0)
					{
						earnPoint = item.BonusPoint;
					}
	
					// Finds the recipient's platformID by frienduid; if no friend matches it stays
					// "0", which still passes the IsNullOrEmpty check below.
					foreach (var data in ZpGlobals.PlayerM.KMAppFriends )
					{
						KMAppFriendInfo tempinfo = data.Value;
						if ( check.frienduid == tempinfo.userUID )
						{
							platformID = tempinfo.platformID;
						}
					}
                    // Removed after the lookup, because Get needs the record to know the
                    // recipient.
                    ZpSingleton<ZpInAppManager>.instance.Remove( item.transactionID );
				}
			
				// The nickname stays empty if the friend is not in AppFriends, and the success
				// message is formatted with that empty name.
				if (ZpGlobals.PlayerM.AppFriends.ContainsKey(platformID))
				{
					nickName = ZpGlobals.PlayerM.AppFriends[platformID].m_strNickName;
				}
						
				if (ZpGlobals.PlayerM.isFriendshipStarEnable)
				{
					ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, "InAppVerifyResult", "InAppVerifyResult",
                                                     string.Format(ZpGlobalText.Instance.GetString("InApp_Gift_Friendshipstat_Success_Msg"), nickName, earnPoint), 
                                                     ZpGlobalText.Instance.GetString("InApp_Gift_Friendshipstat_Success_Title"), null);
				}
				else
				{
	                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
	                                                 ZpGlobalText.Instance.GetString("InApp_Gift_Success_Message"), 
	                                                 ZpGlobalText.Instance.GetString("InApp_Gift_Success_Title"), null);
				}

				if (!string.IsNullOrEmpty(platformID) && ZpGlobals.PlayerM.isKakaoLinkEnable)
				{
					Dictionary<string, string> _templateArgs = new Dictionary<string, string>();
					_templateArgs.Add("executeurl", string.Empty);
					_templateArgs.Add("imagePath", "message_present_01.png");

					long templateid = 0;
					ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("kakao_boong3_send_gold_template_id", out templateid);
				}
			}
			else
			{
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
					ZpGlobalText.Instance.GetString("InApp_Gift_Fail_Message"), 
					ZpGlobalText.Instance.GetString("InApp_Gift_Fail_Title"), null);
			}
		};

		// The gift flow below matches NET_INAPP_VERIFY_RESULT: consume confirmed purchases,
		// consume the recovering purchase on rejection, otherwise show a failure dialog.
		ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseVerify, false);

		if (success)
		{
			List<string> purchaseList = new List<string>();
			foreach (var item in transactionIDs)
			{
				string transactionId = item.transactionID;
				if (m_PurchaseData.ContainsKey(transactionId))
				{
					purchaseList.Add(m_PurchaseData[transactionId]);
					m_PurchaseData.Remove(transactionId);
				}
			}

			string purchase = MiniJSON.Json.Serialize(purchaseList);
			purchase = ZpUtility.NomalizeJsonString(purchase);

			ZpSingleton<IAPManager>.instance.Consume(purchase);
		}
		else if (m_Recovering && string.IsNullOrEmpty(m_RecoveringTransactionId) == false)
		{
			// Same recovery handling as for shop purchases: the reply only releases the coroutine,
			// and the local record stays.
			ZpSingleton<IAPManager>.instance._ConsumeResult = (result) =>
			{
				m_InAppVerify = true;
				m_RecoveringTransactionId = null;
			};

			List<string> purchaseList = new List<string>();
			if (m_PurchaseData.ContainsKey(m_RecoveringTransactionId))
			{
				purchaseList.Add(m_PurchaseData[m_RecoveringTransactionId]);
				m_PurchaseData.Remove(m_RecoveringTransactionId);
			}

			string purchase = MiniJSON.Json.Serialize(purchaseList);
			purchase = ZpUtility.NomalizeJsonString(purchase);
			
			ZpSingleton<IAPManager>.instance.Consume(purchase);
		}
		else
		{
			// Shown only when verification failed outside recovery; nothing is consumed and the
			// record stays saved.
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "InAppVerifyResult", "InAppVerifyResult",
                                             ZpGlobalText.Instance.GetString("Send_Present_Star_Send_Failed"), 
                                             ZpGlobalText.Instance.GetString("Send_Present_Star_Title"), null);
		}
	}
}
