/*
 * Runs a career-mode race as a chain of coroutine states: CAMERA_TIME, WAITING, START_COUNT,
 * ON_GAME, GOAL_IN, ENDING and RECORD_TIME, most of them ending with NextState. Per-frame Update
 * methods track laps, ranks and AI finishes in between. Start_CAREER registers event handlers,
 * resets career conditions, creates the racers and enters CAMERA_TIME. The grand-prix speed
 * coroutines reuse the grand-prix item ones and add only their own ON_GAME loop. Fields such as
 * m_dicVehicles, m_CurrentLap, m_Record, m_OfflineRank and m_TimeStartRace carry race data from
 * the updates to the states and the result reporting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

public partial class ZpGameMaster : ZpGM
{
	//
	void Update_CAREER_GRANDPRIX_SPEED()
	{
		// While paused nothing advances: no AI goal check, no lap or rank update, and no race time
		// sent to the UI.
		if(m_IsPause)
			return;

		// AI finishes are still checked in GOAL_IN, so AI racers behind the local player can cross
		// the line after the local player has finished.
		if(IsGameState(GameState.ON_GAME) || IsGameState(GameState.GOAL_IN)) // For AI
			UpdateAICheckGoal_GRANDPRIX();

		if(IsGameState(GameState.ON_GAME))
		{
			UpdateLocalLapCount_CAREER();
			UpdateVehicleRank();
			ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", GetRaceTime());
		}
	}

	void FixedUpdate_CAREER_GRANDPRIX_SPEED()
	{
	}

	IEnumerator CAMERA_TIME_CAREER_GRANDPRIX_SPEED_STATE()
	{
		// Yielding on StartCoroutine waits until the grand-prix item coroutine, started by its
		// string name, has run to its end, so the speed mode shares that state's behaviour.
		yield return StartCoroutine("CAMERA_TIME_CAREER_GRANDPRIX_ITEM_STATE");
	}

	IEnumerator WAITING_CAREER_GRANDPRIX_SPEED_STATE()
	{
		yield return StartCoroutine("WAITING_CAREER_GRANDPRIX_ITEM_STATE");
	}

	IEnumerator START_COUNT_CAREER_GRANDPRIX_SPEED_STATE()
	{
		yield return StartCoroutine("START_COUNT_CAREER_GRANDPRIX_ITEM_STATE");
	}

	IEnumerator ON_GAME_CAREER_GRANDPRIX_SPEED_STATE()
	{
		// m_TimeStartRace is taken from real time since startup, which Time.timeScale does not
		// affect.
		m_TimeStartRace = Time.realtimeSinceStartup;

		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);

		// Every racer is released to drive, and gravity is switched back on for all of them, not
		// only for the local car.
		foreach(ZpVehicleBase AVehicle in m_dicVehicles.Values)
		{
			if(AVehicle)
			{
				AVehicle.m_OnDriving = true;            
				AVehicle.ActiveSideBreak(false);
				AVehicle.rigidbody.useGravity = true;	// 골인한 차량의 경우 False이기 때문에 True로 다시 복구 시켜준다. (플레이어 지정 게임 경우)
			}
		}
		//when game start, enable input for normal    
		ZpGameGlobals.GetVehicleLOCAL().m_RigidBody.useGravity = true;	
		ZpGameGlobals.GetVehicleLOCAL().EnableInputAll(true);           
		ZpGameGlobals.GetVehicleLOCAL().EnableSteer(true);              
		ZpGameGlobals.GetVehicleLOCAL().EnableThrottle(true);           
		ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnSpeedMode();
		// 아이템 모드 게임의 경우 다이렉트 버튼이 일부는 이미지 일부는 숨김 형식으로 운영된다.
		ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();

		// 아이템 ON 경우와 아이템 OFF 경우에 대한 통합 버튼 숨김 셋팅
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", true);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", true);
		// In this speed variant the navigation notice depends on m_ScriptGM being set; the item
		// variant shows it unconditionally.
		if(ZpGameGlobals.m_ScriptGM)
		{
			ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION", true);	//3p 카메라 > Navigation UI
		}

		// Speed, rank and lap are pushed to the UI every m_ConstUpdateIntervalOnGame seconds for
		// as long as m_eState stays ON_GAME.
		while(m_eState == GameState.ON_GAME)
		{
			float ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;

			ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED", ASpeedKPH);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_CurrentLap);

			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
		};

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", false);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", false);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION", false);

		// Throttle is released before the next state, so the local car is no longer accelerating
		// in the goal and later states.
		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;
		NextState();
	}

	IEnumerator GOAL_IN_CAREER_GRANDPRIX_SPEED_STATE()
	{
		yield return StartCoroutine("GOAL_IN_CAREER_GRANDPRIX_ITEM_STATE");
	}

	IEnumerator ENDING_CAREER_GRANDPRIX_SPEED_STATE()
	{
		yield return StartCoroutine("ENDING_CAREER_GRANDPRIX_ITEM_STATE");
	}

	IEnumerator RECORD_TIME_CAREER_GRANDPRIX_SPEED_STATE()
	{
		yield return StartCoroutine("RECORD_TIME_CAREER_GRANDPRIX_ITEM_STATE");
	}

	//
	void Start_CAREER()
	{
		// Event names registered here match handler methods below: NET_CAREER_RECEIVE_REWARDINFO,
		// TimeLimitedSuddenDeathConditionFailed and RemoveLastRankAI.
		ZpEventListener.AddListener(NETEVENT.NET_CAREER_RECEIVE_REWARDINFO.ToString(), this);

		// #. For Item Condition
		ZpEventListener.AddListener("TimeLimitedSuddenDeathConditionFailed", this);
		ZpEventListener.AddListener("RemoveLastRankAI", this);

		if(!ZpGameGlobals.m_ScriptTrackM)
			ZpLog.Error(ZpLog.E_Category.None, "ZpGameMaster - Start_ITEMTEAM : Track System is missing...");

		ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
		if(careerMng.CurrentPlayCareerInfo != null)
			careerMng.StartCareerModeGame(careerMng.CurrentPlayCareerInfo.stageIndex);

		CareerTrack careerTrack = careerMng.CurrentPlayCareerInfo.track;
		// In grand-prix modes conditions are cleared only on the first track (index 0), so
		// condition progress carries across the following tracks. Every other career mode resets
		// them each race.
		if(careerTrack.IsGameMode(CareerGameMode.GRANDPRIX_ITEM) || careerTrack.IsGameMode(CareerGameMode.GRANDPRIX_SPEED))
		{
			if(careerTrack.GetCurrentTrackIndex() == 0)
				careerMng.ResetCareerCondition();
		}
		else
		{
			careerMng.ResetCareerCondition();
		}

		// 경기의 초기화 작업 - 로컬, AI등을 포함한 유저정보
		// 경기별 유저 정보 컴퍼넌트를 연결
		if(!ZpGlobals.UsingNetwork)
		{
			// Stand Alone을 위한 지정
			m_Array_STANDALONE_AI_ID = ZpGlobals.PlayerM.GetAIList().ToArray();

			IntantiatePlayersForStandAlone();
		}
		else if(!ZpGlobals.PlayerManagerIsNull())
		{       
			InstantiatePlayersByPlayerM();

			// On boss and hidden stages, the vehicle stored under key 1 of m_dicVehicles is drawn
			// at 1.2 times scale if it is an AI. It also gets an aurora built from the level body
			// of the room player in slot 2.
			if(ZpCareerManager.IsBossStage(careerMng.CurrentPlayStage) ||
			   ZpCareerManager.IsHiddenStage(careerMng.CurrentPlayStage))
			{
				if(m_dicVehicles != null && m_dicVehicles.Count > 1)
				{
					ZpVehicleBase Avehicle = m_dicVehicles[1].GetComponent<ZpVehicleBase>();
					if(Avehicle != null && Avehicle.IsPlayerTypeAI())
					{
						Avehicle.SetVehicleCharacterScale(1.2f);
						
						ZpRoomPlayer firstRoomPlayer = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(2);
						
						if(IsGameMode(SolleNixMode.CAREER))
						{
							if(ZpCareerManager.IsBossStage(careerMng.CurrentPlayStage) ||
							   ZpCareerManager.IsHiddenStage(careerMng.CurrentPlayStage))
							{
								AttachAurora(firstRoomPlayer.m_LevelBody, Avehicle.gameObject);
							}
						}
					}
				}
			}
		}
		
		// Both wait flags start cleared. CAMERA_TIME_CAREER_ITEM_STATE needs m_OnWaitLoadDone to
		// be false before it can move to WAITING.
		m_OnWaitLoadDone = false;
		m_OnWaitCountDown = false;
		
		// #. For Item Condition
		if(NeedDriftSystem())
		{
			ZpEventListener.Broadcast("EVNET_DESTROY_ITEMBOX");
		}

		// 시작 상태 설정
		SetNextState(GameState.CAMERA_TIME);
		NextState();
	}

	void Update_CAREER_ITEM()
	{
		if(m_IsPause)
			return;

		if(IsGameState(GameState.ON_GAME) || IsGameState(GameState.GOAL_IN)) // For AI
			UpdateAICheckGoal_CAREER();

		if(IsGameState(GameState.ON_GAME))
		{
			UpdateLocalLapCount_CAREER();
			UpdateVehicleRank();

			// m_TimeStartRace is set when the ON_GAME coroutine begins, so the time-limited
			// sudden-death condition is fed only after the race has started. It receives the
			// number of racers still in m_dicVehicles.
			if(m_TimeStartRace > 0.0f)
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.TIME_LIMITED_SUDDENDEATH, m_dicVehicles.Count, false);

			ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", GetRaceTime());
		}
	}

	void FixedUpdate_CAREER_ITEM()
	{
	}

	// 서로 경기가 끝났는지 체크한다.
	void UpdateAICheckGoal_CAREER()
	{
		// Only AI racers driven by a ZpVehicleRemoteController that is not the local vehicle are
		// checked here, and their lap is read from the track manager every frame.
		foreach(ZpVehicleBase vehicle in m_dicVehicles.Values)
		{
			if(vehicle != null && vehicle.IsPlayerTypeAI())
			{
				ZpVehicleRemoteController AVehicleRemote = vehicle as ZpVehicleRemoteController;
				if(AVehicleRemote != null && AVehicleRemote.IsVehicleLocal() == false)
				{
					int nPrevLapCount;
					bool bIsGoal = false;

					nPrevLapCount = AVehicleRemote.m_CurrentLap;
					AVehicleRemote.m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(AVehicleRemote.gameObject);

					bool bChanged = AVehicleRemote.m_CurrentLap != nPrevLapCount;
					// Requiring a lap change records a finish once, on the frame the lap count
					// first reaches m_TotalLaps, and not on every later frame.
					bIsGoal = bChanged &&  AVehicleRemote.m_CurrentLap == m_TotalLaps;

					// When the current leader completes a lap, the lap-count sudden-death
					// condition is advanced; the local player gets the same check in
					// UpdateLocalLapCount_CAREER.
					if(AVehicleRemote.m_RankCurrent == 1 && bChanged)
						ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.LAPCOUNT_LIMITED_SUDDENDEATH, m_dicVehicles.Count, true);
					
					if(bIsGoal)
					{
						// Post-increment: this finisher takes the current m_OfflineRank, and the
						// next finisher, AI or local, gets the value one higher.
						AVehicleRemote.m_FinalRank = m_OfflineRank++;
						AVehicleRemote.m_FinalRecord = GetRaceTime();
						AVehicleRemote.Goal();

						// An AI finishing first stops the career time display and starts the
						// retire countdown.
						if(AVehicleRemote.m_FinalRank == 1)
						{
							ZpEventListener.Broadcast("EVENT_UI_CAREER_TIMECOUNT", false, 0, ConditionType.END);
							StartRetireCount();
						}
					}
				}
			}
		}
	}

	// 로컬 차량의 랩 수도 체크한다. - 아이템 모드 게임에서만
	void UpdateLocalLapCount_CAREER()
	{
		int nPrevCheck = m_CurrentLap;

		m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(ZpGameGlobals.GetVehicleLOCAL_OBJECT());
		// Lap이 변경되었을 경우
		if(m_CurrentLap != nPrevCheck)
		{
			// #. For HACK TEST : FINAL LAP의 경우 기준 값
			float	fLapTime	= GetRaceTime() - m_Record;
			// fLapTime was computed from the old m_Record, so this update must come after it. E.g.
			// with an old m_Record of 42.5 and a race time of 80.0, fLapTime is 37.5 and m_Record
			// becomes 80.0.
			m_Record		= GetRaceTime();
            
			// 체크를 위해 함 마지막으로 체크된 lap을 체크한다.
			m_CheatLap = m_CurrentLap;
			ZpGameGlobals.GetVehicleLOCAL().m_CurrentLap = m_CurrentLap;

			// The best lap keeps the minimum: laps of 42.5 and then 37.5 leave 37.5, and a slower
			// later lap changes nothing.
			if(m_CurrentLap == 1 || m_BestLapTime > fLapTime)	// #. For HACK TEST : 처음 한번은 무조건 베스트 값으로 기록, 이후에는 기존값보다 작을 경우에만 체크
				m_BestLapTime = fLapTime;
            
			// 마지막 바퀴를 돌았을 경우
			if(m_CurrentLap == m_TotalLaps)
			{
				// A lap count equal to m_TotalLaps is the finish. The local player is marked not
				// retired and GOAL_IN is chosen next. The player also takes the next offline
				// finishing rank, with m_Record as the final time.
				SetRetired(false);

				SetNextState( GameState.GOAL_IN );
				
				ZpVehicleBase localVehicle = ZpGameGlobals.GetVehicleLOCAL();
				
				localVehicle.m_FinalRank = m_OfflineRank++;
				localVehicle.m_FinalRecord = m_Record;
			}
			else // LAP이 올랐을 경우
			{
				// bFinalLap means the lap just begun is the last one; with m_TotalLaps of 3 it is
				// true when m_CurrentLap becomes 2.
				bool bFinalLap = m_CurrentLap == (m_TotalLaps - 1);

				// Time-limited sudden death always plays the sudden-death lap cue. Lap-count
				// sudden death uses the final-lap cue only on the last lap. Otherwise the normal
				// or final-lap cue plays.
				if(ZpGameGlobals.m_ScriptSC)
				{
					if(ZpSingleton<ZpCareerManager>.instance.IsContainCondition(ConditionType.TIME_LIMITED_SUDDENDEATH))
					{
						if(ZpGameGlobals.m_ScriptSC)
							ZpGameGlobals.m_ScriptSC.PlaySuddenDeathModeLapCount();
					}
					else if(ZpSingleton<ZpCareerManager>.instance.IsContainCondition(ConditionType.LAPCOUNT_LIMITED_SUDDENDEATH))
					{
						if(bFinalLap)
							ZpGameGlobals.m_ScriptSC.PlayFinalLapCount();
						else
							ZpGameGlobals.m_ScriptSC.PlaySuddenDeathModeLapCount();
					}
					else
					{
						if(bFinalLap)
							ZpGameGlobals.m_ScriptSC.PlayFinalLapCount();
						else
							ZpGameGlobals.m_ScriptSC.PlayLapCount();
					}
				}

				// #. Trigger Object Random Position Setting
				if(m_TriggerObject)
					m_TriggerObject.ResetRandomObject();

				// The UI receives m_CurrentLap - 1, or -1 on the final lap; with 3 laps, reaching
				// lap 1 sends 0 and reaching lap 2 sends -1.
				ZpNotificationCenter.instance.PostNotification("UI_SHOW_CUR_LAP", (object)((bFinalLap == false) ? m_CurrentLap - 1 : -1));

				// 각차량의 부스터 수치를 최대치로 채운다.
				ZpEventListener.Broadcast("EVENT_CONSUME_ITEM_APPLY", ZpConsumeItems.TYPE.LAP_BOOSTER);
			}

			// This leader check runs on every lap change of the local car, including the finishing
			// one.
			if(m_CurrentRank == 1)
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.LAPCOUNT_LIMITED_SUDDENDEATH, m_dicVehicles.Count, true);

			// A full garbage collection is forced on every local lap change, the finish included.
			System.GC.Collect();
		}
	}

	IEnumerator CAMERA_TIME_CAREER_ITEM_STATE()
	{
		// The UI stays hidden and touch stays disabled while the intro camera plays.
		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		if(NeedDriftSystem())
			ZpEventListener.Broadcast("EVENT_GUI_ENABLE_DRIFT_GAUGE", true);

		// 플레이어가 항상 보게될 카메라를 설정해준다.		
		PlayStartCamera();
		
		float AStartTime = Time.realtimeSinceStartup;
		// Checked once per frame: WAITING is chosen when m_OnWaitLoadDone is false and
		// m_IsStartCameraDone is true. NextState below runs however the loop ends.
		while(m_eState == GameState.CAMERA_TIME)
		{
			if(m_OnWaitLoadDone == false && m_IsStartCameraDone == true)
			{
				SetNextState(GameState.WAITING);
				break;
			}

			yield return new WaitForEndOfFrame();
		}

		NextState();
	}

	// 카메라 이동을 위한 대기시간
	IEnumerator WAITING_CAREER_ITEM_STATE()
	{
		// 카메라 설정, 위치 이동후 특정 위치에 도착하면 각종 조건 적용 (Enable_InputXXX 등등...)
		float AFlyTime =  PlayMainCamera();
		// The wait is 10% longer than the camera flight, e.g. 2.2 s for a 2.0 s flight, so the
		// flight has ended before the tutorial or the countdown starts.
		yield return new WaitForSeconds(AFlyTime * 1.1f);

		// #. Career Tutorial Page
		if(ZpSingleton<ZpCareerManager>.instance.IsPlayingTutorial())
		{
			GameObject objPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathTutorial +"prefabTutorialPopup_CareerModePlay");
			// A destroyed Unity object compares equal to null, so this loop waits frame by frame
			// until the tutorial popup is closed and destroyed.
			while(objPopup != null)
				yield return null;

			yield return new WaitForEndOfFrame();
		}

		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		SetNextState(GameState.START_COUNT);
		NextState();
	}

	// 카운드 시작
	IEnumerator START_COUNT_CAREER_ITEM_STATE()
	{
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.START_COUNT);
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.COUNT_STARTED, ZpGameGlobals.GetVehicleLOCAL_OBJECT());
		
		m_TotalPlayer = CountVehicles();

		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_PLAYER", m_TotalPlayer);
		ZpNotificationCenter.instance.PostNotification("UI_SET_NUM_OF_LAPS", m_TotalLaps);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SHOW", null);
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_COUNTDOWN", null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", true);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_START_BOOSTER", true);

		yield return new WaitForEndOfFrame();

		BroadcastNavigationThumbnail();

		if(IsTeamMode())
			ApplyTeamColor();
		
		// The countdown does not begin until the career manager reports that the condition
		// description set is complete.
		while(ZpSingleton<ZpCareerManager>.instance.IsConditionMinimumDescSetCompleted == false)
		    yield return null;

		// 카운트 설정
		m_StateElapsedTime = 0.0f;
		while(m_eState == GameState.START_COUNT)
		{
			// The count runs down from m_StartCount + 1. With m_StartCount at 3, elapsed 0.0 to
			// 0.99 shows 4, 1.0 shows 3 and 3.0 shows 1. At 4.0 it shows 0, which selects ON_GAME.
			int ACurrentCount = m_StartCount - Mathf.FloorToInt(m_StateElapsedTime) + 1;
			ZpNotificationCenter.instance.PostNotification("UI_SET_COUNT", ACurrentCount);

            if(ZpGameGlobals.m_ScriptSC)
            {
                ZpGameGlobals.m_ScriptSC.PlayCountdown(ACurrentCount);
            }

			if(ACurrentCount < 1)
				SetNextState(GameState.ON_GAME);

			// The loop steps once per physics update, so UI_SET_COUNT and PlayCountdown receive
			// the same count several times before it changes.
			yield return new WaitForFixedUpdate();
		}

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_START_BOOSTER", false);
		// Acceleration is switched on as the countdown ends, before the ON_GAME state enables
		// steering and throttle input.
		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = true;
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ACCEL_ON, ZpGameGlobals.GetVehicleLOCAL().m_GameObj);

		// #. Clear
		if(ZpGlobals.PlayerM)
		{
			ZpGlobals.PlayerM.ResetRoomPlayers();
			ZpGlobals.PlayerM.ClearConsumeRandomItem();
		}

		SetNextState(GameState.ON_GAME);
		NextState();
	}

	IEnumerator ON_GAME_CAREER_ITEM_STATE()
	{		
		m_TimeStartRace = Time.realtimeSinceStartup;
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);

		foreach(ZpVehicleBase AVehicle in m_dicVehicles.Values)
		{
			if(AVehicle)
			{
				AVehicle.m_OnDriving = true;            
				AVehicle.ActiveSideBreak(false);
                AVehicle.rigidbody.useGravity = true;
			}
		}

		//when game start, enable input for normal    
		ZpGameGlobals.GetVehicleLOCAL().m_RigidBody.useGravity = true;
		ZpGameGlobals.GetVehicleLOCAL().EnableInputAll(true);			
		ZpGameGlobals.GetVehicleLOCAL().EnableSteer(true);				
		ZpGameGlobals.GetVehicleLOCAL().EnableThrottle(true);			
		ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnSpeedMode();

		// Career 모드에서 실행되기 때문에 Drfit 버튼을 Getset 스위치로 바꾸어준다.
		ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", true);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", true);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION", true);

		ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
		// With the time-limited sudden-death condition, the UI timer starts from the career
		// manager's condition check time.
		bool bSuddenDeath = careerMng.IsContainCondition(ConditionType.TIME_LIMITED_SUDDENDEATH);
		if(bSuddenDeath)
		{
			ZpEventListener.Broadcast("EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT",
			                          true,
			                          careerMng.GetConditionCheckTime());
		}

		while(m_eState == GameState.ON_GAME)
		{
			float ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;
			ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED", ASpeedKPH);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
			ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_CurrentLap);
			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
		}

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", false);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", false);
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION", false);
        
		ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;

		NextState();
	}

	IEnumerator GOAL_IN_CAREER_ITEM_STATE()
	{
		// GOAL_IN lasts the 0.2 s ceremony delay plus these 2.0 s before the UI is hidden.
		float ConstStateGoalinTime = 2.0f;

		// m_Record is refreshed to the race time at goal entry, and that value is shown as the
		// final time.
		m_Record = GetRaceTime();
		
		SetRetired(false);
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
		ZpInGame_BGM_Controll.PlayGoal();

		ZpEventListener.Broadcast("EVENT_UI_CAREER_TIMECOUNT", false, ConditionType.END);
		ZpEventListener.Broadcast("EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT", false, 0);

		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", -1);
		ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_TotalLaps - 1);

		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();

		ZpSingleton<ZpCareerManager>.instance.HideAllHighLightPointObj();
		
		yield return new WaitForSeconds(0.2f);

		if(m_IsRetired == false)
		{
			// In team mode the ceremony is a win at rank 1 when the local team matches the team of
			// the rank-1 vehicle, otherwise a loss at rank 4. In solo mode only rank 1 is a win.
			if(IsTeamMode())
			{
				bool bTeamWin = ZpGameGlobals.GetVehicleLOCAL().m_Team == GetVehicleFromRank(1).m_Team;
				GoalCeremony(bTeamWin, bTeamWin ? 1 : 4);
			}
			else
			{
				GoalCeremony(m_CurrentRank == 1, m_CurrentRank);
			}
		}

		// Results are reported only for a completed race: the time and rank conditions, the
		// tutorial condition, the career result and, when online, the race-end packet.
		if(m_IsNotCompletedRace == false)
		{
			ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;

			int nFinalRank = ZpGameGlobals.GetVehicleLOCAL().m_FinalRank;
			float fRecord = m_IsRetired ? (GetVehicleFromRank(1).m_FinalRank) : ZpGameGlobals.GetVehicleLOCAL().m_FinalRecord;
		
			careerMng.UpdateConditionData (ConditionType.TIME_LIMITED, fRecord, true);
			careerMng.UpdateConditionData (ConditionType.RANK, nFinalRank, true);

			if(ZpSingleton<ZpCareerManager>.instance.IsPlayedTutorial())
				careerMng.UpdateConditionData(ConditionType.TUTORIAL, nFinalRank, true);
			
			careerMng.UpdateCareerResult ( fRecord );
		
			if(ZpGlobals.UsingNetwork)
			{
				// The reward flag is cleared before sending, so RECORD_TIME waits until
				// NET_CAREER_RECEIVE_REWARDINFO sets it again.
				m_bReceiveRewardItem = false;
				
				// 네트워크를 통해 유저의 결과값을 전송한다. 다른 유저들의 결과 값과의 차이를 보여주기 위함.
				ZpGlobals.Network.SendTCP_CareerModeRaceEndResult( careerMng.CurrentPlayEpisodStage,
				                                                  careerMng.GetCurrentCareerResultCompletedList(false),
				                                                  nFinalRank,
				                                                  fRecord,
				                                                  null );
            }
	    }
		
		yield return new WaitForSeconds(ConstStateGoalinTime);
        
		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

		// In multiplayer the state is left as it is, and the coroutine waits until m_eState leaves
		// GOAL_IN. Single player chooses ENDING itself.
		if(ZpGameGlobals.OnMultiPlay())
		{
			while(m_eState == GameState.GOAL_IN)
			{
				yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
			}
		}
		else
			SetNextState(GameState.ENDING);

		NextState();
	}

	IEnumerator ENDING_CAREER_ITEM_STATE()
	{
		ZpEventListener.Broadcast("EVENT_UI_CAREER_TIMECOUNT", false, 0, ConditionType.END);
		ZpEventListener.Broadcast("EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT", false, 0);

		ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();
		ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
        
		ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);	
		ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
		
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ENDING);
        
		ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
		ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);

		// Every AI racer that is not the local vehicle is sent Goal, whether or not it has crossed
		// the line.
		foreach (ZpVehicleBase AVehicle in m_dicVehicles.Values)
		{
			ZpVehicleRemoteController AVehicleAI = AVehicle as ZpVehicleRemoteController;
			if( AVehicleAI == null || AVehicleAI.IsPlayerTypeAI() == false || AVehicleAI.IsVehicleLocal() == true )
				continue;

			if (AVehicleAI)
			{
				AVehicleAI.Goal();
			}
		}

		// #. Tutorial Display
		int nFinalRank = ZpGameGlobals.GetVehicleLOCAL().m_FinalRank;
		ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
		if(careerMng.IsPlayedTutorial())
			careerMng.UpdateConditionData(ConditionType.TUTORIAL, nFinalRank, true);

		yield return new WaitForSeconds(0.5f);
		DestroyItemBox();

		ZpSingleton<ZpCareerManager>.instance.RemoveAllHighLightPointObj();
		
		ZpNotificationCenter.instance.PostNotification("UI_SHOW_RACEOVER", m_IsRetired);  // 게임종료 표시
		ZpInGame_BGM_Controll.RaceOver(m_IsRetired);

		if(ZpGameGlobals.m_ScriptSC)
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_IsRetired ? SOUND_FX.SYSV_INGAME_RESULT_LOSE : SOUND_FX.SYSV_INGAME_RESULT_WIN);

		// A retired player in a completed race fails all conditions, except in the tutorial, and a
		// GOAL notice with -1 is sent. Outside both sudden-death conditions a record is still
		// reported.
		if(m_IsNotCompletedRace == false)
		{
			if(m_IsRetired)
			{
				bool bTutorial = ZpSingleton<ZpCareerManager>.instance.IsPlayedTutorial();

				if(bTutorial == false)
					careerMng.SetFailedAllCondition();
				
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GOAL, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), -1);

				if(careerMng.IsContainCondition(ConditionType.TIME_LIMITED_SUDDENDEATH) == false
				   && careerMng.IsContainCondition(ConditionType.LAPCOUNT_LIMITED_SUDDENDEATH) == false)
				{
					float fRecord = ZpGameGlobals.GetVehicleLOCAL().m_FinalRecord;

					// A local car that never reached the goal gets its current rank and an
					// estimated time. That time is the race time plus Mathf.Lerp from
					// m_ConstRetireCount to 0, with t equal to m_DistanceToGoal over the total
					// distance, clamped to 0..1. E.g. count 10, distance 250 of 1000, race time
					// 120: record 127.5.
					if( ZpGameGlobals.GetVehicleLOCAL().IsGoal() == false)
					{
						ZpGameGlobals.GetVehicleLOCAL().m_FinalRank = ZpGameGlobals.GetVehicleLOCAL().m_RankCurrent;
						fRecord = GetRaceTime() + Mathf.Lerp(m_ConstRetireCount, 0.0f, ZpGameGlobals.GetVehicleLOCAL().m_DistanceToGoal / ZpGameGlobals.m_ScriptGM.m_TotalDistance);    
						ZpGameGlobals.GetVehicleLOCAL().m_FinalRecord = fRecord;
					}

					careerMng.UpdateCareerResult(fRecord);

					if(ZpGlobals.UsingNetwork)
					{       					
						m_bReceiveRewardItem = false;
						ZpGlobals.Network.SendTCP_CareerModeRaceEndResult( 
						             careerMng.CurrentPlayEpisodStage,
						             careerMng.GetCurrentCareerResultCompletedList(!bTutorial),
						             nFinalRank, fRecord,
						             null);
					}
				}
			}
		}
		
		// An incomplete race waits a fixed 5 s, while a completed one waits m_StateEndRaceTime.
		if(m_IsNotCompletedRace)	// Retired : 재도전 유무 판단이 필요한 경우
		{
			yield return new WaitForSeconds(5.0f);
		}
		else
			yield return new WaitForSeconds(m_StateEndRaceTime);
		
		// Retried unit
		if(m_IsNotCompletedRace)
		{
			// Online, the restart goes through the server with RetryGameStart as the callback;
			// offline, RetryGameStart runs at once.
			if(ZpGameGlobals.GetIsRetryPlay())
			{
				if( ZpGlobals.UsingNetwork )
				{
					// #. 시작 초기화
					ZpGlobals.Network.SendTCP_ReStartCareerGame( 
					            careerMng.CurrentPlayEpisodStage,
					            RetryGameStart);
				}
				else
				{
					RetryGameStart();
				}
			}
			else
			{
				// Declining a retry sends a result with rank 0 and record 0, then returns to the
				// career map unless m_Disconnected is set.
				if(ZpGlobals.UsingNetwork)
				{
					ZpGlobals.Network.SendTCP_CareerModeRaceEndResult( 
					             careerMng.CurrentPlayEpisodStage,
					             careerMng.GetCurrentCareerResultCompletedList(true),
					             0, 0.0f,
					             null);
				}

				if(!m_Disconnected){
					// 게임 종류 후 맵으로 다시 돌아간다
					EnterSceneFromGame(ZpSceneManager.RMScene.CAREER_MODE);
				}
			}
		}
		else
		{
			SetNextState(GameState.RECORD_TIME);
			NextState();			
		}
	}

	IEnumerator RECORD_TIME_CAREER_ITEM_STATE()
	{
		ZpEventListener.Broadcast("EVENT_UI_CAREER_CONDITIONINFO_HIDE");	// #. Condition Info Hide

		// 리워드 아이템 획득 결과 전송
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.RECORD_TIME);
		
		// #. 네트워크 상태이면 확률 처리는 서버로부터 응답이 도착할 때 까지 대기 처리
		if(m_Disconnected == false)
		{
			// While connected, this waits frame by frame until the reward info arrives or
			// CheckNetwork returns true; with m_Disconnected set, the wait is skipped.
			while( m_bReceiveRewardItem == false )
			{
				if( CheckNetwork() )
					break;            
				
				yield return new WaitForEndOfFrame();
			}
		}
		
		WriteRaceResults();
		yield return null;
		
		// The result screen comes up when IsHackCondition is false or the player retired;
		// otherwise SaveHackCountAndShutdown runs instead.
		if( IsHackCondition() == false || m_IsRetired == true )
		{
			// 복귀 옵션 체크
			CheckShowResult();
		}
		else
		{
			SaveHackCountAndShutdown();
		}
	}

	void NET_CAREER_RECEIVE_REWARDINFO()
	{
		// The method name equals NETEVENT.NET_CAREER_RECEIVE_REWARDINFO.ToString(), the event
		// registered in Start_CAREER, and setting the flag ends the wait in RECORD_TIME.
		m_bReceiveRewardItem = true;
	}

	void TimeLimitedSuddenDeathConditionFailed()
	{
		// SetRetired(true) runs before the rank check; a vehicle is removed only when the last
		// entry of the rank list is the local vehicle.
		SetRetired(true);

		ArrayList rankList;
		TakeCurrentRankList(out rankList);
		ZpVehicleBase rankedVehicle = rankList[rankList.Count - 1] as ZpVehicleBase;
		if(rankedVehicle != null && rankedVehicle.IsVehicleLocal())
		{
			// Removing by m_PlayerSlot takes the car out of m_dicVehicles, so later rank, count
			// and AI-goal checks no longer see it. CoroutineRemovePlayerSuddenDeath is then
			// started with it.
			m_dicVehicles.Remove(rankedVehicle.m_PlayerSlot);
			rankedVehicle.RaceEndState();

			ZpEventListener.Broadcast("EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT", false, 0);

			StartCoroutine("CoroutineRemovePlayerSuddenDeath", rankedVehicle);
		}
	}

	void RemoveLastRankAI()
	{
		ArrayList rankList;
		TakeCurrentRankList(out rankList);
		ZpVehicleBase rankedVehicle = rankList[rankList.Count - 1] as ZpVehicleBase;
		if(rankedVehicle != null && rankedVehicle.IsPlayerTypeAI())
		{
			m_dicVehicles.Remove(rankedVehicle.m_PlayerSlot);
			rankedVehicle.RaceEndState();

			ZpEventListener.Broadcast("RemoveBackAlertUI", rankedVehicle.m_PlayerSlot);

			// When only one racer remains, e.g. after three removals from a field of four, the
			// sudden-death timer UI is stopped.
			if(m_dicVehicles.Count == 1)
				ZpEventListener.Broadcast("EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT", false, 0);

			StartCoroutine("CoroutineRemovePlayerSuddenDeath", rankedVehicle);
		}
	}
}
