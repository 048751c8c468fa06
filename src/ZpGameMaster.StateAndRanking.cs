/*
 * Runs the race session's bookkeeping: pause and auto-drive toggles, per-frame vehicle network
 * sync, the reflection-driven state machine, start-point lookup, ranking, result and reward
 * broadcasts, cameras, and vehicle lookups over m_dicVehicles. NextState turns m_eState into a
 * coroutine name and starts it, so SetNextState only records the next state and the running
 * coroutine moves on to it. TakeCurrentRankList fills the shared m_ArrayVehicleSORT, which
 * UpdateVehicleRank, WriteRaceResults and GetCurrentRankList all read, so a reorder by one caller
 * is seen by the others. WriteRaceResults sets m_RecordError, which IsHackCondition then compares
 * with a threshold.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Reflection;

public partial class ZpGameMaster : ZpGM
{
	//일시정지
	private void OnPause(bool isPause)
	{
		// Pausing is only allowed in single modes, which include career tracks that are not
		// ITEMTEAM.
		if(!IsSingleMode()) return ;
		
		// Repeating the current state does nothing, so a second pause call cannot reset
		// m_PauseStartTime.
		if(m_IsPause == isPause) return ;
		
		m_IsPause = !m_IsPause;
		
		if(m_IsPause)
		{
			Time.timeScale = 0;
			// realtimeSinceStartup keeps running while timeScale is 0, so it measures wall-clock
			// pause length.
			m_PauseStartTime = Time.realtimeSinceStartup;
			
			if(ZpGlobals.UsingNetwork)
				ZpGlobals.Network.SendTCP_PauseGame();			
		}
		else 
		{
			Time.timeScale = 1;
			
			// Adds the pause length to the running total; pausing at 100.0s and resuming at 112.5s
			// adds 12.5. The retire countdown subtracts this total.
			m_PausedTime += (Time.realtimeSinceStartup - m_PauseStartTime);
			
			if(ZpGlobals.UsingNetwork)
				ZpGlobals.Network.SendTCP_ResumeGame(m_PausedTime);	
		}
		
		// remote vehicle 도 연출이 정지되도록...
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			if(vc != null)
				vc.SetPause(m_IsPause);
		}
	}
	public bool IsPause()	{ return m_IsPause;}
	
	public void OnAuto(bool isAuto)
	{
		// Only career races can toggle auto-drive.
		if(m_GameMode != SolleNixMode.CAREER) return ; 
		
		// Each call flips the current flag.
		if(m_IsAuto)
			m_IsAuto = false; //그땐 꺼주고
		else
			m_IsAuto = true; //그땐 켜주고
		
		if(m_IsAuto)
		{
			ZpVehicleRemoteController VRCtrlr = ZpGameGlobals.GetVehicleLOCAL() as ZpVehicleRemoteController;
			
			// The cast assumes the local vehicle is a ZpVehicleRemoteController; the AI or local
			// controller is chosen to match the new flag.
			VRCtrlr.ChangeAutoAI();
			
			ZpNotificationCenter.instance.PostNotification("UI_SHOW_AUTO_DRIVE", true);
		}
		else	
		{
			ZpVehicleRemoteController VRCtrlr = ZpGameGlobals.GetVehicleLOCAL() as ZpVehicleRemoteController;
			VRCtrlr.ChangeLocal();
			ZpNotificationCenter.instance.PostNotification("UI_HIDE_AUTO_DRIVE", true);
		}
	}
	public bool IsAuto(){ return m_IsAuto; }
	public bool GetIsAuto(){ return m_IsAuto; }
	public void SetIsNotCompletedRace(bool _bFinish)
	{
		m_IsNotCompletedRace = _bFinish;
	}
	
	// 차량 동기화
	private void SendVehicleSync()
	{
		// Gather appends, so the list is cleared at the end to keep vehicles from piling up
		// between calls.
		GatherVehiclesLocalSimulate(ref m_ListLocalSimulate);
		
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			// For every remotely simulated vehicle, each locally simulated vehicle's sync
			// component sends its state to it at a rate chosen per receiver.
			if(vc && vc.IsLocalSimulate() == false)
			{
				foreach(ZpVehicleBase localsim_vc in m_ListLocalSimulate)
				{
					ZpVehicleSync sync_local = localsim_vc.GetComponent<ZpVehicleSync>();
	
					if(sync_local)
					{
						float fSendRate = sync_local.GetSendRate(vc);
						sync_local.TransmitPacket(vc, fSendRate);
					}
				}
			}
		}
			
		m_ListLocalSimulate.Clear();	
	}
	
	private void ReceiveVehicleSync()
	{
		// Only vehicles not simulated here get their transforms updated from received sync data.
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			if(vc && vc.IsLocalSimulate() == false)
			{
				ZpVehicleSync sync = vc.gameObject.GetComponent<ZpVehicleSync>();
				if(sync)
					sync.UpdateRemoteTransform();	
			}
		}
	}
	
	//////////////////////////////////// State 관련 ////////////////////////////////////////
	private void NextState()
	{
		// Listeners receive the bare state name, before the mode postfix and "_STATE" are
		// appended.
		string stateText = m_eState.ToString();
		ZpEventListener.Broadcast("ChangeGameState", stateText);
		
		if(m_ModePostfix != null)
			stateText = stateText + "_" + m_ModePostfix;
		
		stateText += "_STATE";
		
		m_StateElapsedTime = 0.0f;
		
		// With state ON_GAME and postfix "X" the lookup is "ON_GAME_X_STATE"; a private instance
		// method of exactly that name returning IEnumerator must exist.
		MethodInfo info = this.GetType().GetMethod(stateText, BindingFlags.NonPublic | BindingFlags.Instance);
		StartCoroutine((IEnumerator)info.Invoke(this, null));
	}

	/// <summary>
	/// Race states in their running order; code compares them by number, and the STATE_ACTIVATED
	/// notifies carry them as ints (WAITING 2, START_COUNT 3, ON_GAME 4, ENDING 7, RECORD_TIME 8).
	/// NextState runs the coroutine named after the state.
	/// </summary>
	public enum GameState
	{
		NONE = 0,
		CAMERA_TIME,
		WAITING,
		START_COUNT,
		ON_GAME,
		GOAL_IN,
		ENDING = 7,
		RECORD_TIME,
		/// <summary>
		/// END is 9 because ENDING is pinned to 7; IsEngineSoundPlayCondition and
		/// TakeCurrentRankList compare states by these numbers.
		/// </summary>
		END,
	}

	/// <summary>
	/// Only records the state; nothing starts until the running state coroutine calls NextState.
	/// </summary>
	protected void SetNextState(GameState InNext)	{ m_eState = InNext; }
	
	
	// None
	IEnumerator NONE_STATE()
	{
		// The loop runs once: it sets CAMERA_TIME, yields a frame, then NextState starts
		// CAMERA_TIME_STATE.
		yield return new WaitForFixedUpdate();
		
		while(m_eState == GameState.NONE)
		{
			SetNextState(GameState.CAMERA_TIME);
			yield return 0;
		}
				
		NextState();
	}
	
	//////////////////////////////////// State 관련 ////////////////////////////////////////
	
	private void FindStartPoints()
	{
		// Start Points
		obj_career_startpoint = GameObject.Find(m_NameStartPoints + "/CareerStartPoint");		
		// GameObject.Find returns only active objects, so hiding CareerStartPoint here also hides
		// it from later path lookups.
		if(obj_career_startpoint != null)
			obj_career_startpoint.SetActive(false);
		
		obj_startpoint = GameObject.Find(m_NameStartPoints + "/StartPoint");
		string objstartpointName = (m_NameStartPoints + "/StartPoint");
		
		if(obj_startpoint == null)
		{
			// Falls back to treating the root object itself as the start point container.
			obj_startpoint = GameObject.Find(m_NameStartPoints);
			objstartpointName = (m_NameStartPoints);
		}
		
		if(obj_startpoint)
		{
			m_ListStartPoint = new List<Transform>();
			for(int i = 0; i < obj_startpoint.transform.childCount; ++i)
			{
				// Children are looked up by name, m_NameAStartPoint plus index 0 to childCount-1;
				// any index without a match is skipped, so the list may be shorter than
				// childCount.
				string objStartPointNameNumber = objstartpointName + "/" + m_NameAStartPoint + i;
				GameObject obj_startPoint_Number = GameObject.Find(objStartPointNameNumber);
				
				if(obj_startPoint_Number)
					m_ListStartPoint.Add(obj_startPoint_Number.transform);
			}
		}
		else
		{
			ZpLog.Error(ZpLog.E_Category.None, "Cannot find [Start Points] Game Object!!! You must have " + m_NameStartPoints);
		}
	}
	
	private void FindStartPointsForCareer()
	{
		string objstartpointName = string.Empty;
		// A career-specific container, when present, replaces the regular StartPoint, which is
		// hidden.
		if(GameObject.Find(m_NameStartPoints + "/CareerStartPoint") != null)
		{
			obj_startpoint = GameObject.Find(m_NameStartPoints + "/StartPoint");
			obj_startpoint.SetActive(false);
			
			// Start Points
			obj_career_startpoint = GameObject.Find(m_NameStartPoints + "/CareerStartPoint");	
			// The trailing slash is part of the prefix, so child names are appended directly.
			objstartpointName = (m_NameStartPoints + "/CareerStartPoint" + "/");
		}
		else 
		{
			obj_career_startpoint = GameObject.Find(m_NameStartPoints + "/StartPoint");	
			objstartpointName = (m_NameStartPoints + "/StartPoint" + "/");
		}
			
		if(obj_career_startpoint != null)
		{
			m_ListStartPoint = new List<Transform>();
			for(int i = 0; i < obj_career_startpoint.transform.childCount; ++i)
			{
				string objStartPointNameNumber = objstartpointName + m_NameAStartPoint + i;
				GameObject obj_startPoint_Number = GameObject.Find(objStartPointNameNumber);
				
				if(obj_startPoint_Number)
					m_ListStartPoint.Add(obj_startPoint_Number.transform);
			}
		}
		else
		{
			ZpLog.Error(ZpLog.E_Category.None, "Cannot find [Start Points] Game Object!!! You must have " + m_NameStartPoints);
		}
	}
	
	private void UpdateVehicleRank()
	{
		// Ranks are recomputed only after m_RankDisplayUpdateTime seconds have built up in
		// m_DeltaTimeforRankDisplay.
		if(m_DeltaTimeforRankDisplay > m_RankDisplayUpdateTime)
		{
			ArrayList vehicleList;
			TakeCurrentRankList(out vehicleList);
			
			int rank = 0;
			int rank_local = 0;
			int rank_finish = 0;
			
			for(int i=0; i<vehicleList.Count; ++i)
			{
				// For a sorted list A (finished), B, C (local): m_RankCurrent becomes 1, 2, 3;
				// m_RankOnRace becomes MaxValue, 1, 2; m_CurrentRank becomes 3.
				ZpVehicleBase vehicle = (ZpVehicleBase)vehicleList[i];

				// Local Vehicle 등위 Check
				if(vehicle.IsVehicleLocal())
					rank_local = rank;
				
				// Update Vehicle Rank
				vehicle.m_RankCurrent = (rank + 1);
				++rank;
				
				// m_FinalRank still at int.MaxValue means not finished; only those vehicles get a
				// place among racers still running.
				if(vehicle.m_FinalRank == int.MaxValue)
				{
					vehicle.m_RankOnRace = rank_finish + 1;
					++rank_finish;
				}
				else
				{
					vehicle.m_RankOnRace = int.MaxValue;
				}
			}
						
			// Update Current Rank
			int rank_current = rank_local + 1;
			
			// The career condition is fed only while racing and after the race start time is set.
			if(IsGameState(GameState.ON_GAME) && m_TimeStartRace > 0 && ZpCareerManager.IsCareerModeGame())
			{
				// Career Mode Condition Update
                ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(
					ConditionType.REMAIN_RANK_IN_SECOND, rank_current, false);
			}
			
			m_CurrentRank = rank_current;
			
			// Update Total Player
			m_TotalPlayer = CountVehicles();
			
			UpdateDiatanceFromTop(vehicleList);
			UpdateDiatanceFromLocalVehicle(vehicleList);
			
			m_DeltaTimeforRankDisplay = 0.0f;
			
			vehicleList = null;
		}
		
		m_DeltaTimeforRankDisplay += Time.deltaTime;	
	}

	private void UpdateDiatanceFromLocalVehicle(ArrayList InArrayVehicle)
	{
		foreach(ZpVehicleBase vehicle in InArrayVehicle)
		{
			if(vehicle && !vehicle.IsVehicleLocal())
			{
				// Straight-line world distance to the local vehicle, not distance along the track.
				vehicle.m_DistanceFromLocalVehicle = 
					Vector3.Distance(vehicle.transform.position, ZpGameGlobals.GetVehicleLOCAL().transform.position);
			}
		}
	}
	
	private void UpdateDiatanceFromTop(ArrayList InArrayVehicle)
	{
		// prevRank is set only once, so every vehicle is measured against the leader, the first
		// non-null entry.
		ZpVehicleBase prevRank = null;
		
		foreach(ZpVehicleBase vc in InArrayVehicle)
		{
			if(vc == false)
			{
			}
			else if(prevRank == false)
			{
				prevRank = vc;
				vc.m_DistanceFromTop = 0.0f;
			}
			else
			{
				int distLap = prevRank.m_CurrentLap - vc.m_CurrentLap;
				
                float lastDist = prevRank.m_CurrentDistance - vc.m_CurrentDistance;
				// Leader at lap 3, 120 units in, and a car at lap 2, 400 units in, with
				// m_LapDistance 1000, give 1000*1 + (120-400) = 720.
				vc.m_DistanceFromTop = (m_LapDistance * distLap) + lastDist;
			}		
		}
	}
	
	
	///////////////////////////////////////////////////////////////////////////////////////
		
	
	// 리타이어
	public void StartRetireCount()
	{
		// In career the countdown starts only if the career manager reports a retirement; other
		// modes always start it.
		if(IsGameMode(SolleNixMode.CAREER))
		{
			if(ZpSingleton<ZpCareerManager>.instance.IsRetired())
			{
				// Starting by name lets StopCoroutine by the same name cancel a running countdown,
				// so each call restarts it from m_ConstRetireCount.
				StopCoroutine("CoroutineRetireCount");
				StartCoroutine("CoroutineRetireCount", m_ConstRetireCount);
			}
		}
		else
		{
			StopCoroutine("CoroutineRetireCount");
			StartCoroutine("CoroutineRetireCount", m_ConstRetireCount);
		}
	}
	
	public void EndRace()
	{	
		// Cancels any pending retire countdown so it cannot set ENDING a second time.
		StopCoroutine("CoroutineRetireCount");

		SetNextState(GameState.ENDING);
	}
	
	
	// 차량 카운트
	public int CountVehicles() { return m_dicVehicles.Count; }

	// State에 따른 Play Sound
	public bool IsEngineSoundPlayCondition()
	{
		// True for every state before END.
		return (int)m_eState < (int)GameState.END;
	}
	
	public bool IsGameState(GameState InState)	{ return (InState == m_eState); }

	public GameState GetGameState() {	return m_eState; }


	public bool IsOnGame() {	return m_eState == GameState.ON_GAME; }

	
	public bool NeedDriftSystem()
	{
		if(m_GameMode == SolleNixMode.CAREER)
		{
            // In career the track's own mode decides; otherwise the session mode does.
            CareerTrack r_CareerTrack = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track;
			
			bool bIsSpeed			= r_CareerTrack.IsGameMode(CareerGameMode.SPEED);
			bool bIsGrandPrixSpeed	= r_CareerTrack.IsGameMode(CareerGameMode.GRANDPRIX_SPEED);
			
			return (bIsSpeed || bIsGrandPrixSpeed);
		}
		else
		{
			return (m_GameMode == SolleNixMode.SPEED || 
				m_GameMode == SolleNixMode.LEAGUE_SPEED ||
				m_GameMode == SolleNixMode.GRANDPRIX_SPEED || 
				m_GameMode == SolleNixMode.TIMEATTACK);
		}
	}
	
	public bool NeedRaceItemSystem()
	{
		if(m_GameMode == SolleNixMode.CAREER)
		{
            CareerTrack r_CareerTrack = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track;
			
			bool bIsItem			= r_CareerTrack.IsGameMode(CareerGameMode.ITEM);
			bool bIsGrandPrixItem	= r_CareerTrack.IsGameMode(CareerGameMode.GRANDPRIX_ITEM);
			bool bIsItemTeam		= r_CareerTrack.IsGameMode(CareerGameMode.ITEMTEAM);
			
			return (bIsItem || bIsGrandPrixItem || bIsItemTeam);
		}
		else
		{
			return (m_GameMode == SolleNixMode.ITEM ||
				m_GameMode == SolleNixMode.ITEMTEAM ||
				m_GameMode == SolleNixMode.LEAGUE_ITEM ||
				m_GameMode == SolleNixMode.GRANDPRIX_ITEM ||
				m_GameMode == SolleNixMode.PRACTICE ||
				m_GameMode == SolleNixMode.STANDALONE ||
				m_GameMode == SolleNixMode.TUTORIAL);	
		}
	}

	public bool IsTeamMode()
	{
		if(m_GameMode == SolleNixMode.CAREER)
		{
			bool bIsItemTeam = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.IsGameMode(CareerGameMode.ITEMTEAM);
			return bIsItemTeam;
		}
		else
		{
			return (m_GameMode == SolleNixMode.ITEMTEAM);
		}
	}

	public bool IsSingleMode()
	{
		if(m_GameMode == SolleNixMode.CAREER)
		{
			// A career race counts as single unless its track is ITEMTEAM.
			bool bIsItemTeam = ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo.track.IsGameMode(CareerGameMode.ITEMTEAM);
			return (bIsItemTeam == false); // Team이 아닐 때, CareerModeSingle로 인식.
		}
		else
		{
			return (m_GameMode == SolleNixMode.TIMEATTACK || 
				m_GameMode == SolleNixMode.PRACTICE ||
				m_GameMode == SolleNixMode.STANDALONE);
		}
	}
	
	public bool IsQuickMode()	{ return (m_GameMode == SolleNixMode.PRACTICE); }

	public SolleNixMode GetGameMode() { return m_GameMode; }

	public bool IsGameMode(SolleNixMode InMode)
	{
		return (m_GameMode == InMode);
	}

	public bool GetStartupBoosterRatio(float InCheckTime, float InExcellentTime, float InExcellentBonus, out float OutBoostRatio)
	{
		// The start signal offset is clamped to plus or minus InCheckTime and made positive.
		float fRealStartTime = Mathf.Abs(Mathf.Clamp(m_StartSignalTime, -InCheckTime, InCheckTime));
		bool bIsExcellent = (fRealStartTime < InExcellentTime);
		// With InCheckTime 1 and InExcellentTime 0.1, an offset of -0.3 becomes 0.3, not
		// excellent, so the ratio is m_fMaxMulDurationForFailedStartBooster minus 0.09; an offset
		// of 2 clamps to 1 and subtracts 1.
		OutBoostRatio = bIsExcellent ? InExcellentBonus : m_fMaxMulDurationForFailedStartBooster - (fRealStartTime * fRealStartTime);
		return bIsExcellent;
	}
	
	/// <summary>
	/// 게임 결과를 기록한다.
	/// </summary>
	public void WriteRaceResults()
	{
		ArrayList listVehicle = null;;
		// listVehicle is the shared m_ArrayVehicleSORT, so the team reordering below also changes
		// what GetCurrentRankList returns.
		TakeCurrentRankList(out listVehicle);
		
		if(IsTeamMode() && listVehicle.Count > 0)
		{
			// In team mode the list is rebuilt in this order: first finisher, that finisher's
			// teammates in rank order, then every vehicle from the other team.
			ArrayList listOrigin = new ArrayList(listVehicle);
			
			//우승팀 리스트 ( 팀순으로 리스팅 루틴이 아니라 이미 맞춰 져 들어옴.)
			listVehicle.Clear();
			ZpVehicleBase firstGoalVehicle = listOrigin[0] as ZpVehicleBase;
			listVehicle.Add(firstGoalVehicle);
			
			if(firstGoalVehicle)
			{
				foreach(ZpVehicleBase vehicle in listOrigin)
				{
					if(vehicle.m_PlayerSlot == firstGoalVehicle.m_PlayerSlot)
						continue;
		
					if(vehicle.m_Team == firstGoalVehicle.m_Team)
						listVehicle.Add(vehicle);
				}
				
				foreach(ZpVehicleBase vehicle in listOrigin)
				{
					if(vehicle.m_Team != firstGoalVehicle.m_Team)
						listVehicle.Add(vehicle);
				}
			}
		}
		
		// Career Mode Event
		bool bIsCareerMode = IsGameMode(SolleNixMode.CAREER);
		if(bIsCareerMode)
		{
			// 마지막 기록 
			ZpEventListener.Broadcast("EVENT_RACE_RESULT", m_Record, m_IsRetired);
		}
				
		bool IsLocal = false;

		// GoalRank is the zero-based position in the list, including retired vehicles.
		int GoalRank = 0;
		float LastRecord; 
		foreach(ZpVehicleBase vehicle in listVehicle)
		{
			LastRecord = vehicle.m_FinalRecord;
			
			bool IsRetired = false;
			// A final rank of 255 or more or an infinite record counts as retired.
			int retiredRank = 255;
			if(vehicle.m_FinalRank >= retiredRank || LastRecord == Mathf.Infinity)
				IsRetired = true;
			
			// 싱글모드일 때, VehicleTable 결과를 기록
			if(bIsCareerMode == false)
			{
				string name = vehicle.m_NickName;
				ZpEventListener.Broadcast("EVENT_RACE_RESULT", GoalRank, name, LastRecord, IsRetired, vehicle.IsVehicleLocal(), vehicle.m_PlayerSlot, vehicle.m_Team);
			}
						
			if(vehicle.IsVehicleLocal() == true)
			{
				IsLocal = true;
				
				int realrank = 0;
				// In team mode the reward rank is 1 for the winning team and 4 for the other,
				// whatever the finishing order.
				if(IsTeamMode())  realrank = m_TeamWin == vehicle.m_Team ? 1 : 4;
				else realrank = GoalRank + 1;
				
				// Reward 계산
				ZpEventListener.Broadcast(
					"EVENT_RACE_REWARD",
					vehicle.m_RewardGold,
					vehicle.m_RewardGoldBonus,
					vehicle.m_RewardPoint,
					vehicle.m_RewardPointBonus,
					vehicle.m_RewardLeaguePoint,
					vehicle.m_RewardLeaguePointBonus,
					vehicle.m_RewardExp,
					IsRetired ? 255 : realrank,
					LastRecord,
					m_Record,
					vehicle.m_WinStrait,
					vehicle.m_CharPropertyLock);
				
				m_RecordServer = LastRecord;
				// The difference between the locally measured record and the server's final
				// record; IsHackCondition tests it.
				m_RecordError = m_Record - m_RecordServer;
				
				// 캐릭터정보->차량에 변경된 결과가 있을 경우 UI에 변경사항을 알려줘야 한다.
				ZpEventListener.Broadcast(
					"EVENT_RACE_REAWRD_CHAR",
					vehicle.m_RewardCharLevel,
					vehicle.m_RewardCharLevelPrev,
					vehicle.m_RewardCharExp,
					vehicle.m_RewardCharExpPrev,
					vehicle.m_CharPropertyLock);
			}
			
			++GoalRank;
		}
		
		// 싱글모드 등위가 없을 때 확인(-> 리타이어 등등)
		if(IsLocal == false)
		{
			ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleLOCAL();
			
			LastRecord = vehicle.m_FinalRecord;
			bool IsRetired = false;
			// This path treats the vehicle as retired from the final rank alone.
			if(vehicle.m_FinalRank >= 255)
				IsRetired = true;
			
			int realrank = 0;
			if(IsTeamMode())  realrank = m_TeamWin == vehicle.m_Team ? 1 : 4;
			else realrank = GoalRank + 1;
			
			// Reward 계산
			ZpEventListener.Broadcast(
				"EVENT_RACE_REWARD",
				vehicle.m_RewardGold,
				vehicle.m_RewardGoldBonus,
				vehicle.m_RewardPoint,
				vehicle.m_RewardPointBonus,
				vehicle.m_RewardLeaguePoint,
				vehicle.m_RewardLeaguePointBonus,
				vehicle.m_RewardExp,
				IsRetired ? 255 : realrank,
				LastRecord,
				m_Record,
				vehicle.m_WinStrait,
				vehicle.m_CharPropertyLock);
			
			m_RecordServer = LastRecord;
			m_RecordError = m_Record - m_RecordServer;
			
			// 캐릭터정보->차량에 변경된 결과가 있을 경우 UI에 변경사항을 알려줘야 한다.
			ZpEventListener.Broadcast(
				"EVENT_RACE_REAWRD_CHAR",
				vehicle.m_RewardCharLevel,
				vehicle.m_RewardCharLevelPrev,
				vehicle.m_RewardCharExp,
				vehicle.m_RewardCharExpPrev,
				vehicle.m_CharPropertyLock);
		}	
	}
	
	private bool IsHackCondition()
	{
		// The check can be turned off entirely by an asset-manager flag.
		if(!ZpGlobals.AssetM.m_CheckSpeedHack)
			return false;
		
		return (m_RecordError > ZpAssetManager.m_SpeedHackError);
	}
	
	private void SaveHackCountAndShutdown()
	{
		// The count is kept in PlayerPrefs, so it survives restarts; the first detection shows the
		// level 1 warning, later ones level 2.
		int cheatingCount = PlayerPrefs.GetInt("__CHECK_SPEED_HACK_COUNT", 0);
		
		// save
		PlayerPrefs.SetInt("__CHECK_SPEED_HACK_COUNT", cheatingCount + 1);
		PlayerPrefs.Save();
		
		string warningMessage = cheatingCount < 1 ?
			ZpGlobalText.Instance.GetString("HackSpeedWarningLevel1") :
			ZpGlobalText.Instance.GetString("HackSpeedWarningLevel2");
		
		// The dialog cannot be closed, and its delegate quits the application.
		ZpGlobals.GlobalGUI.CreateDialog(
			ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
			ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
			warningMessage,
			ZpGlobalText.Instance.GetString("Notice"),
			string.Empty);
	}
	
	private float PlayStartCamera()
	{
		// The gameplay camera script is switched off while the intro shot plays; PlayMainCamera
		// switches it back on.
		ZpGameGlobals.m_ScriptCamera.SetCameraOnOff(false);
		float fLength = 0.0f;
		
		if(m_StartCamera)
		{
			SetCurrentMainCamera(m_StartCamera.m_CameraFullShot);
			
			// Career races and AI-limited sessions use the career variant and skip the camera-time
			// event.
			if(IsGameMode(SolleNixMode.CAREER) == false && is_AI_Limit == false)
			{
				ZpEventListener.Broadcast("EVENT_STARTOF_CAMERA_TIME");
				fLength = m_StartCamera.Play();	
			}
			else
			{
				fLength = m_StartCamera.PlayForCareerMode();
			}
		}
		
		// Returns the intro length for the caller to wait on, or 0 when there is no start camera.
		return fLength;
	}

	// 게임 진행 등에 사용하는 메인 카메라	
	private float PlayMainCamera()
	{
		float fLength = 0.0f;
		Camera mainCamera = ZpGameGlobals.m_ScriptCamera.GetComponent<Camera>();
		
		if(m_StartCamera)
		{
			if(IsGameMode(SolleNixMode.CAREER) == false  && is_AI_Limit == false)
			{
				fLength = m_StartCamera.FlyToVehicleCamera(mainCamera);
			}
			else
			{
				fLength = m_StartCamera.FlyToVehicleCameraForCareer(mainCamera);
			}
		}
		
		SetCurrentMainCamera(mainCamera);
		ZpGameGlobals.m_ScriptCamera.enabled = true;
		return fLength;
	}
	
	public Camera GetCurrentMainCamera()
	{
		// Unity's overloaded comparison also treats a destroyed camera as null, so callers get
		// null rather than a dead reference.
		if (m_MainCamera != null)
			return m_MainCamera;
		
		return null;
	}
	
	public void SetCurrentMainCamera(Camera InCamera)
	{
		m_MainCamera = InCamera;
	}
	
	public void GoalFromServer(int InSlot)
	{
		ZpVehicleBase vehicleGoal = GetVehicleFromPlayerID(InSlot);
		
		if(vehicleGoal)
		{
			// A finished vehicle leaves the running order, the same marker UpdateVehicleRank gives
			// finished vehicles.
			vehicleGoal.m_RankOnRace = int.MaxValue;
			
			// 팀 승자 처리 #1
			if(m_FinalRankNET == 1)
				m_TeamWin = vehicleGoal.m_Team;
			
			// Local Vehicle Processing
			if(vehicleGoal.IsVehicleLocal())
			{
				if(IsTeamMode())
				{
					m_CurrentRank = m_FinalRankNET;
					
					bool bIsTeamWinner = (vehicleGoal.m_Team == m_TeamWin);
					
					// In team mode the ceremony reports rank 1 for the winning team and 4
					// otherwise.
					GoalCeremony(bIsTeamWinner, bIsTeamWinner ? 1 : 4);
				}
				else if(m_IsRetired == false)
				{
					m_CurrentRank = m_FinalRankNET;
					GoalCeremony(m_IsFirstGoalNET, m_CurrentRank);
				}
			}
	
			++m_FinalRankNET;
			// Only the first server-reported goal can have m_IsFirstGoalNET still set.
			m_IsFirstGoalNET = false;
		}
	}
	
	private void GoalCeremony(bool IsWinner, int InRank)
	{
		ZpNotificationCenter.instance.PostNotification(IsWinner ? "UI_SHOW_WINNER" : "UI_SHOW_GOAL", m_Record);
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GOAL, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), InRank);

		if(ZpGameGlobals.m_ScriptSC) // 승패에 따른 사운드 다름
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(IsWinner ? SOUND_FX.SYSV_INGAME_WINNER : SOUND_FX.SYSV_INGAME_GOAL);
	}
	
	// 리타이어
	public void SetRetired(bool IsRetired) { m_IsRetired = IsRetired; }
	
	// Item 제거
	public void DestroyItemBox()
	{
		GameObject itemBox = GameObject.Find(m_NameLevelItemBox);
		
		if(itemBox) GameObject.Destroy(itemBox);
	}
	
	// 팀모드에서만 있는 도움말 팝업
	public void PopupHelpMessageOnTeamMode(int InPlayerID)
	{
		if(IsTeamMode())
		{
			ZpVehicleBase attackee = GetVehicleFromPlayerID(InPlayerID);
			// A warning is given only when the hit vehicle is a teammate and not the local player.
			bool bIsTeamAttack = attackee && ((ZpGameGlobals.m_ScriptVL.m_PlayerSlot != InPlayerID) && 
				ZpGameGlobals.m_ScriptVL.m_Team == attackee.m_Team);
			
			if(bIsTeamAttack)
			{
				if(ZpGameGlobals.m_ScriptSC) ZpGameGlobals.m_ScriptSC.PlayAttackWarning();
				ZpNotificationCenter.instance.PostNotification("DISPLAY_HELP_POPUP", null);
			}
		}
	}
	
	
	
	// Ghost Player
	public ZpVehicleBase GetVehicleFromOnRaceRank(int InRank)
	{
		ZpVehicleBase vehicle = null;
		
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			// Returns the first match in dictionary order, or null; finished vehicles hold
			// int.MaxValue and are never matched by a real rank.
			if(vc != null && vc.m_RankOnRace == InRank)
			{
				vehicle = vc;
				break;
			}
		}
		return vehicle;
	}
	
	public ZpVehicleBase GetVehicleFromCurrentRank(int InRank)
	{
		ZpVehicleBase vehicle = null;
		
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			if(vc != null && vc.m_RankCurrent == InRank)
			{
				vehicle = vc;
				break;
			}
		}
		return vehicle;
	}
	
	public ZpVehicleBase GetGhostVehicle()
	{
		if( m_GhostPlayer == null ) return null;
		
		ZpVehicleBase VB = m_GhostPlayer.GetComponent<ZpVehicleBase>();
		return VB;
	}
	
	public bool hasGhostPlayer()
	{
		if( m_GhostPlayer == null ) return false;
		
		return true;
	}
	////////////////
	
	public ZpVehicleBase GetVehicleFromRank(int InRank)
	{
		ZpVehicleBase vehicle = null;
		
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			if(vc != null && vc.m_RankCurrent == InRank)
			{
				vehicle = vc;
				break;
			}
		}
		return vehicle;
	}
	
	/// <summary>
	/// Vehicles are keyed by player slot; returns null when the dictionary is missing or the slot
	/// is absent.
	/// </summary>
	public override ZpVehicleBase GetVehicleFromPlayerID(int InPlayerSlot)
	{
		if(m_dicVehicles == null)
			return null;
		
		ZpVehicleBase vehicle = null;		
		m_dicVehicles.TryGetValue(InPlayerSlot, out vehicle);
		
		return vehicle;
	}
	
	public GameObject GetVehicleObjectFromSlot(int slot_)
	{
		ZpVehicleBase vehicle = null;
		m_dicVehicles.TryGetValue(slot_, out vehicle);
		
		if(vehicle == null)
		{
			// Unlike GetVehicleFromPlayerID, a missing slot is logged as an error.
			Debug.LogError("not found GetVehicleObjectFromSlot ID :" + slot_);
			return null;
		}
		
		GameObject vehicleObject = vehicle.gameObject;
		return vehicleObject;
	}

	/// <summary>
	/// Appends to the caller's list without clearing it.
	/// </summary>
	public void GatherVehiclesLocalSimulate(ref List<ZpVehicleBase> OutListVehicle)
	{
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			if(vc && vc.IsLocalSimulate())
			{
				OutListVehicle.Add(vc);
			}
		}
	}
	
	// InVehicle 주변의 차량을 반환한다.
	public void GetVehiclesInRadius(ZpVehicleBase InVehicle, float InRadius, ref List<ZpVehicleBase> ListVehicle)
	{
		foreach(ZpVehicleBase vehicle in m_dicVehicles.Values)
		{
			if(vehicle)
			{
				Vector3 v3dist = vehicle.transform.position - InVehicle.transform.position;
				
				// Comparing squared lengths avoids a square root; the vehicle itself is excluded
				// and the bound is strict.
				if(InVehicle != vehicle && (v3dist.sqrMagnitude < (InRadius * InRadius)))
					ListVehicle.Add(vehicle);
			}
		}
	}
	
	public bool HavePassiveConsume(ZpConsumeItems.TYPE InType)
	{
		bool bRet = false;
		
		// False when there is no local vehicle script or it has no consume-items component.
		if(ZpGameGlobals.m_ScriptVL)
		{
			ZpConsumeItems consumeItems = ZpGameGlobals.m_ScriptVL.GetComponent<ZpConsumeItems>();
			
			if(consumeItems)
				bRet = (consumeItems.GetDefine(InType) != null);
		}
		
		return bRet;
	}
	
	public void TakeCurrentRankList(out ArrayList outListVehicle)
	{
		// The same list object is reused each call, so the result is valid only until the next
		// call.
		m_ArrayVehicleSORT.Clear();
		
		foreach(ZpVehicleBase vc in m_dicVehicles.Values)
		{
			if(vc)
				m_ArrayVehicleSORT.Add(vc);
		}
		
		// Sort
		if((int)m_eState >= (int)GameState.ON_GAME)
			m_ArrayVehicleSORT.Sort(m_RankCompaerer);
		
		outListVehicle = m_ArrayVehicleSORT;
	}
	
	public ArrayList GetCurrentRankList()
	{
		return m_ArrayVehicleSORT;
	}
	
	// 리타이어 카운트다운 후, 커리어 모드면 게임을 종료 상태로 넘긴다.
	protected IEnumerator CoroutineRetireCount(float InRetireTime)
	{
		int PreCount = -1;
		
		float StartTime = Time.realtimeSinceStartup;
		float PausedTime = m_PausedTime;
		
		yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
		while(true)
		{
			//일시정지 시간을 적용 
			if(IsPause())
				yield return null;
			
			// Real time elapsed since the countdown began, minus any pause time added since then.
			float Elapsed = Time.realtimeSinceStartup - StartTime - (m_PausedTime-PausedTime);
			
			// With InRetireTime 10 and 3.4 seconds elapsed, floor gives 3, so 7 is shown.
			int CurCount = (int)(InRetireTime - Mathf.FloorToInt(Elapsed));
			// Values at or above m_ConstRetireCount are not shown, and PreCount keeps each number
			// from being posted twice.
			if(CurCount >= 0 && CurCount < m_ConstRetireCount && PreCount != CurCount)
			{
				if(m_IsRetired)
				{
					if(ZpGameGlobals.m_ScriptSC)
						ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RETIRECOUNT);
					ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", CurCount);
					
					PreCount = CurCount;
				}
			}
			
			// Once the full time has passed, career races move to ENDING; other modes only end the
			// countdown.
			if(Elapsed > InRetireTime)
				break;
			
			yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
		}
		
		if(ZpCareerManager.IsCareerModeGame())
		{
			SetNextState(GameState.ENDING);
		}
	}
}
