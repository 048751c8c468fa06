/*
 * Runs the race-state coroutines and per-frame handlers for two career modes and two item race
 * modes of the game master. Each mode has Start, Update and FixedUpdate handlers plus one
 * coroutine per game state, named by state and mode suffix; most career state coroutines simply
 * start the item-mode coroutine of the same state by name and wait for it. State changes go
 * through SetNextState followed by NextState, and the ON_GAME coroutines keep looping while
 * m_eState stays ON_GAME, posting speed, rank and lap to the UI. Per-frame updates read lap counts
 * from the track manager for the local vehicle and for AI vehicles in m_dicVehicles, and the local
 * lap reaching m_TotalLaps moves the race to GOAL_IN. Two separate coroutines handle a vehicle
 * eliminated by sudden death and the delayed end of a career race.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public partial class ZpGameMaster : ZpGM
{
    /// <summary>
    /// Announces a sudden-death elimination, then splits by owner: for the local vehicle it ends
    /// the race, reports the career result (also to the server when networked) and shows the
    /// condition result 2 seconds later; for any other vehicle it plays the hide effect, removes
    /// the AI and track target, destroys the object, and starts the end-race countdown once
    /// m_dicVehicles holds exactly one entry.
    /// </summary>
    private IEnumerator CoroutineRemovePlayerSuddenDeath(ZpVehicleBase _vehicle)
    {        
        // Remote vehicles wait 2 seconds instead of 1 so that the hide effect started below can
        // play before the object is destroyed.
        float fDelay = 1.0f;

        bool bLocalPlayer = _vehicle.IsVehicleLocal();
        // The localized text is a format string that takes the eliminated vehicle's nickname as
        // its first argument.
        string strMsg = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Sudden_Mission_Fail"), _vehicle.m_NickName);
        ZpEventListener.Broadcast("EVENT_UI_CAREER_CONDITIONINFO", strMsg, false);

        if (bLocalPlayer == false)
        {
            _vehicle.PlayVehicleHideShow();
            fDelay = 2.0f;
        }
        
        yield return new WaitForSeconds(fDelay);

        if (bLocalPlayer)
        {
            EndRace();
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GOAL, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), -1);
            
            ZpCareerManager careerMng = ZpCareerManager.instance;

            // The final rank is read after EndRace, and the race time is taken from GetRaceTime at
            // this moment, so both reflect the point of elimination.
            int nFinalRank = ZpGameGlobals.GetVehicleLOCAL().m_FinalRank;
            float fRecord = GetRaceTime();
            careerMng.UpdateCareerResult(fRecord);
            if (ZpGlobals.UsingNetwork)
            {
                // The reward flag is cleared before the career result is sent, so it starts false
                // for this race's result.
                m_bReceiveRewardItem = false;
                ZpGlobals.Network.SendTCP_CareerModeRaceEndResult(careerMng.CurrentPlayEpisodStage, careerMng.GetCurrentCareerResultCompletedList(false),
                                                                                nFinalRank, fRecord);
            }

            yield return new WaitForSeconds(2.0f);

            // Only the first condition of the current career info is described, so its condition
            // list must hold at least one entry.
            string strDesc = careerMng.GetConditionResultDesc(careerMng.CurrentPlayCareerInfo.conditionList[0].conditionType, true);
            ZpEventListener.Broadcast("EVENT_UI_CAREER_CONDITIONINFO", strDesc, true);
        }
        else
        {
            ZpEventListener.Broadcast("RemoveAI", _vehicle.m_PlayerSlot);
            ZpGameGlobals.m_ScriptTrackM.RemoveMovingTarget(_vehicle.gameObject);
            Destroy(_vehicle.gameObject);

            if (m_dicVehicles.Count == 1)
            {
                // Started by name with a 5 second total delay, which CoroutineEndRace splits into
                // 4 seconds before the result text and 1 second after it.
                StartCoroutine("CoroutineEndRace", 5.0f);
            }
        }
    }

    /// <summary>
    /// Spends _fDelay seconds in two parts: _fDelay minus 1 before showing the condition result
    /// text, then 1 more before forcing the local lap count to the race total; with _fDelay 5 that
    /// is 4 seconds, the text, then 1 second.
    /// </summary>
    private IEnumerator CoroutineEndRace(float _fDelay)
    {        
        const float fDelay = 1.0f;
        yield return new WaitForSeconds(_fDelay - fDelay);
                
        string strDesc = ZpCareerManager.instance.GetConditionResultDesc(ZpCareerManager.instance.CurrentPlayCareerInfo.conditionList[0].conditionType, true);
        ZpEventListener.Broadcast("EVENT_UI_CAREER_CONDITIONINFO", strDesc, true);
        
        yield return new WaitForSeconds(fDelay);

        // Sets the local vehicle's lap count on the track manager to m_TotalLaps, the value the
        // lap checks in this class compare against to detect a finish.
        ZpGameGlobals.m_ScriptTrackM.SetLapCount(ZpGameGlobals.GetVehicleLOCAL_OBJECT(), m_TotalLaps);
    }

    #region Zp_ItemTeam_Mission
    #region OnUpdate
    /// <summary>
    /// The AI finish check keeps running in GOAL_IN so AI vehicles can still finish after the local
    /// player; lap, rank and timer updates run only in ON_GAME, and pausing suppresses just the
    /// timer post.
    /// </summary>
    void Update_CAREER_ITEMTEAM()
    {
        if (IsGameState(GameState.ON_GAME) || IsGameState(GameState.GOAL_IN))
        {
            UpdateAICheckGoal_CAREER();
        }

        if (IsGameState(GameState.ON_GAME))
        {
            UpdateLocalLapCount_CAREER();
            UpdateVehicleRank();
            if (m_IsPause == false)
            {
                ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", GetRaceTime());
            }
        }
    }
    #endregion

    #region StateMachineFunctions

    /// <summary>
    /// Left empty, so these career modes do no per-physics-step vehicle sync, unlike the item
    /// modes' FixedUpdate handlers.
    /// </summary>
    void FixedUpdate_CAREER_ITEMTEAM()
    {
    }

    #region SM_WAITING
    /// <summary>
    /// Starting the item-mode coroutine by its string name and yielding on it makes this state last
    /// exactly as long as that coroutine; the string must match the method name exactly.
    /// </summary>
    IEnumerator CAMERA_TIME_CAREER_ITEMTEAM_STATE()
    {
        yield return StartCoroutine("CAMERA_TIME_CAREER_ITEM_STATE");
    }
    #endregion SM_WAITING

    #region SM_WAITING
    IEnumerator WAITING_CAREER_ITEMTEAM_STATE()
    {
        yield return StartCoroutine("WAITING_CAREER_ITEM_STATE");
    }
    #endregion SM_WAITING

    #region SM_START_COUNT
    IEnumerator START_COUNT_CAREER_ITEMTEAM_STATE()
    {
        yield return StartCoroutine("START_COUNT_CAREER_ITEM_STATE");
    }
    #endregion SM_START_COUNT

    #region SM_ON_GAME
    /// <summary>
    /// Marks the race start time, turns on driving and gravity for every live vehicle and full
    /// input for the local one, then refreshes the HUD at a fixed interval until the state changes;
    /// on exit it hides the pause and auto buttons, releases the accelerator and advances the state
    /// machine.
    /// </summary>
    IEnumerator ON_GAME_CAREER_ITEMTEAM_STATE()
    {
        m_TimeStartRace = Time.realtimeSinceStartup;
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);

        foreach (ZpVehicleBase Avehicle in m_dicVehicles.Values)
        {
            // The Unity null check skips entries whose vehicle object has already been destroyed,
            // such as one removed by sudden death.
            if (!Avehicle) { continue; }
            Avehicle.m_OnDriving = true;
            Avehicle.ActiveSideBreak(false);
            Avehicle.GetComponent<Rigidbody>().useGravity = true;
        }

        ZpGameGlobals.GetVehicleLOCAL().m_RigidBody.useGravity = true;
        ZpGameGlobals.GetVehicleLOCAL().EnableInputAll(true);
        ZpGameGlobals.GetVehicleLOCAL().EnableSteer(true);
        ZpGameGlobals.GetVehicleLOCAL().EnableThrottle(true);
        ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnSpeedMode();
        ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();

        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", true);
        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", true);

        // The loop exits only once m_eState leaves ON_GAME, and the HUD values are pushed every
        // m_ConstUpdateIntervalOnGame seconds rather than every frame.
        while (m_eState == GameState.ON_GAME)
        {
            float               ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;
            ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED", ASpeedKPH);
            ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
            ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_CurrentLap);

            yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
        }

        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", false);
        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", false);

        ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;
        NextState();
    }
    #endregion SM_ON_GAME

    #region SM_GOAL_IN
    IEnumerator GOAL_IN_CAREER_ITEMTEAM_STATE()
    {
        yield return StartCoroutine("GOAL_IN_CAREER_ITEM_STATE");
    }
    #endregion SM_GOAL_IN

    #region SM_ENDING_RACE
    IEnumerator ENDING_CAREER_ITEMTEAM_STATE()
    {
        yield return StartCoroutine("ENDING_CAREER_ITEM_STATE");
    }
    #endregion SM_ON_ENDING_RACE

    #region SM_RECORD_TIME
    IEnumerator RECORD_TIME_CAREER_ITEMTEAM_STATE()
    {
        yield return StartCoroutine("RECORD_TIME_CAREER_ITEM_STATE");
    }
    #endregion SM_RECORD_TIME

    #endregion

    #endregion
    #region Zp_ItemTeam_EndurRace
    #region OnUpdate
    /// <summary>
    /// Unlike the ITEMTEAM career update, pausing here returns before anything runs, so AI finish
    /// checks, lap counting and sudden-death condition updates all stop while paused.
    /// </summary>
    void Update_CAREER_SPEED()
    {
        if(m_IsPause)
            return;

        if (IsGameState(GameState.ON_GAME) || IsGameState( GameState.GOAL_IN ))
        {
            UpdateAICheckGoal_CAREER();
        }

        if ( IsGameState(GameState.ON_GAME) )
        {
            UpdateLocalLapCount_CAREER();
            UpdateVehicleRank();
            
            // Condition data is fed only once m_TimeStartRace is positive, which
            // ON_GAME_CAREER_SPEED_STATE sets from Time.realtimeSinceStartup; the count passed is
            // the number of entries still in m_dicVehicles.
            if (m_TimeStartRace > 0.0f)
            {
                ZpCareerManager.instance.UpdateConditionData(ConditionType.TIME_LIMITED_SUDDENDEATH, m_dicVehicles.Count, true);
            }
            
            ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", GetRaceTime());
        }
    }
    #endregion

    #region StateMachineFunctions
    
    void FixedUpdate_CAREER_SPEED()
    {
    }

    #region SM_WAITING
    IEnumerator CAMERA_TIME_CAREER_SPEED_STATE()
    {
        yield return StartCoroutine("CAMERA_TIME_CAREER_ITEM_STATE");
    }
    #endregion SM_WAITING

    #region SM_WAITING
    IEnumerator WAITING_CAREER_SPEED_STATE()
    {
        yield return StartCoroutine("WAITING_CAREER_ITEM_STATE");
    }
    #endregion SM_WAITING

    #region SM_START_COUNT
    IEnumerator START_COUNT_CAREER_SPEED_STATE()
    {
        yield return StartCoroutine("START_COUNT_CAREER_ITEM_STATE");
    }
    #endregion SM_START_COUNT

    #region SM_ON_GAME
    /// <summary>
    /// Same start-of-race sequence as the ITEMTEAM career mode, plus the puzzle notification panel
    /// and, when the career stage has a sudden-death condition, the sudden-death countdown with the
    /// manager's check time.
    /// </summary>
    IEnumerator ON_GAME_CAREER_SPEED_STATE()
    {
        m_TimeStartRace = Time.realtimeSinceStartup;
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);

        foreach (ZpVehicleBase Avehicle in m_dicVehicles.Values)
        {
            if (!Avehicle) { continue; }
            Avehicle.m_OnDriving = true;
            Avehicle.ActiveSideBreak(false);
            Avehicle.GetComponent<Rigidbody>().useGravity = true;
        }

        ZpGameGlobals.GetVehicleLOCAL().m_RigidBody.useGravity = true;
        ZpGameGlobals.GetVehicleLOCAL().EnableInputAll(true);
        ZpGameGlobals.GetVehicleLOCAL().EnableSteer(true);
        ZpGameGlobals.GetVehicleLOCAL().EnableThrottle(true);
        ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnSpeedMode();
        ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();

        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", true);
        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", true);

        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION", true);

        ZpCareerManager careerMng = ZpCareerManager.instance;

        // The sudden-death timer UI is turned on only for stages whose conditions include
        // TIME_LIMITED_SUDDENDEATH.
        bool bSuddenDeath = careerMng.IsContainCondition(ConditionType.TIME_LIMITED_SUDDENDEATH);
        if (bSuddenDeath)
        {
            ZpEventListener.Broadcast("EVENT_UI_CAREER_SUDDENDEATH_TIMECOUNT", true, careerMng.GetConditionCheckTime());
        }
        while (m_eState == GameState.ON_GAME)
        {
            float               ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;
            ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED", ASpeedKPH);
            ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
            ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_CurrentLap);

            yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
        }

        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", false);
        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_AUTOBTN", false);

        // Turns the puzzle notification off again, mirroring the broadcast that enabled it before
        // the loop.
        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PUZZLE_NOTIFICATION", false);

        ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;
        NextState();
    }
    #endregion SM_ON_GAME

    #region SM_GOAL_IN
    IEnumerator GOAL_IN_CAREER_SPEED_STATE()
    {
        yield return StartCoroutine("GOAL_IN_CAREER_ITEM_STATE");
    }
    #endregion SM_GOAL_IN

    #region SM_ENDING_RACE
    IEnumerator ENDING_CAREER_SPEED_STATE()
    {
        yield return StartCoroutine("ENDING_CAREER_ITEM_STATE");
    }
    #endregion SM_ON_ENDING_RACE

    #region SM_RECORD_TIME
    IEnumerator RECORD_TIME_CAREER_SPEED_STATE()
    {
        yield return StartCoroutine("RECORD_TIME_CAREER_ITEM_STATE");
    }
    #endregion SM_RECORD_TIME
    #endregion

    #endregion
    #region Zp_ItemTeam
    #region OnStart
    /// <summary>
    /// A missing track manager is only logged and startup continues; players come from the player
    /// manager when it exists, otherwise the standalone setup is used, and the state machine then
    /// starts at CAMERA_TIME.
    /// </summary>
    void Start_ITEM()
    {
        if (!ZpGameGlobals.m_ScriptTrackM)
        {
            ZpLog.Error(ZpLog.E_Category.None, "ZpGameMaster - Start_ITEM : Track System is missing...");
        }

        if (ZpGlobals.PlayerM)
        {
            InstantiatePlayersByPlayerM();
        }
        else
        {
            IntantiatePlayersForStandAlone();
        }
        SetNextState(GameState.CAMERA_TIME);
        NextState();
    }
    #endregion
    #region OnUpdate
    /// <summary>
    /// Race time here is computed directly as real time since m_TimeStartRace, so it keeps running
    /// regardless of pause state.
    /// </summary>
    void Update_ITEM()
    {
        if (IsGameState(GameState.ON_GAME) || IsGameState(GameState.GOAL_IN))
        {
            UpdateAICheckGoal_ITEM();
        }

        if (IsGameState(GameState.ON_GAME))
        {
            UpdateLocalLapCount_ITEM();
            UpdateVehicleRank();

            float               ARaceTime = Time.realtimeSinceStartup - m_TimeStartRace;
            ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", ARaceTime);
        }
    }
    #endregion

    #region StateMachineFunctions
    /// <summary>
    /// Each physics step sends local vehicle sync before processing received sync.
    /// </summary>
    void FixedUpdate_ITEM()
    {
        SendVehicleSync();
        ReceiveVehicleSync();
    }

    #region Minor_Functions_Update

    /// <summary>
    /// Only non-local AI remote controllers are checked: a lap change is detected by comparing the
    /// stored lap with the track manager's count, broadcast with the player slot, and when the new
    /// lap equals m_TotalLaps the retire count is checked and the vehicle finishes; with 3 laps a
    /// change from 2 to 3 triggers Goal once, and later frames see no change so Goal is not
    /// repeated.
    /// </summary>
    void UpdateAICheckGoal_ITEM()
    {
        foreach (ZpVehicleBase vehicle in m_dicVehicles.Values)
        {
            ZpVehicleRemoteController vehicleAI = vehicle as ZpVehicleRemoteController;
            if (!vehicleAI) { continue; }
            if (!vehicleAI.IsPlayerTypeAI()) { continue; }//  AI PLayer에만 랩정보 처리.
            if (vehicleAI.IsVehicleLocal()) { continue; }

            int nLastLapCount = 0;
            bool bUpdateApplyData = false;
            bool bChangeLap = false;

            nLastLapCount = vehicleAI.m_CurrentLap;
            vehicleAI.m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(vehicleAI.gameObject);
            bChangeLap = (vehicleAI.m_CurrentLap != nLastLapCount);
            bUpdateApplyData = (bChangeLap && (vehicleAI.m_CurrentLap == m_TotalLaps));
            if (bChangeLap)
            {
                ZpEventListener.Broadcast("OnLapTimeOnMultiPlay", vehicleAI.m_CurrentLap, vehicleAI.m_PlayerSlot);
            }
            
            if(bUpdateApplyData)
            {
                CheckOffRetireCount(vehicleAI);
                vehicleAI.Goal();
            }
        }
    }

    /// <summary>
    /// Works only on a lap change: lap time is the state elapsed time minus the elapsed time stored
    /// at the previous change in m_Record, so m_Record 30 and elapsed 72 give a 42 second lap and
    /// m_Record becomes 72; the first lap always sets the best lap, later laps only if faster.
    /// </summary>
    void UpdateLocalLapCount_ITEM()
    {
        int ALastLapCount = m_CurrentLap;
        m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(ZpGameGlobals.GetVehicleLOCAL_OBJECT());
        if (m_CurrentLap != ALastLapCount)
        {
            float               ALapTime = m_StateElapsedTime - m_Record;
            m_Record = m_StateElapsedTime;
            m_CheatLap = m_CurrentLap;
            if (m_CurrentLap == 1 || m_BestLapTime > ALapTime) m_BestLapTime = ALapTime;

            // Goal In.
            bool bLastLap = m_CurrentLap == m_TotalLaps - 1;
            // With m_TotalLaps 3, the track count reaching 2 plays the final-lap cue and reaching
            // 3 finishes the race; the UI lap shown is one less than the track count.
            if (m_CurrentLap == m_TotalLaps)
            {
                SetRetired(false);
                SetNextState(GameState.GOAL_IN);
                // int.MaxValue marks a vehicle without a final rank; it takes m_OfflineRank and
                // the counter moves on so the next finisher gets the following rank.
                if (ZpGameGlobals.GetVehicleLOCAL().m_FinalRank == int.MaxValue)
                {
                    ZpGameGlobals.GetVehicleLOCAL().m_FinalRank = m_OfflineRank;
                    m_OfflineRank++;
                }
            }
            // Update Lap Count
            else
            {
                if (ZpGameGlobals.m_ScriptSC)
                {
                    if (bLastLap)
                    {
                        ZpGameGlobals.m_ScriptSC.PlayFinalLapCount();
                    }
                    else
                    {
                        ZpGameGlobals.m_ScriptSC.PlayLapCount();
                    }
                }
                // -1 tells the UI to show the final-lap display; otherwise the count is shown
                // minus one, so a track count of 1 displays lap 0.
                ZpNotificationCenter.instance.PostNotification("UI_SHOW_CUR_LAP", (bLastLap) ? -1 : (m_CurrentLap - 1));
                // The lap booster item is applied on every lap change except the one that finishes
                // the race.
                ZpEventListener.Broadcast("EVENT_CONSUME_ITEM_APPLY", ZpConsumeItems.TYPE.LAP_BOOSTER);
            }

            // Lap times are not sent while a reconnect is in progress; the coroutine is started by
            // name with the new lap count.
            if (m_OnTryReconnect == false)
            {
                StartCoroutine("CoroutineSendLapTime", m_CurrentLap);
            }
            // A full garbage collection is forced on every local lap change, including the finish.
            System.GC.Collect();
        }
    }
    #endregion Minor_Functions_Update

    #region SM_WAITING
    /// <summary>
    /// Hides the HUD, blocks touch input, reports loading done and plays the intro camera, then
    /// each frame waits for the camera to finish before moving to WAITING.
    /// </summary>
    IEnumerator CAMERA_TIME_ITEM_STATE()
    {
        ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
        ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
        SendPacketLoadDone();
        PlayStartCamera();

        float               AStartTime = Time.realtimeSinceStartup;
        while (m_eState == GameState.CAMERA_TIME)
        {
            if (m_IsStartCameraDone)
            {
                // After the camera is done, the state moves on once CheckNetwork returns true or
                // no load-done wait is pending.
                if (CheckNetwork() || m_OnWaitLoadDone == false) { SetNextState(GameState.WAITING); break; }
            }

            yield return new WaitForEndOfFrame();
        }

        NextState();
    }
    #endregion SM_WAITING

    #region SM_WAITING
    /// <summary>
    /// Waits 10 percent longer than the main camera's fly time, e.g. 2.2 seconds for 2, and in
    /// multiplayer a further m_StateWaitTime before the countdown.
    /// </summary>
    IEnumerator WAITING_ITEM_STATE()
    {
        float               AFlyTime = PlayMainCamera();
        yield return new WaitForSeconds(AFlyTime * 1.1f);
        ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.WAITING);
        if (ZpGameGlobals.OnMultiPlay())
            yield return new WaitForSeconds(m_StateWaitTime);

        SetNextState(GameState.START_COUNT);
        NextState();
    }
    #endregion SM_WAITING

    #region SM_START_COUNT
    /// <summary>
    /// Waits half a second, asks the server for the countdown if one is awaited, then polls each
    /// physics step until m_OnWaitCountDown clears or CheckNetwork returns true; the wait message
    /// appears only if this takes over 1 second.
    /// </summary>
    IEnumerator START_COUNT_ITEM_STATE()
    {
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.START_COUNT);
        yield return new WaitForSeconds(0.5f);
        
        if (ZpGlobals.Network && m_OnWaitCountDown)
        {
            ZpGlobals.Network.SendTCP_Game_WaitCountdown();
        }

        float               AStartTime = Time.realtimeSinceStartup;
        bool                EnabledWaitMessage = false;
        while (m_OnWaitCountDown)
        {
            yield return new WaitForFixedUpdate();
            if (EnabledWaitMessage == false && (Time.realtimeSinceStartup - AStartTime) > 1.0f)
            {
                EnabledWaitMessage = true;
                ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", true);
            }

            // 메시지 출력이 발동 되기 전에 대기가 종료되면 메시지 출력 X
            if (CheckNetwork()) { break; }
        }

        // The hide broadcast is sent only when the wait message was actually shown.
        if (EnabledWaitMessage)
        {
            ZpEventListener.Broadcast("EVENT_GUI_WAITPLAYER", false);
        }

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
        DetachAuroraAll();

        // The countdown is driven by m_StateElapsedTime, reset here and advanced outside this
        // coroutine.
        m_StateElapsedTime = 0.0f;
        while (m_eState == GameState.START_COUNT)
        {
            // With m_StartCount 3 the shown count is 4 for elapsed 0 to just under 1, then 3, 2,
            // 1, and reaches 0 once 4 seconds have passed, which requests ON_GAME.
            int                 ACurrentCount = m_StartCount - Mathf.FloorToInt(m_StateElapsedTime) + 1;
            ZpNotificationCenter.instance.PostNotification("UI_SET_COUNT", ACurrentCount);

            if (ZpGameGlobals.m_ScriptSC)
            {
                ZpGameGlobals.m_ScriptSC.PlayCountdown(ACurrentCount);
            }

            // The request repeats each physics step until m_eState actually leaves START_COUNT and
            // the loop ends.
            if (ACurrentCount < 1) { SetNextState(GameState.ON_GAME); }

            yield return new WaitForFixedUpdate();
        }

        ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_START_BOOSTER", false);
        // Acceleration is turned on only after the countdown loop has exited.
        ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = true;
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ACCEL_ON, ZpGameGlobals.GetVehicleLOCAL().m_GameObj);

        if(ZpGlobals.PlayerM)
        {
            ZpGlobals.PlayerM.ResetRoomPlayers();
            ZpGlobals.PlayerM.ClearConsumeRandomItem();
        }
        // ON_GAME is requested again here so the transition happens even if the loop ended by
        // another route.
        SetNextState(GameState.ON_GAME);
        NextState();
    }
    #endregion SM_START_COUNT

    #region SM_ON_GAME
    /// <summary>
    /// Same start-of-race setup as the career modes but without the pause and auto buttons; it
    /// unblocks random items instead and only releases the accelerator on exit.
    /// </summary>
    IEnumerator ON_GAME_ITEM_STATE()
    {
        m_TimeStartRace = Time.realtimeSinceStartup;
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ON_GAME);

        foreach (ZpVehicleBase Avehicle in m_dicVehicles.Values)
        {
            if (!Avehicle) { continue; }
            Avehicle.m_OnDriving = true;
            Avehicle.ActiveSideBreak( false );
            Avehicle.GetComponent<Rigidbody>().useGravity = true;
        }

        ZpGameGlobals.GetVehicleLOCAL().m_RigidBody.useGravity = true;
        ZpGameGlobals.GetVehicleLOCAL().EnableInputAll( true );
        ZpGameGlobals.GetVehicleLOCAL().EnableSteer( true );
        ZpGameGlobals.GetVehicleLOCAL().EnableThrottle( true );
        ZpGameGlobals.GetVehicleLOCAL().StartBoosterOnSpeedMode();
        ZpGameGlobals.GetVehicleLOCAL().SetFreeDriftButtonState();
        ZpEventListener.Broadcast("EVENT_GUI_RANDOMITEM_UNBLOCK");

        while (m_eState == GameState.ON_GAME)
        {
            float               ASpeedKPH = ZpGameGlobals.GetVehicleLOCAL().m_CurrentSpeedPerHour;
            ZpNotificationCenter.instance.PostNotification("UI_SET_SPEED", ASpeedKPH);
            ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_RANK", m_CurrentRank);
            ZpNotificationCenter.instance.PostNotification("UI_SET_CUR_LAP", m_CurrentLap);

            yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);
        }

        ZpGameGlobals.GetVehicleLOCAL().m_OnAccel = false;
        ZpLog.Normal(ZpLog.E_Category.None, "[ZpGameMaster_ITEM] - ON_GAME_MULTI_STATE: Exit");
        NextState();
    }
    #endregion SM_ON_GAME

    #region SM_GOAL_IN
    /// <summary>
    /// Shows the waiting box, stores the total race time, shows the finish HUD and camera for 4
    /// seconds, then waits for the state to change, flagging a disconnect after m_ConstWaitRaceTime
    /// and leaving without advancing if offline mode is detected.
    /// </summary>
    IEnumerator GOAL_IN_ITEM_STATE()
    {
        if (ZpGlobals.GlobalGUI) ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("RaceResult_Waiting"), m_ConstRetireCount);

        const float ConstStateGoalinTime = 4.0f;

        // m_Record, which held the elapsed time at the last lap during the race, now becomes the
        // total real-time race duration shown as the final time.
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

        float WaitGoalInTime = 0;
        // 보험, 바로 넘어 갈 수도 있으니까...
        while (m_eState == GameState.GOAL_IN)
        {
            // Waiting time is accumulated in nominal interval steps rather than measured real
            // time.
            WaitGoalInTime += m_ConstUpdateIntervalOnGame;

            if (WaitGoalInTime >= m_ConstWaitRaceTime)
            {
                m_Disconnected = true;
            }

            yield return new WaitForSeconds(m_ConstUpdateIntervalOnGame);

            // yield break skips the NextState call below, leaving the transition to whatever
            // handles offline mode.
            if (CheckOffLineMode()) { yield break; }
        }
        NextState();
    }
    #endregion SM_GOAL_IN

    #region SM_ENDING_RACE
    /// <summary>
    /// Closes the waiting box, makes every remaining non-local AI finish, then after half a second
    /// shows the race-over screen, music and win or lose sound according to m_IsRetired, and after
    /// m_StateEndRaceTime removes the item boxes and moves to RECORD_TIME.
    /// </summary>
    IEnumerator ENDING_ITEM_STATE()
    {
        ZpGlobals.GlobalGUI.DestroyTweetBox();
        ZpGameGlobals.m_ScriptCamera.EnableFinishCamera();
        ZpNotificationCenter.instance.PostNotification("UI_HIDE", null);
        ZpGameGlobals.GetVehicleLOCAL().RaceEndState();
        ZpNotificationCenter.instance.PostNotification("UI_ENABLE_TOUCHHANDLER", false);

        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.ENDING);
        ZpNotificationCenter.instance.PostNotification("UI_SET_RETIRECOUNT", 0);
        ZpNotificationCenter.instance.PostNotification("UI_SET_FINAL_TIME", m_Record);

        foreach (ZpVehicleBase AVehicle in m_dicVehicles.Values)
        {
            ZpVehicleRemoteController AVehicleAI = AVehicle as ZpVehicleRemoteController;
            // Entries that are not AI remote controllers, not AI players, or local are skipped.
            if (AVehicleAI == null || !AVehicleAI.IsPlayerTypeAI() || AVehicleAI.IsVehicleLocal()) { continue; }
            {
                if (AVehicleAI)
                {
                    AVehicleAI.Goal();
                }
            }
        }
        
        yield return new WaitForSeconds(0.5f);
        ZpNotificationCenter.instance.PostNotification("UI_SHOW_RACEOVER", m_IsRetired);

        /*host race over    -> UIBGM_raceOver*/
        ZpInGame_BGM_Controll.RaceOver(m_IsRetired);

        if (ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_IsRetired ? SOUND_FX.SYSV_INGAME_RESULT_LOSE : SOUND_FX.SYSV_INGAME_RESULT_WIN);
        }

        // A retired local player still sends a GOAL notification, with -1 as its value.
        if (m_IsRetired)
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.GOAL, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), -1);
        }
        
        yield return new WaitForSeconds(m_StateEndRaceTime);

        DestroyItemBox();

        SetNextState(GameState.RECORD_TIME);
        NextState();
    }
    #endregion SM_ON_ENDING_RACE

    #region SM_RECORD_TIME
    /// <summary>
    /// Writes race results one frame in, then either shows results and ends with one of three
    /// follow-ups, or saves the hack count and shuts down when the hack check fails for a player
    /// who did not retire.
    /// </summary>
    IEnumerator RECORD_TIME_ITEM_STATE()
    {
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT(), (int)GameState.RECORD_TIME);

        yield return new WaitForEndOfFrame();
        WriteRaceResults();
        
        yield return new WaitForEndOfFrame();
        // A retired player always gets the normal result path even when IsHackCondition returns
        // true.
        if (IsHackCondition() == false || m_IsRetired)
        {
            ZpNotificationCenter.instance.PostNotification("UI_SHOW_RESULT", null);
            
            yield return new WaitForSeconds(m_StateRecordTime);

            // A level-up adds 1.5 seconds on top of m_StateRecordTime before moving on.
            if (m_bLevelup)
            {
                yield return new WaitForSeconds(1.5f);
            }

            // A pending app shutdown takes priority and shows a quit dialog after disconnecting;
            // otherwise the server is asked for a reward choice when the gacha dialog applies to
            // the channel, or told the reward flow is done.
            if (ZpGlobals.SceneM && ZpGlobals.SceneM.m_WillAppShutdown)
            {
                if (ZpGlobals.Network)
                {
                    ZpGlobals.Network.DisconnectTCP(false);
                }

                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                                ZpGlobals.SceneM.m_WillAppShutdownMessage, ZpGlobalText.Instance.GetString("Notice"), "");
            }
            else if (ZpGlobals.s_ScriptCSVDataPool.IfRaceResultGachaInfo.IsShowGachaDialog(ZpGlobals.PlayerM.ChannelType))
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
            SaveHackCountAndShutdown();
        }
    }
    #endregion SM_RECORD_TIME

    #endregion

    #endregion
    #region Zp_ItemTeam_Team
    #region OnStart
    /// <summary>
    /// Identical to Start_ITEM apart from the log text.
    /// </summary>
    void Start_ITEMTEAM()
    {
        if (!ZpGameGlobals.m_ScriptTrackM)
        {
            ZpLog.Error(ZpLog.E_Category.None, "ZpGameMaster - Start_ITEMTEAM : Track System is missing...");
        }

        if (ZpGlobals.PlayerM)
        {
            InstantiatePlayersByPlayerM();
        }
        else
        {
            IntantiatePlayersForStandAlone();
        }
        SetNextState(GameState.CAMERA_TIME);
        NextState();
    }
    #endregion
    #region OnUpdate
    /// <summary>
    /// Uses the ITEM variants for the AI and local lap checks, so CheckOffRetireCount also runs for
    /// AI finishers in this mode.
    /// </summary>
    void Update_ITEMTEAM()
    {
        if (IsGameState(GameState.ON_GAME) || IsGameState(GameState.GOAL_IN))
        {
            UpdateAICheckGoal_ITEM();
        }

        if (IsGameState(GameState.ON_GAME))
        {
            UpdateLocalLapCount_ITEM();
            UpdateVehicleRank();

            float               ARaceTime = Time.realtimeSinceStartup - m_TimeStartRace;
            ZpNotificationCenter.instance.PostNotification("UI_SET_TIME", ARaceTime);
        }
    }
    #endregion

    #region StateMachineFunctions
    void FixedUpdate_ITEMTEAM()
    {
        SendVehicleSync();
        ReceiveVehicleSync();
    }

    #region Minor_Functions_Update
    /// <summary>
    /// Same lap-change and finish detection as UpdateAICheckGoal_ITEM, but a finishing AI goes
    /// straight to Goal without the retire-count check.
    /// </summary>
    void UpdateAICheckGoal_ITEMTEAM()
    {
        foreach (ZpVehicleBase vehicle in m_dicVehicles.Values)
        {
            ZpVehicleRemoteController vehicleAI = vehicle as ZpVehicleRemoteController;
            if (!vehicleAI) { continue; }
            if (!vehicleAI.IsPlayerTypeAI()) { continue; }
            if (vehicleAI.IsVehicleLocal()) { continue; }

            int nLastLapCount;
            bool bUpdateApplyData = false;
            bool bChangeLap = false;

            nLastLapCount = vehicleAI.m_CurrentLap;
            vehicleAI.m_CurrentLap = ZpGameGlobals.m_ScriptTrackM.GetLapCount(vehicleAI.gameObject);
            bChangeLap = (vehicleAI.m_CurrentLap != nLastLapCount);
            bUpdateApplyData = (bChangeLap && (vehicleAI.m_CurrentLap == m_TotalLaps));
            if (bChangeLap)
            {
                ZpEventListener.Broadcast("OnLapTimeOnMultiPlay", vehicleAI.m_CurrentLap, vehicleAI.m_PlayerSlot);
            }

            if (bUpdateApplyData)
            {
                vehicleAI.Goal();
            }
        }
    }
    #endregion Minor_Functions_Update
    #endregion
    #endregion Zp_ItemTeam
}
