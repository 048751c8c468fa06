/*
 * Runs the item-team and practice race modes as coroutine state machines. Each *_STATE coroutine
 * does its work while m_eState holds its state, then hands over through SetNextState and
 * NextState, in the order CAMERA_TIME, WAITING, START_COUNT, ON_GAME, GOAL_IN, ENDING and
 * RECORD_TIME. During ON_GAME the lap methods poll the track manager for the local lap, keep lap
 * times in m_Record and m_BestLapTime, and request GOAL_IN once the last lap is reached.
 * Start_PRACTICE spawns slot players once before the camera state. Update_PRACTICE and
 * FixedUpdate_PRACTICE carry the per-frame lap, rank, AI goal and sync work. Both modes share
 * these fields but differ in boosters, waits and the reward request sent at the end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class ZpGameMaster : ZpGM
{
	//---------------------------------------------------------------------
	// ITEM TEAM
	//---------------------------------------------------------------------
	void UpdateLocalLapCount_ITEMTEAM()
	{
		// PrevLap is kept so the lap change can be detected after the track manager is polled.
		int								PrevLap = m_CurrentLap;

		//플레이어 랩
		m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(ZpGameGlobals.GetVehicleLOCAL_OBJECT());
		// The lap count is polled on every call, so this block runs only on the call where the
		// value changes, and each lap boundary is handled once.
		if (PrevLap != m_CurrentLap)
		{
			// m_Record holds the state time at the previous lap change, so the difference is this
			// lap's duration; for example, a crossing at 95.0 s after a change at 62.5 s gives a
			// 32.5 s lap.
			float							TimeLap = m_StateElapsedTime - m_Record;
			m_Record = m_StateElapsedTime;
			m_CheatLap = m_CurrentLap;
			
			// The first completed lap seeds m_BestLapTime whatever it held before; after that only
			// a shorter lap replaces it.
			if (m_CurrentLap == 1 || m_BestLapTime > TimeLap)
			{
				m_BestLapTime = TimeLap;
			}

			//마지막랩에 도달? 골라인 통과
			if (m_CurrentLap == m_TotalLaps)
			{
                // Reaching m_TotalLaps counts as finishing, so the player is marked as not retired
                // before GOAL_IN is requested.
                SetRetired(false);
				SetNextState(GameState.GOAL_IN);

				// int.MaxValue marks a vehicle with no final rank yet. Only such a vehicle takes
				// m_OfflineRank, which is post-incremented so the next finisher gets the following
				// rank.
				if (ZpGameGlobals.GetVehicleLOCAL().m_FinalRank == int.MaxValue)
					ZpGameGlobals.GetVehicleLOCAL().m_FinalRank = m_OfflineRank++;
			}
			else
			{
				//1Lap 진행중 GUI 표시
                bool bFinalLap = (m_CurrentLap == m_TotalLaps - 1);
                // bFinalLap is true when one lap remains, for example m_CurrentLap 2 of
                // m_TotalLaps 3. The sound controller can be absent, so it is tested before either
                // lap sound plays.
                if (ZpGameGlobals.m_ScriptSC)
                {
                    if (bFinalLap)
                        ZpGameGlobals.m_ScriptSC.PlayFinalLapCount();
                    else
                        ZpGameGlobals.m_ScriptSC.PlayLapCount();
                }
                // The UI gets -1 for the final lap and otherwise m_CurrentLap - 1, which is 0
                // after the first crossing.
                ZpNotificationCenter.instance.PostNotification("UI_SHOW_CUR_LAP", bFinalLap ? -1 : m_CurrentLap - 1);
			}

			// The lap time is reported by a coroutine started by name, and not while a reconnect
			// is being tried.
			if(!m_OnTryReconnect)
				StartCoroutine("CoroutineSendLapTime", m_CurrentLap);

			//체크포인트 보호차원에서 가비지 컬렉션을 강제로 수행함
			System.GC.Collect();
		}
	}

	//--------------------------------------------
	IEnumerator CAMERA_TIME_ITEMTEAM_STATE()
	{//플래이어가 동영상을 보고 있을 때
		// The HUD and touch input stay hidden while the start camera plays, and load-done is sent
		// before the camera starts.
		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		SendPacketLoadDone();
		PlayStartCamera();
		
		float							AStartTime = Time.realtimeSinceStartup;
		// This polls once per frame. It requests WAITING only after the start camera reports done
		// and either CheckNetwork returns true or no load-done wait is pending.
		while (m_eState == GameState.CAMERA_TIME)
		{
			if (m_IsStartCameraDone)
			{//카메라 연출 끝남
				if ((CheckNetwork() == true || !m_OnWaitLoadDone))
				{
					SetNextState(GameState.WAITING);
					break;
				}
			}

			yield return new WaitForEndOfFrame();
		}

		NextState();
	}
	
	IEnumerator WAITING_ITEMTEAM_STATE()
	{//카메라 연출이 끝나고 3카운트 전~~~
		float							AFlyTime;

		// PlayMainCamera returns the flight length, and the wait is 10% longer than that; a 2.0 s
		// flight waits 2.2 s before input is turned off again.
		AFlyTime = PlayMainCamera();

		yield return new WaitForSeconds(AFlyTime * 1.1f);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.WAITING);
		
		// Only multiplay adds the m_StateWaitTime pause here, whereas the practice version always
		// waits it.
		if (ZpGameGlobals.OnMultiPlay() == true)
		{
			yield return new WaitForSeconds(m_StateWaitTime);
		}

		SetNextState(GameState.START_COUNT);
		NextState();
	}
	
	IEnumerator START_COUNT_ITEMTEAM_STATE()
	{//카운트
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.START_COUNT);

		yield return new WaitForSeconds(0.5f);

		// The countdown-wait request goes to the server only when a network object exists and
		// m_OnWaitCountDown is set.
		if (ZpGlobals.Network && m_OnWaitCountDown)
		{
			ZpGlobals.Network.SendTCP_Game_WaitCountdown();
		}

		float							AStartTime = Time.realtimeSinceStartup;
		bool							EnabledWaitMessage = false;
		// This spins each physics step until m_OnWaitCountDown clears or CheckNetwork returns
		// true. After more than 1 s of real time the wait-player message is shown once, and after
		// the loop it is hidden only if it was shown.
		while (m_OnWaitCountDown)
		{
			yield return new WaitForFixedUpdate();

			if (!EnabledWaitMessage && Time.realtimeSinceStartup - AStartTime > 1.0f)
			{
				EnabledWaitMessage = true;
				ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", new object[] { true });
			}

			if (CheckNetwork() == true)
			{
				break;
			}
		}

		if (EnabledWaitMessage)
		{
			ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", new object[] { false });
		}


		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.COUNT_STARTED, ZpGameGlobals.GetVehicleLOCAL_OBJECT());
		// Player and lap totals reach the HUD before it is shown, and the lap display starts at 0.
		m_TotalPlayer = CountVehicles();

		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_PLAYER" , m_TotalPlayer);
		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_LAPS"   , m_TotalLaps);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP"       , 0);

		ZpNotificationCenter.instance.PostNotification("UI_SHOW"              , null);
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_COUNTDOWN"    , null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", true);
		// The start-booster GUI is active only for the countdown and is switched off after it.
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_START_BOOSTER", new object[] { true });
		yield return new WaitForEndOfFrame();

		BroadcastNavigationThumbnail();

		DetachAuroraAll();

		// The countdown reads m_StateElapsedTime, so it is zeroed here and the count starts from
		// its top value.
		m_StateElapsedTime = 0;

		while (m_eState == GameState.START_COUNT)
		{
			// The count is m_StartCount + 1 minus whole seconds elapsed. With m_StartCount 3 it
			// shows 4 in the first second, then 3, 2 and 1; at 4.0 s it reaches 0, which requests
			// ON_GAME. The UI and the sound get the value on every physics step, including 0.
			int							ACurrentCount = m_StartCount - Mathf.FloorToInt(m_StateElapsedTime) + 1;

			ZpNotificationCenter.instance.PostNotification("UI_SET_COUNT", ACurrentCount);
			if (ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlayCountdown(ACurrentCount);
			}
			if (ACurrentCount < 1)
			{
				SetNextState(GameState.ON_GAME);
			}

			yield return new WaitForFixedUpdate();
		}

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_START_BOOSTER", new object[] { false });
		// Acceleration is switched on only after the countdown loop has left START_COUNT.
		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = true;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ACCEL_ON, ZpGameGlobals.GetVehicleLOCAL().m_GameObj);

		// 1. OnGame 시작전에 랜덤아이템이 생성 되므로 아이템 리셋
		// 2. 이전 Stage에서 웹서버에 등록되지 못한 아이템 효과는 클리어
		if (ZpGlobals.PlayerM)
		{
			ZpGlobals.PlayerM.ResetRoomPlayers();
			ZpGlobals.PlayerM.ClearConsumeRandomItem();
		}
		SetNextState(GameState.ON_GAME);
		NextState();
	}
	
	IEnumerator ON_GAME_ITEMTEAM_STATE()
	{//경기중
		// m_TimeStartRace is real time; GOAL_IN subtracts it to get the final race time,
		// separately from the state time used for laps.
		m_TimeStartRace = Time.realtimeSinceStartup;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);
		// Every vehicle in m_dicVehicles that still exists is released: driving on, side brake off
		// and gravity on. The local vehicle also gets gravity through its own m_RigidBody.
		foreach (ZpVehicleBase Avehicle in m_dicVehicles.Values)
		{
			if (Avehicle)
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
		// The item team starts the speed-mode booster here, while practice starts the item-mode
		// one.
		ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnSpeedMode();
		ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();
		
		// Random items are unblocked only in this mode's race start.
		ZpEventListener.Broadcast("EVENT_GUI_RANDOMITEM_UNBLOCK");

		// The HUD refreshes every m_ConstUpdateIntervalOnGame seconds. The loop ends when the lap
		// count moves the state to GOAL_IN.
		while (m_eState == GameState.ON_GAME)
		{
			float						ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;

			ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED",   ASpeedKPH);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_CurrentLap);

			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
		}

		// Acceleration is turned off as the race state ends.
		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpGameMaster_ITEMTEAM] - ON_GAME_MULTI_STATE: Exit");
		NextState();
	}

	IEnumerator GOAL_IN_ITEMTEAM_STATE()
	{//경기 끝 : 리타이어 or 최종 경기 종료
		// A waiting box with m_ConstRetireCount is shown while results are pending, and ENDING
		// destroys it.
		if ((bool)ZpGlobals.GlobalGUI)
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("RaceResult_Waiting"), m_ConstRetireCount);

		const float							ConstStateGoalinTime = 4.0f;
		
		// The final race time is real seconds since ON_GAME began, for example 183.4 - 60.0 =
		// 123.4 s. It overwrites the lap bookkeeping value in m_Record.
		m_Record = Time.realtimeSinceStartup - m_TimeStartRace;

        SetRetired(false);
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		
		ZpInGame_BGM_Controll.PlayGoal();

		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME",  m_Record);
		// Rank goes out as -1, and the lap as m_TotalLaps - 1, which is the value shown during the
		// last lap.
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK" ,   -1);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP"  ,   m_TotalLaps - 1);
		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();
		
		// The finish camera and time hold for 4 s before the HUD is hidden.
		yield return new WaitForSeconds(ConstStateGoalinTime);

		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		float WaitGoalInTime = 0.0f;
		// This waits for the state to move on. WaitGoalInTime adds one interval per pass, so with
		// 0.5 s steps and a 30 s limit m_Disconnected is set on the 60th pass. If CheckOffLineMode
		// returns true, the coroutine ends without calling NextState.
		while (m_eState == GameState.GOAL_IN)
		{
			WaitGoalInTime += m_ConstUpdateIntervalOnGame;
			if(WaitGoalInTime >= m_ConstWaitRaceTime) m_Disconnected = true;

			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);

			if(CheckOffLineMode()) yield break;
		}

		NextState();
	}
	
	IEnumerator ENDING_ITEMTEAM_STATE()
	{
		// This removes the waiting box created in GOAL_IN.
		ZpGlobals.GlobalGUI.DestroyTweetBox();
		
		//카메라 연출이 꺼져야 차량정리가 제데로 되는 차량 데이터 전송을 막음.
		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();

		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ENDING);
		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);

		//우주 택시단 골인토큰
		foreach (ZpVehicleBase AVehicle in m_dicVehicles.Values)
		{
			// Only AI-typed remote controllers that are not local are passed on, and each one gets
			// Goal so it counts as finished when the race ends.
			ZpVehicleRemoteController		AVehicleAI = AVehicle as ZpVehicleRemoteController;
			if ((AVehicleAI == null)
				|| (!AVehicleAI.IsPlayerTypeAI())
				|| (AVehicleAI.IsVehicleLocal()))
			{
				continue;
			}

			if (AVehicleAI)
			{
				AVehicleAI.Goal();
			}
		}
		
		// A half-second pause comes before the race-over screen.
		yield return new WaitForSeconds(0.5f);

		// m_IsRetired picks the race-over UI, the BGM and the voice below.
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_RACEOVER", m_IsRetired);
		ZpInGame_BGM_Controll.RaceOver(m_IsRetired);


		if (ZpGameGlobals.m_ScriptSC)
		{
			// A retired player hears the retire voice, and a finisher hears the race-over voice.
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_IsRetired ? SOUND_FX.SYSV_INGAME_RETIRE : SOUND_FX.SYSV_INGAME_RACEOVER);
		}

		if (m_IsRetired)
		{
			// A retired player also sends a GOAL notify with -1 as its value.
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GOAL, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), -1);
		}

		// The race-over screen holds for m_StateEndRaceTime before the item boxes are removed and
		// results are recorded.
		yield return new WaitForSeconds(m_StateEndRaceTime);

		DestroyItemBox();

		SetNextState(GameState.RECORD_TIME);
		NextState();
	}

	IEnumerator RECORD_TIME_ITEMTEAM_STATE()
	{//랩타임 기록 등 결과 반영
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.RECORD_TIME);

		yield return new WaitForEndOfFrame();

		// Results are written one frame after the state notify, then a further frame passes before
		// the reward step.
		WriteRaceResults();

		yield return new WaitForEndOfFrame();


		// The result UI and reward step run when IsHackCondition is false; the other branch ends
		// in SaveHackCountAndShutdown.
		if (!IsHackCondition() || m_IsRetired) // 리타이어는 핵유저도 보상 수령
		{
			ZpNotificationCenter.instance.PostNotification("UI_SHOW_RESULT", null);
			yield return new WaitForSeconds(m_StateRecordTime);

			// A level-up adds 1.5 s to the result display.
			if (m_bLevelup)
			{
				yield return new WaitForSeconds(1.5f);
			}

			// A pending app shutdown takes priority: TCP is dropped and a quit dialog with no
			// close button appears, and no reward packet is sent.
			if (ZpGlobals.SceneM && ZpGlobals.SceneM.m_WillAppShutdown)
			{
				if (ZpGlobals.Network)
				{
					ZpGlobals.Network.DisconnectTCP(false);
				}
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
					ZpGlobals.SceneM.m_WillAppShutdownMessage, ZpGlobalText.Instance.GetString("Notice"), string.Empty);
			}
			else if (ZpGlobals.s_ScriptCSVDataPool.IfRaceResultGachaInfo.IsShowGachaDialog(ZpGlobals.PlayerM.ChannelType))
			{
				// Where the channel shows the gacha dialog, the reward choice request is sent
				// instead of Reward_Done.
				ZpGlobals.Network.SendTCP_RaceRewardChoice();
			}
			else
			{
				ZpGlobals.Network.SendTCP_Reward_Done();
			}
		}
		else
		{//핵유저는 까진다~~
          SaveHackCountAndShutdown();
		}
	}

	//---------------------------------------------------------------------
	// PRACTICE - TIME ATTACK 
	//---------------------------------------------------------------------
	
	void Start_PRACTICE()
	{//Part1 - 스테이지 진행전 한번만 실행하는 부분
		//만약 해당 씬에 Track시스템이 없을 경우 알림
		if (!ZpGameGlobals.m_ScriptTrackM)
		{
			// A scene without the track system is only logged, and setup still continues.
			ZpLog.Error(ZpLog.E_Category.None, "ZpGameMaster - Start_PRACTICE : Track System is missing...");
		}

		// Slots 0 to 7 are scanned. Empty slots are skipped, every filled slot is instantiated,
		// and only local and AI players get simulation stats.
		for (int i = 0; i < 8; ++i)
		{
			ZpRoomPlayer ARoomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(i);
			if (!ARoomPlayer)
				continue;

			InstantiatePlayer(ARoomPlayer);
			bool							bSimulatedLocal = (ARoomPlayer.m_PlayerType == BMPlayerType.LOCAL
															|| ARoomPlayer.m_PlayerType == BMPlayerType.AI);
			if (bSimulatedLocal)
			{
				ApplyPlayerStatsForSimulate(ARoomPlayer);
			}
		}

		// Consumable and random items are applied to m_ScriptVL's game object after all players
		// exist.
		ApplyConsumeItemInfo(ZpGameGlobals.m_ScriptVL.gameObject, ZpGlobals.PlayerM.ConsumableItemList, ZpGlobals.PlayerM.ConsumeRandomItem);

		SetNextState(GameState.CAMERA_TIME);
		NextState();
	}
	
	
	void Update_PRACTICE()
	{
		// AI goal checks also run in GOAL_IN, so AIs that finish after the local player are still
		// handled.
		if (IsGameState(GameState.ON_GAME) || IsGameState(GameState.GOAL_IN))
		{//차량의 골인처리
			UpdateAICheckGoal_PRACTICE();
		}


		if (IsGameState(GameState.ON_GAME))
		{
			UpdateLocalLapCount_PRACTICE();
			UpdateVehicleRank();

			// HUD race time is real seconds since m_TimeStartRace, updated every frame of ON_GAME.
			float												ARecord = Time.realtimeSinceStartup - m_TimeStartRace;
			ZpNotificationCenter.instance.PostNotification("UI_SET_TIME" , ARecord);
		}
	}


	void FixedUpdate_PRACTICE()
	{
		// On each physics step, vehicle sync is sent first and then received.
		SendVehicleSync();
		ReceiveVehicleSync();
	}

	void UpdateAICheckGoal_PRACTICE()
	{
		foreach (ZpVehicleBase AVehicle in m_dicVehicles.Values)
		{
			// Only AI-typed remote controllers that are not local are lap-tracked here.
			ZpVehicleRemoteController		AVehicleAI = AVehicle as ZpVehicleRemoteController;
			if ((AVehicleAI == null)
				|| !AVehicleAI.IsPlayerTypeAI()
				|| AVehicleAI.IsVehicleLocal())
			{
				continue;
			}

			bool							bLocalAILap = false;
			int								ALocalAIPrevLap = 0;
			bool							LocalAIlaped = false;
			// Each AI keeps its own m_CurrentLap. A change broadcasts lap and slot, and a change
			// that lands on m_TotalLaps also calls Goal; with 3 laps, going from 2 to 3 does both.
			ALocalAIPrevLap = AVehicleAI.m_CurrentLap;
			AVehicleAI.m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(AVehicleAI.gameObject);
			LocalAIlaped = (AVehicleAI.m_CurrentLap != ALocalAIPrevLap);
			bLocalAILap = LocalAIlaped && AVehicleAI.m_CurrentLap == m_TotalLaps;
			if (LocalAIlaped)
			{
				ZpEventListener.Broadcast("OnLapTimeOnMultiPlay", new object[] { AVehicleAI.m_CurrentLap, AVehicleAI.m_PlayerSlot });
			}
			if (bLocalAILap)
			{
				AVehicleAI.Goal();
			}
		}
	}



	
	void UpdateLocalLapCount_PRACTICE()
	{
		int								PrevLap = m_CurrentLap;

		//플레이어 랩
		m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(ZpGameGlobals.GetVehicleLOCAL_OBJECT());
		if (m_CurrentLap != PrevLap)
		{
			// The lap-time and best-lap bookkeeping here matches the item-team version.
			float							TimeLap = m_StateElapsedTime - m_Record;
			m_Record = m_StateElapsedTime;
			m_CheatLap = m_CurrentLap;
			
			if (m_CurrentLap == 1 || m_BestLapTime > TimeLap)
			{
				m_BestLapTime = TimeLap;
			}

			//마지막랩에 도달? 골라인 통과
			if (m_CurrentLap == m_TotalLaps)
			{
                SetRetired(false);
				SetNextState(GameState.GOAL_IN);

				if (ZpGameGlobals.GetVehicleLOCAL().m_FinalRank == int.MaxValue)
					ZpGameGlobals.GetVehicleLOCAL().m_FinalRank = m_OfflineRank++;
			}
			else
			{
				//1Lap 진행중 GUI 표시
                bool bFinalLap = (m_CurrentLap == m_TotalLaps - 1);
                if (ZpGameGlobals.m_ScriptSC)
                {
                    if (bFinalLap)
                        ZpGameGlobals.m_ScriptSC.PlayFinalLapCount();
                    else
                        ZpGameGlobals.m_ScriptSC.PlayLapCount();
                }
                ZpNotificationCenter.instance.PostNotification("UI_SHOW_CUR_LAP", bFinalLap ? -1 : m_CurrentLap - 1);
				// Unlike the item team, practice applies the lap-booster consumable at each lap
				// change that does not finish the race.
				ZpEventListener.Broadcast("EVENT_CONSUME_ITEM_APPLY", ZpConsumeItems.TYPE.LAP_BOOSTER);
			}

			if (!m_OnTryReconnect)
				StartCoroutine("CoroutineSendLapTime", m_CurrentLap);
			
			//체크포인트 보호차원에서 가비지 컬렉션을 강제로 수행함
			System.GC.Collect();
		}
	}
	
	//=============================================================================
	//
	//	practice
	//
	//=============================================================================
	
	
	IEnumerator CAMERA_TIME_PRACTICE_STATE()
	{//플래이어가 동영상을 보고 있을 때
		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		SendPacketLoadDone();
		PlayStartCamera();

		float																AStartTime = Time.realtimeSinceStartup;
		// This follows the same camera-done and network rule as the item-team camera state.
		while (m_eState == GameState.CAMERA_TIME)
		{
			if (m_IsStartCameraDone)
			{//카메라 연출 끝남
				if ((CheckNetwork() == true || !m_OnWaitLoadDone))
				{
					SetNextState(GameState.WAITING);
					break;
				}
			}

			yield return new WaitForEndOfFrame();
		}

		NextState();
	}
	
	IEnumerator WAITING_PRACTICE_STATE()
	{//카메라 연출이 끝나고 3카운트 전~~~
		float AFlyTime = PlayMainCamera();

		yield return new WaitForSeconds(AFlyTime * 1.1f);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.WAITING);
		// Practice always waits m_StateWaitTime, with no multiplay check.
		yield return new WaitForSeconds(m_StateWaitTime);

		SetNextState(GameState.START_COUNT);
		NextState();
	}
	
	IEnumerator START_COUNT_PRACTICE_STATE()
	{//카운트
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.START_COUNT);

		yield return new WaitForSeconds(0.5f);

		if (ZpGlobals.Network && m_OnWaitCountDown)
		{
			ZpGlobals.Network.SendTCP_Game_WaitCountdown();
		}

		float							AStartTime = Time.realtimeSinceStartup;
		bool							EnabledWaitMessage = false;
		// This uses the same server wait and one-second wait message as the item-team count,
		// without the start-booster GUI.
		while (m_OnWaitCountDown)
		{
			yield return new WaitForFixedUpdate();

			if (!EnabledWaitMessage && Time.realtimeSinceStartup - AStartTime > 1.0f)
			{
				EnabledWaitMessage = true;
				ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", new object[] { true });
			}

			if (CheckNetwork() == true)
			{
				break;
			}
		}

		if (EnabledWaitMessage)
		{
			ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", new object[] { false });
		}


		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.COUNT_STARTED, ZpGameGlobals.GetVehicleLOCAL_OBJECT());
		m_TotalPlayer = CountVehicles();

		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_PLAYER", m_TotalPlayer);
		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_LAPS", m_TotalLaps);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", 0);

		ZpNotificationCenter.instance.PostNotification("UI_SHOW"              , null);
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_COUNTDOWN"    , null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", true);
		yield return new WaitForEndOfFrame();

		BroadcastNavigationThumbnail();

		DetachAuroraAll();

		m_StateElapsedTime = 0;

		while (m_eState == GameState.START_COUNT)
		{
			// This uses the same count formula: with m_StartCount 3 it shows 4, 3, 2 and 1, then 0
			// requests ON_GAME.
			int							ACurrentCount = m_StartCount - Mathf.FloorToInt(m_StateElapsedTime) + 1;

			ZpNotificationCenter.instance.PostNotification("UI_SET_COUNT", ACurrentCount);
			if (ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlayCountdown(ACurrentCount);
			}
			if (ACurrentCount < 1)
			{
				SetNextState(GameState.ON_GAME);
			}

			yield return new WaitForFixedUpdate();
		}

		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = true;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ACCEL_ON, ZpGameGlobals.GetVehicleLOCAL().m_GameObj);

		// 1. OnGame 시작전에 랜덤아이템이 생성 되므로 아이템 리셋
		// 2. 이전 Stage에서 웹서버에 등록되지 못한 아이템 효과는 클리어 
		if (ZpGlobals.PlayerM)
		{
			ZpGlobals.PlayerM.ResetRoomPlayers();
			ZpGlobals.PlayerM.ClearConsumeRandomItem();
		}
		SetNextState(GameState.ON_GAME);
		NextState();
	}
	
	IEnumerator ON_GAME_PRACTICE_STATE()
	{//경기중
		m_TimeStartRace = Time.realtimeSinceStartup;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);
		foreach (ZpVehicleBase Avehicle in m_dicVehicles.Values)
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
		// Practice starts the item-mode booster, and random items are not unblocked here.
		ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnItemMode();
		ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();

		while (m_eState == GameState.ON_GAME)
		{
			float																ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;

			ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED", ASpeedKPH);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_CurrentLap);

			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
		}

		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpGameMaster_QUICK] -ON_GAME_MULTI_STATE: Exit");
		NextState();
	}
	
	IEnumerator GOAL_IN_PRACTICE_STATE()
	{//경기 끝 : 리타이어 or 최종 경기 종료
		const float ConstStateGoalinTime = 4.0f;
		
		// The final time is real seconds since ON_GAME began, and it overwrites the lap
		// bookkeeping in m_Record.
		m_Record = Time.realtimeSinceStartup - m_TimeStartRace;

		SetRetired(false);
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		
		ZpInGame_BGM_Controll.PlayGoal();
		
		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", -1);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_TotalLaps - 1);
		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();
		
		yield return new WaitForSeconds(ConstStateGoalinTime);

		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		float WaitGoalInTime = 0.0f;
		// This is the same timeout rule: m_Disconnected is set once the summed intervals reach
		// m_ConstWaitRaceTime, and offline mode ends the coroutine early.
		while (m_eState == GameState.GOAL_IN)
		{
			WaitGoalInTime += m_ConstUpdateIntervalOnGame;
			if (WaitGoalInTime >= m_ConstWaitRaceTime) m_Disconnected = true;

			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);

			if (CheckOffLineMode()) yield break;
		}

		NextState();
	}
	
	IEnumerator ENDING_PRACTICE_STATE()
	{
		//카메라 연출이 꺼져야 차량정리가 제데로 되는 차량 데이터 전송을 막음.
		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();

		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ENDING);
		
		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);

		//우주 택시단 골인토큰
		foreach (ZpVehicleBase AVehicle in m_dicVehicles.Values)
		{
			// Each AI remote vehicle that is not local is marked as finished.
			ZpVehicleRemoteController AVehicleAI = AVehicle as ZpVehicleRemoteController;
			if ((AVehicleAI == null) || (!AVehicleAI.IsPlayerTypeAI()) || (AVehicleAI.IsVehicleLocal()))
			{
				continue;
			}

			if (AVehicleAI)
			{
				AVehicleAI.Goal();
			}
		}
		
		yield return new WaitForSeconds(0.5f);

		// m_IsRetired picks the race-over UI, BGM and voice here as well.
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_RACEOVER", m_IsRetired);
		ZpInGame_BGM_Controll.RaceOver(m_IsRetired);
		
		if (ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_IsRetired ? SOUND_FX.SYSV_INGAME_RETIRE : SOUND_FX.SYSV_INGAME_RACEOVER);
		}

		if (m_IsRetired)
		{
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GOAL, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), -1);
		}

		yield return new WaitForSeconds(m_StateEndRaceTime);

		DestroyItemBox();

		SetNextState(GameState.RECORD_TIME);
		NextState();
	}
	
	IEnumerator RECORD_TIME_PRACTICE_STATE()
	{//랩타임 기록 등 결과 반영
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.RECORD_TIME);

		yield return new WaitForEndOfFrame();

		WriteRaceResults();

		yield return new WaitForEndOfFrame();

		if (!IsHackCondition() || m_IsRetired) // 리타이어는 핵유저도 보상 수령
		{
			ZpNotificationCenter.instance.PostNotification("UI_SHOW_RESULT", null);
			// The result screen holds 3 s less than in item team, for example 5 s when
			// m_StateRecordTime is 8, then the BGM stops.
			yield return new WaitForSeconds(m_StateRecordTime - 3.0f);

			ZpInGame_BGM_Controll.StopBGM();
			if (ZpGlobals.SceneM && ZpGlobals.SceneM.m_WillAppShutdown)
			{
				if (ZpGlobals.Network)
				{
					ZpGlobals.Network.DisconnectTCP(false);
				}
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
					ZpGlobals.SceneM.m_WillAppShutdownMessage, ZpGlobalText.Instance.GetString("Notice"), string.Empty);
			}
			else
			{
                // Practice always sends Reward_Done and has no gacha choice.
                ZpGlobals.Network.SendTCP_Reward_Done();
            }
		}
		else
		{//핵유저는 까진다~~
          // When the hack condition holds and the player did not retire, the hack count is saved
          // and the app shuts down.
          SaveHackCountAndShutdown();
		}
	}
}
