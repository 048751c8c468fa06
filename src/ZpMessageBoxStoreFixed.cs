/*
 * Store-style popup with a title, three message labels and confirm, cancel or close buttons, all
 * filled through write-only properties. Awake localizes the OK and Cancel labels and caches the
 * confirm label that InviteCount writes into, so InviteCount must be set after Awake. Button
 * visibility is chosen in StartActionWithStart after the base start action, not in Unity's Start.
 * Confirm and cancel broadcast their stored event names, with m_Parameter when it is set, and then
 * close; a missing Yes event sends hDelegate to the global GUI. InviteCount starts a coroutine
 * that shows the counter's value on the confirm label and closes the popup when the counter stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpMessageBoxStoreFixed : ZpPopupDialogBase
{
	#region Structure and Definitions
	/// <summary>
	/// True shows the close button and hides cancel; false does the reverse.
	/// </summary>
	public bool				m_HasClose;
	
	public	UILabel			m_TitleMsg;
	public	UILabel			MessageObject;
	public	UILabel			MessageObject2;
	/// <summary>
	/// Target of Message3; when it is unassigned, setting Message3 does nothing.
	/// </summary>
	public  UILabel			txt_message_object3;
	
	public	UIButton		ComfirmButton;
	
	public	UIButton		CancelButton; 
	
	public	UIButton		CloseButton; 
	
	public	UITexture		fromUserPicture;
	
	public UITexture TextureTitleIcon = null;
	
	/// <summary>
	/// Cached in Awake; null when the confirm button or its label is missing, and InviteCount then
	/// has no effect.
	/// </summary>
	UILabel LabelConfirmBtn;

	#endregion
	
	#region Member Variables
	
	ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate;
	
	string	msgBroadcastYes;
	string	msgBroadcastNo;

	CCounter mCounter;

	private ZpParameter m_Parameter;
	#endregion

	#region Properties
	
	public ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate hComfirmDelegate
	{ set { hDelegate = value; } }


	public string hBroadcastYes
	{ set { msgBroadcastYes = value; } }
	public string hBroadcastNo
	{ set { msgBroadcastNo = value; } }

	//! 타이틀 메시지 프로퍼티
	public string Title
	{
		set {
			if(null != m_TitleMsg)
			{
				ZpUIHelper.AutoUILabelResize(m_TitleMsg, value, true);
			}
		}
	}

	public float InviteCount
	{
		set
		{
			if (null != LabelConfirmBtn)
			{
				// A new counter and coroutine are made per set; only the newest counter is
				// reachable from OnApplicationPause.
				mCounter = new CCounter();
				mCounter.SetCounter(value);
				mCounter.SetAutoStop(true);
				StartCoroutine("CoroutineInviteCount", mCounter);
			}
		}
	}

	
	//! 메시지 프로퍼티
	public string Message
	{
		set { 
			if(null != MessageObject)
			{
				ZpUIHelper.AutoUILabelResize(MessageObject, value, true);
			}
		}
	}
	
	
	//! 메시지 프로퍼티
	public string Message2
	{
		set { 
			if(null != MessageObject2)
			{
				ZpUIHelper.AutoUILabelResize(MessageObject2, value, true);
			} 
		}
	}
	
	//! 메시지 프로퍼티
	public string Message3
	{
		set { 
			if(null != txt_message_object3)
			{
				ZpUIHelper.AutoUILabelResize(txt_message_object3, value, true);
			} 
		}
	}
	
	public ZpParameter Parameter
	{
		get{ return m_Parameter;}
		set{ m_Parameter = value;}
	}
	
	#endregion
	
	#region Unity iTween
	
	void Awake()
	{
		this.Initialize(true);
		
		SetIsStartCenterPosition(true);
		
		// Allows the OnDestroyMessageBox event to close this popup.
		ZpEventListener.AddListener("OnDestroyMessageBox", this);
		if (ComfirmButton)
		{
			LabelConfirmBtn = ComfirmButton.GetComponentInChildren<UILabel>();

			if (LabelConfirmBtn)
			{
				ZpUIHelper.AutoUILabelResize(LabelConfirmBtn, ZpGlobalText.Instance.GetString("Popup_Btn_OK"), true);
			}
		}
		
		
		if(CancelButton)
		{
			UILabel LabelCancelBtn = CancelButton.GetComponentInChildren<UILabel>();
			
			if(LabelCancelBtn)
			{
				ZpUIHelper.AutoUILabelResize(LabelCancelBtn, ZpGlobalText.Instance.GetString("Popup_Btn_Cancel"), true);
			}
		}
	}
	
	
	
	void OnDestroy()
	{
		base.OnDestroy();
		
		// The collider call runs only if the global GUI still exists at destruction.
		if(false == ZpGlobals.GlobalGUIIsNull())
		{
			ZpGlobals.GlobalGUI.EnableWaitingCircleCollider();	
		}
	}
	
	void OnDestroyMessageBox()
	{
		PressButton_Close();
	}

	protected override void StartActionWithStart()
	{
		// Base start action runs first, then close and cancel visibility are set as opposites from
		// m_HasClose.
		base.StartActionWithStart();
		
		if(CloseButton)
		{
			NGUITools.SetActive(CloseButton.gameObject, m_HasClose);
		}
		
		if(CancelButton)
		{
			NGUITools.SetActive(CancelButton.gameObject, !m_HasClose);	
		}
	}
	
	
	void Press_Comfirm()
	{
		if (msgBroadcastYes != null)
		{
			// 상태없이 메시지 처리.
			if (m_Parameter == null)
			{
				Debug.LogError("PressConfirm is Yes :  " + msgBroadcastYes);
				ZpEventListener.Broadcast(msgBroadcastYes);
			}
			else
			{
				// The whole ZpParameter object is the event argument.
				ZpEventListener.Broadcast(msgBroadcastYes, m_Parameter);
			}
		}
		else
		{
			// 상태를 가지고 메시지 처리.
			ZpGlobals.GlobalGUI.GUI_Comfirm(hDelegate);
		}

		// Always closes after confirming, by event or by delegate.
		PressButton_Close();
	}
	
	void Press_Cancel()
	{
		if (msgBroadcastNo != null)
		{
			if (m_Parameter == null)
			{
				ZpEventListener.Broadcast(msgBroadcastNo);
			}
			else
			{
				ZpEventListener.Broadcast(msgBroadcastNo, m_Parameter);
			}
		}
		
		// Closes even when no No event name is set.
		PressButton_Close();
	}
	
	void PressButton_Detailview()
	{
		m_bForceStartClickPos = true;
		
		    // 상태없이 메시지 처리.
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.OfferWithdrawn
										, null
		                                 , null
		                                 ,ZpGlobalText.Instance.GetString("InApp_BuyWithdrawnDetail_Message")
		                                 ,ZpGlobalText.Instance.GetString("InApp_BuyWithdrawnDetail_Title"));
	}	

	IEnumerator CoroutineInviteCount(CCounter _counter)
	{
		if (_counter == null)
		{
			yield break;
		}
		
		_counter.Start();

		float fCount = _counter.GetCounter();
		// The starting label value is ceil of the counter clamped to 1..nMaxCount; for example,
		// 0.3 gives ceil 1, which stays 1.
		int nMaxCount = ZpWaitingRoom_FriendList.GetWaitingTimeInviteFriendTotheWaitingRoom();
		int nCount = Mathf.Clamp(Mathf.CeilToInt(fCount), 1, nMaxCount);

		ZpUIHelper.AutoUINumberResize(LabelConfirmBtn, nCount);
		while (_counter.IsRun())
		{
			yield return null;
			
			_counter.Update(Time.deltaTime);
			fCount = _counter.GetCounter();
			
			// With nCount fixed at its starting value, the label starts being rewritten once the
			// value falls below nCount - 1 and is then rewritten every frame.
			if (nCount - 1 > fCount)
			{
				ZpUIHelper.AutoUINumberResize(LabelConfirmBtn, Mathf.Clamp(Mathf.CeilToInt(fCount), 1, nMaxCount));
			}
		}
		
		// Ends the inviting state only after a successful close.
		if (PressButton_Close())
		{
			ZpInviteGameInfo.EndInvitingState();
		}		
	}


	public void OnApplicationPause(bool _bPause)
	{
		// Only a running counter receives pause and resume.
		if (mCounter != null && mCounter.IsRun())
		{
			mCounter.ApplicationPause(_bPause);
		}
	}
	#endregion
}
