/*
 * Implements the hammer item, thrown forward at a vehicle one race rank ahead of the owner.
 * Execute sends the throw animation and sounds, reads the HAMMER_MASTER parts value, marks the
 * item spent and calls DelayedThrow after m_BaseThrowInterval. DelayedThrow chooses the target. On
 * a hit it throws the pattern, broadcasts the use with the target's slot and shows the team-mode
 * help popup; otherwise it shows the fail animation. ExecuteByNetwork replays a remote throw at a
 * given target. Every path schedules ClearAll after 60 seconds.
 */
using UnityEngine;

public class ZpItemHammer : ZpItemBase
{
    public static float m_SpeedOnSlowDown = 30f;

    public static float m_DurationDeAcceleration = 1.5f;

    public static float m_DurationStop = 2.5f;

    public static float m_TimeInterval = 0.2f;

    public static float m_SlowdownPerSec = 150f;

    public static float m_FlatternSpringK = 2000f;

    public static float m_FlatternSpringDamp = 10f;

    public static float m_FlatternScale = 0.45f;

    public GameObject m_PrefabHammer;

    public GameObject m_PrefabHammerUpgrade;

    public GameObject m_PrefabStun;

    /// <summary>
    /// Shared by every hammer item; filled by the first instance that runs Awake while it is still
    /// null.
    /// </summary>
    public static GameObject m_PrefabHammerStun;

    /// <summary>
    /// Chosen in DelayedThrow and used only there.
    /// </summary>
    private ZpVehicleBase m_ScriptTarget;

    private float m_buildup_value;

    private void Awake()
    {
        base.Awake();
        if (m_PrefabHammerStun == null)
        {
            m_PrefabHammerStun = m_PrefabStun;
        }
    }

    /// <summary>
    /// The remote path skips the target search; the target and the upgrade flag come straight from
    /// the message.
    /// </summary>
    public void ExecuteByNetwork(ZpVehicleBase InScriptOwner, ZpVehicleBase InScriptTarget, bool IsUpgraded, float buildupvalue)
    {
        if (IsUpgraded)
        {
            ZpPatternHammerUpgrade.Throw(m_PrefabHammerUpgrade, this, InScriptOwner, InScriptTarget, buildupvalue);
        }
        else
        {
            ZpPatternHammer.Throw(m_PrefabHammer, this, InScriptOwner, InScriptTarget, buildupvalue);
        }
        if ((bool)ZpGameGlobals.m_ScriptGM && (bool)InScriptTarget)
        {
            ZpGameGlobals.m_ScriptGM.PopupHelpMessageOnTeamMode(InScriptTarget.m_PlayerSlot);
        }
        Invoke("ClearAll", 60f);
    }

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        ZpVehicleNotify.SendNotify((!m_Upgraded) ? ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1 : ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2, m_ScriptOwner.gameObject);
        if ((bool)m_ScriptOwner.m_PartFunction)
        {
            m_buildup_value = m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.HAMMER_MASTER, 0f);
        }
        if ((bool)ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx((!m_Upgraded) ? SOUND_FX.HAMMER_USE : SOUND_FX.HAMMER_UP_USE);
            ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ScriptOwner.m_ClassSound, SOUND_FX.BOY_ATTACKITEMUSE, 0.1f);
        }
        m_IsValidInInven = false;
        // Invoke by name delays the target search until the throw interval has passed.
        Invoke("DelayedThrow", m_BaseThrowInterval);
        return true;
    }

    private void DelayedThrow()
    {
        if (ZpGameGlobals.m_ScriptGM.IsTeamMode())
        {
            // Starts the search one rank ahead: an owner in 3rd checks rank 2 and then rank 1,
            // while a leader passes 0, gets null and sees the fail animation.
            m_ScriptTarget = GetEnemyFromOnRaceRank(m_ScriptOwner.m_RankOnRace - 1, m_ScriptOwner.m_Team);
        }
        else
        {
            m_ScriptTarget = GetEnemyFromOnRaceRank(m_ScriptOwner.m_RankOnRace - 1);
        }
        // A target in dragon rush counts as a miss, just like no target at all.
        if ((bool)m_ScriptTarget && m_ScriptTarget != m_ScriptOwner && !m_ScriptTarget.m_OnItemEffectDragonRush)
        {
            if (m_Upgraded)
            {
                ZpPatternHammerUpgrade.Throw(m_PrefabHammerUpgrade, this, m_ScriptOwner, m_ScriptTarget, m_buildup_value);
            }
            else
            {
                ZpPatternHammer.Throw(m_PrefabHammer, this, m_ScriptOwner, m_ScriptTarget, m_buildup_value);
            }
            if (ZpGameGlobals.OnMultiPlay())
            {
                ZpEventListener.Broadcast("SendTCP_UseItem", (int)m_BaseType, m_ScriptOwner.m_PlayerSlot, m_ScriptTarget.m_PlayerSlot, m_Upgraded, m_buildup_value);
            }
            if ((bool)ZpGameGlobals.m_ScriptGM)
            {
                ZpGameGlobals.m_ScriptGM.PopupHelpMessageOnTeamMode(m_ScriptTarget.m_PlayerSlot);
            }
        }
        else
        {
            StartCoroutine("CoroutineDelayedFailMessage");
        }
        // Runs on both hit and miss, so the item is always destroyed after 60 seconds.
        Invoke("ClearAll", 60f);
    }
}
