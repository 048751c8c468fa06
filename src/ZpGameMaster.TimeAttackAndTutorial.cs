using System.Collections;
using UnityEngine;

public partial class ZpGameMaster : ZpGM
{
	#region TIMEATTACK
	// A time attack is a single speed race against the clock, on the server's practice room: the
	// speed routines with no consumables, the player's run recorded as the ghost and the best one
	// replayed beside it; the server ends it (CSNtTimeAttackEndGame -> EndRace) and the result
	// screen shows the records and saves the ghost.
	void Start_TIMEATTACK()
	{
		Start_SPEED();
		InstantiateGhostPlayer();
	}

	// The saved run's vehicle: the local player's kart, replayed by time and never ranked.
	void InstantiateGhostPlayer()
	{
		ZpVehicleBase ALocal = ZpGameGlobals.GetVehicleLOCAL();
		if(!ZpGhost.getInstance().isLoaded() || !ALocal)
			return;

		m_GhostPlayer = ZpFactory.CreateVehicle(ALocal.m_ArrayParts, BMPlayerType.GHOST);
		if(m_GhostPlayer == null)
			return;

		m_GhostPlayer.transform.parent = m_PlayerRoot.transform;
		m_GhostPlayer.transform.position = ALocal.transform.position;
		m_GhostPlayer.transform.rotation = ALocal.transform.rotation;

		ZpVehicleBase AGhost = m_GhostPlayer.GetComponent<ZpVehicleBase>();
		AGhost.m_PlayerType = BMPlayerType.GHOST;
		AGhost.m_PlayerSlot = ALocal.m_PlayerSlot;
		AGhost.m_NickName = ALocal.m_NickName;
		AGhost.m_ArrayParts = ALocal.m_ArrayParts;
		AGhost.m_FinalRank = int.MaxValue;
	}

	void Update_TIMEATTACK()
	{
		Update_SPEED();
	}

	// Each physics step records the local run and moves the ghost to the saved run's frame.
	void FixedUpdate_TIMEATTACK()
	{
		if(!IsGameState(GameState.ON_GAME))
			return;

		ZpVehicleSync ASync = ZpGameGlobals.GetVehicleLOCAL().GetComponent<ZpVehicleSync>();
		if(ASync)
			ASync.RecordingGhost(GetRaceTime());

		ZpVehicleBase AGhost = GetGhostVehicle();
		ZpVehicleSync AGhostSync = AGhost ? AGhost.GetComponent<ZpVehicleSync>() : null;
		if(AGhostSync)
			AGhostSync.UpdateGhostTransform(GetRaceTime());
	}

	IEnumerator CAMERA_TIME_TIMEATTACK_STATE()
	{
		yield return StartCoroutine("CAMERA_TIME_SPEED_STATE");
	}

	IEnumerator WAITING_TIMEATTACK_STATE()
	{
		yield return StartCoroutine("WAITING_SPEED_STATE");
	}

	IEnumerator START_COUNT_TIMEATTACK_STATE()
	{
		yield return StartCoroutine("START_COUNT_SPEED_STATE");
	}

	IEnumerator ON_GAME_TIMEATTACK_STATE()
	{
		ZpGhost.getInstance().startRecording();
		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", true);

		yield return StartCoroutine("ON_GAME_SPEED_STATE");

		ZpEventListener.Broadcast("EVENT_GUI_ACTIVE_PAUSEBTN", false);
	}

	IEnumerator GOAL_IN_TIMEATTACK_STATE()
	{
		yield return StartCoroutine("GOAL_IN_SPEED_STATE");
	}

	IEnumerator ENDING_TIMEATTACK_STATE()
	{
		yield return StartCoroutine("ENDING_SPEED_STATE");
	}

	// No reward step: the result screen's own buttons race again or leave the race.
	IEnumerator RECORD_TIME_TIMEATTACK_STATE()
	{
		yield return StartCoroutine("RECORD_TIME_STANDALONE_STATE");
	}
	#endregion

	#region TUTORIAL
	// The tutorial race is the offline race with the player's own kart: it steers itself, has
	// items and waits for no server.
	void Start_TUTORIAL()
	{
		Start_ITEM();
	}

	void Update_TUTORIAL()
	{
		Update_STANDALONE();
	}

	void FixedUpdate_TUTORIAL()
	{
	}

	IEnumerator CAMERA_TIME_TUTORIAL_STATE()
	{
		yield return StartCoroutine("CAMERA_TIME_STANDALONE_STATE");
	}

	IEnumerator WAITING_TUTORIAL_STATE()
	{
		yield return StartCoroutine("WAITING_STANDALONE_STATE");
	}

	IEnumerator START_COUNT_TUTORIAL_STATE()
	{
		yield return StartCoroutine("START_COUNT_STANDALONE_STATE");
	}

	IEnumerator ON_GAME_TUTORIAL_STATE()
	{
		yield return StartCoroutine("ON_GAME_STANDALONE_STATE");
	}

	IEnumerator GOAL_IN_TUTORIAL_STATE()
	{
		yield return StartCoroutine("GOAL_IN_STANDALONE_STATE");
	}

	IEnumerator ENDING_TUTORIAL_STATE()
	{
		yield return StartCoroutine("ENDING_STANDALONE_STATE");
	}

	IEnumerator RECORD_TIME_TUTORIAL_STATE()
	{
		yield return StartCoroutine("RECORD_TIME_STANDALONE_STATE");
	}
	#endregion

	#region CAREER_GRANDPRIX_ITEM
	// A career grand prix with items runs the career item race on each of its tracks.
	void Update_CAREER_GRANDPRIX_ITEM()
	{
		Update_CAREER_ITEM();
	}

	void FixedUpdate_CAREER_GRANDPRIX_ITEM()
	{
	}

	IEnumerator CAMERA_TIME_CAREER_GRANDPRIX_ITEM_STATE()
	{
		yield return StartCoroutine("CAMERA_TIME_CAREER_ITEM_STATE");
	}

	IEnumerator WAITING_CAREER_GRANDPRIX_ITEM_STATE()
	{
		yield return StartCoroutine("WAITING_CAREER_ITEM_STATE");
	}

	IEnumerator START_COUNT_CAREER_GRANDPRIX_ITEM_STATE()
	{
		yield return StartCoroutine("START_COUNT_CAREER_ITEM_STATE");
	}

	IEnumerator ON_GAME_CAREER_GRANDPRIX_ITEM_STATE()
	{
		yield return StartCoroutine("ON_GAME_CAREER_ITEM_STATE");
	}

	IEnumerator GOAL_IN_CAREER_GRANDPRIX_ITEM_STATE()
	{
		yield return StartCoroutine("GOAL_IN_CAREER_ITEM_STATE");
	}

	IEnumerator ENDING_CAREER_GRANDPRIX_ITEM_STATE()
	{
		yield return StartCoroutine("ENDING_CAREER_ITEM_STATE");
	}

	IEnumerator RECORD_TIME_CAREER_GRANDPRIX_ITEM_STATE()
	{
		yield return StartCoroutine("RECORD_TIME_CAREER_ITEM_STATE");
	}
	#endregion
}
