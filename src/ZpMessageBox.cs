/*
 * Generic popup built on ZpPopupDialogBase, with a message, confirm, cancel and close buttons, and
 * two optional price buttons. Callers set texts, event names or a confirm delegate through the
 * setters, and SetMessageBoxOption decides which buttons and sprites show. Confirm broadcasts the
 * yes event or calls GUI_Comfirm with the delegate, cancel broadcasts the no event, and both then
 * close through PressButton_Close. The backBtnCall flag tells that method whether a button already
 * fired its event. If not, as for the back button, an OnDestroyMessageBox broadcast or an ended
 * invite countdown, it fires the no event, or the yes event when no no event is set.
 */
using UnityEngine;
using System.Collections;

public class ZpMessageBox : ZpPopupDialogBase 
{
	public enum ICON_NAME : int
	{
 		icon_silver,
		Icon_gold,
		Icon_MagicBox,
		icon_gold_up,
		icon_star_up
	}

	public bool   m_HasClose;
	public UILabel		  MessageObject;

	public UIButton		  ComfirmButton;
	
	public UIButton		  CancelButton;
	
	public UIButton		  CloseButton;
	
	public UITexture		  m_SlotItemImg;
	public UITexture		  TextureTitleIcon;

	public UIButton		  m_CloseBtn;
	
	public ZpUIButton		  m_SelectItemBtn_1;
	public UISprite		  m_SpriteBtnBG_1;
	public UISprite		  m_SpriteIcon_1;
	public UILabel		  m_LabelPrice_1;
	
	public ZpUIButton		  m_SelectItemBtn_2;
	public UISprite		  m_SpriteBtnBG_2;
	public UISprite		  m_SpriteIcon_2;
	public UILabel		  m_LabelPrice_2;	
	public UILabel		  m_LabelPriceText_2;	

	private UILabel		  LabelConfirmBtn;
	
	protected string	  msgBroadcastYes;
	protected string	  msgBroadcastNo;
	protected bool		  m_PixelPerfect = false;
	protected ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate hDelegate;
	private	  CCounter	  mCounter;
	protected ZpParameter	  m_Parameter;
	/// <summary>
	/// True until Press_Comfirm or Press_Cancel runs. While it is true, PressButton_Close
	/// broadcasts an event itself, so clearing it keeps a button press from sending a second event.
	/// </summary>
	protected bool backBtnCall = true;

	/// <summary>
	/// Holds per-button visibility, background and icon sprite names, and price texts; null strings
	/// leave the matching sprite or label unchanged.
	/// </summary>
	public class MessageBoxOption
	{
		public bool bUseConfirm;
		public bool bUseCancel;
		public bool bUseClose;
		public bool bUsePriceBtn_1;
		public bool bUsePriceBtn_2;
		public string strBtnBGname_1;
		public string strBtnBGname_2;
		public string strIconName_1;
		public string strIconName_2;
		public string strPrice_1;
		public string strPrice_2;

		public MessageBoxOption(bool _bUseConfirm, bool _bUseCancel, bool _bUseClose, bool _bUsePriceBtn_1, bool _bUsePriceBtn_2,
		                        string _strBtnBGname_1, string _strBtnBGname_2, string _strIconName_1, string _strIconName_2, string _strPrice_1, string _strPrice_2)
		{
			bUseConfirm = _bUseConfirm;
			bUseCancel = _bUseCancel;
			bUseClose = _bUseClose;
			bUsePriceBtn_1 = _bUsePriceBtn_1;
			bUsePriceBtn_2 = _bUsePriceBtn_2;
			
			strBtnBGname_1 = _strBtnBGname_1;
			strBtnBGname_2 = _strBtnBGname_2;
			strIconName_1 = _strIconName_1;
			strIconName_2 = _strIconName_2;
			strPrice_1 = _strPrice_1;
			strPrice_2 = _strPrice_2;
		}
	}
	//

	#region property
	public ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate hComfirmDelegate
	{
		set
		{
			hDelegate = value;
		}
	}
	
	public string hBroadcastYes
	{
		set 
		{
			msgBroadcastYes = value;
		}
	}
	
	public string hBroadcastNo
	{
		set 
		{
			msgBroadcastNo = value;
		}
	}	
	
	public string Title
	{
		set
		{
			// m_LabelTitle is inherited from ZpPopupDialogBase; without a title label the value is
			// dropped.
			if( null != m_LabelTitle )
			{
				ZpUIHelper.AutoUILabelResize(m_LabelTitle, value);
			}
		}
	}

	public int TitleIconImg
	{
		set
		{
		}
	}
	
