/*
 * Runs the upgraded thunder strike on a target vehicle as a timed sequence of cloud, lightning and
 * electric-shock effects. Spawn creates the prefab at the target and warns the UI when the target
 * is local. Start checks whether the target allows a priority-2 stop and either begins LATENCY or
 * goes straight to DISAPEAR. ACTIVATE drives three effect groups from one realtime clock and
 * delivers the hit when lightning starts, where a defence can cancel it. DISAPEAR and OnStop both
 * detach and destroy the object.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class ZpPatternThunderUpgrade : ZpPatternItemBase
{
    /// <summary>
    /// Start and end times, in seconds after ACTIVATE begins, for each effect group. With the
    /// defaults, clouds show from 0 to 3, lightning from 1 to 2 and shocks from 1 to 5.
    /// </summary>
    public float m_CloudTimeStart  = 0.0f;
    public float m_CloudTimeEnd    = 3.0f;

    public float m_LighteningTimeStart  = 1.0f;
    public float m_LighteningTimeEnd    = 2.0f;

    public float m_ElectronicTimeStart  = 1.0f;
    public float m_ElectronicTimeEnd    = 5.0f;

    /// <summary>
    /// Passed unchanged to the main light's DarkenLight when ACTIVATE starts.
    /// </summary>
    public float m_MainLightDarkTime    = 6.0f;
    public float m_MainLightDarkPercent = 0.3f;

    /// <summary>
    /// With a value of 0, LATENCY still lasts at least one fixed step, because its test is strictly
    /// greater than.
    /// </summary>
    public const float m_LatencyTime    = 0.0f;

    public GameObject m_Skelecton;

    public GameObject[] m_ArrayCloud;
    public GameObject[] m_ArrayLightening;
    public GameObject[] m_ArrayElectronicShock;

    public enum State
    {
        LATENCY,
        ACTIVATE,
        DISAPEAR
    }

    /// <summary>
    /// Progress of each group inside ACTIVATE. A group only ever moves forward, so its start and
    /// end blocks each run at most once.
    /// </summary>
    private enum AnimationState
    {
        LATENCY,
        START,
        END
    }


    private State m_eState;

    private ZpMainLightControl m_MainLight;
    /// <summary>
    /// Sent with the hit notification to the target.
    /// </summary>
    private float m_buildup_value;

    public static void Spawn(
        GameObject InPrefab,
        ZpVehicleBase InFromVehicle,
        ZpVehicleBase InTargetVehicle,
        float InLifeTime,
        float buildupvalue)
    {
        GameObject SpawnedObj = (GameObject)GameObject.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);

        ZpPatternThunderUpgrade PatternItem = SpawnedObj.GetComponent<ZpPatternThunderUpgrade>();

        if (PatternItem)
        {
            PatternItem.m_ItemType = BMItemType.THUNDER;
            PatternItem.TargetVehicle = InTargetVehicle;
            PatternItem.FromVehicle = InFromVehicle;
            PatternItem.m_buildup_value = buildupvalue;
        }
        
        // The warning carries the attacker's player slot and is raised only when the target is the
        // local vehicle.
        if(InTargetVehicle && InTargetVehicle.IsVehicleLocal())
			ZpEventListener.Broadcast("EVENT_UI_WARNING", new object[] { InFromVehicle.m_PlayerSlot });
    }

    public override void OnStop()
    {
        // Once DISAPEAR has begun, its own coroutine finishes the cleanup, so a later stop does
        // nothing.
        if(m_eState == State.DISAPEAR) return;

        // Unlike DISAPEAR_STATE, this path does not call RemovePattern or set
        // m_ItemLastTimeAffected before destroying the object.
        string sStateString = "" + m_eState + "_STATE";

        StopCoroutine(sStateString);

        DetachTargetVehicle( this.gameObject );

        GameObject.Destroy(this.gameObject);
    }

    private void NextState()
    {
        string sNextState = "" + m_eState + "_STATE";

        MethodInfo NextMethod = GetType().GetMethod(sNextState, BindingFlags.NonPublic | BindingFlags.Instance);

        StartCoroutine((IEnumerator)NextMethod.Invoke(this, null));
    }

    public void SetNextState(State InNext) { m_eState = InNext; }

    void Start()
    {
        // Set before the target's EnableStop check, which receives this value. A refusal, or a
        // missing target, sends the item straight to DISAPEAR.
        m_Priority = 2;

        if(TargetVehicle && TargetVehicle.EnableStop(m_Priority))
        {
            // Looked up once here. If none exists, ACTIVATE skips the darkening.
            m_MainLight = FindObjectOfType(typeof(ZpMainLightControl)) as ZpMainLightControl;

            SetNextState(State.LATENCY);
            NextState();
        }
        else
        {
            SetNextState(State.DISAPEAR);
            NextState();
        }
    }

    private IEnumerator LATENCY_STATE()
    {
        float StartTime = Time.realtimeSinceStartup;
		
        // Pairs with the DetachTargetVehicle calls in DISAPEAR_STATE and OnStop.
        AttachTargetVehicle( this.gameObject );

        while (m_eState == State.LATENCY)
        {
            if (Time.realtimeSinceStartup - StartTime > m_LatencyTime)
            {
                SetNextState(State.ACTIVATE);
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        NextState();
    }

    private IEnumerator ACTIVATE_STATE()
    {
        if (TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.THUNDERBOLT_UP_FLY);
   
	
        if (m_MainLight)
        {
            m_MainLight.DarkenLight(m_MainLightDarkTime, m_MainLightDarkPercent);
        }

        AnimationState CloudState = AnimationState.LATENCY;
        AnimationState ThunderHitState = AnimationState.LATENCY;
        AnimationState ElectronicShockState = AnimationState.LATENCY;

        // Every group's timing is measured from this one realtime instant.
        float StartTime = Time.realtimeSinceStartup;

        while (m_eState == State.ACTIVATE)
        {
            // With the defaults: just after 0 s clouds start; past 1 s lightning and shocks start;
            // past 2 s lightning ends; past 3 s clouds end; past 5 s shocks end; past 7.5 s the
            // state moves to DISAPEAR.
            if (CloudState == AnimationState.LATENCY &&
                Time.realtimeSinceStartup - StartTime > m_CloudTimeStart)
            {
                CloudState = AnimationState.START;

                // Each group is toggled the same way. Every entry has emission enabled, and
                // entries with an Animation also get their renderers shown and the animation
                // played. Null entries are skipped.
                foreach (GameObject aEffect in m_ArrayCloud)
                {
                    if (aEffect)
                    {
                        ZpUtility.EmitChildren(aEffect, true);

                        if (aEffect.animation)
                        {
                            ZpUtility.EnableRendererRecursive(aEffect, true);
                            aEffect.animation.Play();
                        }
                    }
                }
            }

            if (CloudState == AnimationState.START &&
                Time.realtimeSinceStartup - StartTime > m_CloudTimeEnd)
            {
                CloudState = AnimationState.END;

                foreach (GameObject aEffect in m_ArrayCloud)
                {
                    if (aEffect)
                    {
                        ZpUtility.EmitChildren(aEffect, false);

                        if (aEffect.animation)
                        {
                            ZpUtility.EnableRendererRecursive(aEffect, false);
                        }
                    }
                }
            }

            if (ThunderHitState == AnimationState.LATENCY &&
                Time.realtimeSinceStartup - StartTime > m_LighteningTimeStart)
            {
                ThunderHitState = AnimationState.START;

                // Lightning and the hit are skipped entirely when there is no target, while the
                // cloud and shock groups still run.
                if (TargetVehicle != null)
                {
					// The listener exists only around the hit notification, so only a
					// SetIsItemDeffence event raised during that send can reach this object before
					// m_IsDefence is read.
					ZpEventListener.AddListener("SetIsItemDeffence", this);
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_THUNDER_UPGRADE_HITTED, TargetVehicle.m_GameObj, m_buildup_value);
					ZpEventListener.RemoveListener("SetIsItemDeffence", this);
					
					// When the hit is not defended, any pattern already affecting the target is
					// stopped and this one is registered in its place. DISAPEAR later removes it.
					if(!m_IsDefence)
					{
						TargetVehicle.StopNowAffectedPattern();

						TargetVehicle.AddPattern(this);
					}
					
                    foreach (GameObject aEffect in m_ArrayLightening)
                    {
                        if (aEffect)
                        {
                            ZpUtility.EmitChildren(aEffect, true);

                            if (aEffect.animation)
                            {
                                ZpUtility.EnableRendererRecursive(aEffect, true);
                                aEffect.animation.Play();
                            }
                        }
                    }
					
					// The success animation is posted for the thrower only on an undefended hit,
					// and only when the thrower is simulated locally.
					if(!m_IsDefence && FromVehicle && FromVehicle.IsLocalSimulate() )
					{
					    ZpVehicleNotify noti = new ZpVehicleNotify();
					    noti.m_GameObject = FromVehicle.gameObject;
					    noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS2);
					    ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION",noti);
					}
                    
                    if (FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
                        ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck(SOUND_FX.THUNDERBOLT_UP_USE);
                }
            }

            if (ThunderHitState == AnimationState.START &&
                Time.realtimeSinceStartup - StartTime > m_LighteningTimeEnd)
            {
                ThunderHitState = AnimationState.END;

                foreach (GameObject aEffect in m_ArrayLightening)
                {
                    if (aEffect)
                    {
                        ZpUtility.EmitChildren(aEffect, false);

                        if (aEffect.animation)
                        {
                            ZpUtility.EnableRendererRecursive(aEffect, false);
                        }
                    }
                }
            }

            if (ElectronicShockState == AnimationState.LATENCY &&
                Time.realtimeSinceStartup - StartTime > m_ElectronicTimeStart)
            {
                ElectronicShockState = AnimationState.START;

                foreach (GameObject aEffect in m_ArrayElectronicShock)
                {
                    if (aEffect)
                    {
                        ZpUtility.EmitChildren(aEffect, true);

                        if (aEffect.animation)
                        {
                            ZpUtility.EnableRendererRecursive(aEffect, true);
                            aEffect.animation.Play();
                        }
                    }
                }
            }

            if (ElectronicShockState == AnimationState.START &&
                Time.realtimeSinceStartup - StartTime > m_ElectronicTimeEnd)
            {
                ElectronicShockState = AnimationState.END;

                foreach (GameObject aEffect in m_ArrayElectronicShock)
                {
                    if (aEffect)
                    {
                        ZpUtility.EmitChildren(aEffect, false);

                        if (aEffect.animation)
                        {
                            ZpUtility.EnableRendererRecursive(aEffect, false);
                        }
                    }
                }
            }

            // The sequence ends 2.5 s after the shock end time, which is 7.5 s with the defaults.
            if (Time.realtimeSinceStartup - StartTime > m_ElectronicTimeEnd + 2.5F)
            {
                SetNextState(State.DISAPEAR);
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        NextState();
    }

    private IEnumerator DISAPEAR_STATE()
    {
        if (TargetVehicle != null)
        {
            TargetVehicle.RemovePattern(this);
            // Stores scaled game time on the target once this pattern has been removed from it.
            TargetVehicle.m_ItemLastTimeAffected = Time.time;
        }

        DetachTargetVehicle( this.gameObject );

        GameObject.Destroy(this.gameObject);

        yield break;
    }
}
