/*
 * Queues the IDs of expired items and shows one popup per item, either a repurchase prompt or an
 * expiration notice. StartPopup sets the state to Ready and advances the queue. ReleasePopup sets
 * it back to None and empties it, after which advancing does nothing. Advancing broadcasts a
 * transmission event while items remain; a show handler then dequeues one ID and marks the state
 * Processing, and closing the dialog calls OnNextPopPeriodQueue to advance again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ZpPeriodManager : ZpSingleton<ZpPeriodManager>
{
	public enum E_QueueState
	{
		None		,		// 메시지 처리 안함
		Ready		,		// 메시지 처리 가능 상태
		Processing	,		// 메시지 처리 중
	}


	public static bool s_DevMode = false;


	/// <summary>
	/// Expired item IDs that still wait for a popup. A repeated ID gets one popup per entry.
	/// </summary>
	private Queue<int>				m_ExpirationItemList;

	private E_QueueState			m_QueueState;

	public override void Init()
	{
		m_QueueState			= E_QueueState.None;
		m_ExpirationItemList	= new Queue<int>();

		// The event names match the handler methods below, and the dialogs also use these names as
		// their button callbacks.
		ZpEventListener.AddListener("OnDestroyMessageBox",			this);
		ZpEventListener.AddListener("OnNextPopPeriodQueue",			this);
		ZpEventListener.AddListener("OnShowPopupRepurchase",		this);
		ZpEventListener.AddListener("OnRepurchaseConfirm",			this);
		ZpEventListener.AddListener("OnRepurchaseCancel",			this);
		ZpEventListener.AddListener("OnShowPopupExpirationNotice",	this);

		// Kept across scene loads so that the queue survives scene changes.
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public static void StartPopup()
	{
		ZpLog.Normal(ZpLog.E_Category.Period, "============ StartPopup ============");

		if (ZpSingleton<ZpPeriodManager>.instance != null)
		{
			ZpSingleton<ZpPeriodManager>.instance.m_QueueState = E_QueueState.Ready;
			ZpSingleton<ZpPeriodManager>.instance.OnNextPopPeriodQueue();
		}
	}

	public static void ReleasePopup()
	{
		ZpLog.Normal(ZpLog.E_Category.Period, "============ ReleasePopup ============");

		if (ZpSingleton<ZpPeriodManager>.instance != null)
		{
			ZpSingleton<ZpPeriodManager>.instance.m_QueueState = E_QueueState.None;
			ZpSingleton<ZpPeriodManager>.instance.m_ExpirationItemList.Clear();
		}
	}

	public static void AddExpirationItem(int itemId)
	{
		Debug.LogWarning("AddExpirationItem");
		ZpSingleton<ZpPeriodManager>.instance.m_ExpirationItemList.Enqueue(itemId);
	}

	public static bool IsMessageProcessing()
	{
		return ZpSingleton<ZpPeriodManager>.instance.m_QueueState == E_QueueState.Processing;
	}

	// 다음으로 넘어가는 부분
	public void OnNextPopPeriodQueue()
	{
		// In None nothing is broadcast, so items added before StartPopup wait. In any other state
		// the state returns to Ready, even if a dialog had set it to Processing.
		if (m_QueueState != E_QueueState.None)
		{
			m_QueueState = E_QueueState.Ready;

			if (m_ExpirationItemList.Count > 0)
			{
				ZpEventListener.Broadcast("OnExpirationTransmission");
			}
		}
	}

	// 기간제 재구매 경고창 팝업
	private void OnShowPopupRepurchase()
	{
		m_QueueState = E_QueueState.Processing;

		Debug.LogError("OnRepurchaseConfirm");

		// Dequeue throws if the queue is empty, so this handler must follow a broadcast made while
		// items remained.
		int itemID = m_ExpirationItemList.Dequeue();

		String itemName = (string)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());

		// 재구매 여부 알림 팝업
		ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot	("OnRepurchaseConfirm", "OnRepurchaseCancel",
														ZpGlobalGUI.MsgBoxTitleIcon.None, 
														ZpGlobalText.Instance.GetString("Period_Title"), 
														itemID,
														string.Format(ZpGlobalText.Instance.GetString("Period_Repurchase_Confirm"), itemName),
														new ZpParameter(itemID));
	}


	// 기간제 재구매 확인
	private void OnRepurchaseConfirm(ZpParameter parms)
	{
		// The item ID returns as the dialog's parameter. Confirming opens the buy dialog and does
		// not advance the queue here.
		int itemID = (int)parms[0];
		int itemSN = ZpItemUtil.GetItemSN(itemID);

		Debug.LogError("OnRepurchaseConfirm " + itemSN);

		ZpGlobals.GlobalGUI.CreateDialogBuyConfirmPeriodItem(itemSN, false);
	}

	// 기간제 재구매 취소
	private void OnRepurchaseCancel(ZpParameter parms)
	{
		OnNextPopPeriodQueue();
	}

	// 기간제 아이템 기간 경과 알림 팝업
	private void OnShowPopupExpirationNotice()
	{
		Debug.LogError("OnShowPopupExpirationNotice");

		m_QueueState = E_QueueState.Processing;

		// Closing this notice raises OnNextPopPeriodQueue, which moves on to the next item.
		int itemID = m_ExpirationItemList.Dequeue();

		String itemName = (string)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());

		ZpGlobals.GlobalGUI.CreateDialogWithSlot("OnNextPopPeriodQueue",
															  ZpGlobalGUI.MsgBoxTitleIcon.None,
															  ZpGlobalText.Instance.GetString("Period_Title"), 
															  itemID,
															  string.Format(ZpGlobalText.Instance.GetString("Period_Expiration_Notice"), itemName), 
															  false);

	}
}
