/*
 * Applies a timed speed boost to the owner. Execute chooses duration, speed and priority by
 * upgrade state and stretches the duration by the NITRO_MASTER part value. It then cancels any
 * running boost and starts the vehicle's CommandSpeedUp coroutine, and ClearAll, scheduled 60
 * seconds later, clears the upgraded-effect flag.
 */
using UnityEngine;

public class ZpItemNitro : ZpItemBase
{
    private const float m_ParticleDisapearTime = 2.5f;
	public static float m_SpeedUpDuration = 2.6f;
	public static float m_SpeedUpDurationUpgarade = 3.6f;
	public static float m_SpeedUp = 20.0f;
	public static float m_SpeedUpUpgrade = 50.0f;
    public static float m_SpeedUpRatioPerHour = 250f;
    public static float m_DecreaseSpeedRatioCollideUpgrade = 0.5f;
	public static float m_GaugeIncreaseHoldTime = 5.0f;
    private float m_buildupvalue;

	public static void EffectNitorUpgradeNetwork(ZpVehicleBase InTarget,float InDuration)
	{
	}

	void Awake()
	{
		base.Awake();
	}

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        // Upgraded boosts use priority 2 and plain ones priority 1 in the speed-up parameter.
        int Priority = m_Upgraded ? 2 : 1;
        
        float DurationTime = m_Upgraded ? m_SpeedUpDurationUpgarade : m_SpeedUpDuration;
        float Speed = m_Upgraded ? m_SpeedUpUpgrade : m_SpeedUp;
        // The owner's own nitro bonus is added in km/h, before the conversion to meters per
        // second.
        Speed += m_ScriptOwner.m_fFastNitroSpeedUpBonus;
        float buildup_Value = 0f;
        if (m_ScriptOwner.m_PartFunction)
        {
            buildup_Value = m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.NITRO_MASTER, 0);
        }
        // The part value is a percentage of extra duration: a plain 2.6 s boost with a value of 20
        // lasts 2.6 + 2.6 * 0.2 = 3.12 s, and with no part function it stays 2.6 s.
        float buildupbooster = (DurationTime + (DurationTime * (buildup_Value * 0.01f)));
        ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_NITRO--------------------------------------------");
        ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : " + buildup_Value);
        ZpLog.Warning(ZpLog.E_Category.CharSkill, "booster time value is : " + buildupbooster);
        ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------");
        // Any boost already running is cancelled before the new one starts.
        m_ScriptOwner.CancelSpeedUp(true);

        ZpTriggerSpeedUp.Parameter SpeedParam = ZpTriggerSpeedUp.CreateSpeedUpParameter(
            ZpUtility.ConvertKMPerHourToMetersPerSecond(Speed),
            ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedUpRatioPerHour),
                                                                                        buildupbooster,
                                                                                        Vector3.zero,
                                                                                        ZpVehicleBase.BOOST.GAUGE,
            Priority);

        // Started on the owner by name, so the boost coroutine runs on the vehicle and not on this
        // item.
        m_ScriptOwner.StartCoroutine("CommandSpeedUp", SpeedParam);

        if (m_Upgraded)
        {
            m_ScriptOwner.m_OnEffectNitroUpgrade = true;
        }

        Invoke("ClearAll", 60f);

		// Sound Effect
		if (ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			//SoundFx
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_Upgraded ? SOUND_FX.NITRO_UP : SOUND_FX.NITRO);
		}
		m_IsValidInInven = false;
		return true;
    }

    public override void ClearAll()
    {
        // The owner may already be gone when the scheduled ClearAll runs, so the flag is cleared
        // only while it still exists.
        if (m_ScriptOwner)
        {
            m_ScriptOwner.m_OnEffectNitroUpgrade = false;
        }
        base.ClearAll();
    }
}
