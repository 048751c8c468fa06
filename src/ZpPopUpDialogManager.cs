/*
 * Keeps a queue of lobby popups, one entry per POPUP_TYPE, and shows them one at a time in enum
 * order. Event handlers named after the strings registered in Awake add or replace entries through
 * AddPopUpValue. SHOW_NEXT_POPUP_DIALOG takes the lowest queued type, builds its dialog in
 * CreateDialog and removes the entry. Many entries carry the SHOW_NEXT_POPUP_DIALOG event string,
 * so the dialog that is built can start the next step. When the queue is empty,
 * LobbyPopupSequenceEnd is broadcast instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpPopUpDialogManager : ZpSingleton<ZpPopUpDialogManager>
{
	//앱 내부에서 팝업을 보여줘야 하는 경우리스트
	public	enum POPUP_TYPE
	{
		NONE,				// 팝업이 없음.
		/// <summary>
		/// The order of these members sets display priority, because the queue is a
		/// SortedDictionary keyed by this enum. NOTICE (1) comes before RECOMMAND (2), which comes
		/// before RETURN_TO_GAME (4). Reordering members changes which popup shows first.
		/// </summary>
		NOTICE,
		RECOMMAND,
		INDUCE_FIRST_BUY,
		RETURN_TO_GAME,
		DAILY_REWARD,
		INDUCE_INVITE,		
		WEEKLY_RANKING_REWARD,
		INDUCE_SCHOOL_ADMISSION,
		SCHOOL_TRANSFER_COMPLATE,
		WEEKLY_RANKING_REWARD_PREVIEW,
		DAILY_MISSION_COMPLETE,
		VIP_GRADE_CHANGE_NOTICE,
		RANKING_FRIENDS_POPUP,
		SMART_POPUP,
		TRANSFER_REWARD_1,
		TRANSFER_REWARD_2,
		CASHGUIDE_POPUP,
		
		END
	};
	
	/// <summary>
	/// A value type, so TryGetValue hands back a copy. Each handler sets only some fields, and the
	/// rest keep their defaults: null strings, zero, false.
	/// </summary>
	public struct stPopUpInfo
	{
		public ZpGlobalGUI.MsgBoxTitleIcon	boxIcon;
		public	string						titleMsg;
		public	string						mainMsg;
		public	int							itemID;
		public	string						broadcastMsg;
		public	string						cancelMsg;
		public	string						destroyMsg;
		public	bool						pixelPerfect;
		public	bool						weeklyItem;
		public	ZpParameter					parms;		
	};
	
	/// <summary>
	/// Cloned with Instantiate for each RECOMMAND popup; it must hold a ZpRecommended component.
	/// </summary>
	public GameObject prefebRecommand;
	
	
	
	/// <summary>
	/// Holds the type last picked by SHOW_NEXT_POPUP_DIALOG. It keeps that value after the entry is
	/// removed, and returns to NONE only when a later call finds the queue empty.
	/// </summary>
	private	POPUP_TYPE m_CurrentPopupType = POPUP_TYPE.NONE;
	/// <summary>
	/// A SortedDictionary enumerates in ascending key order, which makes the first entry the
	/// highest-priority popup. Keys are unique, so each type is queued at most once.
	/// </summary>
	SortedDictionary<POPUP_TYPE, stPopUpInfo> m_PopUpList = new SortedDictionary<ZpPopUpDialogManager.POPUP_TYPE, ZpPopUpDialogManager.stPopUpInfo>();
	
	public POPUP_TYPE	getCurrentPopupType()
	{
		return	m_CurrentPopupType;
	}
	
	/**@brief 팝업이 존재하는지 여부를 판단한다. */
	public	bool	IsExistPopup()
	{
		// This reports the last selected type, not whether its dialog is still open on screen.
		if( m_CurrentPopupType == POPUP_TYPE.NONE || m_CurrentPopupType == POPUP_TYPE.END )
		{
			return	false;
		}

		return	true;
	}
	
	/** @brief 특정 팝업이 큐에 포함되있는지 여부 */
	public bool	IsContainPopup( POPUP_TYPE key )
	{
		return m_PopUpList.ContainsKey( key );
	}
	
	/** @brief 팝업 정보 획득 */
	public	bool	TryGetValue( POPUP_TYPE key, out stPopUpInfo outPopUpInfo )
	{
		return m_PopUpList.TryGetValue( key, out outPopUpInfo );
	}

	/** @brief 팝업 정보 추가 	*/
	public	void	AddPopUpValue( POPUP_TYPE key, stPopUpInfo outPopUpInfo )
	{
		// An existing entry is removed first because Add throws on a duplicate key. Queuing
		// DAILY_REWARD twice keeps only the second call's parameters.
		if( IsContainPopup( key ) )
		{
			m_PopUpList.Remove( key );
		}
		
		m_PopUpList.Add( key, outPopUpInfo );
	}
	
	/** @brief 가장 앞의 순번을 가진 팝업을 찾는다. */
	private	POPUP_TYPE	FindFirstPopUpDialogType()
	{
		// Returns on the first iteration, so the result is the smallest key. With RETURN_TO_GAME
		// and RECOMMAND queued, this gives RECOMMAND.
		foreach( KeyValuePair<POPUP_TYPE, stPopUpInfo> popup in m_PopUpList ) 
		{
			return	popup.Key;
		}
		
		
		// Reached only when the queue is empty; the caller treats NONE as the end of the sequence.
		return	POPUP_TYPE.NONE;
	}
	
	/** @brief 가장 앞의 팝업을 큐에서 제거한다. */
	private	void	RemoveFirstPopUpDialog( POPUP_TYPE _firstDialogType )
	{
		if( IsContainPopup( _firstDialogType ) == false )
		{
			return;
		}
		
		m_PopUpList.Remove( _firstDialogType);		
	}
	
	/** @brief 다음 팝업을 보여준다. */
	public	bool	SHOW_NEXT_POPUP_DIALOG()
	{
		// The current type is overwritten on every call, including the empty case, where it
		// becomes NONE.
		m_CurrentPopupType = FindFirstPopUpDialogType();
		
		if( m_CurrentPopupType == POPUP_TYPE.NONE )
		{			
			ZpEventListener.Broadcast( ZpEventString.LobbyPopupSequenceEnd );	// 순차 팝업 큐 제거 
			return	false;	
		}
		
		stPopUpInfo outPopUpInfo;
		
		if(  m_PopUpList.TryGetValue( m_CurrentPopupType, out outPopUpInfo ) == false )
		{
			return	false;
		}
		
		// The dialog is built before the entry is removed, so while CreateDialog runs,
		// IsContainPopup still reports this type as queued.
		CreateDialog( m_CurrentPopupType, outPopUpInfo );
		RemoveFirstPopUpDialog( m_CurrentPopupType );
		
		return	true;
	}
	
	/** @brief 팝업을 생성한다. */
	void	CreateDialog( POPUP_TYPE key, stPopUpInfo outPopUpInfo )
	{
		// Types without a case here, such as CASHGUIDE_POPUP or END, build nothing, but their
		// entry is still removed and true is returned.
		switch( key )
		{
		case	POPUP_TYPE.NOTICE:
			{
			}
			break;
		case	POPUP_TYPE.RECOMMAND:
			{				
				// The clone's ZpRecommended is initialized right away; GetComponent returns null
				// if the prefab lacks it.
				GameObject go = Instantiate( prefebRecommand ) as GameObject;				
				go.GetComponent<ZpRecommended>().Initialize();				
			}
			
			break;		
		case	POPUP_TYPE.RETURN_TO_GAME:
		{			
			// The SHOW_NEXT_POPUP_DIALOG event string is passed for both the confirm and cancel
			// slots.
			ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox_Large, ZpEventString.SHOW_NEXT_POPUP_DIALOG, ZpEventString.SHOW_NEXT_POPUP_DIALOG, ZpGlobalText.Instance.GetString("Welcome_ReturnToGame_Message"), ZpGlobalText.Instance.GetString("Welcome_ReturnToGame_Title"), null );
		}
			break;		
		case	POPUP_TYPE.DAILY_REWARD:
			{
				ZpGlobals.GlobalGUI.CreateDialogForNotice( ZpGlobalGUI.DialogType.DailyRewardDialog, outPopUpInfo.parms );				
			}
			break;		
		case POPUP_TYPE.INDUCE_FIRST_BUY:
			{
				ZpGlobals.GlobalGUI.CreateDialogForNotice( ZpGlobalGUI.DialogType.InduceFirstBuyDialog );
				
			}
			break;
		case POPUP_TYPE.INDUCE_INVITE:
			{				
				ZpGlobals.GlobalGUI.CreateDialogForNotice( ZpGlobalGUI.DialogType.InduceInviteDialog );	
				
			}
			break;			
		case POPUP_TYPE.WEEKLY_RANKING_REWARD:
			{
				ZpGlobals.GlobalGUI.CreateDialogForNotice( ZpGlobalGUI.DialogType.WeeklyRankingRewardDialog, outPopUpInfo.parms);								
			}
			break;
		case POPUP_TYPE.WEEKLY_RANKING_REWARD_PREVIEW:
			{
				// This case opens nothing directly; it broadcasts an event and leaves the response
				// to its listeners.
				ZpEventListener.Broadcast( ZpEventString.PressButtonWeeklyRankingEvent );
			}
			break;
		case POPUP_TYPE.SCHOOL_TRANSFER_COMPLATE:
			
			// The player's clan code is looked up as a school name, which is formatted into the
			// localized message. The event strings come from the queued entry.
			int clancode = ZpGlobals.PlayerM.SchoolCompetitionInfo.clanCode;
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox_Large
                , outPopUpInfo.broadcastMsg, outPopUpInfo.cancelMsg
				, string.Format(ZpGlobalText.Instance.GetString("School_Transfers_Complate"), ZpGlobals.s_ScriptCSVDataPool.IfSchoolInfo.GetSchoolName( clancode ) )
				, ZpGlobalText.Instance.GetString("School_Admission_Title"), null );
			break;
		case POPUP_TYPE.INDUCE_SCHOOL_ADMISSION:
			{
				ZpGlobals.GlobalGUI.CreateDialogForNotice( ZpGlobalGUI.DialogType.InduceAdmission, outPopUpInfo.parms );
			}
			break;	
		case POPUP_TYPE.DAILY_MISSION_COMPLETE:
			{
				ZpGlobals.GlobalGUI.DialogDailyMissionComplete();
			}
			break;	
		case POPUP_TYPE.VIP_GRADE_CHANGE_NOTICE:
			{
				ZpGlobals.GlobalGUI.CreateVIPGradeChangeDialog( outPopUpInfo.parms );
			}
			break;	
		case POPUP_TYPE.RANKING_FRIENDS_POPUP:
			{
				ZpEventListener.Broadcast( ZpEventString.OnShowRanking, true, outPopUpInfo.broadcastMsg );		
			}
			break;	
		case POPUP_TYPE.SMART_POPUP:
			{
				ZpGlobals.GlobalGUI.CreateSmartPopUp();
			}
			break;	
		case POPUP_TYPE.TRANSFER_REWARD_1:
			{
				// The pending reward is handed over and then cleared, so the same reward is not
				// passed on again.
				ZpTransferReward_Level.CreateTransferRewardLevel( ZpGlobals.PlayerM.trasfer_reward );
				ZpGlobals.PlayerM.trasfer_reward = null;
			}
			break;	
		case POPUP_TYPE.TRANSFER_REWARD_2:
			{
				ZpTransferReward_Goods.CreateTransferRewardGoods( ZpGlobals.PlayerM.trasfer_reward_star );
				ZpGlobals.PlayerM.trasfer_reward_star = 0;
			}
			break;

		}
	}
	
	// Use this for initialization
	void Awake()
	{		
		// Publishes this instance globally; OnDestroy clears it together with every listener
		// registration.
		ZpGlobals.PopUpDialogManager = this;
		ZpEventListener.AddListener( ZpEventString.SHOW_NEXT_POPUP_DIALOG			, this );
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_RECOMMENDED		.ToString() , this );
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_DAILY_REWARD		.ToString() , this );
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_INDUCE_FIRST_BUY	.ToString() , this );
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_INDUCE_INVITE	.ToString() , this );
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD	.ToString() , this );	
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD_PREVIEW .ToString() , this );	
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_SCHOOL_TRANSFER_COMPLATE.ToString() , this );
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_INDUCE_SCHOOL_ADMISSION .ToString() , this );
		ZpEventListener.AddListener( NETEVENT.NET_POPUPMANAGER_ADD_RETURN_TO_GAME .ToString() , this );
		ZpEventListener.AddListener( ZpEventString.POPUPMANAGER_ADD_DAILY_MISSION_COMPLETE, this );
		ZpEventListener.AddListener( ZpPopUpDialogManager.POPUP_TYPE.VIP_GRADE_CHANGE_NOTICE.ToString(), this );
		ZpEventListener.AddListener( ZpPopUpDialogManager.POPUP_TYPE.RANKING_FRIENDS_POPUP.ToString(), this );
		ZpEventListener.AddListener( ZpPopUpDialogManager.POPUP_TYPE.SMART_POPUP.ToString(), this );
		ZpEventListener.AddListener( ZpPopUpDialogManager.POPUP_TYPE.CASHGUIDE_POPUP.ToString(), this);		
		ZpEventListener.AddListener( ZpPopUpDialogManager.POPUP_TYPE.TRANSFER_REWARD_1.ToString(), this );
		ZpEventListener.AddListener( ZpPopUpDialogManager.POPUP_TYPE.TRANSFER_REWARD_2.ToString(), this );
		
	}
	
	void OnDestroy()
	{
		ZpGlobals.PopUpDialogManager = null;
		ZpEventListener.RemoveListener( this );
	}
		
	//일일 보상 팝업
	void	NET_POPUPMANAGER_ADD_DAILY_REWARD( ZpParameter _param )
	{
		stPopUpInfo popupInfo = new stPopUpInfo();
		// CreateDialog reads only parms for DAILY_REWARD; this cancel string stays in the entry.
		popupInfo.cancelMsg = ZpEventString.SHOW_NEXT_POPUP_DIALOG;
		popupInfo.parms	= _param;
		
		AddPopUpValue( POPUP_TYPE.DAILY_REWARD, popupInfo );
	}
	
	//추천상품
	void	NET_POPUPMANAGER_ADD_RECOMMENDED()
	{
		AddPopUpValue( POPUP_TYPE.RECOMMAND, new stPopUpInfo() );
	}
	
	//게임 돌아오기 
	void NET_POPUPMANAGER_ADD_RETURN_TO_GAME()
	{
		AddPopUpValue( POPUP_TYPE.RETURN_TO_GAME, new stPopUpInfo() );
	}
	
	//최초 구매 유도 팝업
	void NET_POPUPMANAGER_ADD_INDUCE_FIRST_BUY()
	{
		AddPopUpValue( POPUP_TYPE.INDUCE_FIRST_BUY, new stPopUpInfo() );
	}	

	//초대 유도 팝업
	void NET_POPUPMANAGER_ADD_INDUCE_INVITE()
	{
		AddPopUpValue( POPUP_TYPE.INDUCE_INVITE, new stPopUpInfo() );
	}
	
	//주간 팝업
	void NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD( ZpParameter parms )
	{
		stPopUpInfo popupInfo = new stPopUpInfo();		
		popupInfo.parms = parms;
		
		AddPopUpValue( POPUP_TYPE.WEEKLY_RANKING_REWARD, popupInfo );
	}
	
	//주간보상 알림 팝업	
	void NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD_PREVIEW()
	{
		AddPopUpValue( POPUP_TYPE.WEEKLY_RANKING_REWARD_PREVIEW, new stPopUpInfo() );
	}

	// 학교 전임 완료 팝업
	void NET_POPUPMANAGER_ADD_SCHOOL_TRANSFER_COMPLATE()
	{
		stPopUpInfo popupInfo = new stPopUpInfo();		
		// Both strings end up in CreateDialog's message box for this type, so either button raises
		// the SHOW_NEXT_POPUP_DIALOG event.
		popupInfo.broadcastMsg = ZpEventString.SHOW_NEXT_POPUP_DIALOG;
		popupInfo.cancelMsg    = ZpEventString.SHOW_NEXT_POPUP_DIALOG;
		
		AddPopUpValue( POPUP_TYPE.SCHOOL_TRANSFER_COMPLATE, popupInfo );
	}
	
	//학교 첫 입시 유도
	void NET_POPUPMANAGER_ADD_INDUCE_SCHOOL_ADMISSION()
	{
		stPopUpInfo popupInfo = new stPopUpInfo();		
		popupInfo.broadcastMsg = ZpEventString.PressCheckBox_School;
		
		AddPopUpValue( POPUP_TYPE.INDUCE_SCHOOL_ADMISSION, popupInfo );		
	}
	
	// 데일리미션 메시지
	void POPUPMANAGER_ADD_DAILY_MISSION_COMPLETE()
	{
		AddPopUpValue( POPUP_TYPE.DAILY_MISSION_COMPLETE, new stPopUpInfo() );				
	}
	
	// 회기 시 등급에 따른 보상 정보 안내 팝업
	void VIP_GRADE_CHANGE_NOTICE( VIP_GRADE _eGrade )
	{
		stPopUpInfo popupInfo = new stPopUpInfo();
		// The parameter array is positional: the grade at index 0 and the next-step event string
		// at index 1, as CreateVIPGradeChangeDialog receives them.
		popupInfo.parms = new ZpParameter( new object[] { _eGrade, ZpEventString.SHOW_NEXT_POPUP_DIALOG } );
		AddPopUpValue( POPUP_TYPE.VIP_GRADE_CHANGE_NOTICE, popupInfo );
	}
	
	// 초대 후 친구가 모두 설치 시
	void RANKING_FRIENDS_POPUP()
	{
		stPopUpInfo popupInfo = new stPopUpInfo();
		// Sent with the OnShowRanking broadcast in CreateDialog, so the ranking view receives the
		// event that continues the sequence.
		popupInfo.broadcastMsg = ZpEventString.SHOW_NEXT_POPUP_DIALOG;
		AddPopUpValue( POPUP_TYPE.RANKING_FRIENDS_POPUP, popupInfo );	
	}
	
	// 공유 유도 팝업
	void SMART_POPUP()
	{
		stPopUpInfo popupInfo = new stPopUpInfo();
		popupInfo.broadcastMsg = ZpEventString.SHOW_NEXT_POPUP_DIALOG;
		AddPopUpValue( POPUP_TYPE.SMART_POPUP, popupInfo );		
	}
	
	
	// 특정 시점 접속시
	void TRANSFER_REWARD_1()
	{
		// The entry carries no data; CreateDialog reads the reward from the player state when the
		// popup is shown.
		AddPopUpValue( POPUP_TYPE.TRANSFER_REWARD_1, new stPopUpInfo() );		
	}
	
	// 특정 시점 접속시
	void TRANSFER_REWARD_2()
	{
		AddPopUpValue( POPUP_TYPE.TRANSFER_REWARD_2, new stPopUpInfo() );		
	}
	
	// 재화부족 팝업
	void CASHGUIDE_POPUP()
	{
		// This handler does not queue anything; it acts at once, based on the player's CashGuide
		// value. Values other than GACHA, UPGRADE and SKILL do nothing.
		switch( ZpGlobals.PlayerM.CashGuide )
		{
		case CASHGUIDE.GACHA:
			ZpTaskBar.TaskBar().LoadItemGachaInappStorePopup( ZpItemGachaInappStorePopup.eStoreInappTabMenuType.ItemGacha, false );
			break;
		case	CASHGUIDE.UPGRADE:
		case	CASHGUIDE.SKILL:
			// The menu state changes only when the main menu scene exists; otherwise the UPGRADE
			// and SKILL cases do nothing.
			if( ZpGlobals.SceneM.MainMenuScene != null )
				ZpGlobals.SceneM.MainMenuScene.SetMenuState( ZpMainMenuScene.MENU.MYROOM );
			
			break;
		}
	}
}
