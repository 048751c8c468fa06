/*
 * Runs a lightning strike on a target vehicle in three steps. A short LATENCY step attaches to the
 * target. An ACTIVATE phase then times three effect groups, darkens the main light and tries the
 * hit on the vehicle. It ends in DISAPEAR, which unregisters and destroys the object. Start enters
 * this sequence only when the target accepts being stopped at this pattern's priority; otherwise
 * it goes straight to DISAPEAR. In play-tool mode Start runs the effect coroutine alone, with no
 * vehicle checks. OnStop cuts the sequence short by destroying the object itself.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternThunder : ZpPatternItemBase
{
    public GameObject m_Skelecton;

    /// <summary>
    /// Each effect group has start and end times in seconds, measured from the start of
    /// ACTIVATE_STATE. With the defaults, clouds show from 0 to 3 s, lightning from 1 to 2 s and
    /// electric shock from 1 to 5 s.
    /// </summary>
    public GameObject[] m_ArrayCloud;
    public float m_CloudTimeStart = 0;
    public float m_CloudTimeEnd = 3;

    public GameObject[] m_ArrayLightening;
    public float m_LighteningTimeStart = 1;
    public float m_LighteningTimeEnd = 2;

    public GameObject[] m_ArrayElectronicShock;
    public float m_ElectronicTimeStart = 1;
    public float m_ElectronicTimeEnd = 5;

    /// <summary>
    /// These two values are passed unchanged to DarkenLight when activation begins.
    /// </summary>
    public float m_MainLightDarkTime = 6;
    public float m_MainLightDarkPercent = 0.3f;
    private ZpMainLightControl m_MainLight;
    public const float m_LatencyTime = 0f;

	// state of effect animation
	private enum AnimationState
	{
		LATENCY,
		START,
		END
	}

	// state of pattern
	public enum State
	{
		LATENCY,
		ACTIVATE,
		DISAPEAR
    }
	private State m_eState;
    /// <summary>
    /// This value is sent as the value of the hit notification.
    /// </summary>
    float m_buildup_value;

	public static void Spawn(GameObject InPrefab, ZpVehicleBase InFromVehicle, ZpVehicleBase InTargetVehicle, float InLifeTime, float buildupvalue)
	{
		GameObject NewPatternGB = (GameObject)GameObject.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		ZpPatternThunder NewPattern = NewPatternGB.GetComponent<ZpPatternThunder>();
		if (NewPattern)
		{
            NewPattern.m_ItemType = BMItemType.THUNDER;
			NewPattern.TargetVehicle = InTargetVehicle;
            NewPattern.FromVehicle = InFromVehicle;
            NewPattern.m_buildup_value = buildupvalue;
		}

        // Only the target's client is warned, and the warning carries the caster's player slot.
        if (InTargetVehicle && InTargetVehicle.IsVehicleLocal())
        {
            ZpEventListener.Broadcast("EVENT_UI_WARNING", new object[]{InFromVehicle.m_PlayerSlot});
        }
    }

	// clean up if pattern is cancelled
	public override void OnStop() 
	{
		if (m_eState == State.DISAPEAR)
			return;
		
		string MethodName = m_eState.ToString() + "_STATE";	// unprocedural coroutine stop
		StopCoroutine(MethodName);							// making issue of DisAppearState doubled
		
		// This path skips DISAPEAR_STATE, so it neither stamps m_ItemLastTimeAffected nor calls
		// RemovePattern.
		DetachTargetVehicle( gameObject );
		
		Destroy(gameObject);
	}

	private void NextState()
	{
		System.Type c = this.GetType();
		string MethodName = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo mi = c.GetMethod(MethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		StartCoroutine((IEnumerator)mi.Invoke(this, null));
	}

	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}

	void Start()
	{
        if(GlobalsPlayTool.bToolState)
        {
            StartCoroutine("PlayEffect");
        }
        else
        {
            // EnableStop decides whether this pattern's priority may affect the vehicle. If it may
            // not, the object goes straight to DISAPEAR and destroys itself.
            if (TargetVehicle && TargetVehicle.EnableStop(m_Priority))
            {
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
    }

	IEnumerator LATENCY_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		AttachTargetVehicle(gameObject );
		
		while (m_eState == State.LATENCY)
		{
			{
				// Any elapsed time above zero passes this check. ACTIVATE therefore starts on the
				// first check that sees time advance, typically after one fixed-update wait.
				if (Time.realtimeSinceStartup - StartTime > m_LatencyTime)
				{
					SetNextState(State.ACTIVATE);
					break;
				}
			}
			yield return new WaitForFixedUpdate();
		}
		
		NextState();
	}

	IEnumerator ACTIVATE_STATE()
	{
        if (TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.THUNDERBOLT_FLY);
		}

        if (m_MainLight)
		{
			m_MainLight.DarkenLight(m_MainLightDarkTime, m_MainLightDarkPercent);
		}
		
        // Each group moves from LATENCY to START to END once, and each transition fires on the
        // first frame past its time.
        AnimationState CloudState       = AnimationState.LATENCY;
        AnimationState ThunderHitState  = AnimationState.LATENCY;
        AnimationState ElectronicShockState = AnimationState.LATENCY;
		
		float StartTime = Time.realtimeSinceStartup;
		
		while (m_eState == State.ACTIVATE)
		{
			// Starting a group turns on its children's emission; for objects with an Animation, it
			// also shows the renderers and plays the animation. Ending a group turns emission off
			// and hides those renderers.
			if (CloudState == AnimationState.LATENCY && Time.realtimeSinceStartup - StartTime > m_CloudTimeStart)
			{
				CloudState = AnimationState.START;

				foreach(GameObject AEffect in m_ArrayCloud)
				{
					if (AEffect)
					{
						ZpUtility.EmitChildren(AEffect, true);

						if (AEffect.animation)
						{
							ZpUtility.EnableRendererRecursive(AEffect, true);
							AEffect.animation.Play();
						}
					}
				}
			}
			
			if (CloudState == AnimationState.START && Time.realtimeSinceStartup - StartTime > m_CloudTimeEnd)
			{
				CloudState = AnimationState.END;
				
				foreach(GameObject AEffect in m_ArrayCloud)
				{
					if (AEffect)
					{
						ZpUtility.EmitChildren(AEffect, false);
						
						if (AEffect.animation)
							ZpUtility.EnableRendererRecursive(AEffect, false);
					}
				}
			}
			
			if (ThunderHitState == AnimationState.LATENCY && Time.realtimeSinceStartup - StartTime > m_LighteningTimeStart)
			{
				ThunderHitState = AnimationState.START;
				
                if (TargetVehicle != null)
                {
                    // The listener exists only during SendNotify, so only a SetIsItemDeffence
                    // event raised within that call reaches this object before m_IsDefence is
                    // read.
                    ZpEventListener.AddListener("SetIsItemDeffence", this);
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_THUNDER_HITTED, TargetVehicle.m_GameObj, m_buildup_value);
                    ZpEventListener.RemoveListener("SetIsItemDeffence", this);

                    // An undefended hit replaces the vehicle's current pattern, making this one
                    // its active pattern until DISAPEAR_STATE removes it.
                    if(!m_IsDefence)
                    {
                        TargetVehicle.StopNowAffectedPattern();
                        TargetVehicle.AddPattern(this);
                    }
                }

                Debug.LogError(Time.realtimeSinceStartup);
				foreach(GameObject AEffect in m_ArrayLightening)
				{
					if (AEffect)
					{
						ZpUtility.EmitChildren(AEffect, true);

						if (AEffect.animation)
						{
							ZpUtility.EnableRendererRecursive(AEffect, true);
							AEffect.animation.Play();
						}
					}
				}
				
				// The use sound plays on the caster's client, while the fly sound plays on the
				// target's client.
				if (FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
				{
					ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck(SOUND_FX.THUNDERBOLT_USE);
				}
			}
			
			if (ThunderHitState == AnimationState.START && Time.realtimeSinceStartup - StartTime > m_LighteningTimeEnd)
			{
				ThunderHitState = AnimationState.END;
				
				foreach(GameObject AEffect in m_ArrayLightening)
				{
					if (AEffect)
					{
						ZpUtility.EmitChildren(AEffect, false);
						
						if (AEffect.animation)
							ZpUtility.EnableRendererRecursive(AEffect, false);
					}
				}
			}
			
			if (ElectronicShockState == AnimationState.LATENCY && Time.realtimeSinceStartup - StartTime > m_ElectronicTimeStart)
			{
				ElectronicShockState = AnimationState.START;
				
				foreach(GameObject AEffect in m_ArrayElectronicShock)
				{
					if (AEffect)
					{
						ZpUtility.EmitChildren(AEffect, true);

						if (AEffect.animation)
						{
							ZpUtility.EnableRendererRecursive(AEffect, true);
							AEffect.animation.Play();
						}
					}
				}
			}
			
			if (ElectronicShockState == AnimationState.START && Time.realtimeSinceStartup - StartTime > m_ElectronicTimeEnd)
			{
				ElectronicShockState = AnimationState.END;
				
				foreach(GameObject AEffect in m_ArrayElectronicShock)
				{
					if (AEffect)
					{
						ZpUtility.EmitChildren(AEffect, false);
						
						if (AEffect.animation)
							ZpUtility.EnableRendererRecursive(AEffect, false);
					}
				}
			}
			
			// With the defaults, ACTIVATE ends at 5 + 2.5 = 7.5 s, after every group has ended.
			if (Time.realtimeSinceStartup - StartTime > m_ElectronicTimeEnd + 2.5f)
			{
				SetNextState(State.DISAPEAR);
				break;
			}
			yield return new WaitForFixedUpdate();
		}
		
		NextState();
	}

	IEnumerator DISAPEAR_STATE()
	{
		if (TargetVehicle)
		{
			// This stores scaled game time, unlike the real-time clocks that drive the phases.
			TargetVehicle.m_ItemLastTimeAffected = Time.time;
			TargetVehicle.RemovePattern(this);
		}
		DetachTargetVehicle(gameObject);
		
		Destroy(gameObject);
		yield break;
	}

	// effect preview used by the play tool, same sequence as the activate state
	IEnumerator PlayEffect()
	{
		return ACTIVATE_STATE();
	}
}
