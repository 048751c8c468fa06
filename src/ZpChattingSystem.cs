using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Slide-up chat panel. The toggle raises or lowers ChattingObject, and the toggle's collider is
/// resized so the raised panel's top strip also closes it.
/// </summary>
public class ZpChattingSystem : ZpMoveMenuUI
{
	/// <summary>
	/// 채팅 오브젝트.
	/// </summary>
	public GameObject	ChattingObject;
	
	//! 보이기 활성화
	private	static	bool	is_Active_Chatting;

	//! 대화 가능 지역 체크.
	public BoxCollider chatting_area_collider_;
	public GameObject  chatting_icon_;
	
	//! $Add - 채팅 보이는 버튼으로 놓을 콜라이더 영역.
	public BoxCollider show_btn_collider_;
	private const float kShowBtnColliderWidthSize = 1600f;
	private const float kShowBtnColliderHeightSize = 320f;
	
	/// <summary>
	/// IsPossibleActive compares the panel position against these values exactly, so tweens must
	/// end precisely on them.
	/// </summary>
	private readonly Vector3 m_vShowPosition = new Vector3( 0, 150, 0 );
	private readonly Vector3 m_vHidePosition = new Vector3( 0, -480, 0 );
	
	private readonly Vector3 kShowBtnColliderCenter = new Vector3( 0, 122, -2 );
	/// <summary>
	/// The shown-state collider is 1600 wide and 320 + 40 = 360 tall, centred at y 122.
	/// </summary>
	private readonly Vector3 kShowBtnColliderSize = new Vector3( kShowBtnColliderWidthSize, kShowBtnColliderHeightSize + 40f, 0 );
	private readonly Vector3 kHideBtnColliderCenter = new Vector3( 0, 0, -2 );
	private readonly Vector3 kHideBtnColliderSize = new Vector3( 180, 100, 0 );
	
	public UIInput m_ChatInput;
	public UIButton m_BtnMacro;
	public UIButton m_BtnSendMessage;
	
	//! 이쪽의 입력될 최근 문장 저장이 여기있으면 절대 안되는데..
	private List< string > InputMsgList = new List<string>();
	
	private int focusnum = 0;
	
	private ZpTextArea		text_area_;
	
	//! 이모티콘 채팅
	private ZpGUIChatRoom m_EmoticonChat;
	
	//! 대기실 매크로 채팅.
	private ZpChatting_Macro m_MacroChat;
	
	//! 초기화.
	void Awake ()
	{
		//! 생성자에서 함수호출하지 않도록 생성자에서 이벤트 리스너에 붙이는 함수 분리.
		ZpEventListener.AddListener("StartChattingAlarm", this);
		ZpEventListener.AddListener("OnClickEnable", this);
		ZpEventListener.AddListener("SetMacroText", this);
		
		// is_Active_Chatting is static and shared; ReceiveText reads it to decide whether to raise
		// the alarm.
		is_Active_Chatting = false;
		chatting_area_collider_.enabled = false;
		
		//! 채팅보이기 숨기기 버튼.
		ChattingObject.transform.localPosition = m_vHidePosition;
		show_btn_collider_.center = kHideBtnColliderCenter;
		show_btn_collider_.size = kHideBtnColliderSize;
		
		//! $수정: Show Hide 제대로 적용이 되지 않는 문제.
		m_ShowPos = m_vHidePosition;
		// The base show position is y -480 and the hide position 70 lower, at -550. The panel
		// starts at the lower one.
		m_HidePos = m_ShowPos;
		m_HidePos.y -= 70;
		ChattingObject.transform.localPosition = m_HidePos;
		
		//! 보내기 버튼.
		m_BtnSendMessage.GetComponentInChildren<UILabel>().text = ZpGlobals.s_ScriptCSVGlobalText.GetString( "Chatting_Enter" );
		
		m_MacroChat = GetComponentInChildren<ZpChatting_Macro>();
		
		InputMsgList.Clear();
		focusnum = 0;
	}
	
	void Start()
	{
		// PressButtonMacroSend treats input equal to this placeholder as empty.
		m_ChatInput.defaultText = ZpGlobalText.Instance.GetString( "Chat_DefaultText" );
	}
	
	//! 보이게 하기 또는 숨기기.
	public override void Show( bool _bShow, float _fDuration, float _fDelay, GameObject _Target = null, GameObject _Recieve = null, string _Function = null )
	{
		base.Show( _bShow, _fDuration, _fDelay, ChattingObject, _Recieve, _Function );
	}
	
	//! 보여진 다음 숨겨지기 시작.
	private	IEnumerator 	CoroutineShow()
	{
		// Dips 20 units below the current position over 0.15 s, then after 0.1 s rises to
		// m_vShowPosition over 0.2 s.
		Vector3 vPos = ChattingObject.transform.localPosition;
	
		TweenPosition ATween = ZpGlobals.GlobalGUI.ShowMenu(true, ChattingObject, 0.15f, 0f, 
			vPos, new Vector3( vPos.x, vPos.y - 20, vPos.z ), true, null, null);
	
		ATween.method = UITweener.Method.Linear;
		
		yield return new WaitForSeconds( 0.1f );
		
		ATween = ZpGlobals.GlobalGUI.ShowMenu(true, ChattingObject, 0.2f, 0, 
			ChattingObject.transform.localPosition, m_vShowPosition, true, null, null);
		
		ATween.method = UITweener.Method.EaseIn;
	}

