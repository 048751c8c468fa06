/*
 * Runs the thunder attack item, which strikes every eligible vehicle ranked ahead of its owner.
 * Execute starts the local use and calls ThrowDealy, which launches the throw pattern after the
 * base throw interval. Thunder then runs _Thunder, which spawns one thunder pattern per target 0.2
 * s apart, broadcasts each hit in multiplayer and records the target slots. SendSuccedMessage
 * later re-checks those slots for guards and balloons before it reports success. ExecuteByNetwork
 * is the remote path: it spawns a single reported hit directly, without searching for targets or
 * broadcasting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpItemThunder : ZpItemBase
{
	/// <summary>
	/// Durations passed to the normal and upgraded thunder patterns on Spawn; being static, they
	/// are shared by every instance.
	/// </summary>
	public static float m_ThunderTime = 1.5f;
	public static float m_ThunderTimeUpgade = 1.5f;
	public static float m_SlowdownPerSec = 150;
	public static float m_SpeedOnSlowDown = 30;
	public static float m_SlowDownSpeedPerHourUpgrade;

	public GameObject m_PrefabThunderThrow;
	public GameObject m_PrefabThunder;
	public GameObject m_PrefabThunderUpgrade;
	public GameObject m_PrefabThunderHit;
	public GameObject m_PrefabThunderUpgradeHit;
	// Network에서 pattern object 생성시 prefab 참조시킴
	public static GameObject m_PrefabPatternThunderHit;
	public static GameObject m_PrefabPatternThunderUpgradeHit;

	/// <summary>
	/// The first instance to wake fills the static pattern prefabs from its own inspector fields;
	/// later instances leave them unchanged.
	/// </summary>
	void Awake()
	{
		base.Awake();

		if(m_PrefabPatternThunderHit == null)
			m_PrefabPatternThunderHit = m_PrefabThunderHit;
		if(m_PrefabPatternThunderUpgradeHit == null)
			m_PrefabPatternThunderUpgradeHit = m_PrefabThunderUpgradeHit;
	}

	/// <summary>
	/// Replays one hit received over the network, using the owner, target, upgrade flag and
	/// build-up value from the message, and sends nothing back.
	/// </summary>
	public void ExecuteByNetwork(ZpVehicleBase scriptOwner,
		ZpVehicleBase scriptTarget, bool upgraded, float buildupvalue)
	{
		this.m_ScriptOwner = scriptOwner;
		this.m_Upgraded = upgraded;

		if(m_Upgraded == true)
			ZpPatternThunderUpgrade.Spawn(m_PrefabThunderUpgrade, scriptOwner, scriptTarget, m_ThunderTimeUpgade, buildupvalue);
		else
			ZpPatternThunder.Spawn(m_PrefabThunder, scriptOwner, scriptTarget, m_ThunderTime, buildupvalue);

		if(ZpGameGlobals.m_ScriptGM != null && scriptTarget != null)
			ZpGameGlobals.m_ScriptGM.PopupHelpMessageOnTeamMode(scriptTarget.m_PlayerSlot);

		// Schedules ClearAll on this component 60 seconds later, as the local throw path also
		// does.
		Invoke("ClearAll", 60);
	}

	/// <summary>
	/// Build-up value from the owner's THUNDER_MASTER part, read in Execute and passed to every
	/// pattern spawned or broadcast in _Thunder; it keeps its old value (0 at first) when the owner
	/// has no part function.
	/// </summary>
	float m_buildup_value;

	public override bool Execute(float InPressedTime, bool InForward = true)
	{
		ZpVehicleNotify.SendNotify(m_Upgraded ? ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2 : ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1, m_ScriptOwner.gameObject);

		if(m_ScriptOwner.m_PartFunction)
		{
			m_buildup_value = m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.THUNDER_MASTER, 0.0f);
		}

		// Cleared before the throw coroutine starts, so the item is already marked used while the
		// throw delay runs.
		m_IsValidInInven = false;

		StartCoroutine(ThrowDealy(InForward, InPressedTime));

		if(ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_Upgraded ? SOUND_FX.THUNDERBOLT_UP_USE : SOUND_FX.THUNDERBOLT_USE);
			ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ScriptOwner.m_ClassSound, SOUND_FX.BOY_ATTACKITEMUSE, 0.1f);
		}

		return true;
	}

	/// <summary>
	/// Static latency handed to ZpPatternThunderThrow.Throw; it starts at 0.
	/// </summary>
	public static float m_LatencyThunder = 0;

	IEnumerator ThrowDealy(bool InForward, float InPressedTime)
	{
		yield return new WaitForSeconds(m_BaseThrowInterval);

		ZpPatternThunderThrow.Throw(m_PrefabThunderThrow, this, m_ScriptOwner, m_LatencyThunder);

		Invoke("ClearAll",60);
	}

	/// <summary>
	/// Player slots struck by the latest _Thunder pass; it is cleared at the start of each pass and
	/// read by SendSuccedMessage.
	/// </summary>
	private List<int> m_ListTargetPlayerSlot = new List<int>();

	public void Thunder()
	{
		StartCoroutine("_Thunder");
	}

	/// <summary>
	/// Scans all registered vehicles once, striking each eligible one. It then starts either the
	/// delayed success check or the base fail message.
	/// </summary>
	IEnumerator _Thunder()
	{
		bool IsSuccess = false;

		m_ListTargetPlayerSlot.Clear ();
		foreach(ZpVehicleBase AVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
		{
			// Candidates are other vehicles with a smaller m_RankOnRace than the owner that have
			// not finished and are not in dragon rush. For example, an owner at rank 3 considers
			// ranks 1 and 2 and ignores rank 4.
			bool SuccessCondition = 
				AVehicle != null && AVehicle != m_ScriptOwner && AVehicle.m_RankOnRace < m_ScriptOwner.m_RankOnRace &&
				!AVehicle.IsGoal() && AVehicle.m_OnItemEffectDragonRush == false;
			if(SuccessCondition)
			{
				// In team mode, teammates are never struck.
				if (ZpGameGlobals.m_ScriptGM.IsTeamMode () && AVehicle.m_Team == m_ScriptOwner.m_Team)
					continue;

				// A vehicle already under a thunder pattern is skipped, so it is not stacked.
				if (AVehicle.IsNowAffectedPattern (BMItemType.THUNDER))
					continue;

				if (m_Upgraded == true)
					ZpPatternThunderUpgrade.Spawn(m_PrefabThunderUpgrade, m_ScriptOwner, AVehicle, m_ThunderTimeUpgade, m_buildup_value);
				else
					ZpPatternThunder.Spawn(m_PrefabThunder, m_ScriptOwner, AVehicle, m_ThunderTime, m_buildup_value);

				if(ZpGameGlobals.m_ScriptGM != null)
					ZpGameGlobals.m_ScriptGM.PopupHelpMessageOnTeamMode(AVehicle.m_PlayerSlot);

				// In multiplayer each hit is sent with its target slot, and other clients replay
				// it through ExecuteByNetwork.
				if(ZpGameGlobals.OnMultiPlay())
					ZpEventListener.Broadcast("SendTCP_UseItem", (int)m_BaseType, m_ScriptOwner.m_PlayerSlot, AVehicle.m_PlayerSlot, m_Upgraded, m_buildup_value);

				m_ListTargetPlayerSlot.Add (AVehicle.m_PlayerSlot);
				IsSuccess = true;

				// Staggers the strikes; with three targets, the last one spawns 0.4 s after the
				// first.
				yield return new WaitForSeconds(0.2f);
			}
		}
		if (IsSuccess == true)
		{
			// The success check waits for the lightning start time of whichever prefab was used;
			// it stays 0 if the prefab lacks the pattern component.
			float Delay = 0;
			if(m_Upgraded == true)
			{
				ZpPatternThunderUpgrade APattern = m_PrefabThunderUpgrade.GetComponent<ZpPatternThunderUpgrade>();
				if(APattern)
					Delay = APattern.m_LighteningTimeStart;
			}
			else
			{
				ZpPatternThunder APattern = m_PrefabThunder.GetComponent<ZpPatternThunder>();
				if(APattern)
					Delay = APattern.m_LighteningTimeStart;
			}

			// SendSuccedMessage waits 1.1 times this delay; a start time of 1.0 s gives a 1.1 s
			// wait.
			StartCoroutine("SendSuccedMessage", Delay);
		}

		else
		{
			StartCoroutine("CoroutineDelayedFailMessage");
		}
	}

	/// <summary>
	/// Keeps only the struck slots whose vehicle still exists and is neither guarded nor under a
	/// balloon effect. The upgraded thunder is checked against the upgraded guard. It reports
	/// success only if at least one target remains.
	/// </summary>
	IEnumerator SendSuccedMessage(float InDelay)
	{
		yield return new WaitForSeconds(InDelay * 1.1f);
		if(null == m_ListTargetPlayerSlot)
			yield break;

		List<int> AListSuccessTarget = new List<int>();
		foreach (int ASlot in m_ListTargetPlayerSlot)
		{
			ZpVehicleBase AVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(ASlot);
			bool bGuard = false;
			if (AVehicle)
			{
				if (m_Upgraded)
					bGuard = AVehicle.IsGuardUpgradItem();
				else
					bGuard = AVehicle.IsGuardItem();
				
				if (bGuard == true || AVehicle.m_OnItemEffectBallon == true)
					continue;
				
				AListSuccessTarget.Add(ASlot);
			}
		}

		if(AListSuccessTarget.Count < 1)
			yield break;

		// The success animation goes to the owner only when it is simulated on this machine; the
		// UI, notification and career counters below are for the local vehicle only.
		if(m_ScriptOwner && m_ScriptOwner.IsLocalSimulate())
		{
			ZpVehicleEvent.Type AMessageType = m_Upgraded ? 	ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS2 :
				ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1;
			ZpVehicleNotify.SendNotify (AMessageType, m_ScriptOwner.m_GameObj);
		}

		if(m_ScriptOwner.IsVehicleLocal())
		{	
			ZpNotificationCenter.instance.PostNotification("SUCCESS_ITEM_MESSAGE",BMItemType.THUNDER);
			ZpEventListener.Broadcast("EVENT_UI_SPLASH_ATTACK_TARGET", AListSuccessTarget, BMItemType.THUNDER, m_Upgraded);
			if(ZpCareerManager.IsCareerModeGame())
			{
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.ITEMATTACK_SUCCESS_COUNT, null, false);
				ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.THUNDER_ITEMATTACK_SUCCESS_COUNT, null, false);
			}
		}
	}
}
