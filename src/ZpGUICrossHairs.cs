/*
 * Updates a pool of crosshair markers from the current item on each call. A null or non-missile
 * item disables the markers once. A missile item first idles up to m_BaseMaxTarget markers, clears
 * every marker's target, and then assigns targets. A marker that already tracked the same collider
 * is reused, otherwise a free one starts RUN_AFTER. Goal vehicles use up a slot but get no marker.
 * The targeting sound then follows the markers' states.
 */
using System.Collections.Generic;

using UnityEngine;

public class ZpGUICrossHairs : MonoBehaviour 
{
    public List<ZpPatternCrossHairs> m_ListCrossHairs;
    public int m_MaxTargetNumber = 1;
    private bool m_Active;
    private bool m_Upgraded;
    private bool m_NeedSoundEffectRefresh;


    public void UpdateCrossHairs( ZpItemBase InItem)
    {
        // Unity's bool conversion also treats a destroyed item as missing.
        if (!InItem || InItem.m_BaseType != BMItemType.MISSILE)
        {
            if (m_Active == true)
            {
                foreach (ZpPatternCrossHairs ACrossHairs in m_ListCrossHairs)
                {
                    ACrossHairs.SetNextState(ZpPatternCrossHairs.State.DISABLE);
                }
            }

            m_Active = false;
        }
        else
        {
            int ATargetNumber = 0;

            // True only on the switch from not upgraded to upgraded, so UpdateSoundEffect stops
            // the plain loop before the upgraded one starts.
            m_NeedSoundEffectRefresh = (!m_Upgraded && InItem.m_Upgraded) ? true : false;
            m_Upgraded = InItem.m_Upgraded;

            // Only on first activation. With 3 markers and m_BaseMaxTarget 2, markers 0 and 1 go
            // IDLE and marker 2 is left as it was.
            if (m_Active == false)
            {
                foreach (ZpPatternCrossHairs ACrossHairs in m_ListCrossHairs)
                {
                    if (ATargetNumber < InItem.m_BaseMaxTarget)
                    {
                        ACrossHairs.SetNextState(ZpPatternCrossHairs.State.IDLE);
                    }

                    ATargetNumber++;
                }
            }

            // Clearing every target makes all markers free for GetNonTargetedCrossHairs. Matching
            // by m_TargetPrevious still finds the marker that tracked a vehicle before.
            foreach (ZpPatternCrossHairs ACrossHairs in m_ListCrossHairs)
            {
                ACrossHairs.m_TargetObject = null;
            }

            ATargetNumber = 0;
            // Each vehicle in the list takes one slot, whatever path it follows. With a limit of 2
            // and [goal A, B, C], A uses a slot, B gets a marker and C is skipped.
            foreach (ZpVehicleBase AVehicle in InItem.m_ListTarget)
            {
                if (ATargetNumber < InItem.m_BaseMaxTarget)  {
                    ZpPatternCrossHairs APattern = FindTargetedPrevious(AVehicle.m_ObjectCollider);

                    if (APattern)
                    {
                        if (!AVehicle.IsGoal())
                        {
                            APattern.m_TargetObject = AVehicle.m_ObjectCollider;
                        }
                        else
                        {
                            APattern.m_TargetObject = null;
                        }

                        ATargetNumber++;

                        continue;
                    }

                    APattern = GetNonTargetedCrossHairs();

                    if (APattern)
                    {
                        if (AVehicle.IsGoal())
                        {
                            ATargetNumber++;

                            continue;
                        }

                        APattern.m_TargetVehicle = AVehicle;
                        APattern.m_TargetObject = AVehicle.m_ObjectCollider;

                        // A free marker restarts its chase only for a new target, so reassigning
                        // the same collider keeps its current state.
                        if (APattern.m_TargetObject != APattern.m_TargetPrevious)
                        {
                            APattern.SetNextState(ZpPatternCrossHairs.State.RUN_AFTER);
                        }
                    }
                }

                ATargetNumber++;
            }

            m_Active = true;
        }

            // Runs on both branches, so disabling the markers also stops the targeting sounds.
            UpdateSoundEffect();
        
    }

    /// <summary>
    /// Skipped when there is no game manager or the game is paused. Any marker in RUN_AFTER or
    /// LOCK_ON counts as targeting.
    /// </summary>
    void UpdateSoundEffect()
    {
        if (ZpGameGlobals.m_ScriptGM == null) return;
        if (ZpGameGlobals.m_ScriptGM.IsPause()) return;

        bool ATargeting = false;
        foreach (ZpPatternCrossHairs ACrossHairs in m_ListCrossHairs)
        {
            if (ACrossHairs.GetState() == ZpPatternCrossHairs.State.RUN_AFTER ||
                ACrossHairs.GetState() == ZpPatternCrossHairs.State.LOCK_ON)
            {
                ATargeting = true;

                break;
            }
        }

        if (m_NeedSoundEffectRefresh && ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSILE_TARGET);
        }

        if (ATargeting == true)
        {
            // PlaySoundFxCheck is called every update while targeting.
            if (ZpGameGlobals.m_ScriptSC)
                ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck(m_Upgraded ? SOUND_FX.MISSILE_UP_TARGET : SOUND_FX.MISSILE_TARGET);
        }
        else
        {
            if (ZpGameGlobals.m_ScriptSC)
                ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSILE_TARGET);
            if (ZpGameGlobals.m_ScriptSC)
                ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSILE_UP_TARGET);
        }
    }

    /// <summary>
    /// Returns the first marker in list order with no target, or null when all are taken.
    /// </summary>
    private ZpPatternCrossHairs GetNonTargetedCrossHairs()
    {
        foreach( ZpPatternCrossHairs ACrossHairs in m_ListCrossHairs )
        {
            if( ACrossHairs.m_TargetObject == null )
            {
                return ACrossHairs;
            }
        }

        return null;
    }

    /// <summary>
    /// Matches against the target each marker had before this update, so a vehicle keeps the same
    /// marker across calls.
    /// </summary>
    private ZpPatternCrossHairs FindTargetedPrevious( GameObject InObject )
    {
        foreach( ZpPatternCrossHairs ACrossHairs in m_ListCrossHairs )
        {
            if( ACrossHairs.m_TargetPrevious == InObject )
            {
                return ACrossHairs;
            }
        }

        return null;
    }

}
