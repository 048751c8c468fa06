/*
 * Runs a three-step attack on a target vehicle: the object flies from the attacker, waits out of
 * sight, then charges and fires on the target. Spawn places it at the attacking vehicle and warns
 * the target's local player. Start registers it on the target and begins THROW, and each state is
 * a coroutine found by name that sets the next state before calling NextState. FIRE_STATE times
 * its effects from real elapsed time through a small FireState progression and asks the target,
 * through a notify, whether the hit was blocked. It ends in DISAPEAR, which unregisters and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternTurtleUFO : ZpPatternItemBase
{
    /// <summary>
    /// Each value's name plus "_STATE" must match a private instance coroutine, since NextState
    /// finds the method by that string.
    /// </summary>
    public enum State
    {
        THROW,
        LATENCY,
        FIRE,
        DISAPEAR,
    }

    /// <summary>
    /// Step tracker inside FIRE_STATE, which moves from NONE to SUCCESS, then to END, or to FAIL
    /// and then END; CHARGE and GUARD are never assigned here.
    /// </summary>
    private enum FireState
    {
        NONE,
        CHARGE,
        GUARD,
        SUCCESS,
        FAIL,
        END
    }

    public GameObject m_PrefabBeam;
    public GameObject m_PrefabCharge;
    public GameObject m_PrefabFire;
    /// <summary>
    /// Played in order by SHOW_FAIL; it needs at least one entry, and m_FailEffectOffset needs one
    /// fewer entry than this array.
    /// </summary>
    public GameObject[] m_PrefabFail;
    public float m_BeamDelayTime = 1.0f;
    public float m_ChargeDelayTime;
    public float m_FireDelayTime = 1.75f;
    public float m_FailDelayTime = 2.1f;
    public float[] m_FailEffectOffset;
    public float m_GuardTimeOffset = 1.5f;

    public string m_AnimThrow = "UFOFly";
    public string m_AnimFire = "UFOFire";

    public float m_LatencyTime = 1f;
    /// <summary>
    /// Current state, read by NextState to pick the coroutine and by each state loop to know when
    /// to stop.
    /// </summary>
    State m_eState;

    float m_buildup_value = 0.0f;

    /// <summary>
    /// Both InPrefab and InFromVehicle are used without a null check, so callers must pass them.
    /// The warning broadcast carries the attacker's player slot and is sent only to a local target,
    /// even if the component was missing.
    /// </summary>
    public static void Spawn(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, ZpVehicleBase InTargetVehicle, float buildupvalue)
    {
        GameObject AParent = (GameObject)Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
        ZpPatternTurtleUFO APatternTurtleUFO = AParent.GetComponent<ZpPatternTurtleUFO>();

        if (APatternTurtleUFO)
        {
            APatternTurtleUFO.m_ItemType = BMItemType.TURTLE;
            APatternTurtleUFO.m_Owner = InOwner;
			APatternTurtleUFO.FromVehicle = InFromVehicle;
            APatternTurtleUFO.TargetVehicle = InTargetVehicle;
            APatternTurtleUFO.m_buildup_value = buildupvalue;

        }
        else
        {
            Destroy(AParent);
        }

        if( InTargetVehicle && InTargetVehicle.IsVehicleLocal() )
        {
            ZpEventListener.Broadcast("EVENT_UI_WARNING", InFromVehicle.m_PlayerSlot);
        }
     }

	/// <summary>
	/// Returning when already in DISAPEAR keeps a second stop from starting DISAPEAR_STATE again.
	/// Otherwise, changing m_eState also ends whichever state loop is running at its next check.
	/// </summary>
	public override void OnStop()
	{
		if(m_eState == State.DISAPEAR)
			return;

		SetNextState(State.DISAPEAR);
		NextState();
	}

    void Start()
    {
        // Whatever pattern currently affects the target is stopped before this one is added.
        if (TargetVehicle != null)
        {
			TargetVehicle.StopNowAffectedPattern();
            TargetVehicle.AddPattern(this);
        }

        SetNextState(State.THROW);
		NextState();
    }

	void NextState()
	{
		string AMethodName = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo AMethodInfo = GetType().GetMethod(AMethodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)AMethodInfo.Invoke(this, null));
	}

	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}

	IEnumerator THROW_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		// The throw lasts exactly the throw clip's length, measured in real time.
		float AnimTime = animation[m_AnimThrow].length;

		animation.CrossFade(m_AnimThrow);
        // Rides along with the attacker during the throw; it is detached on every exit from the
        // loop.
        AttachFromVehicle(this.gameObject);

		while( m_eState == State.THROW )
		{
			if( Time.realtimeSinceStartup - StartTime > AnimTime )
			{
				SetNextState(State.LATENCY);
				break;
			}

			yield return new WaitForFixedUpdate();
		}

        DetachFromVehicle(this.gameObject);

        NextState();
    }

    IEnumerator LATENCY_STATE()
    {
        // Hidden for the wait; FIRE_STATE shows the renderers again. WaitForSeconds uses scaled
        // time, unlike the real-time timers in the other states.
        ZpUtility.EnableRendererRecursive(gameObject, false);

        yield return new WaitForSeconds(m_LatencyTime);

        // If the target is gone after the wait, nothing fires and the attacker is told the throw
        // failed.
        if (TargetVehicle)
        {
            SetNextState(State.FIRE);
        }
        else
        {
			SetNextState(State.DISAPEAR);

            if(FromVehicle != null )
            {
                ZpVehicleNotify ANoti = new ZpVehicleNotify();
                ANoti.m_GameObject = FromVehicle.gameObject;
                ANoti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL1);
                
                ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", ANoti);
            }
        }

        NextState();
    }

	IEnumerator FIRE_STATE()
	{
		if(TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_FLY);
        }

        ZpUtility.EnableRendererRecursive(gameObject, true);

		float StartTime = Time.realtimeSinceStartup;

		float AnimTime = animation[m_AnimFire].length;

		// A fade length of 0 switches to the fire clip at once.
		animation.CrossFade(m_AnimFire, 0);

        bool IsBeamed = false;
        FireState fireState = FireState.NONE; 
		AttachTargetVehicle(this.gameObject);

		// All timings below are seconds of real time since FIRE began. With charge 0, beam 1.0 and
		// fire 1.75: the charge emits on the first pass, the beam at 1.0, and the hit at 1.75.
		while( m_eState == State.FIRE )
		{
            float elapseTime = Time.realtimeSinceStartup - StartTime;

            if(fireState == FireState.NONE )
            {
                // Firing waits for SUCCESS, so the hit comes at whichever is later of
                // m_ChargeDelayTime and m_FireDelayTime.
                if(elapseTime > m_ChargeDelayTime)
                {
                    ParticleEmitter AEmitter = m_PrefabCharge.GetComponent<ParticleEmitter>();

                    if (AEmitter)
                    {
                        AEmitter.Emit();
                    }

                    fireState = FireState.SUCCESS;
                }
            }
            
            if( !IsBeamed && elapseTime > m_BeamDelayTime)
            {
                ParticleEmitter AEmitter = m_PrefabBeam.GetComponent<ParticleEmitter>();

                if(AEmitter)
                {
                    AEmitter.Emit();
                }

                IsBeamed = true;
            }

            if(fireState == FireState.SUCCESS && elapseTime > m_FireDelayTime)
            {
                ParticleEmitter AEmitter = m_PrefabFire.GetComponent<ParticleEmitter>();

                if(AEmitter)
                {
                    AEmitter.Emit();
                }

                if(ZpGameGlobals.m_ScriptSC)
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_USE);
                }

                fireState = FireState.END;

                if (TargetVehicle != null)
                {
                    // The listener is registered only for the duration of the hit notify, and
                    // m_IsDefence is read right after it.
                    ZpEventListener.AddListener("SetIsItemDeffence", this);
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_TURTLE_HITTED, TargetVehicle.m_GameObj, m_buildup_value);
                    ZpEventListener.RemoveListener("SetIsItemDeffence", this);

                    // An unblocked hit reports success to a local attacker and plays the success
                    // animation when the attacker is simulated locally. A blocked hit switches to
                    // FAIL.
                    if (!m_IsDefence)
                    {
                        if (FromVehicle != null)
                        {
                            if (FromVehicle.IsVehicleLocal())
                            {
                                SendSuccedMessage(BMItemType.TURTLE, TargetVehicle);
                            }

                            if (FromVehicle.IsLocalSimulate() == true)
                            {
                                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1, FromVehicle.m_GameObj);
                            }
                        }
                    }
                    else
                    {
                        fireState = FireState.FAIL;
                    }
                }
            }

            // Fail effects start at m_FailDelayTime or later, in their own coroutine, so this loop
            // keeps stepping.
            if(fireState == FireState.FAIL && elapseTime > m_FailDelayTime)
            {
                StartCoroutine("SHOW_FAIL");
                fireState = FireState.END;
            }
            
			// The object disappears only after the fire clip's full length, even if the hit
			// resolved earlier; without a target the state is already END.
			if( fireState == FireState.END && elapseTime > AnimTime )
			{
				SetNextState(State.DISAPEAR);
                animation.Stop();
				break;
			}

			yield return new WaitForFixedUpdate();
		}

        NextState();
    }

    IEnumerator SHOW_FAIL()
    {
        if(TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.GODGUARD_SUCCESS_TURTLES);
        }

        // Emits the first fail prefab at once, then each later one after its offset. With three
        // prefabs and offsets 0.2 and 0.5, they play at 0, 0.2 and 0.7 seconds.
        ZpUtility.EmitOneShotChildren(m_PrefabFail[0]);

        for(int i = 1; i < m_PrefabFail.Length ; ++i )
        {
            yield return new WaitForSeconds(m_FailEffectOffset[i-1]);

            ZpUtility.EmitOneShotChildren(m_PrefabFail[i]);
        }
    }

	IEnumerator DISAPEAR_STATE()
	{
		if( TargetVehicle != null )
		{
            // Unregisters from the target before detaching and destroying, the same order used
            // when a stop forces this state.
            TargetVehicle.RemovePattern(this);
		}
        DetachTargetVehicle(this.gameObject);

		Destroy(gameObject);

		yield break;
	}
}
