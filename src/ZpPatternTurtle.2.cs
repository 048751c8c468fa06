/*
 * Turns a target vehicle into a turtle form for a set time and then restores it. Spawn or
 * SpawnNetwork creates the prefab at the vehicle's pose and fills in target, duration and owner.
 * Unity then calls Start, which enters TURTLE and runs each state as a coroutine found by name.
 * TURTLE_STATE hides the vehicle, carries its avatar in the cockpit and picks an animation each
 * fixed step until the time is up, then passes control to RESTORE_STATE. RESTORE_STATE plays the
 * return effects, unregisters from the vehicle and destroys this object, while OnStop is the early
 * exit that shows the vehicle and puts the avatar back.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternTurtle : ZpPatternItemBase
{
    /// <summary>
    /// The value names matter: NextState and OnStop build a coroutine name as the value's name plus
    /// "_STATE", so TURTLE maps to TURTLE_STATE and RESTORE to RESTORE_STATE; a new value needs a
    /// private instance method named the same way.
    /// </summary>
    public enum State
    {
        TURTLE,
        RESTORE,
    }

    public GameObject m_Cockpit;
    public GameObject m_PrefabExplode;

    public string m_AnimIdle = "TurtleIdle";
    public string m_AnimForward = "TurtleDriving";
    public string m_AnimBackward = "TurtleBackward";

    State m_eState;
    /// <summary>
    /// Seconds of real time the form lasts before m_CurrentReduceTime is subtracted; only the spawn
    /// methods set it.
    /// </summary>
    float m_TurtleDuration;

    /// <summary>
    /// Absolute forward speed below which the idle animation plays; a speed of -3 gives 3 &lt; 5,
    /// so idle is chosen.
    /// </summary>
    const float m_IdleSpeedPerHour = 5f;
	bool m_RestoreImmediate = false;
	/// <summary>
	/// Avatar taken off the vehicle by TURTLE_STATE, kept so OnStop can put it back if the state
	/// ends early while it is still unparented.
	/// </summary>
	Transform m_DetachedAvatar;


	public override void OnStop()
	{
		string AMethodName = m_eState.ToString() + "_STATE";
		StopCoroutine(AMethodName);

		if( TargetVehicle )
		{
			TargetVehicle.ShowVehicle();

			// A null parent means TURTLE_STATE detached the avatar and has not reattached it yet,
			// so it goes back under the avatar root with unit scale, zero offset and identity
			// rotation, and the end notify is sent.
			if( m_DetachedAvatar && m_DetachedAvatar.parent == null )
			{
				m_DetachedAvatar.localScale = new Vector3(1f, 1f, 1f);
				m_DetachedAvatar.parent = TargetVehicle.m_ObjectAvatarRoot.transform;
				m_DetachedAvatar.localPosition = Vector3.zero;
				m_DetachedAvatar.localRotation = Quaternion.identity;

				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE_END, TargetVehicle.m_GameObj);
			}
		}

		DetachTargetVehicle(gameObject);
		Destroy(gameObject);
	}

    /// <summary>
    /// Local spawn with no priority check and no AddPattern call; the new object's Start begins the
    /// turtle state. If the prefab lacks this component, the instance is destroyed.
    /// </summary>
    public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, int InInstanceID, float InDuration)
    {
		if( InPrefab == null || InTargetVehicle == null )
			return;

		GameObject AParent = (GameObject)Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
        ZpPatternTurtle APatternTurtle = AParent.GetComponent<ZpPatternTurtle>();

        if (APatternTurtle)
        {
            APatternTurtle.m_ItemType = BMItemType.TURTLE;
			APatternTurtle.TargetVehicle = InTargetVehicle;
			APatternTurtle.m_TurtleDuration = InDuration;
			APatternTurtle.m_Owner = ZpItemTurtle.ms_ItemDefault;

            // The shadow is parented half a unit above the turtle object and turned 90 degrees on
            // X, so it moves with the turtle.
            GameObject AShadowEffect = ZpFactory.InstanciateShadowEffect();
            if (AShadowEffect)
            {
                AShadowEffect.transform.parent = AParent.transform;
                AShadowEffect.transform.localPosition = new Vector3(0, 0.5f, 0);
                AShadowEffect.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            }
        }
        else
        {
            Destroy(AParent);
        }
    }

    /// <summary>
    /// Leaves m_ItemType at its prefab value and adds no shadow. The vehicle must accept a stop at
    /// this pattern's priority; its current pattern is then stopped before this one is added,
    /// otherwise the instance is destroyed and nothing is applied.
    /// </summary>
    public static void SpawnNetwork(GameObject InPrefab, ZpVehicleBase InTargetVehicle, int InInstanceID, float InDuration)
    {
        if (InPrefab == null || InTargetVehicle == null)
            return;

        GameObject AParent = (GameObject)Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
        ZpPatternTurtle APatternTurtle = AParent.GetComponent<ZpPatternTurtle>();

        if (APatternTurtle)
        {
            APatternTurtle.TargetVehicle = InTargetVehicle;
            APatternTurtle.m_TurtleDuration = InDuration;
            APatternTurtle.m_Owner = ZpItemTurtle.ms_ItemDefault;

            // ĽöÁ¤ ĽŇČŁ Ăß°ˇ ˝ĂŔŰ

            if( InTargetVehicle.EnableStop(APatternTurtle.m_Priority) )
            {
                InTargetVehicle.StopNowAffectedPattern();
            }
            else
            {
                Destroy(AParent);
                return;
            }
            // ĽöÁ¤ ĽŇČŁ Ăß°ˇ łˇ
            InTargetVehicle.AddPattern(APatternTurtle);

        }
        else
        {
            Destroy(AParent);
        }
    }

    /// <summary>
    /// Start runs after Instantiate has returned, so the fields filled in by the spawn methods are
    /// already set when TURTLE_STATE begins.
    /// </summary>
    void Start()
    {
		SetNextState(State.TURTLE);
		NextState();
    }

	void NextState()
	{
		string AMethodName = m_eState.ToString() + "_STATE";
		// Only non-public instance methods are searched; if no method matches the state's name,
		// GetMethod returns null and Invoke throws.
		System.Reflection.MethodInfo AMethodInfo = GetType().GetMethod(AMethodName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)AMethodInfo.Invoke(this, null));
	}

	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}

    /// <summary>
    /// ŔĚ°É Ŕŕľîłą±íÁö ˝ÇÇŕ˝ĂĹ´ ÇüżˇĽ­
    /// 4ąř¶§¸¸ ĹÍĆ˙Čĺ ˝ĂŔŰÇĎµµ·Ď ĽöÁ¤ Ăß°ˇ µÇľúŔ˝
    /// </summary>
	IEnumerator TURTLE_STATE()
	{
        if (TargetVehicle != null &&
            TargetVehicle.IsVehicleLocal() == true &&
            ZpGameGlobals.m_ScriptSC != null
            )
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_ING);
        }

		yield return new WaitForFixedUpdate();

		Transform AvatarTransfrom = null;
		// Real time is used, so Time.timeScale does not stretch or shrink the form's duration.
		float StartTime = Time.realtimeSinceStartup;

		if( TargetVehicle )
		{
            // Only the first child of the avatar root is treated as the avatar; with no children,
            // nothing is moved or restored.
            if(TargetVehicle.m_ObjectAvatarRoot.transform.childCount > 0)
            {
                AvatarTransfrom = TargetVehicle.m_ObjectAvatarRoot.transform.GetChild(0);
            }
			
			if(AvatarTransfrom)
			{
				AvatarTransfrom.parent = null;
				m_DetachedAvatar = AvatarTransfrom;
			}

			TargetVehicle.HideVehicle();

            // ±ę´â ·ÎÄĂ »ýŔÎ Ăł¸®ÇĎµµ·Ď ĽöÁ¤ Ăß°ˇ
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE, TargetVehicle.m_GameObj);

			// Each emitter takes on the vehicle's current velocity, so the burst moves along with
			// the car.
			GameObject Explosion = (GameObject)Instantiate(m_PrefabExplode, transform.position, transform.rotation);
			ParticleEmitter[] ArrayEmitter = Explosion.GetComponentsInChildren<ParticleEmitter>();

			foreach(ParticleEmitter AEmitter in ArrayEmitter)
			{
				AEmitter.worldVelocity = TargetVehicle.rigidbody.velocity;
				AEmitter.Emit();
			}

            if(m_IsNeedInput && TargetVehicle.IsVehicleLocal())
            {
                // Posts 1 when the form begins; RESTORE_STATE posts 0 under the same condition.
                ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE", 1);
            }
		}

		AttachTargetVehicle(this.gameObject);

		// One pass per fixed step. The loop also exits when the target vanishes, going straight to
		// RESTORE.
		while( m_eState == State.TURTLE )
		{
			/// ĐŁČŁĽş ĽöÁ¤ ÄÚµĺ
			if( TargetVehicle == null )
			{
				SetNextState(State.RESTORE);
				break;
			}

			if(AvatarTransfrom)
			{
				AvatarTransfrom.position = m_Cockpit.transform.position;
				AvatarTransfrom.rotation = m_Cockpit.transform.rotation;
			}

			if( Mathf.Abs(TargetVehicle.m_CurrentSpeedPerHourForward) < m_IdleSpeedPerHour )
			{
				animation.CrossFade(m_AnimIdle);
			}
			else
			{
                // A positive dot product means velocity points along the vehicle's forward axis,
                // so the driving animation plays; zero or negative picks the backward one.
                if (Vector3.Dot(TargetVehicle.transform.forward, TargetVehicle.rigidbody.velocity) > 0)
				{
					animation.CrossFade(m_AnimForward);

				}
				else
				{
					animation.CrossFade(m_AnimBackward);
				}
			}

			// The form ends once elapsed real time exceeds duration minus reduction; with duration
			// 10 and m_CurrentReduceTime 2, it ends just after 8 seconds.
			if( m_RestoreImmediate || 
				(Time.realtimeSinceStartup - StartTime > (m_TurtleDuration - m_CurrentReduceTime))
				)
			{
				SetNextState(State.RESTORE);
				break;
			}

			yield return new WaitForFixedUpdate();
		}
		
		// This cleanup runs on every exit from the loop, including the one where the target is
		// gone, which is why each step checks the target first.
		if (TargetVehicle)
		{
			TargetVehicle.ShowVehicle();
		}
		
		if (AvatarTransfrom && TargetVehicle )
		{
            AvatarTransfrom.localScale = new Vector3(1f, 1f, 1f);
			AvatarTransfrom.parent = TargetVehicle.m_ObjectAvatarRoot.transform;
			AvatarTransfrom.localPosition = Vector3.zero;
			AvatarTransfrom.localRotation = Quaternion.identity;

            // ±ę´â ·ÎÄĂ »ýŔÎ Ăł¸®ÇĎµµ·Ď ĽöÁ¤ Ăß°ˇ
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE_END, TargetVehicle.m_GameObj);
		}

		// Starts whichever state m_eState now holds, normally RESTORE.
		NextState();
	}

	IEnumerator RESTORE_STATE()
	{
        if (TargetVehicle != null &&
            TargetVehicle.IsVehicleLocal() == true &&
            ZpGameGlobals.m_ScriptSC != null
            )
        {
            // Stops the looping sound started in TURTLE_STATE before the return sound plays.
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.TURTLES_ING);
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_RETURN);
        }

		if(TargetVehicle)
		{
			GameObject Explosion = (GameObject)Instantiate(m_PrefabExplode, transform.position, transform.rotation);
			ParticleEmitter[] ArrayEmitter = Explosion.GetComponentsInChildren<ParticleEmitter>();
			
			foreach(ParticleEmitter AEmitter in ArrayEmitter)
			{
				AEmitter.worldVelocity = TargetVehicle.rigidbody.velocity;
				AEmitter.Emit();
			}

            if(m_IsNeedInput && TargetVehicle.IsVehicleLocal())
            {
                ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE", 0);
            }

			TargetVehicle.RemovePattern(this);
            // Stamps Time.time, which is scaled game time, unlike the real time that bounds the
            // form.
            TargetVehicle.m_ItemLastTimeAffected = Time.time;
		}

		DetachTargetVehicle(gameObject);
		Destroy(gameObject);

		yield break;
	}
}
