/*
 * Runs the turtle item, which sends a UFO pattern at the race leader. Execute starts the local use
 * and calls ThrowDealy. After the base throw interval, that picks the rank-1 enemy, excluding the
 * owner's team in team mode. If the target qualifies, it spawns the normal or upgraded UFO,
 * broadcasts the use and shows the help popup. ExecuteByNetwork replays a reported use on remote
 * clients by spawning the UFO directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpItemTurtle : ZpItemBase
{
	public static float m_TurtleTime = 1.9f;
	public static float m_TurtleUpgradeTime = 2.4f;
	public static float m_SlowdownPerSec = 150;
	public static float m_SpeedOnSlowDown = 30;	
	public static float m_SpeedOnSlowDownUpgrade = 10;
	public static float m_SlowRadiusUpgrade = 9;
	public static float m_SlowTimeInUpgradeRadius = 1;

	public static float m_SlowRadiusByWideTurtle = 1.0f;	//넓은 거북이 부스터에서 영향을 받은 횟수에 따른 영향범위

	public GameObject m_PrefabTurtle;
	public GameObject m_PrefabTurtleUpgrade;
	public GameObject m_PrefabUFO;
	public GameObject m_PrefabUFOUpgrade;

	private ZpVehicleBase m_ScriptTarget;
	/// <summary>
	/// Holds the first ZpItemTurtle to run Awake; later instances do not replace it.
	/// </summary>
	static public ZpItemTurtle ms_ItemDefault = null;

	//Network에서 pattern object 생성시 prefab 참조시킴
	public static GameObject m_PrefabPatternTurtle;
	public static GameObject m_PrefabPatternTurtleUpgrade;

	void Awake()
	{
		base.Awake();

		if(!ms_ItemDefault)
			ms_ItemDefault = this;
		// Static pattern prefabs come from the first instance that wakes, like ms_ItemDefault.
		if(m_PrefabPatternTurtle == null)
			m_PrefabPatternTurtle = m_PrefabTurtle;
		if(m_PrefabPatternTurtleUpgrade == null)
			m_PrefabPatternTurtleUpgrade = m_PrefabTurtleUpgrade;
	}

	/// <summary>
	/// Stores the owner, target and upgrade flag from the network message and spawns the UFO
	/// without re-checking the target or broadcasting.
	/// </summary>
	public void ExecuteByNetwork(ZpVehicleBase scriptOwner,
		ZpVehicleBase scriptTarget, bool upgraded, float buildupvalue)
	{
		this.m_Upgraded = upgraded;
		this.m_ScriptOwner = scriptOwner;
		this.m_ScriptTarget = scriptTarget;

		if(upgraded == true)
			ZpPatternTurtleUFOUpgrade.Spawn(m_PrefabUFOUpgrade, this, scriptOwner, scriptTarget, buildupvalue);
		else
			ZpPatternTurtleUFO.Spawn(m_PrefabUFO, this, scriptOwner, scriptTarget, buildupvalue);

		if(ZpGameGlobals.m_ScriptGM != null && scriptTarget != null)
			ZpGameGlobals.m_ScriptGM.PopupHelpMessageOnTeamMode(scriptTarget.m_PlayerSlot);

		Invoke("ClearAll", 60);
	}

	/// <summary>
	/// Build-up value from the owner's TURTLE_MASTER part, sent with the spawn and the broadcast;
	/// it keeps its previous value when the owner has no part function.
	/// </summary>
	float m_buildup_value;

	public override bool Execute(float InPressedTime, bool InForward = true)
	{
		ZpVehicleNotify.SendNotify(m_Upgraded ? ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2 : ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1, m_ScriptOwner.gameObject);

		if(m_ScriptOwner.m_PartFunction)
		{
			m_buildup_value = 
			m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.TURTLE_MASTER, 0.0f);
		}

		if(ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_Upgraded ? SOUND_FX.TURTLES_UP_USE  : SOUND_FX.TURTLES_USE);
			ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ScriptOwner.m_ClassSound, SOUND_FX.BOY_ATTACKITEMUSE, 0.1f);
		}

		m_IsValidInInven = false;

		StartCoroutine(ThrowDealy(InForward, InPressedTime));
		return true;
	}

	/// <summary>
	/// The target is chosen only after the throw delay, so it reflects the ranking at that moment
	/// rather than at the button press.
	/// </summary>
	IEnumerator ThrowDealy(bool InForward, float InPressedTime)
	{
		yield return new WaitForSeconds(m_BaseThrowInterval);

		// In team mode, the search is limited to vehicles outside the owner's team.
		if(ZpGameGlobals.m_ScriptGM.IsTeamMode())
		{
			m_ScriptTarget = GetEnemyFromOnRaceRank(1, m_ScriptOwner.m_Team);
		}
		else
		{
			m_ScriptTarget = GetEnemyFromOnRaceRank(1);
		}

		// Failing here (no leader, the owner itself leads, or the leader is in dragon rush) shows
		// the delayed fail message.
		if(m_ScriptTarget&& m_ScriptOwner != m_ScriptTarget && m_ScriptTarget.m_OnItemEffectDragonRush == false)
		{
			
			// Time since the target was last hit by an item. With unbeatableTime 2 and a hit 1 s
			// ago, nothing spawns, and this branch shows no fail message either.
			float dtime = Time.time - m_ScriptTarget.m_ItemLastTimeAffected;
			
			if(dtime > unbeatableTime)
			{
				if(m_Upgraded == true)
				{
					ZpPatternTurtleUFOUpgrade.Spawn(m_PrefabUFOUpgrade, this, m_ScriptOwner, m_ScriptTarget, m_buildup_value);
				}
				else
				{
					ZpPatternTurtleUFO.Spawn(m_PrefabUFO, this, m_ScriptOwner, m_ScriptTarget, m_buildup_value);
				}

				if(ZpGameGlobals.OnMultiPlay())
					ZpEventListener.Broadcast("SendTCP_UseItem", (int)m_BaseType, m_ScriptOwner.m_PlayerSlot, m_ScriptTarget.m_PlayerSlot, m_Upgraded, m_buildup_value);

				if(ZpGameGlobals.m_ScriptGM != null)
					ZpGameGlobals.m_ScriptGM.PopupHelpMessageOnTeamMode(m_ScriptTarget.m_PlayerSlot);
			}
		}
		else
		{
			StartCoroutine("CoroutineDelayedFailMessage");
		}

		// Cleanup is scheduled 60 s after the throw, whether or not a UFO spawned.
		Invoke("ClearAll",60);
	}
}
