/*
 * Implements the god shield item, which spawns a shield pattern on every vehicle of the owner's
 * team among player IDs 0 to 7 that is not already shielded. Local Execute uses this instance's
 * prefabs, durations and guard counts, broadcasts the use and plays the use sound.
 * ExecuteByNetwork reads the same settings from ms_ItemDefault and lets a positive buildup value
 * replace the duration. Both paths destroy the item after 60 seconds.
 */
using UnityEngine;

public class ZpItemGodShield : ZpItemBase
{
    public static float ms_BoosterDurationMIN = 0.5f;

    public static float ms_BoosterDurationMAX = 1f;

    public GameObject m_PrefabGodShield;

    public GameObject m_PrefabGodShieldUpgrade;

    /// <summary>
    /// Holds the first instance to awaken while empty; network replays take their settings from it.
    /// </summary>
    public static ZpItemGodShield ms_ItemDefault;

    public float m_GuardDuration = 4f;

    public int m_GuardTimes = 1;

    public float m_GuardDurationUpgrade = 5f;

    /// <summary>
    /// The upgraded guard count is int.MaxValue, compared with 1 for a normal shield.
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
        // Prefabs, durations and counts are taken from the default instance, not from this one.
        ZpItemGodShield @default = ms_ItemDefault;
        if ((bool)scriptOwner)
        {
            float fInEndPattern;
            int guardTimes;
            GameObject inPrefab = ((!m_Upgraded) ? @default.m_PrefabGodShield : @default.m_PrefabGodShieldUpgrade);
            // Example: buildup 6 gives 6 seconds; buildup 0 gives 4, or 5 when upgraded.
            fInEndPattern = ((!(buildupvalue > 0f)) ? ((!m_Upgraded) ? @default.m_GuardDuration : @default.m_GuardDurationUpgrade) : buildupvalue);
            guardTimes = ((!m_Upgraded) ? @default.m_GuardTimes : @default.m_GuardTimesUpgrade);
            // Checks a fixed range of eight player IDs; empty IDs return nothing and are skipped.
            for (int i = 0; i < 8; i++)
            {
                ZpVehicleBase vehicleFromPlayerID = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(i);
                // Vehicles that already have a god shield are skipped, so shields never stack.
                if ((bool)vehicleFromPlayerID && vehicleFromPlayerID.m_Team == m_ScriptOwner.m_Team && !vehicleFromPlayerID.m_OnItemEffectGodShield)
                {
                    ZpPatternGodShield.Spawn(inPrefab, vehicleFromPlayerID, fInEndPattern, guardTimes, m_Upgraded);
                }
            }
        }
        Invoke("ClearAll", 60f);
    }

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        float fInEndPattern;
        int guardTimes;
        GameObject inPrefab = ((!m_Upgraded) ? m_PrefabGodShield : m_PrefabGodShieldUpgrade);
        fInEndPattern = ((!m_Upgraded) ? m_GuardDuration : m_GuardDurationUpgrade);
        guardTimes = ((!m_Upgraded) ? m_GuardTimes : m_GuardTimesUpgrade);
        for (int i = 0; i < 8; i++)
        {
            ZpVehicleBase vehicleFromPlayerID = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(i);
            if ((bool)vehicleFromPlayerID && vehicleFromPlayerID.m_Team == m_ScriptOwner.m_Team && !vehicleFromPlayerID.m_OnItemEffectGodShield)
            {
                ZpPatternGodShield.Spawn(inPrefab, vehicleFromPlayerID, fInEndPattern, guardTimes, m_Upgraded);
            }
        }
        if (ZpGameGlobals.OnMultiPlay())
        {
            // The buildup sent is 0, so receivers fall back to the default durations.
            ZpEventListener.Broadcast("SendTCP_UseItem", (int)m_BaseType, m_ScriptOwner.m_PlayerSlot, 0, m_Upgraded, 0);
        }
        m_IsValidInInven = false;
        Invoke("ClearAll", 60f);
        if ((bool)ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.GODGUARD_USE);
        }
        return true;
    }
}
