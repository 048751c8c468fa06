/*
 * Turns a target vehicle into a turtle for a set time and slows other vehicles inside a trigger
 * sphere around it. Spawn or SpawnNetwork instantiates the prefab at the vehicle and fills its
 * fields, and Start then runs a small state machine whose states are coroutines named after the
 * State values and found by reflection. TURTLE hides the vehicle, pins its avatar to the cockpit
 * and animates by speed until the duration runs out, and RESTORE undoes the effect and destroys
 * the object. Meanwhile the trigger callbacks link vehicles in range with lightning bolts kept in
 * one dictionary, and FixedUpdate brakes every linked vehicle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

public class ZpPatternTurtleUpgrade : ZpPatternItemBase
{
	// ---------------------------------------------------------------------------------
	//	Variables
	// ---------------------------------------------------------------------------------
	
	public  float                                       m_TargetSpeedPerHour = 50.0f;
    /// <summary>
    /// m_DecreasePerHour is braking applied per second of fixed time to linked vehicles whose
    /// forward speed is above m_TargetSpeedPerHour; both go through the same km/h conversion
    /// helper.
    /// </summary>
    public  float                                       m_DecreasePerHour = 500.0f;
	
	/// <summary>
	/// The detached avatar is moved onto this transform on every fixed step of the TURTLE loop.
	/// </summary>
	public  GameObject 									m_Cockpit;
	/// <summary>
	/// Instantiated once when TURTLE begins and once in RESTORE, with its emitters given the
	/// vehicle's current velocity.
	/// </summary>
	public  GameObject 									m_PrefabExplode;
    /// <summary>
    /// One instance is created per linked vehicle and kept in m_DicryLightBolt.
    /// </summary>
    public GameObject                                   m_PrefabLightBolt;

	/// <summary>
	/// Clip names chosen in the TURTLE loop by the vehicle's speed and direction.
	/// </summary>
	public  string 										m_AnimIdle = "TurtleIdle";
	public  string 										m_AnimForward = "TurtleDriving";
	public  string 										m_AnimBackward = "TurtleBackward";

    /// <summary>
    /// Keyed by the linked vehicle's GameObject, so a vehicle holds at most one bolt; the trigger
    /// callbacks add and remove entries, and FixedUpdate brakes each entry.
    /// </summary>
    private ZpUtility.ObjectDictionary<LightningBolt>   m_DicryLightBolt = new ZpUtility.ObjectDictionary<LightningBolt>();
	
	private State 										m_eState;
	/// <summary>
	/// Length of the TURTLE state in real seconds, shortened by m_CurrentReduceTime.
	/// </summary>
	private float 										m_TurtleDuration;
	/// <summary>
	/// Copied onto the SphereCollider radius in Start, which sets the slowing area.
	/// </summary>
	private float 										m_SlowRadius;
	/// <summary>
	/// Kept so OnStop can reattach the avatar if the effect ends while still in TURTLE.
	/// </summary>
	private Transform 									m_AvatarTransform;
	/// <summary>
	/// Below this absolute forward speed the idle clip plays.
	/// </summary>
	private const float 								m_IdleSpeedPerHour = 5;
	
	/// <summary>
	/// Each name plus "_STATE" must match a coroutine method, because NextState finds it by
	/// reflection; renaming one without the other makes GetMethod return null and the Invoke call
	/// fail.
	/// </summary>
	public enum State
	{
		TURTLE = 0,
		RESTORE = 1,
	}
	
	// ---------------------------------------------------------------------------------
	//	Functions
	// ---------------------------------------------------------------------------------
	
	public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, int InInstanceID, float InDuration, float InRadius)
	{
		// Does nothing without a prefab or vehicle; a prefab lacking this component is destroyed
		// again.
		if (InPrefab == null || InTargetVehicle == null)
			return;
		
		GameObject ObjItem = (GameObject)UnityEngine.Object.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		
		ZpPatternTurtleUpgrade PatternTurtlePowerUp = ObjItem.GetComponent<ZpPatternTurtleUpgrade>();
		// The fields are set right after Instantiate and before Start runs, so Start already sees
		// the radius and TURTLE_STATE sees the duration.
		if (PatternTurtlePowerUp)
		{
			PatternTurtlePowerUp.m_ItemType 	= BMItemType.TURTLE;
			PatternTurtlePowerUp.TargetVehicle 	= InTargetVehicle;
			PatternTurtlePowerUp.m_TurtleDuration	= InDuration;
			PatternTurtlePowerUp.m_SlowRadius		= InRadius;
			PatternTurtlePowerUp.m_Owner			= ZpItemTurtle.ms_ItemDefault;
            GameObject ObjShadow = ZpFactory.InstanciateShadowEffect();
            if (ObjShadow)
            {
                ObjShadow.transform.parent = ObjItem.transform;
                // The shadow becomes a child half a unit up and is tilted 90 degrees about X.
                ObjShadow.transform.localPosition = new Vector3(0, 0.5f, 0);
                ObjShadow.transform.localEulerAngles = new Vector3(90, 0, 0);
            }
		}
		else
		{
			Destroy(ObjItem);
		}
	}
	
	/// <summary>
	/// Same setup as Spawn, but also registers the effect as the vehicle's pattern with priority 3.
	/// </summary>
	public static void SpawnNetwork(GameObject InPrefab, ZpVehicleBase InTargetVehicle, int InInstanceID, float InDuration, float InRadius)
	{
		if (InPrefab == null || InTargetVehicle == null)
			return;
		
		GameObject ObjItem = (GameObject)UnityEngine.Object.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		
		ZpPatternTurtleUpgrade PatternTurtlePowerUp = ObjItem.GetComponent<ZpPatternTurtleUpgrade>();
		if (PatternTurtlePowerUp)
		{
			PatternTurtlePowerUp.m_Priority 		= 3;
			PatternTurtlePowerUp.TargetVehicle 		= InTargetVehicle;
			PatternTurtlePowerUp.m_TurtleDuration	= InDuration;
			PatternTurtlePowerUp.m_SlowRadius		= InRadius;
			PatternTurtlePowerUp.m_Owner			= ZpItemTurtle.ms_ItemDefault;
			
			// EnableStop decides whether priority 3 may take over; if it may, the current pattern
			// is stopped before this one is added, and if not, the new object is discarded.
			if (InTargetVehicle.EnableStop(PatternTurtlePowerUp.m_Priority))
			{
				InTargetVehicle.StopNowAffectedPattern();
				InTargetVehicle.AddPattern(PatternTurtlePowerUp);
			}
			else
			{
				Destroy(ObjItem);
			}
		}
		else
		{
			Destroy(ObjItem);
		}
	}
	
	/// <summary>
	/// Ends the effect from outside the state machine: it shows the vehicle again and, only while
	/// in TURTLE, also undoes the avatar detach, the looping sound and the notification.
	/// </summary>
	public override void OnStop()
	{
		string sMethodName = m_eState.ToString() + "_STATE";
		
		StopCoroutine(sMethodName);
		
		if (TargetVehicle)
		{
			TargetVehicle.ShowVehicle();
			
			if (m_eState == State.TURTLE)
			{
				if (m_AvatarTransform)
					ReattachAvatar(m_AvatarTransform);
				
				if (TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
					ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.TURTLES_UP_ING);
				
				if (m_IsNeedInput && TargetVehicle.IsVehicleLocal())
					ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE", 0);
			}
		}
		
		// Destroying the object runs OnDestroy, which removes any remaining bolts.
		DetachTargetVehicle(gameObject);
		Destroy(gameObject);
	}
	
	void Start()
	{
		// Priority 3 matches the value SpawnNetwork gives before its EnableStop check.
		m_Priority = 3;
		
		SphereCollider SelfSphere = gameObject.GetComponent<SphereCollider>();
		if (SelfSphere)
			SelfSphere.radius = m_SlowRadius;
		
		// The state is set before NextState because NextState builds the coroutine name from
		// m_eState.
		SetNextState(State.TURTLE);
		NextState();
	}

    /// <summary>
    /// Each fixed step, moves every bolt to the turtle's pose and brakes its target along the
    /// target's own forward axis.
    /// </summary>
    void FixedUpdate()
    {
        foreach (LightningBolt AItem in m_DicryLightBolt.m_DicryObject.Values)
        {
            if (AItem)
            {
                AItem.gameObject.transform.position = transform.position;
                AItem.gameObject.transform.rotation = transform.rotation;

                Rigidbody AVehicleBody = AItem.target.rigidbody;
                if (AVehicleBody == null)
                    continue;

                // DecreasePerSecond 만큼 손실되는 속도량
                Vector3 TangiantVelocity = Vector3.Project(AVehicleBody.velocity, AItem.target.forward);
                // The sign tells whether the target moves forward (positive) or backward along its
                // forward axis.
                float fDirection = Vector3.Dot(AVehicleBody.velocity, AItem.target.forward);

                if (fDirection > 0)
                {
                    // Braking applies only above the target speed: with fixedDeltaTime 0.02, each
                    // step removes 0.02 of the converted m_DecreasePerHour from the forward
                    // velocity.
                    if (TangiantVelocity.magnitude > ZpUtility.ConvertKMPerHourToMetersPerSecond(m_TargetSpeedPerHour))
                    {
                        AVehicleBody.velocity -= AItem.target.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(m_DecreasePerHour) * Time.fixedDeltaTime;
                    }
                }
                else
                {
                    // When moving backward, the whole forward-axis component is removed, so only
                    // sideways and vertical motion stays.
                    AVehicleBody.velocity -= TangiantVelocity;
                }
            }
        }
    }
	
	/// <summary>
	/// Starts the coroutine named m_eState plus "_STATE"; each state calls this again at its end
	/// after setting the next state.
	/// </summary>
	void NextState()
	{
		string sMethodName = m_eState.ToString() + "_STATE";
		
		MethodInfo Mi = GetType().GetMethod(sMethodName, BindingFlags.NonPublic | BindingFlags.Instance);
		StartCoroutine((IEnumerator)Mi.Invoke(this, null));
	}
	
	public void  SetNextState(State InNext)
	{
		m_eState = InNext;
	}
	
	IEnumerator TURTLE_STATE()
	{
		if (TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_UP_ING);
		}		
		
		// Waits one physics step before hiding the vehicle and starting the loop.
		yield return new WaitForFixedUpdate();
		
		Transform AvatarTransfrom = null;
		// realtimeSinceStartup ignores Time.timeScale, so the duration is measured in wall-clock
		// time.
		float StartTime = Time.realtimeSinceStartup;
		
		if (TargetVehicle)
		{
			// The avatar root's first child is unparented so it stays visible and can follow the
			// cockpit while the vehicle is hidden.
			AvatarTransfrom = TargetVehicle.m_ObjectAvatarRoot.transform.GetChild(0);
			m_AvatarTransform = AvatarTransfrom;
			if (AvatarTransfrom)
				AvatarTransfrom.parent = null;
			
			TargetVehicle.HideVehicle();
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE, TargetVehicle.m_GameObj);
			
			GameObject ObjExplosion = (GameObject)UnityEngine.Object.Instantiate(m_PrefabExplode, transform.position, transform.rotation);
			ParticleEmitter[] ArrayEmitter = ObjExplosion.GetComponentsInChildren<ParticleEmitter>();
			
			foreach (ParticleEmitter AEmitter in ArrayEmitter)
			{
				AEmitter.worldVelocity = TargetVehicle.rigidbody.velocity;
				AEmitter.Emit();
			}
			
			if (m_IsNeedInput && TargetVehicle.IsVehicleLocal())
			{
				// The value 1 is posted when the effect starts; RESTORE_STATE and OnStop post 0.
				ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE", 1);
			}
		}
		
		AttachTargetVehicle(gameObject);
		
		while (m_eState == State.TURTLE)
		{
			if (TargetVehicle == null)
			{
				SetNextState(State.RESTORE);
				break;	
			}
			
			if (AvatarTransfrom)
			{
				AvatarTransfrom.position = m_Cockpit.transform.position;
				AvatarTransfrom.rotation = m_Cockpit.transform.rotation;
			}
			
			// Example: with 3 km/h forward speed the idle clip plays; at 40 km/h the sign of
			// forward·velocity picks the forward or backward clip.
			if (Mathf.Abs(TargetVehicle.m_CurrentSpeedPerHourForward) < m_IdleSpeedPerHour)
			{
				animation.CrossFade(m_AnimIdle);
			}
			else if (Vector3.Dot(TargetVehicle.transform.forward, TargetVehicle.rigidbody.velocity) > 0)
			{
				animation.CrossFade(m_AnimForward);
			}
			else
			{
				animation.CrossFade(m_AnimBackward);	
			}
			
			
			
			// Example: duration 6 with m_CurrentReduceTime 1 leaves TURTLE once more than 5 real
			// seconds have passed.
			if (Time.realtimeSinceStartup - StartTime > m_TurtleDuration - m_CurrentReduceTime)
			{
				SetNextState(State.RESTORE);
				break;
			}

			yield return new WaitForFixedUpdate();
		}
		
		if (TargetVehicle != null)
		{
			TargetVehicle.ShowVehicle();
			
			if (AvatarTransfrom)
				ReattachAvatar(AvatarTransfrom);
		}
		
		// m_eState is RESTORE here in both exit paths, so this starts RESTORE_STATE.
		NextState();
	}
	
	IEnumerator RESTORE_STATE()
	{
		// Waits for the end of the frame before swapping sounds and tearing down.
		yield return new WaitForEndOfFrame();
		
		if (TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.TURTLES_UP_ING);
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_UP_RETURN);			
		}	
		
		if (TargetVehicle)
		{
			GameObject ObjExplosion = (GameObject)UnityEngine.Object.Instantiate(m_PrefabExplode, transform.position, transform.rotation);
			ParticleEmitter[] ArrayEmitter = ObjExplosion.GetComponentsInChildren<ParticleEmitter>();
			
			foreach (ParticleEmitter AEmitter in ArrayEmitter)
			{
				AEmitter.worldVelocity = TargetVehicle.rigidbody.velocity;
				AEmitter.Emit();
			}

            if (m_IsNeedInput && TargetVehicle.IsVehicleLocal())
            {
                ZpNotificationCenter.instance.PostNotification("REDUCE_ITEM_EFFECT_TURTLE",0);
            }
		}

        // Destroy is deferred to the end of the frame, so each bolt's target is cleared first, and
        // the dictionary is emptied so OnDestroy finds nothing left to remove.
        foreach (LightningBolt AItem in m_DicryLightBolt.m_DicryObject.Values)
        {
            if (AItem)
            {
                AItem.target = null;
                Destroy(AItem.gameObject);
            }
        }
        m_DicryLightBolt.ClearAll();

        if (ZpGameGlobals.m_ScriptSC)
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.TURTLES_UP_LINK);

        if (TargetVehicle != null)
		{
			TargetVehicle.RemovePattern(this);
			// Records when this vehicle was last affected, after the pattern is removed.
			TargetVehicle.m_ItemLastTimeAffected = Time.time;
		}
		
		DetachTargetVehicle(gameObject);
		
		Destroy(gameObject);
	}

    /// <summary>
    /// Covers destruction through OnStop or any other path that does not go through RESTORE_STATE.
    /// </summary>
    void OnDestroy()
    {
        foreach (LightningBolt AItem in m_DicryLightBolt.m_DicryObject.Values)
        {
            if (AItem)
            {
                AItem.target = null;
                Destroy(AItem.gameObject);
            }
        }
        m_DicryLightBolt.ClearAll();
    }

    void OnTriggerEnter(Collider InOther)
    {
        // Counts only colliders whose rigidbody object is on the vehicle layer.
        bool bVehicle = InOther.attachedRigidbody != null && InOther.attachedRigidbody.gameObject.layer == ZpGameGlobals.m_LayerVehicle;

        if (m_eState == State.TURTLE && bVehicle)
        {
            ZpVehicleBase AVehicle = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            // Vehicles with a guard item get no notification and no bolt.
            if (AVehicle != null && AVehicle.IsGuardItem())
            {
                return;
            }
            
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_RADIUS, AVehicle.gameObject);

            // The notification is still sent on re-entry, but a vehicle already holding a bolt
            // gets no second one.
            if (m_DicryLightBolt.m_DicryObject.ContainsKey(AVehicle.gameObject))
                return;

            GameObject ObjLighting = (GameObject)UnityEngine.Object.Instantiate(m_PrefabLightBolt, transform.position, transform.rotation);
            LightningBolt ALightBolt = ObjLighting.GetComponent<LightningBolt>(); 

            if (ALightBolt)
            {
                ALightBolt.target = AVehicle.transform;
                m_DicryLightBolt.AddElement(AVehicle.gameObject, ALightBolt);

                if (AVehicle.gameObject == ZpGameGlobals.GetVehicleLOCAL_OBJECT() && ZpGameGlobals.m_ScriptSC)
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_UP_LINK); 
            }
        }
    }

    void OnTriggerStay(Collider InOther)
    {
        // The first block handles the local player's vehicle when it is not the turtle's own
        // vehicle; the second re-links any vehicle-layer body inside that has no bolt.
        bool bVehicleLocal = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
        bool bIsItemLocal = TargetVehicle != null && InOther.attachedRigidbody != null && (TargetVehicle.gameObject == InOther.attachedRigidbody.gameObject);

        if (m_eState == State.TURTLE && bVehicleLocal && (bIsItemLocal == false) && InOther.attachedRigidbody != null)
        {
            ZpVehicleBase AVehicle = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            // A guard item that is active while inside drops the existing bolt, so braking stops
            // for that vehicle.
            if (AVehicle != null && AVehicle.IsGuardItem())
            {
                LightningBolt ALightBolt2 = null;
                bool bResult = m_DicryLightBolt.GetElement(AVehicle.gameObject, out ALightBolt2);

                if (bResult)
                {
                    m_DicryLightBolt.RemoveElement(AVehicle.gameObject);
                    Destroy(ALightBolt2.gameObject);
                }
                

                return;
            }
            // Sent on every physics step while the local vehicle stays inside without a guard.
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_RADIUS, AVehicle.gameObject);
        }

        bool bVehicle = InOther.attachedRigidbody != null && InOther.attachedRigidbody.gameObject.layer == ZpGameGlobals.m_LayerVehicle;

        if (m_eState == State.TURTLE && bVehicle)
        {
            // A vehicle whose bolt was removed or never made gets a new one on the next step it
            // passes the checks above.
            if (m_DicryLightBolt.m_DicryObject.ContainsKey(InOther.attachedRigidbody.gameObject))
                return;

            GameObject ObjLighting = (GameObject)UnityEngine.Object.Instantiate(m_PrefabLightBolt, transform.position, transform.rotation);
            LightningBolt ALightBolt = ObjLighting.GetComponent<LightningBolt>(); 

            if (ALightBolt)
            {
                ALightBolt.target = InOther.attachedRigidbody.transform;
                m_DicryLightBolt.AddElement(InOther.attachedRigidbody.gameObject, ALightBolt);

                if (InOther.attachedRigidbody.gameObject == ZpGameGlobals.GetVehicleLOCAL_OBJECT() && ZpGameGlobals.m_ScriptSC)
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.TURTLES_UP_LINK); 
            }
        }
    }

    /// <summary>
    /// Any body leaving the sphere gets the defense notification, and its bolt and the local link
    /// sound are removed if one exists.
    /// </summary>
    void OnTriggerExit(Collider InOther)
    {
        bool bVehicle = InOther.attachedRigidbody != null;

        if (bVehicle)
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_HIT_DEFENSE_EFFECT, InOther.attachedRigidbody.gameObject);
            
            LightningBolt ALightBolt = null;
            bool bResult = m_DicryLightBolt.GetElement(InOther.attachedRigidbody.gameObject, out ALightBolt);

            if (bResult)
            {
                m_DicryLightBolt.RemoveElement(InOther.attachedRigidbody.gameObject);
                Destroy(ALightBolt.gameObject);

                if (InOther.attachedRigidbody.gameObject == ZpGameGlobals.GetVehicleLOCAL_OBJECT() && ZpGameGlobals.m_ScriptSC)
                    ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.TURTLES_UP_LINK); 
            }
        }
    }
}
