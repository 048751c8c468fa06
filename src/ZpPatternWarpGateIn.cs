/*
 * Runs a warp gate entrance placed by Spawn, through the states LATENCY, ACTIVATE and DISAPEAR,
 * each a coroutine found by reflection and chained through NextState. After a short delay the gate
 * opens. While it is active, a locally simulated vehicle that touches it is moved forward along
 * the track, its speed is capped, and it gets an instant speed-up, with a broadcast in
 * multiplayer. A separate camera volume sends a camera-effect notification to the local vehicle.
 * When the lifetime ends, the gate plays its close animation, hides itself and destroys itself
 * with its spawn effect.
 */
using System;
using System.Reflection;
using System.Collections;

using UnityEngine;

public class ZpPatternWarpGateIn : ZpPatternItemBase 
{
	// ---------------------------------------------------------------------------------
	//	Variables
	// ---------------------------------------------------------------------------------
	
	public 	Animation               m_AnimComponent;
    /// <summary>
    /// Instantiated in LATENCY_STATE and kept in m_SpawnEffect so the gate's destruction removes it
    /// too.
    /// </summary>
    public  GameObject              m_PrefabSpawnEffect;
    /// <summary>
    /// Real seconds between the spawn effect and the gate opening.
    /// </summary>
    public  float 			        m_LatencyTime       = 0.5f;
    /// <summary>
    /// Height along the vehicle's new up axis added to the exit point so the vehicle is not placed
    /// into the track.
    /// </summary>
    public  float                   m_ExitUpOffset      = 1.5f;
	public  string 			        m_AnimSpawn         = "WarpOpen";
	public  string 			        m_AnimIdle          = "idle0";
	public  string 			        m_AnimDispear       = "WarpClose";
	/// <summary>
	/// Fired whenever a vehicle-layer body touches the gate, whatever the state.
	/// </summary>
	public  ParticleEmitter[]       m_ArrayParticleOneShot;
	/// <summary>
	/// Looping emitters switched off when the gate disappears.
	/// </summary>
	public  ParticleEmitter[]    	m_ArrayParticle;
	/// <summary>
	/// Hidden as soon as DISAPEAR begins, before the close animation ends.
	/// </summary>
	public  Renderer[]    			m_ArrayRenderer;
    /// <summary>
    /// Its enter callback is wired to TriggerDelegate in Start.
    /// </summary>
    public ZpTargetVolume                  m_CameraEffectVolume;

    private State                   m_eState;
    public GameObject              m_SpawnEffect;
	private float 			        m_LifeTime;
	private Vector3 		        m_ExitPosition;
	private Quaternion 		        m_ExitRotation;
	private float 			        m_DistanceToExit;
    /// <summary>
    /// Selects the upgraded camera-effect notification in TriggerDelegate.
    /// </summary>
    private bool                    m_Upgrade;

    /// <summary>
    /// Distance along the gate's up axis at which the spawn effect is placed.
    /// </summary>
    public float                    m_SpawnEffectOffset = 1.5f; 

	public enum State
	{
		/// <summary>
		/// Each name plus "_STATE" must match a coroutine method, because NextState finds it by
		/// reflection.
		/// </summary>
		LATENCY = 0,
		ACTIVATE = 1,
		DISAPEAR = 2,
	}
	// ---------------------------------------------------------------------------------
	//	Funcitons
	// ---------------------------------------------------------------------------------
    ZpSoundController m_SoundController;
    /// <summary>
    /// Sets the fields right after Instantiate, so they are in place before Start begins the state
    /// machine.
    /// </summary>
    public static void Spawn(GameObject InPrefab, ZpVehicleBase InFromVehicle, Vector3 InPosition, Quaternion InRotation, Vector3 InExitPos, Quaternion InExitRotation, float InDistanceToExit, float InLifeTime, bool InUpgrade)
	{        
		GameObject ObjItem = (GameObject)UnityEngine.Object.Instantiate(InPrefab, InPosition, InRotation);
        ZpPatternWarpGateIn WarpGateIn = ObjItem.GetComponent<ZpPatternWarpGateIn>();
		
		if (WarpGateIn)
		{
			WarpGateIn.m_ItemType		 = BMItemType.WARP;
			WarpGateIn.FromVehicle 		 = InFromVehicle;
			WarpGateIn.m_LifeTime 		 = InLifeTime;        
			WarpGateIn.m_ExitPosition 	 = InExitPos;
			WarpGateIn.m_ExitRotation 	 = InExitRotation;
            WarpGateIn.m_DistanceToExit = InDistanceToExit;
            WarpGateIn.m_Upgrade = InUpgrade;
        }
	}	
		
	/// <summary>
	/// Starts the coroutine named m_eState plus "_STATE"; each state sets the next one before
	/// calling this again.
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

