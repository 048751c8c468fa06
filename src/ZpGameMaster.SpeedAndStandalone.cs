/*
 * Runs the race flow of a networked speed race and of an offline standalone race inside one
 * partial game master. Each mode has Start, Update and FixedUpdate entry points. It also has a
 * chain of coroutine states: camera, waiting, countdown, racing, goal, ending and record time.
 * Each state picks its successor with SetNextState and then calls NextState. Per-frame updates
 * read each vehicle's lap from the track manager and fire the goal handling, which moves into the
 * goal state. Shared fields carry the lap count, best lap, race record and offline rank counter
 * between the updates and the states.
 */
using System.IO;
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public partial class ZpGameMaster : ZpGM
{
	#region SPEED_MODE
	
	/// <summary>
	/// Walks the eight room slots and skips empty ones. It builds every occupied player. Simulation
	/// stats go only to LOCAL and AI players, using the career variant in a career game.
	/// Consumables are applied once after the loop, and not at all in career mode.
	/// </summary>
	private void InstantiatePlayersByPlayerM()
	{
		for(int Aslot = 0; Aslot < 8; ++Aslot)
		{
			ZpRoomPlayer AroomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(Aslot);
			if(!AroomPlayer)
				continue;

			InstantiatePlayer(AroomPlayer);
			
			bool Aforsimulate = ((AroomPlayer.m_PlayerType == BMPlayerType.LOCAL) || (AroomPlayer.m_PlayerType == BMPlayerType.AI));
			if(Aforsimulate)
			{
				if(ZpCareerManager.IsCareerModeGame())
					ApplyPlayerStatsForSimulateForCareerMode(AroomPlayer);
				else
					ApplyPlayerStatsForSimulate(AroomPlayer);
			}
		}

		if(!IsGameMode(SolleNixMode.CAREER))
			ApplyConsumeItemInfo(ZpGameGlobals.m_ScriptVL.gameObject, ZpGlobals.PlayerM.ConsumableItemList, ZpGlobals.PlayerM.ConsumeRandomItem);
	}

	private void Start_SPEED()
	{
		// A missing track manager is only logged; setup goes on.
		if(!ZpGameGlobals.m_ScriptTrackM)
			ZpLog.Error(ZpLog.E_Category.None, "ZpGameMaster - Start_SPEED : Track System is missing...");
		
		// Without a player manager, the standalone setup is used. It clears the load and countdown
		// wait flags, so the network waits in the later states are skipped.
		if(ZpGlobals.PlayerM)
			InstantiatePlayersByPlayerM();
		else
			IntantiatePlayersForStandAlone();
		
		ZpEventListener.Broadcast("EVNET_DESTROY_ITEMBOX");

		SetNextState(GameState.CAMERA_TIME);
		NextState();
	}
	
	private void Update_SPEED()
	{
		// AI goals are still checked during GOAL_IN, so AI cars can finish after the local player
		// has.
		if(IsGameState(GameState.ON_GAME) || IsGameState(GameState.GOAL_IN))
			UpdateAICheckGoal_SPEED();

		if(IsGameState(GameState.ON_GAME))
		{
			UpdateLocalLapCount_SPEED();

			UpdateVehicleRank();
			
			// Wall-clock time since the race start stamped in ON_GAME_SPEED_STATE, so it does not
			// follow Time.timeScale.
			float ACurrentTime = Time.realtimeSinceStartup - m_TimeStartRace;
			
			ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", ACurrentTime);
		}
	}
	
	private void FixedUpdate_SPEED()
	{
		// Each physics step sends the local sync before reading the incoming ones.
		SendVehicleSync();
		ReceiveVehicleSync();
	}
	
	/// <summary>
	/// Polls the lap of each remote-controlled AI car not flagged local. The goal fires only on the
	/// frame the lap changes to m_TotalLaps. With three laps, the change from 2 to 3 calls Goal
	/// once; later frames see no change.
	/// </summary>
	private void UpdateAICheckGoal_SPEED()
	{
		foreach(ZpVehicleBase avehicle in m_dicVehicles.Values)
		{
			ZpVehicleRemoteController ai = avehicle as ZpVehicleRemoteController;
			
			if(!ai || !ai.IsPlayerTypeAI() || ai.IsVehicleLocal()) 
				continue;
			
			int	ALastLap	= ai.m_CurrentLap;
			ai.m_CurrentLap		= ZpGameGlobals.m_ScriptTrackM.GetLapCount(ai.gameObject);
			
			bool ALapUpdated= ai.m_CurrentLap != ALastLap;
			bool ARaceOver	= ALapUpdated && (ai.m_CurrentLap == m_TotalLaps);
			
			if(ALapUpdated)
				ZpEventListener.Broadcast("OnLapTimeOnMultiPlay", ai.m_CurrentLap, ai.m_PlayerSlot);
			
			if(ARaceOver)
			{
				CheckOffRetireCount(ai);
				ai.Goal();
			}
		}
	}
	
	/// <summary>
	/// A change of the local lap ends a lap. The lap time is the elapsed time since the previous
	/// change, which is held in m_Record. Changes at 40s and 75s give laps of 40 and 35, so the
	/// best is 35. On lap 1 the best is always overwritten, whatever it held before.
	/// </summary>
	private void UpdateLocalLapCount_SPEED()
	{
		int	ALastLap		= m_CurrentLap;
		m_CurrentLap		= ZpGameGlobals.m_ScriptTrackM.GetLapCount( ZpGameGlobals.GetVehicleLOCAL_OBJECT() );
			
		if( m_CurrentLap != ALastLap )			// local sends netMessage to check update data on others client
		{
			float ALapTime = m_StateElapsedTime - m_Record;
			m_Record = m_StateElapsedTime;
			
			m_CheatLap = m_CurrentLap;
			
			if( m_CurrentLap == 1 || m_BestLapTime > ALapTime)
				m_BestLapTime = ALapTime;
			
			// Reaching m_TotalLaps finishes the race. int.MaxValue marks an unset final rank, so a
			// rank already given is kept. The offline counter then moves on for the next finisher.
			if(m_CurrentLap == m_TotalLaps)
			{
				SetRetired(false);
				SetNextState( GameState.GOAL_IN );
				
				if( ZpGameGlobals.GetVehicleLOCAL().m_FinalRank == int.MaxValue )
					ZpGameGlobals.GetVehicleLOCAL().m_FinalRank = m_OfflineRank++;
			}
			else
			{	
				// With three laps, lap 1 plays the normal lap sound and shows 0. Lap 2 is the
				// final lap, so it shows -1 and plays the final-lap sound.
				bool lastLapFlag = (m_CurrentLap == m_TotalLaps-1);
					
				if( ZpGameGlobals.m_ScriptSC )
				{
					if(lastLapFlag)
						ZpGameGlobals.m_ScriptSC.PlayFinalLapCount();
					else
						ZpGameGlobals.m_ScriptSC.PlayLapCount();
				}
		
				ZpNotificationCenter.instance.PostNotification("UI_SHOW_CUR_LAP", (lastLapFlag ? -1 : m_CurrentLap-1));
				ZpEventListener.Broadcast("EVENT_CONSUME_ITEM_APPLY", ZpConsumeItems.TYPE.LAP_BOOSTER);
			}
			
			// The lap time is not sent while a reconnect is being tried.
			if(!m_OnTryReconnect)
				StartCoroutine("CoroutineSendLapTime", (object)m_CurrentLap);
			
			// A full garbage collection runs on every lap change, including the finishing one.
			System.GC.Collect();
		}
	}
	
	#region SPEED_MODE_STATE

	/// <summary>
	/// Hides the HUD, reports load done and plays the start camera. It polls each frame while the
	/// state is CAMERA_TIME. Once the camera is done, it moves to WAITING if CheckNetwork reports a
	/// shortage or load-done is no longer awaited. Otherwise it keeps looping until the state is
	/// changed elsewhere.
	/// </summary>
	private IEnumerator CAMERA_TIME_SPEED_STATE()
	{
		ZpNotificationCenter.instance.PostNotification("UI_HIDE");
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		ZpEventListener.Broadcast("EVENT_GUI_ENABLE_DRIFT_GAUGE", true);
		
		SendPacketLoadDone();
		PlayStartCamera();
		
		float AStartTime = Time.realtimeSinceStartup;
		
		while (m_eState == GameState.CAMERA_TIME)
		{
			if(m_IsStartCameraDone)
			{
				bool Ashortageplayer = CheckNetwork();
				
				if(Ashortageplayer || !m_OnWaitLoadDone)
				{
					SetNextState(GameState.WAITING);
					break;
				}
			}

			yield return new WaitForEndOfFrame();
		}
		
		NextState();
	}

	private IEnumerator WAITING_SPEED_STATE()
	{
		// The wait is 10% longer than the camera flight, so 2s of flight waits 2.2s.
		float AFlyTime = PlayMainCamera();
		yield return new WaitForSeconds(AFlyTime * 1.1f);

		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.WAITING );

		// Only multiplay adds the extra wait before the countdown.
		if(ZpGameGlobals.OnMultiPlay())
			yield return new WaitForSeconds(m_StateWaitTime);

		SetNextState(GameState.START_COUNT);
		NextState();
	}

	private IEnumerator START_COUNT_SPEED_STATE()
	{
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.START_COUNT);
		yield return new WaitForSeconds(0.5f);

		// The server is told the client waits for the countdown only while that flag is set.
		if(ZpGlobals.Network && m_OnWaitCountDown)
			ZpGlobals.Network.SendTCP_Game_WaitCountdown();

		float AStartTime = Time.realtimeSinceStartup;
		bool EnabledWaitMessage = false;
		
		// Loops each fixed step until the flag is cleared elsewhere or CheckNetwork returns true.
		// After one real second, the wait message is shown, and only once.
		while(m_OnWaitCountDown)
		{
			yield return new WaitForFixedUpdate();

			if (!EnabledWaitMessage && Time.realtimeSinceStartup - AStartTime > 1.0f)
			{
				EnabledWaitMessage = true;
				ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", true);
			}
			
			if(CheckNetwork())
				break;
		}
		
		// The message is hidden only if it was shown, so nothing is posted for a short wait.
		if (EnabledWaitMessage)
			ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", false);


		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.COUNT_STARTED, ZpGameGlobals.GetVehicleLOCAL_OBJECT() );
		
		// The player total is counted after the wait, so it covers everyone present at the start.
		m_TotalPlayer = CountVehicles();
		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_PLAYER", m_TotalPlayer);
		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_LAPS",   m_TotalLaps);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", 0);
		
		ZpNotificationCenter.instance.PostNotification("UI_SHOW");
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_COUNTDOWN");
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", true);

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_START_BOOSTER", true);

		yield return new WaitForEndOfFrame();

		BroadcastNavigationThumbnail();
		DetachAuroraAll();

		StartCoroutine("CoroutineStartSignal");
		ZpEventListener.Broadcast("EVENT_CONSUME_ITEM_APPLY", ZpConsumeItems.TYPE.SLIP_STREAM);

		// The countdown is measured from here. With m_StartCount 3 it shows 4, 3, 2, 1 over the
		// first four seconds. At 4.0s it reaches 0, which selects ON_GAME.
		m_StateElapsedTime = 0.0f;
		while(m_eState == GameState.START_COUNT)
		{
			int ACurrentCount = m_StartCount - Mathf.FloorToInt(m_StateElapsedTime) + 1;
			
			ZpNotificationCenter.instance.PostNotification("UI_SET_COUNT", ACurrentCount);
			
			if( ZpGameGlobals.m_ScriptSC )
				ZpGameGlobals.m_ScriptSC.PlayCountdown(ACurrentCount);

			if(ACurrentCount < 1)
				SetNextState(GameState.ON_GAME);

			yield return new WaitForFixedUpdate();
		}

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_START_BOOSTER", false);

		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = true;
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ACCEL_ON, ZpGameGlobals.GetVehicleLOCAL().m_GameObj);

        // Once racing starts, the room players are reset and the random consumable is cleared,
        // which only happens when a player manager exists.
        if(ZpGlobals.PlayerM)
        {
			ZpGlobals.PlayerM.ResetRoomPlayers();
			ZpGlobals.PlayerM.ClearConsumeRandomItem();
        }
		
		SetNextState(GameState.ON_GAME);
		NextState();
	}

	// The start booster's timing: the seconds from the start signal, which comes when the count
	// drops below 1, m_StartCount + 1 seconds into it; negative while the count runs.
	private IEnumerator CoroutineStartSignal()
	{
		float ACountStart = Time.time;
		// Keeps updating while the state's enum value is at or below ON_GAME, so it stops once the
		// state moves past the race. It uses scaled Time.time, not the wall clock the race timer
		// uses. With m_StartCount 3, one second in gives -3.
		while((int)m_eState <= (int)GameState.ON_GAME)
		{
			m_StartSignalTime = Time.time - ACountStart - (m_StartCount + 1);
			yield return null;
		}
	}

	private IEnumerator ON_GAME_SPEED_STATE()
	{
		// This stamp is the zero for UI_SET_TIME and for the goal's final record.
		m_TimeStartRace = Time.realtimeSinceStartup;

		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);

		// Every vehicle present is released to drive with gravity, and its side brake is turned
		// off.
		foreach(ZpVehicleBase Avehicle in m_dicVehicles.Values)
		{
			if(Avehicle)
			{
				Avehicle.m_OnDriving = true;
				Avehicle.ActiveSideBreak(false);
				Avehicle.rigidbody.useGravity = true;
			}				
		}
		
		ZpGameGlobals.GetVehicleLOCAL().m_RigidBody.useGravity = true;
		ZpGameGlobals.GetVehicleLOCAL().EnableInputAll(true);
		ZpGameGlobals.GetVehicleLOCAL().EnableSteer(true);
		ZpGameGlobals.GetVehicleLOCAL().EnableThrottle(true);
		
		// The start booster and free-drift button are set only for the local car.
		ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnSpeedMode();
		ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();
		ZpEventListener.Broadcast("EVENT_GUI_RANDOMITEM_UNBLOCK");

		// The HUD speed, rank and lap are pushed every m_ConstUpdateIntervalOnGame seconds rather
		// than every frame.
		while(m_eState == GameState.ON_GAME)
		{
			float ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;
			ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED", ASpeedKPH);
			
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP",  m_CurrentLap);			
			
			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
		}

		// Acceleration is turned off before leaving, so the car stops driving on its own once the
		// race is over.
		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;

		NextState();
	}
	
	private IEnumerator GOAL_IN_SPEED_STATE()
	{
		if(ZpGlobals.GlobalGUI)
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("RaceResult_Waiting"), m_ConstRetireCount);

		const float ConstStateGoalinTime = 4f;
		
		// Replaces the lap-based mark with the total wall-clock race time, which is what the
		// final-time UI shows.
		m_Record = Time.realtimeSinceStartup - m_TimeStartRace;
		
		SetRetired(false);
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		ZpInGame_BGM_Controll.PlayGoal();
		
		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK",-1);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_TotalLaps - 1);
		
		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();
		yield return new WaitForSeconds(ConstStateGoalinTime);
		
		ZpNotificationCenter.instance.PostNotification("UI_HIDE");
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		
		float WaitGoalInTime = 0f;

		// Counts ticks while waiting for others. With a 0.5s interval and a 30s limit, the 60th
		// tick sets m_Disconnected. In offline mode it exits without calling NextState.
		while(m_eState == GameState.GOAL_IN)
		{
			if( (WaitGoalInTime += m_ConstUpdateIntervalOnGame) >= m_ConstWaitRaceTime)
				m_Disconnected = true;

			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
			
			if(CheckOffLineMode())
				yield break;
		}
		
		NextState();
	}

	#endregion

	#region SPEED_MODE_ENDING

	private IEnumerator ENDING_SPEED_STATE()
	{		
		ZpGlobals.GlobalGUI.DestroyTweetBox();
		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();

		ZpNotificationCenter.instance.PostNotification("UI_HIDE");
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ENDING);
		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);
		
		// Any AI car still driving, and not flagged local, is made to finish here.
		foreach(ZpVehicleBase AVehicle in m_dicVehicles.Values)
		{
			ZpVehicleRemoteController AVehicleAI = AVehicle as ZpVehicleRemoteController;
			
			if(AVehicleAI == null) continue;
			
			if(!AVehicleAI.IsPlayerTypeAI() || AVehicleAI.IsVehicleLocal()) continue;
			
			if(AVehicleAI)
				AVehicleAI.Goal();
		}

		yield return new WaitForSeconds(0.5f);

		// A retired player gets the crash sound and a GOAL notice with rank -1; a finisher gets
		// the finish sound.
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_RACEOVER", m_IsRetired);
		ZpInGame_BGM_Controll.RaceOver(m_IsRetired);

		if (ZpGameGlobals.m_ScriptSC)
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( m_IsRetired ? SOUND_FX.CRASH : SOUND_FX.FINISH );

		if(m_IsRetired)
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GOAL, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), -1);

		yield return new WaitForSeconds(m_StateEndRaceTime);
		
		// Item boxes are removed only after the end-race wait.
		DestroyItemBox();
		
		SetNextState(GameState.RECORD_TIME);

		NextState();
	}
	
	/// <summary>
	/// Writes the results between frame ends. A retired player always reaches the result screen;
	/// otherwise the result screen is reached only if IsHackCondition is false. After showing
	/// results, it raises the pending shutdown dialog, or asks for the gacha reward choice, or
	/// reports rewards done, checked in that order.
	/// </summary>
	private IEnumerator RECORD_TIME_SPEED_STATE()
	{
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.RECORD_TIME);
		
		yield return new WaitForEndOfFrame();
		
		WriteRaceResults();
		
		yield return new WaitForEndOfFrame();

		if( !IsHackCondition() || m_IsRetired )
		{
			ZpNotificationCenter.instance.PostNotification("UI_SHOW_RESULT");
			yield return new WaitForSeconds(m_StateRecordTime);
			
			// A level-up adds 1.5s to the result screen.
			if(m_bLevelup)
				yield return new WaitForSeconds(1.5f);

			if(ZpGlobals.SceneM && ZpGlobals.SceneM.m_WillAppShutdown)
			{
				if(ZpGlobals.Network)
					ZpGlobals.Network.DisconnectTCP();
				
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit, ZpGlobals.SceneM.m_WillAppShutdownMessage, ZpGlobalText.Instance.GetString("Notice"));
			}
			else if(ZpGlobals.s_ScriptCSVDataPool.IfRaceResultGachaInfo.IsShowGachaDialog(ZpGlobals.PlayerM.ChannelType))
			{
				ZpGlobals.Network.SendTCP_RaceRewardChoice();
			}
			else
			{
				ZpGlobals.Network.SendTCP_Reward_Done();
			}
		}
		else
		{
			// In this branch the result screen is never shown.
			SaveHackCountAndShutdown();
		}
	}
	#endregion
	#endregion

	#region STANDALONE_MODE
	/// <summary>
	/// Builds the local player first and then the AI players. SetStandAloneStat runs before the AI
	/// stats are applied. Consumables come from the two random IDs. Unlike
	/// IntantiatePlayersForStandAlone, it leaves the wait flags as they are.
	/// </summary>
	private void Start_STANDALONE()
	{
		if(!ZpGameGlobals.m_ScriptTrackM)
			ZpLog.Error(ZpLog.E_Category.None, "ZpGameMaster - Start_SINGLE : Track System is missing...");
		
		PreparePlayerInfo_LOCAL_STANDALONE();
		PreparePlayerInfo_AI_STANDALONE();
		InstantiatePlayer(m_STANDALONE_PlayerInfo_LOCAL);
		
		foreach(ZpRoomPlayer player in m_List_STANDALONE_PlayerInfo_AI)
			InstantiatePlayer(player);
		
		SetStandAloneStat();
		
		foreach(ZpRoomPlayer Ainfo in m_List_STANDALONE_PlayerInfo_AI)
			ApplyPlayerStatsForSimulate(Ainfo);
		
		ZpConsumeItemsRace AConsumables = ZpConsumeItemsRace.Create(m_STANDALONE_ConsumeRandomID_FIRST, m_STANDALONE_ConsumeRandomID_SECOND);
		ApplyConsumeItemInfo( ZpGameGlobals.m_ScriptVL.gameObject, m_Array_STANDALONE_Consume, AConsumables );
		
		SetNextState(GameState.CAMERA_TIME);
		NextState();
	}
	
	private void IntantiatePlayersForStandAlone()
	{
		PreparePlayerInfo_LOCAL_STANDALONE();
		PreparePlayerInfo_AI_STANDALONE();
		InstantiatePlayer(m_STANDALONE_PlayerInfo_LOCAL);
		
		foreach(ZpRoomPlayer player in m_List_STANDALONE_PlayerInfo_AI)
			InstantiatePlayer(player);
		
		SetStandAloneStat();
		foreach(ZpRoomPlayer Ainfo in m_List_STANDALONE_PlayerInfo_AI)
			ApplyPlayerStatsForSimulate(Ainfo);
		
		ZpConsumeItemsRace AConsumables = ZpConsumeItemsRace.Create(m_STANDALONE_ConsumeRandomID_FIRST, m_STANDALONE_ConsumeRandomID_SECOND);
		ApplyConsumeItemInfo(ZpGameGlobals.m_ScriptVL.gameObject, m_Array_STANDALONE_Consume, AConsumables );
		
		// Clearing these makes the speed-mode camera and countdown states skip their network
		// waits.
		m_OnWaitLoadDone	 = false;
		m_OnWaitCountDown	 = false;
	}
	
	private void Update_STANDALONE()
	{	
		// AI goals are checked in ON_GAME and in every state ordered after it in the enum.
		if((int)m_eState >= (int)GameState.ON_GAME)
		{
			UpdateAICheckGoal_STANDALONE();
		}
		
		if(IsGameState(GameState.ON_GAME))
		{
			UpdateLocalLapCount_STANDALONE();
			UpdateVehicleRank();
			// Here the HUD time is the state's elapsed time rather than the wall clock.
			ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", m_StateElapsedTime);
		}
	}
	
	private void FixedUpdate_STANDALONE(){}

	#region STANDALONEMODE
	
	//this function for single play mode
	protected void PreparePlayerInfo_LOCAL_STANDALONE()
	{
		
		// The parts array is sized to the enum's END, and the four parts are set by index. Any
		// other slots stay 0.
		int[] body = new int[(int)ZpInventory.VEHICLE_PARTS.END];
		body[(int)ZpInventory.VEHICLE_PARTS.BODY]	= m_LOCAL_BODY;
		body[(int)ZpInventory.VEHICLE_PARTS.SPOILER] 	= m_LOCAL_SPOILER;
		body[(int)ZpInventory.VEHICLE_PARTS.WHEEL] 	= m_LOCAL_WHEEL;
		body[(int)ZpInventory.VEHICLE_PARTS.PAINT] 	= m_LOCAL_PAINT;
		
		
		m_STANDALONE_PlayerInfo_LOCAL = ZpRoomPlayer.Create(m_STANDALONE_Lane_LOCAL, 
												m_STANDALONE_Class_LOCAL, 
												BMPlayerType.LOCAL,
												body,
												m_STANDALONE_CostumeIDCharacter_LOCAL,
												"PLAYER",
												string.Empty,
												0,
												m_STANDALONE_BodyLevel_LOCAL,
												(BMTeamColor)this.m_TeamNum);
		// When the skill tool is active, it replaces the skill and property lists, looked up by
		// the player's slot.
		if( this.m_skillTool != null &&	this.m_skillTool.m_UseSkillTool )
		{
			this.m_STANDALONE_PlayerInfo_LOCAL.m_skillInfoValidList = this.m_skillTool.GetCarPartsSkillList(this.m_STANDALONE_PlayerInfo_LOCAL.m_Slot);
			this.m_STANDALONE_PlayerInfo_LOCAL.m_PropertyInfoList = this.m_skillTool.GetCharacterSkillList(this.m_STANDALONE_PlayerInfo_LOCAL.m_Slot);
		}
	}
	
	/// <summary>
	/// When the flag is on, appends one fixed property entry to the given player's property list.
	/// The list must already exist.
	/// </summary>
	public void SetStandAloneModeProperty(ZpRoomPlayer InPlayerInfo)
	{
		if(this.m_STANDALONEBOOSTOn)
		{
			AldaRo.KMPropertyInfo booster = new AldaRo.KMPropertyInfo( 4401, 0, 20, false );
			InPlayerInfo.m_PropertyInfoList.Add( booster );		
		}	
	}
	
	//this function for single play mode
	protected void PreparePlayerInfo_AI_STANDALONE()
	{
		// The AI list is rebuilt on each call, so repeated calls do not add duplicates.
		m_List_STANDALONE_PlayerInfo_AI = new List<ZpRoomPlayer>();
		
		int laneOffset = 0;
		for(int i = 0; i < m_Array_STANDALONE_AI_ID.Length; ++i)
		{
			int ItemID = m_Array_STANDALONE_AI_ID[i];
			
			int[] body = new int[(int)ZpInventory.VEHICLE_PARTS.END];
			body[(int)ZpInventory.VEHICLE_PARTS.BODY]	 = (int) ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_AIBody.ToString());
			body[(int)ZpInventory.VEHICLE_PARTS.SPOILER]  = (int) ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_AISpolier.ToString());
			body[(int)ZpInventory.VEHICLE_PARTS.WHEEL] 	 = (int) ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_AIWheel.ToString());	
			body[(int)ZpInventory.VEHICLE_PARTS.PAINT] 	 = (int) ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_AIPaint.ToString());	
			
			// The local lane is skipped, so AI lanes run around it. With the local player in lane
			// 1 and three AIs, the lanes are 0, 2 and 3.
			if(laneOffset == m_STANDALONE_Lane_LOCAL)
				laneOffset += 1;
			
			string AAvatarStr = (string)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.s_AIAvatar.ToString());
			int ACostumeID = (int) ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.i_AICostume.ToString());
			BMAvatarClass AAvatar = BMAvatarClass.END;
			// An avatar string that cannot be parsed falls back to END and is logged; the AI is
			// still created.
			try
			{
				AAvatar = ZpUtility.ParsingStringToEnumType<BMAvatarClass>(AAvatarStr);
			}
			catch(System.Exception e)
			{
				AAvatar = BMAvatarClass.END;
				Debug.LogError(e.Message);
				Debug.LogError(e.StackTrace);
			}
			string AName = (string)ZpItemDB.Instance.GetItemDB(ItemID, KEY_ITEMDB.s_AIName.ToString());
			
			ZpRoomPlayer playerInfo = ZpRoomPlayer.Create(laneOffset, 
									AAvatar, 
									BMPlayerType.AI,
									body,
									ACostumeID,
									AName,
									string.Empty,
									ItemID,
									m_STANDALONE_BodyLevel_AI,
									(BMTeamColor)this.m_TeamNum);
			if( this.m_skillTool != null &&	this.m_skillTool.m_UseSkillTool )
			{
				playerInfo.m_skillInfoValidList = this.m_skillTool.GetCarPartsSkillList(playerInfo.m_Slot);
				playerInfo.m_PropertyInfoList = this.m_skillTool.GetCharacterSkillList(playerInfo.m_Slot);
			}
			m_List_STANDALONE_PlayerInfo_AI.Add(playerInfo);
			
			++laneOffset;
		}
	}
	
	#endregion
	
	#region CHECK_GOAL
	
	/// <summary>
	/// Unlike speed mode, every AI car is checked, including ones flagged local. Finishers get the
	/// next offline rank and the current elapsed time as their record, at the moment they finish.
	/// </summary>
	private void UpdateAICheckGoal_STANDALONE()
	{
		foreach(ZpVehicleBase avehicle in m_dicVehicles.Values)
		{
			ZpVehicleRemoteController ai = avehicle as ZpVehicleRemoteController;
			
			if(!ai || !ai.IsPlayerTypeAI()) continue;
			
			int	ALastLap	= ai.m_CurrentLap;
			ai.m_CurrentLap		= ZpGameGlobals.m_ScriptTrackM.GetLapCount(ai.gameObject);
			
			bool RaceOver	= (ai.m_CurrentLap != ALastLap) &&
							  (ai.m_CurrentLap == m_TotalLaps);
			
			if(RaceOver)
			{
				ai.m_FinalRank = m_OfflineRank++;
				ai.m_FinalRecord = m_StateElapsedTime;
				
				ai.Goal();
			}
		}			
	}
	
	/// <summary>
	/// Follows the speed-mode lap logic, but the finishing rank is always assigned, and the record
	/// is stored on the car. No lap time is sent, and each new lap posts its lap time and the best
	/// lap time to the HUD.
	/// </summary>
	private void UpdateLocalLapCount_STANDALONE()
	{
		int	ALastLap		= m_CurrentLap;
		m_CurrentLap		= ZpGameGlobals.m_ScriptTrackM.GetLapCount(ZpGameGlobals.GetVehicleLOCAL_OBJECT());
		if( m_CurrentLap != ALastLap )
		{
			float ALapTime = m_StateElapsedTime - m_Record;
			m_Record = m_StateElapsedTime;
			
			if( m_CurrentLap == 1 || m_BestLapTime > ALapTime)
				m_BestLapTime = ALapTime;
			
			if(m_CurrentLap == m_TotalLaps)
			{
				SetNextState( GameState.GOAL_IN );
				
				ZpGameGlobals.GetVehicleLOCAL().m_FinalRank = m_OfflineRank++;
				ZpGameGlobals.GetVehicleLOCAL().m_FinalRecord = m_Record;
			}
			else
			{	
				bool lastLapFlag = (m_CurrentLap == m_TotalLaps-1);
				if( ZpGameGlobals.m_ScriptSC )
				{
					if(lastLapFlag)
						ZpGameGlobals.m_ScriptSC.PlayFinalLapCount();
					else
						ZpGameGlobals.m_ScriptSC.PlayLapCount();
				}
		
				ZpNotificationCenter.instance.PostNotification("UI_SHOW_CUR_LAP", (lastLapFlag ? -1 : m_CurrentLap-1));
				ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAPTIME", ALapTime);
				ZpNotificationCenter.instance.PostNotification("UI_SET_BEST_LAPTIME", m_BestLapTime);
				
				ZpEventListener.Broadcast("EVENT_CONSUME_ITEM_APPLY", ZpConsumeItems.TYPE.LAP_BOOSTER);
			}
		}
	}
	#endregion
	
	#region STATE_FUNCTION
	
	private IEnumerator CAMERA_TIME_STANDALONE_STATE()
	{
		ZpNotificationCenter.instance.PostNotification("UI_HIDE");
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		PlayStartCamera();

		// WAITING is selected again each frame after the camera ends, until the state actually
		// changes.
		while (m_eState == GameState.CAMERA_TIME)
		{
			if(m_IsStartCameraDone)
			{
				SetNextState(GameState.WAITING);
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		NextState();
	}
	
	private IEnumerator WAITING_STANDALONE_STATE()
	{
		ZpVehicleRemoteController AVehicleLocal = ZpGameGlobals.GetVehicleLOCAL() as ZpVehicleRemoteController;

		yield return new WaitForEndOfFrame();

		float AFlyTime = PlayMainCamera();
		yield return new WaitForSeconds(AFlyTime * 1.1f);
		
		// The local car must be a remote controller here, because the cast result is used
		// directly.
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, AVehicleLocal.m_GameObj, (int)GameState.WAITING);
		
		ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", true);
		// The wait message covers the whole m_StateWaitTime pause.
		yield return new WaitForSeconds(m_StateWaitTime);
		ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", false);
		
		SetNextState(GameState.START_COUNT);
		NextState();
	}
	
	private IEnumerator START_COUNT_STANDALONE_STATE()
	{
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.START_COUNT);
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.COUNT_STARTED, ZpGameGlobals.GetVehicleLOCAL_OBJECT() );
		
		// The player total is whatever was set before, since nothing here recounts it.
		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_PLAYER", m_TotalPlayer);
		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_LAPS",   m_TotalLaps);
		ZpNotificationCenter.instance.PostNotification("UI_SHOW");
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_COUNTDOWN");
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", true);

		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", 0);
		
		DetachAuroraAll();

		// Uses the same countdown as speed mode, with no server wait and no start-signal
		// coroutine.
		while(m_eState == GameState.START_COUNT)
		{
			int ACurrentCount = m_StartCount - Mathf.FloorToInt(m_StateElapsedTime) + 1;
			ZpNotificationCenter.instance.PostNotification("UI_SET_COUNT", ACurrentCount);
			
			if( ZpGameGlobals.m_ScriptSC )
				ZpGameGlobals.m_ScriptSC.PlayCountdown(ACurrentCount);
			

			if(ACurrentCount < 1)
				SetNextState(GameState.ON_GAME);

			yield return new WaitForFixedUpdate();
		}
		
		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = true;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ACCEL_ON, ZpGameGlobals.GetVehicleLOCAL().m_GameObj);
		
		NextState();
	}

	// The practice race's, with the random items and the pause button.
	private IEnumerator ON_GAME_STANDALONE_STATE()
	{
		ZpEventListener.Broadcast("EVENT_GUI_RANDOMITEM_UNBLOCK");
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", true);

		// Yielding on the started coroutine waits until it ends, so the pause button stays active
		// for the whole race.
		yield return StartCoroutine("ON_GAME_PRACTICE_STATE");

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", false);
	}

	// The local player crossed the last line: with no server to wait for, the ending follows the
	// ceremony.
	private IEnumerator GOAL_IN_STANDALONE_STATE()
	{
		SetRetired(false);
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		ZpInGame_BGM_Controll.PlayGoal();

		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", -1);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_TotalLaps - 1);
		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();

		// Rank 1 marks the ceremony as a win.
		int AFinalRank = ZpGameGlobals.GetVehicleLOCAL().m_FinalRank;
		GoalCeremony(AFinalRank == 1, AFinalRank);

		yield return new WaitForSeconds(4f);

		ZpNotificationCenter.instance.PostNotification("UI_HIDE");
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		// ENDING is chosen only if nothing moved the state during the four-second wait.
		if(m_eState == GameState.GOAL_IN)
			SetNextState(GameState.ENDING);
		NextState();
	}

	// The race is over (a goal, or the player left it): the racers still driving are finished in
	// their current order at the current time, then the practice race's ending leads to the
	// results. A player who asked to race again starts over instead.
	private IEnumerator ENDING_STANDALONE_STATE()
	{
		// A race left unfinished with retry requested restarts without ranking anyone.
		if(m_IsNotCompletedRace && ZpGameGlobals.GetIsRetryPlay())
		{
			RetryGameStart();
			yield break;
		}

		ArrayList ARankList;
		// Cars without a rank still hold int.MaxValue and get ranked in their current order. If
		// the local car finished first, two unfinished AIs get 2 and 3.
		TakeCurrentRankList(out ARankList);
		foreach(ZpVehicleBase AVehicle in ARankList)
		{
			if(AVehicle.m_FinalRank != int.MaxValue)
				continue;

			AVehicle.m_FinalRank = m_OfflineRank++;
			AVehicle.m_FinalRecord = GetRaceTime();
			if(AVehicle.IsVehicleLocal())
				m_Record = AVehicle.m_FinalRecord;
		}

		yield return StartCoroutine("ENDING_PRACTICE_STATE");
	}

	// The results come from the local ranks; the result screen goes back to the lobby when its
	// reward step ends.
	private IEnumerator RECORD_TIME_STANDALONE_STATE()
	{
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.RECORD_TIME);

		yield return new WaitForEndOfFrame();

		WriteRaceResults();

		yield return new WaitForEndOfFrame();

		// A retired player always reaches the result check; otherwise IsHackCondition decides
		// between results and the shutdown path.
		if(!IsHackCondition() || m_IsRetired)
			CheckShowResult();
		else
			SaveHackCountAndShutdown();
	}
	#endregion	//STATE_FUNCTION
	#endregion	//STANDALONE_MODE
}
