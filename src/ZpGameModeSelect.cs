/*
 * Drives the game mode selection popup and turns a button press into a room request or an offline
 * room. Awake registers for events whose names match handler methods below and fills in the
 * labels. SetGameMode then chooses which of the multi, league and single panels is visible. Each
 * PressButton_* stores a mode in m_eGameMode and passes through CheckInventoryItemMAX, which may
 * show a sell popup whose callbacks come back into EnterGameMode. EnterGameMode picks the matching
 * SolleNixMode, checks the energy condition, then sends a network request or builds a local room,
 * and finally closes through EnterNextStep.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// File : ZpGameModeSelect.cs
/// Desc : 게임 모드를 선택하는 창
/// </summary>
public class ZpGameModeSelect : ZpPopupDialogBase
{
	//-------------------------------------------
	// Static Variable Section
	//-------------------------------------------
	public enum eGameMode
	{
		/// <summary>
		/// EnterGameMode switches on these values. NONE and END fall to its empty default, so
		/// pressing enter with either does nothing.
		/// </summary>
		NONE = 0,
		// 개인전 같이 하기
		ITEM_WITH_FRIENDS,
		ITEM_WITH_TOGETHER,
		// 속도전 같이 하기
		SPEED_WITH_FRIENDS,
		SPEED_WITH_TOGETHER,
		// 팀전
		TEAM_WITH_FRIENDS,
		TEAM_WITH_TOGETHER,
		// 연습하기
		TIMEATTACK,
		// 커리어모드
		CAREERMODE,
		// 리그 PvP
	    LEAGUE_ITEM,
	    LEAGUE_SPEED,
		// 끝
		END,
	}

	public enum eGameForm
	{
		NONE = 0,
		ITEM,				// 아이템전
		SPEED,				// 속도전
	}
	//-------------------------------------------
	// Variable Section
	//-------------------------------------------	
	public	ZpGameModeMulti			m_Multi;
	public	ZpGameModeLeague		m_MultiLeague;
	public	GameObject				m_Single;
	public UILabel m_LabelTooltipMultiPersonal;
	public UILabel m_LabelTooltipMultiSpeed;
	public UILabel m_LabelTooltipMultiTeam;
	public GameObject				m_objFavorGiveDialogBtn;
	public GameObject				m_objNewEpisodNoti;
	public UILabel				m_labelCareerModeDesc;
	public UILabel				m_labelTimeAttackModeDesc;
	public UILabel				m_labelItemModeDesc;
	public UILabel				m_labelSpeedModeDesc;

	public UILabel[]			m_LabelFastStart;
	public UILabel[]			m_LabelMakeRoom;
	public UILabel[]			m_BTLeagueCreate;
	public UILabel[]			m_UILbLeagueCentertxt;
	
	public GameObject[]			m_DefaultChennelObj;
	public GameObject[]			m_LeagueChennelObj;

	//-------------------------------------------
	// Unity Function Section
	//-------------------------------------------	

	bool m_bCheckInventoryMax = false;
	/// <summary>
	/// Each PressButton_* handler sets this before the inventory check. EnterGameMode reads it
	/// later, including when the sell popup's callback arrives after the player has dealt with the
	/// inventory.
	/// </summary>
	eGameMode m_eGameMode = eGameMode.NONE;
	/// <summary>
	/// Set only by SetGameMode. League entries use it as is. Item and speed entries use it unless
	/// it is NONE, in which case they fall back to ITEM or SPEED.
	/// </summary>
	SolleNixMode m_eGameType;

	void Awake()
	{	
		Initialize(true);
		// Each name registered here matches a handler method of this class, which is how the
		// broadcasts reach this popup.
		ZpEventListener.AddListener(NETEVENT.NET_CAREER_SHOW_FAVORGIVE_DIALOG.ToString(), this);
		ZpEventListener.AddListener(NETEVENT.NET_CAREER_NEWREQUEST_FAVOR_NOTICE.ToString(), this);
		ZpEventListener.AddListener("SetActiveFavorBtn", this);
		ZpEventListener.AddListener("SetGameModeSelectGoLobbyButtonEvent", this);
        ZpEventListener.AddListener("EnterGameMode", this);
        ZpEventListener.AddListener("EnterGameModeAfterItemCellCancel", this);

		// The career button and tutorial highlight events are registered only while a tutorial can
		// run, or when tutorials are forced.
		if( ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.PLAY_TUTORIAL ) ||
			ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL) ||
			ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE )
		{
			ZpEventListener.AddListener( "PressButton_CareerMode", this);
			ZpEventListener.AddListener(E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this);
		}

		NGUITools.SetActiveSelf(m_Multi.gameObject, true);
		NGUITools.SetActiveSelf(m_MultiLeague.gameObject, true);
		NGUITools.SetActiveSelf(m_Single, true);

		ZpUIHelper.AutoUILabelResize(m_labelItemModeDesc, ZpGlobals.s_ScriptCSVGlobalText.GetTooltip("CreateRoom_ITEM"));
		ZpUIHelper.AutoUILabelResize(m_labelSpeedModeDesc, ZpGlobals.s_ScriptCSVGlobalText.GetTooltip("CreateRoom_SPEED"));
		ZpUIHelper.AutoUILabelResize(m_labelCareerModeDesc, ZpGlobalText.Instance.GetTooltip("Join_Room_Career_Tip"));
		ZpUIHelper.AutoUILabelResize(m_labelTimeAttackModeDesc, ZpGlobalText.Instance.GetTooltip("Join_Room_TimeAttack_Tip"));

		// The nested conditional resolves in three steps. The career test flag forces the button
		// on. Otherwise a pending new favor request in the lobby forces it on. Otherwise
		// IsCareerFavorRequestExistNoti decides.
		SetActiveFavorBtn( ZpUITest.m_sbCareerTest ? true : (false == ZpGlobals.SceneM.MainMenuScene.Lobby.IsExistNewFavorRequest()) ? ZpCareerManager.IsCareerFavorRequestExistNoti() : true );
		NGUITools.SetActive(m_objNewEpisodNoti, false);
		InitGameModeSelectLabel();
	}

	public void InitGameModeSelectLabel()
	{
		// The league create buttons share the fast-start text.
		SetGameModeSeleceLabel( m_LabelFastStart , "FastStartMode" );
		SetGameModeSeleceLabel( m_BTLeagueCreate , "FastStartMode" );
		SetGameModeSeleceLabel( m_LabelMakeRoom , "MakeRoomMode" );

		// The center texts are only filled when exactly four labels are assigned. The fast-start
		// and make-room labels above are set before this check either way.
		if(m_UILbLeagueCentertxt.Length != 4 )
		{
			Debug.LogError("m_UILbLeagueCentertxt 시리얼라이징 오류!");
			return;
		}

		ZpUIHelper.AutoUILabelResize( m_UILbLeagueCentertxt[0] , ZpGlobalText.Instance.GetString("GameMode_TxTI") );
		ZpUIHelper.AutoUILabelResize( m_UILbLeagueCentertxt[1]  ,ZpGlobalText.Instance.GetString("GameMode_TxTS") );

		ZpUIHelper.AutoUILabelResize( m_UILbLeagueCentertxt[2] , ZpGlobalText.Instance.GetString("GameMode_TxTLeagueI") );
		ZpUIHelper.AutoUILabelResize( m_UILbLeagueCentertxt[3]  ,ZpGlobalText.Instance.GetString("GameMode_TxTLeagueS") );
	}

	public void SetGameModeSeleceLabel( UILabel[] InLabel , string InString )
	{
		int SizeLabel = InLabel.Length;

		for (int i = 0 ; i < SizeLabel ; i++ )
		{
			InLabel[i].text = ZpGlobalText.Instance.GetString( InString );
		}
	}

	protected override void StartActionWithStart()
	{
		base.StartActionWithStart();

		// 코루틴 실행함
		StartCoroutine("CoroutineStart");
	}

	IEnumerator CoroutineStart()
	{		
		ZpSoundControlManager.StopCurrentSound();
		ZpSoundControlManager.PlaySound(false, "Select_GameMode");
		ZpSoundControlManager.SetCurrentPlaySound();

		// 잠시 딜레이 줌
		yield return new WaitForSeconds(0.4f);

		// The new-episode notice only matters while the single-play panel is visible.
		bool bShowCareerNoti = (NGUITools.GetActive(m_Single) && ZpCareerManager.IsExistCareerNewEpisodNoti() );
		bool bPopIn = false;
		
		if( bShowCareerNoti && m_objNewEpisodNoti != null )
		{
			int nEpisod = ZpCareerManager.GetCareerNewEpisod();
			// The notice pops in only for episode 2 and later. In every other case where a notice
			// exists, it is shrunk away by HideCareerNoti below.
			if ( nEpisod > 1 )
			{
				NGUITools.SetActive(m_objNewEpisodNoti, true);
				m_objNewEpisodNoti.GetComponentInChildren<UILabel>().text = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_End_Time_Desc"), nEpisod );
				// The scale starts at zero so that the bounce tween grows the notice into view.
				m_objNewEpisodNoti.transform.localScale = Vector3.zero;
				TweenScale.Begin( m_objNewEpisodNoti, 0.4f, Vector3.one).method = UITweener.Method.BounceIn;
				bPopIn = true;
			}
		}

		if( bShowCareerNoti && !bPopIn )
		{
			HideCareerNoti();
		}
	}

	bool isGamesEntryConditions(SolleNixMode _eGameMode = SolleNixMode.NONE )
	{
		// The check depends on the currently selected channel as well as the mode. The NONE
		// default applies when no mode is passed.
		return ZpItemUtil.IsCheckEnergyForChannelType( ZpMainMenuScene.m_SeletedChannel , _eGameMode , true );
	}

	public void SetGameMode( bool _bMulti, SolleNixMode Mode  )
	{
		m_eGameType = Mode;
		switch (Mode)
		{
			// Both league modes replace the regular multi panel with the league panel and
			// initialize it with the league type. The single panel still follows _bMulti.
			case SolleNixMode.LEAGUE_ITEM:
			case SolleNixMode.LEAGUE_SPEED:
				NGUITools.SetActive(m_Multi, false);
				NGUITools.SetActive(m_MultiLeague, true);
				m_MultiLeague.Init(m_eGameType);
				NGUITools.SetActive(m_Single, !_bMulti);

				break;
			default:
				NGUITools.SetActive(m_Multi, _bMulti);
				NGUITools.SetActive(m_MultiLeague, false);
				NGUITools.SetActive(m_Single, !_bMulti);
				break;
		}
		
		// SetMultiMode is called only when the regular multi panel ended up active, which never
		// happens for league modes.
		if( m_Multi.gameObject.activeSelf )
			m_Multi.SetMultiMode( m_eGameType );
		
		// The taskbar close button is rebound after every mode change so that it matches the new
		// m_eGameType.
		SetGameModeSelectGoLobbyButtonEvent();
	}
	
	protected override void Close()
	{		
		base.Close();
		// Clears the scene's reference to this popup after the base close has run.
		if( ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene )
			ZpGlobals.SceneM.MainMenuScene.GameModeSelect = null;
	}
	
	void SetGameModeSelectGoLobbyButtonEvent()
	{
		string strGoLobbyButtonEvent = string.Empty;

		// Only the league modes route the close button to PressLeague_Close, which returns to
		// channel select. Every other mode, including NONE, uses PressButton_Close.
		switch (m_eGameType)
	    {
			case SolleNixMode.ITEM:
			case SolleNixMode.SPEED:
			case SolleNixMode.ITEMTEAM:
			case SolleNixMode.PRACTICE:
			case SolleNixMode.TIMEATTACK:
				strGoLobbyButtonEvent = "PressButton_Close"; 
				break;
		    case SolleNixMode.LEAGUE_ITEM:
		    case SolleNixMode.LEAGUE_SPEED:
				strGoLobbyButtonEvent = "PressLeague_Close";
				
				break;
			case SolleNixMode.GRANDPRIX_ITEM:
			case SolleNixMode.GRANDPRIX_SPEED:
			case SolleNixMode.CAREER:
				strGoLobbyButtonEvent = "PressButton_Close";
				break;
			default:
				strGoLobbyButtonEvent = "PressButton_Close";
				break;
		}
		
		ZpTaskBar.TaskBar().SetCloseButtonEvent(this.gameObject, strGoLobbyButtonEvent);			
	}

	void changeRoomWithoutNetwork(SolleNixMode _Mode)
	{
		// 더미 방 데이터 생성
		ZpRoomData roomData = new ZpRoomData();
		roomData.m_RoomID = 1;
		roomData.m_SlotLocal = 0;
		roomData.m_SlotHost = 0;
		roomData.m_TrackID = 89999999;
		roomData.m_GameMode = _Mode;
		roomData.m_CreateMode = KMCreateMode.WITH_TOGETHER;
		roomData.m_StartEnabled = false;
		ZpGlobals.PlayerM.SetRoomData(roomData);

		// 나 룸 유저 데이터 생성
		int nType = (int)ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
		int nSelectCostume = ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarCostumeID();

		int nItemIdxBody = 0;
		int nItemIdxPaint = 0;
		AldaRo.KMUserItem out_pUserItem;
		// If no body part is equipped, body and paint stay 0. When one is, both take the body
		// item's id.
		if(ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue( ZpInventory.VEHICLE_PARTS.BODY, out out_pUserItem ))
		{
			nItemIdxBody = out_pUserItem.itemId;
			nItemIdxPaint = out_pUserItem.itemId;
		}
		tagVehicleStatusForUI pInfo = ZpItemUtil.GetMyVehiclePlayStatus();

		AldaRo.KMPlayerInfo playerInfo = new AldaRo.KMPlayerInfo();
		playerInfo.slotId = 0;
		playerInfo.Name = ZpPlayerPrefs.GetString("NICKNAME", "Player");
		playerInfo.PlayerState = 0;
		playerInfo.selectAvatar = nType;
		playerInfo.avatarCostume = nSelectCostume;
		playerInfo.vehicleBodyLevel		= 0;
		playerInfo.vehicleBody			= nItemIdxBody;
		playerInfo.vehicleSpoiler		= ZpGlobals.s_ScriptInventoryM.getOriginalSpoilerItemID();
		playerInfo.vehicleTire			= ZpGlobals.s_ScriptInventoryM.getOriginalWheelItemID();
		playerInfo.vehiclePaint			= nItemIdxPaint;
		playerInfo.aiTableID			= 0;

		playerInfo.iconID = 0;
		playerInfo.platformID = string.Empty;
		playerInfo.ImageURL = string.Empty;
		playerInfo.optionViewPicture = false;
		playerInfo.winningStreak = 0;
		// A team room splits its four players two a team: the local player and the second AI
		// player red, the others blue.
		playerInfo.teamType = (byte)(_Mode == SolleNixMode.ITEMTEAM ? BMTeamColor.RED : BMTeamColor.NONE);

		ZpRoomPlayer player = ZpRoomPlayer.CreateFrom_SERVER(playerInfo, BMPlayerType.LOCAL);
		// Casting to byte keeps only the low 8 bits, so a stat of 300 would be stored as 44.
		player.MaxSpeed = (byte)pInfo.maxSpeed;
		player.Accel = (byte)pInfo.accel;
		player.Turbo = (byte)pInfo.turbo;
		ZpGlobals.PlayerM.AddRoomPlayer (player);
		
		// Ai 유저 데이터 생성
		List<int> list = ZpGlobals.PlayerM.GetAIList ();

		for (int i = 0; i < list.Count; ++i) {
			ZpRoomPlayer aiPlayer = ZpRoomPlayer.CreateDefaultData ();
			aiPlayer.m_PlayerType = BMPlayerType.AI;
			aiPlayer.m_Slot = i + 1;
			aiPlayer.m_Nick = (string)ZpItemDB.Instance.GetItemDB (list[i],KEY_ITEMDB.s_AIName.ToString());
			aiPlayer.m_State = AldaRo.PlayerState.READY;
			if (_Mode == SolleNixMode.ITEMTEAM)
				aiPlayer.m_Team = (i % 2 == 0) ? BMTeamColor.BLUE : BMTeamColor.RED;
			
			// Only slots 0, 3, 6 and 9 are filled, with body, spoiler, wheel and paint. The
			// remaining entries of the 11 stay 0.
			aiPlayer.m_ArrayVehicleParts = new int[11];
			aiPlayer.m_ArrayVehicleParts [ 0 ] = (int)ZpItemDB.Instance.GetItemDB (list[i],KEY_ITEMDB.i_AIBody.ToString());
			aiPlayer.m_ArrayVehicleParts [ 3 ] = (int)ZpItemDB.Instance.GetItemDB (list[i],KEY_ITEMDB.i_AISpolier.ToString());
			aiPlayer.m_ArrayVehicleParts [ 6 ] = (int)ZpItemDB.Instance.GetItemDB (list[i],KEY_ITEMDB.i_AIWheel.ToString());
			aiPlayer.m_ArrayVehicleParts [ 9 ] = (int)ZpItemDB.Instance.GetItemDB (list[i],KEY_ITEMDB.i_AIPaint.ToString());
			ZpGlobals.PlayerM.AddRoomPlayer (aiPlayer);
		}

		Debug.Log ("set room player local : " + ZpGlobals.PlayerM.GetRoomPlayerLocal ().m_ArrayVehicleParts [0]);

		// The broadcast comes after the room and every player have been added, so its listeners
		// see the complete room.
		ZpEventListener.Broadcast(NETEVENT.NET_ROOM_ENTER_TOGETHER.ToString());
		ZpInviteGameInfo.EndInvitingState();
	}

	void SetActiveFavorBtn(bool _bActive)
	{
		NGUITools.SetActiveSelf(m_objFavorGiveDialogBtn, _bActive);
	}

	void HideCareerNoti()
	{
		// Always shrinks m_objNewEpisodNoti, including when it runs as the finish callback of a
		// tween started on the favor button.
		TweenScale.Begin( m_objNewEpisodNoti ,0.1f,Vector3.zero).method = UITweener.Method.EaseIn;
	}

	// 아이템 61개 이상소유시 ( 아이템 판매 유도 팝업 호출 ) => [ 기존의 다이로그 순서는 그대로 진행 ]
	// 인벤토리 판매, 인벤토리 비우기 : 판매할 아이템이 없는 경우 DB에 저장되있는 에러메세지로 처리 할것 
	bool CheckInventoryItemMAX()
	{
		// Returns true only when the sell popup was just shown, which tells the caller not to
		// enter the mode yet. The popup's two callbacks both lead to EnterGameMode.
		bool isMax = true;

		// Once the inventory has been found full, the flag is never cleared in this class. Later
		// calls skip the check and return false, so the player enters directly.
		if( !m_bCheckInventoryMax )
		{
			int weaponSize = 0; // 유효하지 않은 값이 들어감, 아래 함수에서 값처리가 들어가네...
			m_bCheckInventoryMax = ( ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX( 0 , out weaponSize ) == isMax );
			if( m_bCheckInventoryMax )
			{
				ZpGlobals.GlobalGUI.ShowIsShowItemSellPopup("EnterGameModeAfterItemCellCancel" , "EnterGameMode");
			}

			return m_bCheckInventoryMax;
		}
		return !isMax;
	}

	void EnterGameModeAfterItemCellCancel( ZpParameter _param )
	{
		EnterGameMode();
	}

	void EnterGameMode()
	{
		switch( m_eGameMode )
		{
		case eGameMode.LEAGUE_ITEM:
			{
				// Both league cases use the league type stored by SetGameMode. They always
				// quick-join, whatever the network path.
				SolleNixMode Mode = m_eGameType;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_QuickJoin(Mode, ZpMainMenuScene.m_SeletedChannel);
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;

		case eGameMode.LEAGUE_SPEED:
			{
				SolleNixMode Mode = m_eGameType;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_QuickJoin(Mode, ZpMainMenuScene.m_SeletedChannel);
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;

		// The FRIENDS variants create a room, while the TOGETHER variants quick-join one. If the
		// entry check fails, nothing is sent and the popup stays open.
		case eGameMode.ITEM_WITH_FRIENDS:
			{
				SolleNixMode Mode = (m_eGameType != SolleNixMode.NONE) ? m_eGameType : SolleNixMode.ITEM;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_Create( Mode , ZpMainMenuScene.m_SeletedChannel );
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;
        case eGameMode.ITEM_WITH_TOGETHER:
			{
				SolleNixMode Mode = (m_eGameType != SolleNixMode.NONE) ? m_eGameType : SolleNixMode.ITEM;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_QuickJoin(Mode, ZpMainMenuScene.m_SeletedChannel);
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;
        case eGameMode.SPEED_WITH_FRIENDS:
			{
				SolleNixMode Mode = (m_eGameType != SolleNixMode.NONE) ? m_eGameType : SolleNixMode.SPEED;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_Create(Mode,ZpMainMenuScene.m_SeletedChannel);
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;

        case eGameMode.SPEED_WITH_TOGETHER:
			{
				SolleNixMode Mode = (m_eGameType != SolleNixMode.NONE) ? m_eGameType : SolleNixMode.SPEED;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_QuickJoin(Mode, ZpMainMenuScene.m_SeletedChannel);
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;

		case eGameMode.TEAM_WITH_FRIENDS:
			{
				// Both team variants always use ITEMTEAM, whatever SetGameMode stored.
				SolleNixMode Mode = SolleNixMode.ITEMTEAM;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_Create(Mode,ZpMainMenuScene.m_SeletedChannel);		
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;

		case eGameMode.TEAM_WITH_TOGETHER:
			{
				SolleNixMode Mode = SolleNixMode.ITEMTEAM;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						ZpGlobals.Network.SendTCP_Room_QuickJoin(Mode, ZpMainMenuScene.m_SeletedChannel);
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					
					EnterNextStep(false);
				}
			}
			break;

		case eGameMode.TIMEATTACK:
			{
				SolleNixMode Mode = SolleNixMode.TIMEATTACK;
				if(isGamesEntryConditions(Mode))
				{
					if( ZpGlobals.UsingNetwork )
					{
						// Time attack sends a practice request instead of a room request.
						ZpGlobals.Network.SendTCP_Room_Practice( Mode );
					}
					else
					{
						changeRoomWithoutNetwork(Mode);
					}
					EnterNextStep(false);
				}
			}
			break;

		case eGameMode.CAREERMODE:
			{
				// The listener must be registered before the broadcast or request below. In the
				// offline path the event fires immediately, and NET_CAREER_ENTER_WORLDMAP then
				// closes this popup.
				ZpEventListener.AddListener(NETEVENT.NET_CAREER_ENTER_WORLDMAP.ToString(), this);
				
				if( ZpGlobals.UsingNetwork )
				{
					ZpCareerManager.RequestCareerStageResultInfo();
				}
				else
				{
					ZpEventListener.Broadcast(NETEVENT.NET_CAREER_ENTER_WORLDMAP.ToString());
				}
			}
			break;

		default:
			{				
			}
			break;
			
		}		
	}

	bool EnterNextStep(bool _bGoBackStep)
	{
		// Clears the selected channel and disables the taskbar buttons before hiding this popup.
		// With _bGoBackStep it also reopens channel select, then returns the result of the base
		// close.
		ZpMainMenuScene.m_SeletedChannel = KMChannelType.NONE;
		ZpTaskBar.TaskBar().SetButtonEnable(false);
		if( ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene )
			ZpGlobals.SceneM.MainMenuScene.ShowGameModeSelect(false, false);		

		if (_bGoBackStep)
			ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(true);
		
		return base.PressButton_Close();
	}

	void NET_CAREER_ENTER_WORLDMAP()
	{	
		// Closes the popup without returning to channel select, then hands control to career mode.
		EnterNextStep(false);
		ZpEventListener.Broadcast("EnterCareerMode");
	}

	void NET_CAREER_SHOW_FAVORGIVE_DIALOG( ZpParameter _param )
	{
		if(_param != null && _param.Length() > 0)
		{
			// The cast with as yields null if the first parameter is not a profile array. The
			// dialog prefab is loaded either way.
			AldaRo.KMCareerFriendProfileInfo[] pAcceptList = _param[0] as AldaRo.KMCareerFriendProfileInfo[];
			GameObject infoObj = zpPrefabLoadUtil.PrefabLoad( null,zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareerMode_FavorGiveDialog");
			ZpCareerMode_FavorGiveDialog FavorGiveDialog = infoObj.GetComponent<ZpCareerMode_FavorGiveDialog>();
			if( FavorGiveDialog != null )
			{				
				FavorGiveDialog.InitializeAcceptListList( pAcceptList );
			}
		}
	}

	void NET_CAREER_NEWREQUEST_FAVOR_NOTICE(bool _bNoti, bool _bFavor)
	{
		// _bFavor chooses which object to show. Without _bNoti, the object's visibility follows
		// IsCareerFavorRequestExistNoti.
		GameObject target = _bFavor ? m_objFavorGiveDialogBtn : m_objNewEpisodNoti;
		NGUITools.SetActiveSelf(target, _bNoti ? true : ZpCareerManager.IsCareerFavorRequestExistNoti());

		if( _bNoti && target != null )
		{
			target.transform.localScale = Vector3.zero;
			TweenScale obTS = TweenScale.Begin( target,0.4f,Vector3.one);
			obTS.method = UITweener.Method.BounceIn;
			// When the bounce-in finishes, the tween calls HideCareerNoti on this object.
			obTS.eventReceiver = gameObject;
			obTS.callWhenFinished = "HideCareerNoti";
		}
	}

	public override bool PressButton_Close()
	{
		if ( IsShowState() )
		{
			// The back step to channel select happens only when the regular multi panel is active.
			// Otherwise the popup just closes.
			return EnterNextStep(m_Multi.gameObject.activeSelf);
		}
		return false;
	}

	public override void PressESCkey_Close()
	{
		if ( !IsShowState() )
			return;

		ZpMainMenuScene.m_SeletedChannel = KMChannelType.NONE;
		ZpTaskBar.TaskBar().SetButtonEnable(false);

		// Unlike PressButton_Close, the ESC path never reopens channel select. It runs the base
		// close before hiding the popup through the scene.
		base.PressESCkey_Close();
		
		if( ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene )
			ZpGlobals.SceneM.MainMenuScene.ShowGameModeSelect(false, false);
	}

	public void PressLeague_Close()
	{
		if (IsShowState())
		{
			EnterNextStep(true);
		}
	}

	void PressButton_LeagueQuick()
	{				
		{
			switch (m_eGameType)
			{
				case SolleNixMode.LEAGUE_ITEM:		m_eGameMode = eGameMode.LEAGUE_ITEM;		break;
				case SolleNixMode.LEAGUE_SPEED:		m_eGameMode = eGameMode.LEAGUE_SPEED;		break;
				// Any non-league type logs an error and returns before m_eGameMode is changed or
				// entry is tried.
				default:Debug.LogError("리그 종류 오류!"); return;
			}
			if( !CheckInventoryItemMAX() )
				EnterGameMode();
		}		
	}

	void PressButton_Personal_WithTogether()
	{
		m_eGameMode = eGameMode.ITEM_WITH_TOGETHER;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();
	}

	void PressButton_Personal_WithFriend()
	{
		m_eGameMode = eGameMode.ITEM_WITH_FRIENDS;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();
	}
	
	void PressButton_Team_WithTogether()
	{
		m_eGameMode = eGameMode.TEAM_WITH_TOGETHER;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();
	}

	void PressButton_Team_WithFriend()
	{
		m_eGameMode = eGameMode.TEAM_WITH_FRIENDS;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();
	}

	void PressButton_Speed_WithTogether()
	{
		m_eGameMode = eGameMode.SPEED_WITH_TOGETHER;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();
	}

	void PressButton_Speed_WithFriend()
	{
		m_eGameMode = eGameMode.SPEED_WITH_FRIENDS;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();

	}

	void PressButton_TimeAttack()
	{
		m_eGameMode = eGameMode.TIMEATTACK;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();
	}

	void PressButton_CareerMode()
	{
		m_eGameMode = eGameMode.CAREERMODE;
		if( !CheckInventoryItemMAX() )
			EnterGameMode();
	}

	void PressButton_ShowCareerModeFavorGiveDialog()
	{
		if(ZpUITest.m_sbCareerTest)
		{
			// Test mode fakes a list of ZpUITest.m_sConditionValue[0] entries. Each entry uses the
			// player's own profile, with its index as both id and name. The list is broadcast
			// through the same event the server reply would use. Without test mode and without
			// networking, nothing happens.
			AldaRo.KMCareerFriendProfileInfo[] sendTest = new AldaRo.KMCareerFriendProfileInfo[ZpUITest.m_sConditionValue[0]];
			ZpPlayerManager.SocialUserInfo pUserInfo = ZpGlobals.PlayerM.SocialUser.m_UserInfo;
			ZpPlayerManager.SocialProfileInfo pProfileInfo = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo;

			for( int nIndex = 0; nIndex < sendTest.Length; ++nIndex)
			{
				sendTest[ nIndex ] = new AldaRo.KMCareerFriendProfileInfo(nIndex , (byte)pProfileInfo.m_ProfileIndex,pProfileInfo.m_ProfileURL, nIndex.ToString());
			}

			ZpEventListener.Broadcast(NETEVENT.NET_CAREER_SHOW_FAVORGIVE_DIALOG.ToString(), new object[] {new ZpParameter(new object[]{sendTest})} );
		}
		else
		{
			if( ZpGlobals.UsingNetwork )
			{
				ZpGlobals.Network.SendTCP_CareerModeReceiveFavorRequestList();	
			}
		}
	}

	void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST(eTutorialInorderProgressType _eTutorialType , object _step )
	{
		// Only the PLAY tutorial at its TOTAL_PLAY_RESULT step gets past this switch. Any other
		// type or step returns without changes.
		switch (_eTutorialType) 
		{
		case eTutorialInorderProgressType.INORDER_PROGRESS_PLAY:
			{
				var step = (ZpTutorial_PLAY.E_Step)( int )_step;

				if(step != ZpTutorial_PLAY.E_Step.TOTAL_PLAY_RESULT )
				{
					return;
				}
			}
			break;

		default:
			{
				return;
			}
		}

		// Both multi panels are hidden so that only the single panel remains to be highlighted.
		NGUITools.SetActiveSelf(m_Multi.gameObject, false);
		NGUITools.SetActiveSelf(m_MultiLeague.gameObject, false);

		ZpGlobals.TutorialSystem.SendInorderProgressTutorialHighLightUIlist(new GameObject[]{ m_Single });
	}
}