    protected override void Start()
    {
        // The sound controller is looked up once and reused for the open and pass sounds.
        m_SoundController = FindObjectOfType(typeof(ZpSoundController)) as ZpSoundController;
        base.Start();
        
        if (m_CameraEffectVolume)
        {
            m_CameraEffectVolume.m_TriggerEnter = TriggerDelegate;
        }

        SetNextState(State.LATENCY);
		NextState();
    }

	/// <summary>
	/// Plays the open sound only if the spawning vehicle is local, fires the spawn effect, then
	/// polls each physics step until m_LatencyTime real seconds pass.
	/// </summary>
	IEnumerator LATENCY_STATE()
	{
		if (FromVehicle && FromVehicle.IsVehicleLocal() && m_SoundController)
		{
			m_SoundController.PlaySoundFx(SOUND_FX.WARP_OPEN);
		}

        m_SpawnEffect = (GameObject)UnityEngine.Object.Instantiate(m_PrefabSpawnEffect, transform.position + transform.up * m_SpawnEffectOffset, transform.rotation);
		if (m_SpawnEffect)
		{
            ParticleEmitter[] ArrayEmitter = m_SpawnEffect.GetComponentsInChildren<ParticleEmitter>();
			
			foreach (ParticleEmitter AEmitter in ArrayEmitter)
			{
				AEmitter.Emit();
			}
		}		
		
		float StartTime = Time.realtimeSinceStartup;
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

	IEnumerator ACTIVATE_STATE()
	{
		// m_eState is already ACTIVATE during this animation, so vehicles can warp while the gate
		// is still opening.
		float AnimTime = m_AnimComponent[m_AnimSpawn].length;
		
		m_AnimComponent.CrossFade(m_AnimSpawn);
		// WaitForSeconds uses scaled time, unlike the real-time lifetime check below.
		yield return new WaitForSeconds(AnimTime);
		m_AnimComponent.CrossFade(m_AnimIdle);
		
		float StartTime = Time.realtimeSinceStartup;
        while (m_eState == State.ACTIVATE)
        {
            // m_LifeTime counts from the end of the open animation, not from spawn.
            if (Time.realtimeSinceStartup - StartTime > m_LifeTime)
            {
				SetNextState(State.DISAPEAR);
                break;
            }
			
            yield return new WaitForFixedUpdate();
        }
		
        NextState();
	}
	
	/// <summary>
	/// Ends with no NextState call; the object destroys itself after the close animation.
	/// </summary>
	IEnumerator DISAPEAR_STATE()
	{
		float AnimTime = m_AnimComponent[m_AnimDispear].length;
		
		m_AnimComponent.CrossFade(m_AnimDispear);
		
		foreach (ParticleEmitter AParticle in m_ArrayParticle)
		{
			AParticle.emit = false;
		}
		
		foreach (Renderer ARenderer in m_ArrayRenderer)
		{
			ARenderer.enabled = false;
		}
		
		yield return new WaitForSeconds(AnimTime);

        if (m_SpawnEffect)
            Destroy(m_SpawnEffect);

		Destroy(gameObject);
	}
	
	
    /// <summary>
    /// Written as a coroutine so the success notification can come half a second after the warp.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider InOther)
    {
        ZpVehicleBase VehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
        

        // Only a vehicle with physics enabled that is simulated locally is warped; remote vehicles
        // are moved by the multiplayer broadcast instead.
        bool IsTriggerCondition = VehicleScript != null && !VehicleScript.m_OnPhysicsDisable && VehicleScript.IsLocalSimulate();
        if (InOther.attachedRigidbody.gameObject.layer == ZpGameGlobals.m_LayerVehicle)
        {
            ZpUtility.EmitOneshotParticleArray(m_ArrayParticleOneShot);
        }
        
        if (m_eState == State.ACTIVATE && IsTriggerCondition)
        { 
            ZpVehicleBase TargetVehicle = VehicleScript;
            if (TargetVehicle && ZpGameGlobals.m_ScriptTrackM)
            {
                if (InOther.attachedRigidbody.gameObject.layer == ZpGameGlobals.m_LayerVehicle)
                    TargetVehicle.m_OnWarp = true;

                Vector3 OutNormal;
                ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(TargetVehicle.m_GameObj,
                                                                        m_DistanceToExit,
                                                                        out OutNormal);

                Vector3 RetExitPos = Vector3.zero;
                Vector3 RetExitForward = Vector3.zero;
                float RetExitDistance = 0.0f;
                if (VehicleScript.m_PartFunction)
                {
                    // The parts bonus is computed from 1% of the base distance: with
                    // m_DistanceToExit 100, the helper receives 1 and its result is added to 100.
                    RetExitDistance = m_DistanceToExit + VehicleScript.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.WARP_MASTER, m_DistanceToExit * 0.01f);
                }
                else
                {
                    RetExitDistance = m_DistanceToExit;
                }
                ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(TargetVehicle.m_GameObj,
                                                                        RetExitDistance,
                                                                        out RetExitPos,
                                                                        out OutNormal,
                                                                        out RetExitForward);
                // The exit rotation faces the track's forward direction with the track normal as
                // up.
                Quaternion RetExitRot = Quaternion.LookRotation(RetExitForward, OutNormal);

                // Caps the exit speed at the default maximum: at 250 km/h with a default maximum
                // of 200, the vehicle leaves at 200.
                float ExitSpeed = TargetVehicle.m_CurrentSpeedPerHourForward > TargetVehicle.GetMaxSpeedKPHDefault() ? TargetVehicle.GetMaxSpeedKPHDefault() : TargetVehicle.m_CurrentSpeedPerHourForward;

                // 차량 위치 이동 
                TargetVehicle.m_Transform.rotation = RetExitRot;
                TargetVehicle.m_Transform.position = RetExitPos + TargetVehicle.m_Transform.up * m_ExitUpOffset;

                if (TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptCamera)
                {
                    ZpGameGlobals.m_ScriptCamera.MoveToCamera(TargetVehicle.m_Transform.position);
                }

                // The velocity is replaced, not added to, so the vehicle leaves along its new
                // forward axis at ExitSpeed.
                InOther.attachedRigidbody.velocity = TargetVehicle.m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(ExitSpeed);                    

                if (ZpGameGlobals.OnMultiPlay())
                {
                    ZpEventListener.Broadcast("SendTCP_UseItemWarpMoveTo", TargetVehicle.m_PlayerSlot, TargetVehicle.m_Transform.position, TargetVehicle.m_Transform.rotation, InOther.attachedRigidbody.velocity);
                }

                // The previous boost is cancelled before the warp's own instant boost is queued.
                TargetVehicle.CancelSpeedUp(true); // 순간 이동인 경우에는 이전 효과 제거
                ZpTriggerSpeedUp.Parameter QueueParam = ZpTriggerSpeedUp.CreateSpeedUpParameter(ZpItemWarp.m_PecentOfSpeedUp, 
                                                                                                ZpUtility.ConvertKMPerHourToMetersPerSecond(ZpItemWarp.m_SpeedUpRatioPerHour), 
                                                                                                ZpItemWarp.m_SpeedUpDuration,                                           
                                                                                                Vector3.zero,  
                                                                                                ZpVehicleBase.BOOST.INSTANT,
                                                                                                1);

                TargetVehicle.StartCoroutine("CommandSpeedUp", QueueParam);
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_NITRO_START, InOther.attachedRigidbody.gameObject);
                
                // 사운드 효과
                if (m_SoundController && TargetVehicle.IsVehicleLocal())
                    m_SoundController.PlaySoundFx(SOUND_FX.WARP_PASS);                    
                
                // 커리어 모드의 경우
                if (ZpCareerManager.IsCareerModeGame() && TargetVehicle.IsVehicleLocal() && FromVehicle == TargetVehicle)
                {
                    // Counts only when the local vehicle passes through its own gate.
                    ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.WARP_ITEMATTACK_SUCCESS_COUNT);
                }

                yield return new WaitForSeconds(0.5f);

                // Checked again after the wait, since the vehicle's simulation owner can change in
                // the meantime.
                if (TargetVehicle.IsLocalSimulate())
                {
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1, InOther.attachedRigidbody.gameObject);
                }
            }
            else
            {
                Debug.LogError("ZpPatternWarpGateIn TargetVehicle or ZpGameGlobals.m_ScriptTrackM Null");
            }	
        }
    }

    /// <summary>
    /// Fires for the local vehicle only, while the gate is ACTIVATE, and chooses the upgraded or
    /// normal camera effect from m_Upgrade.
    /// </summary>
    void TriggerDelegate(Collider InOther)
    {
        ZpVehicleBase VehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);

        bool IsTriggerCondition = VehicleScript != null && !VehicleScript.m_OnPhysicsDisable && VehicleScript.IsVehicleLocal() && m_eState == State.ACTIVATE;

        if (IsTriggerCondition)
        {
            if (m_Upgrade)
            {
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_WARP_CAMERA_EFFECT_UPGRADE, InOther.attachedRigidbody.gameObject);
            }
            else
            {
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_WARP_CAMERA_EFFECT, InOther.attachedRigidbody.gameObject);
            }
        }
    }

    
	/// <summary>
	/// Removes the spawn effect if the gate is destroyed before DISAPEAR_STATE does it.
	/// </summary>
	void OnDestroy()
	{
        if (m_SpawnEffect != null)
			Destroy(m_SpawnEffect); 
	}
}
