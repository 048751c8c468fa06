using UnityEngine;
using System;

/// <summary>
/// Stand-in for the app store's billing plug-in. The game sets a callback for each answer, then
/// asks; the answer is "TRUE", "FALSE" or the store's JSON. This stand-in sells nothing: a purchase
/// always answers "FALSE" (unpaid), and there is never a transaction to recover or consume.
/// </summary>
public class IAPManager : ZpSingleton<IAPManager>
{
	public Action<string> _DebugOut;
	public Action<string> _InitResult;
	public Action<string> _RemainResult;
	public Action<string> _PurchaseResult;
	public Action<string> _ConsumeResult;

	public void Initialize()
	{
		Answer(_InitResult, "FALSE");
	}

	public void GetRemainTransactions()
	{
		Answer(_RemainResult, "FALSE");
	}

	public void Purchase(string transactionId, string productId, string price)
	{
		Answer(_DebugOut, "IAPManager.Purchase : no store on this platform, " + productId + " unpaid");
		Answer(_PurchaseResult, "FALSE");
	}

	public void Consume(string purchase)
	{
		Answer(_ConsumeResult, "FALSE");
	}

	/// <summary>
	/// Forgets the callbacks of the screen being left.
	/// </summary>
	public void Reset()
	{
		_InitResult = null;
		_RemainResult = null;
		_PurchaseResult = null;
		_ConsumeResult = null;
	}

	private void Answer(Action<string> callback, string result)
	{
		if (callback != null)
		{
			callback(result);
		}
	}
}