	public float InviteCount
	{
		set
		{
			// The countdown needs the confirm label found in Awake; without it the value is
			// ignored and no countdown starts.
			if( null != LabelConfirmBtn )
			{
				// 대기실 이동 설정시간만큼 카운트 다운
				mCounter = new CCounter();
				mCounter.SetCounter(value);
				mCounter.SetAutoStop(true);
				
				// The coroutine is started by its name string, with the counter as its argument.
				StartCoroutine("CoroutineInviteCount", mCounter);
			}			
		}
	}

	public string Message
	{
		set
		{
			if( null != MessageObject )
			{
				ZpUIHelper.AutoUILabelResize(MessageObject, value);
			}
		}
	}
	
	public bool PixelPerfect
	{
		set
		{
			m_PixelPerfect =value;
		}
	}	
	
	public ZpParameter Parameter
	{
		get
		{
			return m_Parameter;
		}
		set
		{
			m_Parameter = value;
		}
	}
	#endregion

	//
	protected void Awake()
	{
		backBtnCall = true;
		//
		Initialize(true);
		SetIsStartCenterPosition(true);
		
		ZpEventListener.AddListener("OnDestroyMessageBox", this);
		//
		ZpEventListener.AddListener("Press_Comfirm" , this );

		if (ComfirmButton)
		{
			// Kept in a field because InviteCount and the countdown later rewrite this label with
			// the remaining seconds.
			LabelConfirmBtn = ComfirmButton.GetComponentInChildren<UILabel>();
			if ( LabelConfirmBtn )
			{
				ZpUIHelper.AutoUILabelResize(LabelConfirmBtn, ZpGlobalText.Instance.GetString("Popup_Btn_OK"));
			}
		}
		//
		if (CancelButton)
		{
			UILabel componentInChildren = CancelButton.GetComponentInChildren<UILabel>();
			if ( componentInChildren )
			{
				ZpUIHelper.AutoUILabelResize(componentInChildren, ZpGlobalText.Instance.GetString("Popup_Btn_Cancel"));
			}
		}
		
		//
		SetMessageBoxOption(null);
	}
	//
	new void OnDestroy()
	{
		base.OnDestroy();
		
		// The waiting circle collider is re-enabled only when the global GUI object still exists.
		if(ZpGlobals.GlobalGUIIsNull() == false)
			ZpGlobals.GlobalGUI.EnableWaitingCircleCollider();
	}

	
	#region OnDestroyMessageBox
	/// <summary>
	/// Raises the destroy message box event.
	/// 어느 씬에서든지, OnDestroyMessageBox 이벤트를 맡으면, 닫혀지게 해준다.
	/// </summary>
	private void OnDestroyMessageBox()
	{
		// backBtnCall is normally still true here, so closing broadcasts the no or yes event as
		// the back button would.
		PressButton_Close();
	}
	#endregion
	
	//
	protected void Start()
	{
		// m_HasClose shows the close button and hides cancel, or the reverse; states set for them
		// by SetMessageBoxOption before Start runs are replaced.
		if( null != CloseButton ) NGUITools.SetActive(CloseButton.gameObject, m_HasClose);
		if( null != CancelButton ) NGUITools.SetActive(CancelButton.gameObject, !m_HasClose);
	}
	//
	#region MessageBox 버튼 아이콘 변경

	/// <summary>
	/// 메세지 박스 아이콘으로 버튼 마테리얼 설정
	/// </summary>
	/// <param name='_Icon'>
	/// 아이템 아이콘
	/// </param>
	protected void SetSelectButtonSpriteName_ByIconName(UISprite _Sprite, ICON_NAME _Icon)
	{
		// Only the silver and gold icons map to a background; the other three enum values leave
		// the sprite unchanged.
		switch(_Icon)
		{
		case ICON_NAME.icon_silver:
			_Sprite.spriteName = "button_bg_02";
			break;
		case ICON_NAME.Icon_gold:
			_Sprite.spriteName = "button_bg_on";
			break;
		}
	}

	#endregion
	
