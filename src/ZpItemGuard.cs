/*
 * Implements the guard item, which spawns a guard sphere pattern on the owner alone. When
 * m_bGuardNitroCondition is set, local use replaces the duration with one derived from nitro and
 * sends that value as the buildup. On the receiving side, a positive buildup becomes the duration
 * and marks the guard as upgraded. Both paths destroy the item after 60 seconds.
 */
using UnityEngine;

public class ZpItemGuard : ZpItemBase
{
    public GameObject m_PrefabGuardSphere;

    public GameObject m_PrefabGuardSphereUpgrade;

    public static ZpItemGuard ms_ItemDefault;

    public float m_GuardDuration = 4f;

    public int m_GuardTimes = 1;

    public float m_GuardDurationUpgrade = 5f;

    /// <summary>
    /// Upgraded guards get an int.MaxValue count against m_GuardTimes for normal ones.
    /// </summary>
    private int m_GuardTimesUpgrade = int.MaxValue;

    private void Awake()
    {
        base.Awake();
        if (!ms_ItemDefault)
        {
            ms_ItemDefault = this;
        }
    }

    public void ExecuteByNetwork(ZpVehicleBase scriptOwner, bool upgraded, float buildupvalue)
    {
        m_Upgraded = upgraded;
        // Settings come from the default instance, not from this one.
        ZpItemGuard @default = ms_ItemDefault;
        if ((bool)scriptOwner)
        {
            float fInEndPattern;
            int guardTimes;
            GameObject inPrefab = ((!m_Upgraded) ? @default.m_PrefabGuardSphere : @default.m_PrefabGuardSphereUpgrade);
            if (buildupvalue > 0f)
            {
                fInEndPattern = buildupvalue;
                // This raises guardTimes to int.MaxValue below, but inPrefab was already chosen
                // from the received flag.
                m_Upgraded = true;
            }
            else
            {
                fInEndPattern = ((!m_Upgraded) ? @default.m_GuardDuration : @default.m_GuardDurationUpgrade);
            }
            guardTimes = ((!m_Upgraded) ? @default.m_GuardTimes : @default.m_GuardTimesUpgrade);
            ZpPatternGuardSphere.Spawn(inPrefab, scriptOwner, fInEndPattern, guardTimes, m_Upgraded);
        }
        Invoke("ClearAll", 60f);
    }

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        float fInEndPattern;
        int fBaseInvincibleTime;
        GameObject inPrefab = ((!m_Upgraded) ? m_PrefabGuardSphere : m_PrefabGuardSphereUpgrade);
        fInEndPattern = ((!m_Upgraded) ? m_GuardDuration : m_GuardDurationUpgrade);
        fBaseInvincibleTime = ((!m_Upgraded) ? m_GuardTimes : m_GuardTimesUpgrade);
        float f = 0f;
        if (m_ScriptOwner.m_bGuardNitroCondition)
        {
            // Example: if ZpItemNitro.m_SpeedUpDuration were 3 and the parts call returned 0.5,
            // the duration would be 3 + 0.5 - 1 = 2.5.
            fInEndPattern = ZpItemNitro.m_SpeedUpDuration + m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.NITRO_MASTER, ZpItemNitro.m_SpeedUpDuration * 0.01f) - 1f;
            // f stays 0 unless the nitro condition holds, so receivers normally use their default
            // durations.
            f = fInEndPattern;
        }
        ZpPatternGuardSphere.Spawn(inPrefab, m_ScriptOwner, fInEndPattern, fBaseInvincibleTime, m_Upgraded);
        if (ZpGameGlobals.OnMultiPlay())
        {
            ZpEventListener.Broadcast("SendTCP_UseItem", (int)m_BaseType, m_ScriptOwner.m_PlayerSlot, 0, m_Upgraded, f);
        }
        m_IsValidInInven = false;
        Invoke("ClearAll", 60f);
        if ((bool)ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx((!m_Upgraded) ? SOUND_FX.GUARD : SOUND_FX.GUARD_UP);
        }
        return true;
    }
}
