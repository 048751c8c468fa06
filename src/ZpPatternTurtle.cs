/*
 * Applies a turtle form to a target vehicle for a limited time and then restores it, driven by a
 * small state machine. A spawn method creates the prefab at the vehicle's pose and sets target,
 * duration and owner. Start then enters TURTLE, and NextState runs whichever "<State>_STATE"
 * coroutine matches m_eState. TURTLE_STATE detaches the avatar, hides the vehicle and animates
 * each fixed step until time runs out, and RESTORE_STATE unregisters the pattern and destroys the
 * object. OnStop tears down early and undoes the sound, notification and avatar changes only if it
 * is called during TURTLE.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternTurtle : ZpPatternItemBase
{
    /// <summary>
    /// NextState and OnStop turn these names into method names by appending "_STATE", so each value
    /// needs a matching private instance coroutine.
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
    /// Length of the form in real-time seconds, shortened by m_CurrentReduceTime in the loop check.
    /// </summary>
    float m_TurtleDuration;

    /// <summary>
    /// Speed threshold for the idle animation, compared against the absolute forward speed, so slow
    /// reversing counts as idle too.
    /// </summary>
    const float m_IdleSpeedPerHour = 5f;
    bool m_RestoreImmediate = false;
    /// <summary>
    /// Set only when TURTLE_STATE detaches an avatar; OnStop uses it to hand the avatar back if the
    /// state is stopped midway.
    /// </summary>
    Transform m_AvatarTransform;


    public override void OnStop()
    {
        // Built from the current state the same way NextState built it.
        string AMethodName = m_eState.ToString() + "_STATE";
        StopCoroutine(AMethodName);

        // Only a stop during TURTLE undoes that state's side effects: the looping sound, the
        // posted 1, and the detached avatar. A stop during RESTORE skips straight to showing the
        // vehicle and destroying this object.
        if (m_eState == State.TURTLE && TargetVehicle)
        {
            if (TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC != null)
            {
                ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.TURTLES_ING);
            }

            if (m_IsNeedInput && TargetVehicle.IsVehicleLocal())
            {
                ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE", 0);
            }

            if (m_AvatarTransform)
            {
                ReattachAvatar(m_AvatarTransform);
            }
        }

        if (TargetVehicle)
        {
            TargetVehicle.ShowVehicle();
        }

        DetachTargetVehicle(gameObject);
        Destroy(gameObject);
    }

    /// <summary>
    /// Spawn for the local side. It marks the item type, adds a shadow, and relies on Start to
    /// begin the state machine. It does no priority check or AddPattern. A prefab without this
    /// component is destroyed at once.
    /// </summary>
    public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, int InInstanceID, float InDuration)
    {
        if (InPrefab == null || InTargetVehicle == null)
            return;

        GameObject AParent = (GameObject)Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
        ZpPatternTurtle APatternTurtle = AParent.GetComponent<ZpPatternTurtle>();

        if (APatternTurtle)
        {
            APatternTurtle.m_ItemType = BMItemType.TURTLE;
            APatternTurtle.TargetVehicle = InTargetVehicle;
            APatternTurtle.m_TurtleDuration = InDuration;
            APatternTurtle.m_Owner = ZpItemTurtle.ms_ItemDefault;

            // The shadow becomes a child of the turtle object, 0.5 units up and rotated 90 degrees
            // on X, so it follows the turtle.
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
    /// Network spawn: it first asks the vehicle whether this pattern's priority may stop what is
    /// affecting it. If so, the old pattern stops and this one is added; if not, the instance is
    /// destroyed before Start can run.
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

            if (InTargetVehicle.EnableStop(APatternTurtle.m_Priority))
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
    /// Runs after Instantiate returns, so the values set by the spawn methods are present when the
    /// first state starts.
    /// </summary>
    void Start()
    {
        SetNextState(State.TURTLE);
        NextState();
    }

    void NextState()
    {
        string AMethodName = m_eState.ToString() + "_STATE";
        // Searches non-public instance methods only; a state with no matching method makes
        // GetMethod return null and Invoke throw.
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

        // The first effects and the hiding wait for one fixed step after the sound starts.
        yield return new WaitForFixedUpdate();

        Transform AvatarTransfrom = null;
        // Measured in real time, so pausing or slowing Time.timeScale does not extend the form.
        float StartTime = Time.realtimeSinceStartup;

        if (TargetVehicle)
        {
            // The avatar is taken to be the first child of the avatar root; an empty root leaves
            // AvatarTransfrom null and the avatar steps are skipped.
            if(TargetVehicle.m_ObjectAvatarRoot.transform.childCount > 0)
            {
                AvatarTransfrom = TargetVehicle.m_ObjectAvatarRoot.transform.GetChild(0);
            }
            
            if (AvatarTransfrom)
            {
                AvatarTransfrom.parent = null;
                m_AvatarTransform = AvatarTransfrom;
            }

            TargetVehicle.HideVehicle();

            // ±ę´â ·ÎÄĂ »ýŔÎ Ăł¸®ÇĎµµ·Ď ĽöÁ¤ Ăß°ˇ
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE, TargetVehicle.m_GameObj);

            // The explosion's emitters copy the vehicle's velocity before emitting, so the
            // particles travel with it.
            GameObject Explosion = (GameObject)Instantiate(m_PrefabExplode, transform.position, transform.rotation);
            ParticleEmitter[] ArrayEmitter = Explosion.GetComponentsInChildren<ParticleEmitter>();

            foreach (ParticleEmitter AEmitter in ArrayEmitter)
            {
                AEmitter.worldVelocity = TargetVehicle.rigidbody.velocity;
                AEmitter.Emit();
            }

            if(m_IsNeedInput && TargetVehicle.IsVehicleLocal())
            {
                // Posts 1 at the start of the form; RESTORE_STATE and OnStop post 0 under the same
                // condition.
                ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE", 1);
            }
        }

        AttachTargetVehicle(this.gameObject);

        // Runs once per fixed step while the state stays TURTLE; a missing target ends it at once
        // and goes to RESTORE.
        while (m_eState == State.TURTLE)
        {
            /// ĐŁČŁĽş ĽöÁ¤ ÄÚµĺ
            if (TargetVehicle == null)
            {
                SetNextState(State.RESTORE);
                break;
            }

			if(AvatarTransfrom)
			{
				// The avatar is unparented, so it is moved to the cockpit's world pose each step
				// to ride along.
				AvatarTransfrom.position = m_Cockpit.transform.position;
				AvatarTransfrom.rotation = m_Cockpit.transform.rotation;
			}

			if( Mathf.Abs(TargetVehicle.m_CurrentSpeedPerHourForward) < m_IdleSpeedPerHour )
			{
				animation.CrossFade(m_AnimIdle);
			}
			else
			{
                // The dot product of forward direction and velocity is positive when moving
                // forward; zero or negative plays the backward animation.
                if (Vector3.Dot(TargetVehicle.transform.forward, TargetVehicle.rigidbody.velocity) > 0)
				{
					animation.CrossFade(m_AnimForward);

				}
				else
				{
					animation.CrossFade(m_AnimBackward);
				}
			}

			// Ends once real elapsed time exceeds duration minus reduction; for example, 6 seconds
			// with m_CurrentReduceTime 1.5 ends the form just past 4.5 seconds.
			if (m_RestoreImmediate ||
				(Time.realtimeSinceStartup - StartTime > (m_TurtleDuration - m_CurrentReduceTime))
				)
            {
                SetNextState(State.RESTORE);
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        // Cleanup runs on every loop exit, including a vanished target, so each step checks the
        // target first.
        if (TargetVehicle)
        {
            TargetVehicle.ShowVehicle();
        }

        if (AvatarTransfrom && TargetVehicle)
        {
            // ±ę´â ·ÎÄĂ »ýŔÎ Ăł¸®ÇĎµµ·Ď ĽöÁ¤ Ăß°ˇ
            ReattachAvatar(AvatarTransfrom);
        }

        // Starts the coroutine for whatever m_eState holds after the loop, normally RESTORE.
        NextState();
    }

    IEnumerator RESTORE_STATE()
    {
        if (TargetVehicle != null &&
            TargetVehicle.IsVehicleLocal() == true &&
            ZpGameGlobals.m_ScriptSC != null
            )
        {
            // Stops the TURTLES_ING loop before the return sound plays.
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.TURTLES_ING);
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_RETURN);
        }

        if (TargetVehicle)
        {
            GameObject Explosion = (GameObject)Instantiate(m_PrefabExplode, transform.position, transform.rotation);
            ParticleEmitter[] ArrayEmitter = Explosion.GetComponentsInChildren<ParticleEmitter>();

            foreach (ParticleEmitter AEmitter in ArrayEmitter)
            {
                AEmitter.worldVelocity = TargetVehicle.rigidbody.velocity;
                AEmitter.Emit();
            }

            if(m_IsNeedInput && TargetVehicle.IsVehicleLocal())
            {
                // Undoes the 1 posted when the form began.
                ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE", 0);
            }

            TargetVehicle.RemovePattern(this);
            // Time.time is scaled game time, unlike the real time that bounds the form.
            TargetVehicle.m_ItemLastTimeAffected = Time.time;
        }

        DetachTargetVehicle(gameObject);
        Destroy(gameObject);

        yield break;
    }
}