	//
	#region MessageBox 버튼 초기화
	//
	/// <summary>
	/// Sets the message box option.
	/// </summary>
	/// <param name="_option">Option.</param>
	public virtual void SetMessageBoxOption(MessageBoxOption _option)
	{
		// A null option hides only the close button, both price buttons and the second price
		// caption; confirm and cancel keep their current state.
		if(null == _option)
		{
			if(null != m_CloseBtn)			NGUITools.SetActiveSelf(m_CloseBtn.gameObject, false);
			if(null != m_SelectItemBtn_1)	NGUITools.SetActiveSelf(m_SelectItemBtn_1.gameObject, false);
			if(null != m_SelectItemBtn_2)	NGUITools.SetActiveSelf(m_SelectItemBtn_2.gameObject, false);
			if(null != m_LabelPriceText_2)	NGUITools.SetActiveSelf(m_LabelPriceText_2.gameObject, false);
			return;
		}
		
		if(ComfirmButton)			NGUITools.SetActiveSelf(ComfirmButton.gameObject, _option.bUseConfirm);
		if(CancelButton)			NGUITools.SetActiveSelf(CancelButton.gameObject, _option.bUseCancel);
		//
		if(m_CloseBtn)				NGUITools.SetActiveSelf(m_CloseBtn.gameObject, _option.bUseClose);
		if(m_SelectItemBtn_1)
		{
			NGUITools.SetActiveSelf(m_SelectItemBtn_1.gameObject, _option.bUsePriceBtn_1);
			if( m_SpriteBtnBG_1 && _option.strBtnBGname_1 != null )
			{
				m_SpriteBtnBG_1.spriteName = _option.strBtnBGname_1;
			}
		}

		if(m_SelectItemBtn_2)	
		{
			NGUITools.SetActiveSelf(m_SelectItemBtn_2.gameObject, _option.bUsePriceBtn_2);
			if( m_SpriteBtnBG_2 && _option.strBtnBGname_2 != null )
			{
				m_SpriteBtnBG_2.spriteName = _option.strBtnBGname_2;
			}
		}
		//
		
		// 버튼 이미지 지정
		if( m_SpriteIcon_1 && _option.strIconName_1 != null )
		{
			m_SpriteIcon_1.spriteName = _option.strIconName_1;
			// Compared case-sensitively against the enum names, so "icon_silver" matches but
			// "Icon_silver" does not. A match replaces the background set from strBtnBGname_1
			// above.
			if(_option.strIconName_1.Equals(ICON_NAME.icon_silver.ToString()))
			{
				SetSelectButtonSpriteName_ByIconName(m_SpriteBtnBG_1, ICON_NAME.icon_silver);
			}
			else if(_option.strIconName_1.Equals(ICON_NAME.Icon_gold.ToString()))
			{
				SetSelectButtonSpriteName_ByIconName(m_SpriteBtnBG_1, ICON_NAME.Icon_gold);
			}
		}
		
		// 버튼 이미지 지정
		if( m_SpriteIcon_2 && _option.strIconName_2 != null )
		{
			m_SpriteIcon_2.spriteName = _option.strIconName_2;
			
			// The second icon's caption, tint and background apply only when the caption label
			// exists; the icon sprite is set either way.
			if( m_LabelPriceText_2 )
			{
				if(_option.strIconName_2.Equals(ICON_NAME.icon_gold_up.ToString()))
				{
					ZpUIHelper.AutoUILabelResize(m_LabelPriceText_2, ZpGlobals.s_ScriptCSVGlobalText.GetString("Gold_Upgrade"));
					// gold_up pairs a red-only caption with the silver background, while star_up
					// below pairs a green-only one with the gold background.
					m_LabelPriceText_2.color = new Color(0.2745098f, 0f, 0f);
					SetSelectButtonSpriteName_ByIconName(m_SpriteBtnBG_2, ICON_NAME.icon_silver);
				}
				else if(_option.strIconName_2.Equals(ICON_NAME.icon_star_up.ToString()))
				{
					ZpUIHelper.AutoUILabelResize(m_LabelPriceText_2, ZpGlobals.s_ScriptCSVGlobalText.GetString("Star_Upgrade"));
					m_LabelPriceText_2.color = new Color(0f, 0.2745098f, 0f);
					SetSelectButtonSpriteName_ByIconName(m_SpriteBtnBG_2, ICON_NAME.Icon_gold);
				}
			}
		}
		//
		if(m_LabelPrice_1 && _option.strPrice_1 != null )
			ZpUIHelper.AutoUILabelResize(m_LabelPrice_1, _option.strPrice_1);
		if(m_LabelPrice_2 && _option.strPrice_2 != null )
			ZpUIHelper.AutoUILabelResize(m_LabelPrice_2, _option.strPrice_2);
	}
	#endregion
	
	
	//
	#region 버튼 이벤트 처리
	//
	// 구매목록 확인
	protected virtual void Press_Comfirm()
	{	
		// A yes event takes priority over the confirm delegate; m_Parameter, when set, is sent
		// along with the event.
		if( msgBroadcastYes != null )
		{
			if( m_Parameter == null )
			{
				Debug.Log("PressConfirm is Yes :  " + msgBroadcastYes);
				ZpEventListener.Broadcast(msgBroadcastYes);
			}else{
				ZpEventListener.Broadcast(msgBroadcastYes, m_Parameter);
			}
		}else{
			//--------------------------[서버로 전송. 서버에서 처리]-------------------------
			ZpGlobals.GlobalGUI.GUI_Comfirm( hDelegate );
		}

		// Cleared before closing so that PressButton_Close does not broadcast again.
		backBtnCall = false;

		PressButton_Close();
	}
	// Close
	public override bool PressButton_Close()
	{
		// After a button has already fired its event, the box only closes. This branch returns
		// true even when IsClosePossible refuses.
		if(backBtnCall == false)
		{
			if( IsClosePossible() )
			{
				CloseStartAction();
				CloseTweenAlphaScale(GetHidePos(), null, null);
				return true;
			}

			return true;
		}

		// An empty no event suppresses every broadcast: msgBroadcastNo "" sends nothing, while
		// null with msgBroadcastYes "X" sends "X".
		if( msgBroadcastNo != null )
		{
			if( msgBroadcastNo.Length > 0)
			{
				if( m_Parameter == null )
				{
					ZpEventListener.Broadcast(msgBroadcastNo);
				}else{
					ZpEventListener.Broadcast(msgBroadcastNo, m_Parameter);
				}
			}
		}else{
			// 캔슬버튼이 없는 경우
			// 백버튼 터치시 Yes 이벤트 발생
			if(msgBroadcastYes != null && msgBroadcastYes.Length > 0)
			{
				if( m_Parameter == null )
				{
					ZpEventListener.Broadcast(msgBroadcastYes);
				}else{
					ZpEventListener.Broadcast(msgBroadcastYes, m_Parameter);
				}
			}
		}

		if( IsClosePossible() )
		{
			CloseStartAction();
			CloseTweenAlphaScale(GetHidePos(), null, null);
			return true;
		}

		// Returning false tells callers such as the countdown that the box did not start closing.
		return false;
	}
	//
	// 취소
	protected virtual void Press_Cancel()
	{	
		// Unlike the back-button path, an empty no string is still broadcast here.
		if( msgBroadcastNo != null )
		{
			if( m_Parameter == null )
			{
				ZpEventListener.Broadcast(msgBroadcastNo);
			}else{
				ZpEventListener.Broadcast(msgBroadcastNo, m_Parameter);
			}
		}
		backBtnCall = false;
		PressButton_Close();
	}
	#endregion