	//! 결국 UI 버튼 클릭이다. 이벤트 날림.
	private	void	OnClickEnable()
	{
		// Clicks are ignored while the panel is between positions, so a second click cannot
		// reverse a slide part way.
		if( IsPossibleActive() == false )
		{
			return ;
		}
		
		is_Active_Chatting = !is_Active_Chatting;
		chatting_area_collider_.enabled = is_Active_Chatting;
		
		if( is_Active_Chatting )
		{

			if( m_MacroChat != null )
			{
				m_MacroChat.RefreshMacroDragPanel();
			}
			
			StartCoroutine("CoroutineShow");
	
			//! UI 채팅 버튼 변경
			show_btn_collider_.center = kShowBtnColliderCenter;
			show_btn_collider_.size = kShowBtnColliderSize;
		}
		else
		{
			//! UI 채팅 버튼 변경
			TweenPosition ATween = 
				ZpGlobals.GlobalGUI.ShowMenu(false, ChattingObject, 0.5f, 0, 
					ChattingObject.transform.localPosition, 
					m_vHidePosition, 
					true, null, null);
			ATween.method = UITweener.Method.BounceIn;
			
			//! UI 채팅 버튼 변경
			show_btn_collider_.center = kHideBtnColliderCenter;
			show_btn_collider_.size = kHideBtnColliderSize;
		}
		
		// Opening or closing the panel stops the unread-message blink on the icon.
		TweenAlphas Tween = chatting_icon_.GetComponent<TweenAlphas>();
		if( Tween )
		{
			Tween.enabled = false;
		}
	}
	
	public void SetDisableChat()
	{
		show_btn_collider_.enabled = false;
	}
	
	//! 버튼을 통한 메세지 전달.
	public static void InputText( string text )
	{
		// Text is slang-filtered first, then cut to 50 characters.
		string strSlangFilter = ZpGlobals.s_ScriptCSVDataPool.IfSlangInfo.Filter(text);
		string strText = strSlangFilter;
		//! $수정. 채팅 갯수 제한.
		if( text.Length > 50 )
		{
			strText = strSlangFilter.Substring( 0, 50 );
		}

		ZpRoomData room = ZpGlobals.PlayerM.GetRoomData();

		//! 룸 이벤트 리스너 발동.
		if( room != null && ZpGlobals.UsingNetwork == true )
		{
			ZpGlobals.Network.SendTCP_Room_RequestTextChatting( (byte)room.m_SlotLocal ,strText );
		}
		//! 로컬에서도 채팅 메세지 받으러 감.
		else if( room != null )
		{
			// Without the network, the chat event is raised locally with the same slot and text.
			ZpEventListener.Broadcast( NETEVENT.NET_ROOM_BROADCAST_CHATTING.ToString(), room.m_SlotLocal, strText );
		}
	}
	
	public static void ReceiveText( string user_name, string text, bool other_user )
	{
		// Text is always added, but the alarm fires only while the panel is closed.
		ZpEventListener.Broadcast( "AddText", user_name, text, other_user );
		
		if( is_Active_Chatting == false )
		{
			//! 채팅 알림 ( 메뉴가 비활성화일 경우에만 ) 
			ZpEventListener.Broadcast( "StartChattingAlarm" );
		}
	}

	//! 채팅 왔는데 메세지 창이 가려져 있을 때 경고 표시.
	public void StartChattingAlarm()
	{
		// The blink keeps running until OnClickEnable disables the tween.
		TweenAlphas.Begin( chatting_icon_, 0.8f, 1.0f, 0, UITweener.Style.PingPong, UITweener.Method.EaseIn );
	}
	
	//! $추가: 보이거나 숨기기가 가능한 상태인지 여부를 반환.
	//! UI NGUI 잘못 만들어서 꺼지지가 않아서...
	public override bool IsPossibleActive()
	{
		//! 현재 위치가 보이는 상태일 때나, 보이지 않는 상태만 허용, UI 쳐서 올라감. 방향키로 한칸 이동시 여전히 사라짐.
		if( ChattingObject )
		{
			Vector3 vPos = ChattingObject.transform.localPosition;
			if( vPos == m_vShowPosition || vPos == m_vHidePosition )
			{
				return true;
			}
		}
		
		return false;
	}
	
	//! $추가: 이모티콘 버튼 누름.
	private void PressButton_Emoticon(GameObject _Obj)
	{
		if( ZpGlobals.GlobalGUIIsNull() == false )
		{
			if( m_EmoticonChat == null )
			{
				// The first press only creates the emoticon panel. Later presses move its hide
				// position to the pressed button and show it if it is hidden.
				m_EmoticonChat = ZpGlobals.GlobalGUI.ActiveChatEmoticon( ZpGUIChatRoom.MODE.WAITROOM, ChattingObject, false, new Vector2( -170, -75 ), GetComponentInChildren<Camera>() );
			}
			else
			{
				// The button's world position, converted into the emoticon panel's local space.
				Vector3 vPos = m_EmoticonChat.transform.InverseTransformPoint( _Obj.transform.position );
				m_EmoticonChat.m_HidePos = vPos;
				
				if( m_EmoticonChat.IsHideState() )
				{
					m_EmoticonChat.ShowPopup( vPos );
				}
			}
		}
	}
	
	private void PressButtonMacroSend()
	{
		// Empty input or the untouched placeholder sends nothing; the field is just cleared and
		// deselected.
		if( m_ChatInput.text == string.Empty || m_ChatInput.text == m_ChatInput.defaultText )
		{
			m_ChatInput.text = string.Empty;
			m_ChatInput.OnSelect( false );
			return;
		}
		
		// Sent text is kept in InputMsgList, and focusnum is reset to 0.
		InputMsgList.Add( m_ChatInput.text );
		focusnum = 0;
		InputText( m_ChatInput.text );
		m_ChatInput.text = string.Empty;
		
		m_ChatInput.OnSelect( false );
	}
	
	void SetMacroText(string text)
	{
		// Reached through the event listener; fills the input without sending it.
		m_ChatInput.text = text;
	}
}
