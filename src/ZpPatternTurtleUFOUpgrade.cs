/*
 * Carries out an upgraded attack on a target vehicle in stages: the object flies from the
 * attacker, waits hidden, then charges, beams and fires at the target. Spawn creates it at the
 * attacker and warns a local target's player. Start stops the target's current pattern, registers
 * this one and enters THROW. Each state is a coroutine looked up by name, and each sets m_eState
 * before calling NextState. FIRE_STATE times its effects on real elapsed time and uses the
 * target's defence reply to choose between success and the fail effects. Every path ends in
 * DISAPEAR_STATE.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternTurtleUFOUpgrade : ZpPatternItemBase
{
    /// <summary>
    /// NextState appends "_STATE" to these names to find the coroutine, so renaming a value breaks
    /// the lookup unless the method is renamed too.
    /// </summary>
    public enum State
    {
        THROW,
        LATENCY,
        FIRE,
        DISAPEAR,
    }

    /// <summary>
    /// Progress inside FIRE_STATE: NONE, then SUCCESS once charged, then END, with FAIL between
    /// when the hit is blocked or there is no attacker; CHARGE and GUARD are not assigned here.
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
    public GameObject[] m_PrefabFail;
    public float m_BeamDelayTime = 1.0f;
    public float m_ChargeDelayTime;
    public float m_FireDelayTime = 1.75f;
    public float m_FailDelayTime = 2.1f;
    /// <summary>
    /// Wait times between fail prefabs; entry i-1 comes before prefab i, so it needs at least
    /// m_PrefabFail.Length - 1 values.
    /// </summary>
    public float[] m_FailEffectOffset;
    public float m_GuardTimeOffset = 1.5f;
    public float m_LatencyTime = 1f;

    public string m_AnimThrow = "UFOFly";
    public string m_AnimFire = "UFOFire";
    
    State m_eState;

    float m_buildup_value = 0.0f;

    /// <summary>
    /// The prefab and attacking vehicle are used without null checks, so both are required. The UI
    /// warning goes out with the attacker's slot whenever the target is local.
    /// </summary>
    public static void Spawn(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, ZpVehicleBase InTargetVehicle, float buildupvalue)
    {
        GameObject AParent = (GameObject)Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
        ZpPatternTurtleUFOUpgrade APatternTurtleUFO = AParent.GetComponent<ZpPatternTurtleUFOUpgrade>();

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

        if (InTargetVehicle != null && InTargetVehicle.IsVehicleLocal())
        {
            ZpEventListener.Broadcast("EVENT_UI_WARNING", InFromVehicle.m_PlayerSlot);
        }
    }
    
	/// <summary>
	/// A second stop during DISAPEAR does nothing; otherwise, switching the state also ends the
	/// running loop at its next check.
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
		// The throw lasts one length of the throw clip in real time, while the object rides
		// attached to the attacker.
		float AnimTime = animation[m_AnimThrow].length;

		animation.CrossFade(m_AnimThrow);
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
        // Renderers stay off for the latency wait, which uses scaled time, and FIRE_STATE turns
        // them back on.
        ZpUtility.EnableRendererRecursive(gameObject, false);

        yield return new WaitForSeconds(m_LatencyTime);

        // A target lost during the wait sends the attacker a FAIL2 result instead of firing.
        if (TargetVehicle)
        {
            SetNextState(State.FIRE);
        }
        else
        {
            SetNextState(State.DISAPEAR);

            if (FromVehicle != null)
            {
                ZpVehicleNotify ANoti = new ZpVehicleNotify();
                ANoti.m_GameObject = FromVehicle.gameObject;
                ANoti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL2);
                
                ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", ANoti);
            }
        }

        NextState();
    }

	IEnumerator FIRE_STATE()
	{
        // The state waits for the end of the current frame before any sound or effect.
        yield return new WaitForEndOfFrame();
        
		if(TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_UP_FLY);
        }

        ZpUtility.EnableRendererRecursive(gameObject, true);

		float StartTime = Time.realtimeSinceStartup;

		float AnimTime = animation[m_AnimFire].length;

        bool IsBeamed = false;
        FireState fireState = FireState.NONE; 

		// Fade time 0 starts the fire clip immediately.
		animation.CrossFade(m_AnimFire, 0);

		AttachTargetVehicle(this.gameObject);

		// Elapsed time is real seconds since FIRE began. With the defaults (charge 0, beam 1.0,
		// fire 1.75, fail 2.1), a blocked hit shows its fail effects from 2.1 seconds.
		while( m_eState == State.FIRE )
		{
            float elapseTime = Time.realtimeSinceStartup - StartTime;

            if(fireState == FireState.NONE )
            {
                // Because firing requires SUCCESS, the hit waits for the later of the charge and
                // fire delays.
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
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_UP_USE);
                }

                fireState = FireState.END;

                if (TargetVehicle != null)
                {
                    // The listener is active only while the hit notify is sent, and m_IsDefence is
                    // checked right after.
                    ZpEventListener.AddListener("SetIsItemDeffence", this);
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_HITTED, TargetVehicle.m_GameObj, m_buildup_value);
                    ZpEventListener.RemoveListener("SetIsItemDeffence", this);

                    // Success needs both an unblocked hit and a known attacker; a blocked hit or a
                    // missing FromVehicle goes to FAIL.
                    if (!m_IsDefence && FromVehicle != null)
                    {
                        if (FromVehicle.IsVehicleLocal())
                        { 
                            SendSuccedMessage(BMItemType.TURTLE, TargetVehicle);
                        }

                        if (FromVehicle.IsLocalSimulate() == true)
                        {
                            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS2, FromVehicle.m_GameObj);
                        }
                    }
                    else
                    {
                        fireState = FireState.FAIL;
                    }
                }
            }

            // Started as a separate coroutine so the fail sequence's waits do not hold up this
            // loop.
            if(fireState == FireState.FAIL && elapseTime > m_FailDelayTime)
            {
                StartCoroutine("SHOW_FAIL");
                fireState = FireState.END;
            }
            
			// The state ends only after the whole fire clip has played, however early the hit
			// resolved.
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

        // The first fail prefab emits immediately and each later one after its offset; offsets 0.3
        // and 0.3 for three prefabs give 0, 0.3 and 0.6 seconds.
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
            // Unregisters from the target first, then detaches and destroys this object.
            TargetVehicle.RemovePattern(this);
		}
        DetachTargetVehicle(this.gameObject);

		Destroy(gameObject);

		yield break;
	}
}