	/// <summary>
	/// 초대 인원 카운터
	/// </summary>
	System.Collections.IEnumerator CoroutineInviteCount(CCounter _counter)
	{
		if(null == _counter)
			yield break;
		
		// Seconds are shown rounded up and clamped to between 1 and the waiting-room maximum:
		// fCount 9.3 with a maximum of 30 reads 10.
		_counter.Start();

		// 최초 대기실 이동 시간 설정
		float fCount = _counter.GetCounter();
		// 대기실 이동 시간 최대치로 제한 설정
		int nMaxCount = ZpWaitingRoom_FriendList.GetWaitingTimeInviteFriendTotheWaitingRoom();
		// 보정
		int nCount = Mathf.Clamp(Mathf.CeilToInt(fCount), 1, nMaxCount);

		// 카운터 초기화
		ZpUIHelper.AutoUILabelResize(LabelConfirmBtn, nCount.ToString());
		
		while(_counter.IsRun())
		{
			yield return null;
			
			_counter.Update(Time.deltaTime);
			fCount = _counter.GetCounter();
			
			// nCount keeps its starting value, so the label is first rewritten once the counter
			// drops below nCount-1 (below 9 for a start of 10), and every frame after that.
			if(nCount-1 > fCount)
			{
				ZpUIHelper.AutoUILabelResize(LabelConfirmBtn, Mathf.Clamp(Mathf.CeilToInt(fCount), 1, nMaxCount).ToString());
			}
		}

		// When the counter stops on its own, the box closes as if by the back button; the inviting
		// state ends only if that close returned true.
		if(PressButton_Close())
			ZpInviteGameInfo.EndInvitingState();
	}

	/// <summary>
	/// 초대 인원 카운터
	/// </summary>
	public void OnApplicationPause(bool _bPause)
	{
		// Pause and resume are forwarded to the countdown only while it is running.
		if(mCounter != null && mCounter.IsRun())
		{
			mCounter.ApplicationPause(_bPause);
		}
	}

	public void SetConfirmButtonTitle( string _strTitle )
	{
		if (ComfirmButton)
		{
			// Refreshes the cached label; a running invite countdown will overwrite this title
			// with its number.
			LabelConfirmBtn = ComfirmButton.GetComponentInChildren<UILabel>();
			if ( LabelConfirmBtn )
			{
				ZpUIHelper.AutoUILabelResize(LabelConfirmBtn, _strTitle );
			}
		}		
	}

	public void SetCancelButtonTitle( string _strTitle )
	{
		if (CancelButton)
		{
			UILabel componentInChildren = CancelButton.GetComponentInChildren<UILabel>();
			if ( componentInChildren )
			{
				ZpUIHelper.AutoUILabelResize(componentInChildren, _strTitle );
			}
		}
	}
}
