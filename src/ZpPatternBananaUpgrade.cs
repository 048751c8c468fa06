/*
 * A dropped banana hazard run by a coroutine state machine that finds each state's coroutine by
 * name. Spawn creates it at the thrower's pose with a start state of LATENCY. SpawnFall creates it
 * at a given landing point with a start state of FALL. Start launches the first state only when
 * FromVehicle is set. Each state coroutine stores the next state and calls NextState, which starts
 * the following coroutine. LATENCY raycasts onto the road to find where to land, FALL plays the
 * drop, WAIT lasts until its lifetime ends or a vehicle drives in, and DISAPEAR unregisters and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternBananaUpgrade : ZpPatternItemBase
{


    //--------------------------------------
    //-------------------------------------- 
	public enum State
	{
		THROW,
		LATENCY,
		FALL,
		WAIT,
	    TRIGGER,
		DISAPEAR
	}
    /// <summary>
    /// Offsets added to the raycast origin in LATENCY_STATE; only the right offset is nonzero,
    /// moving the origin 0.5 units toward the vehicle's right.
    /// </summary>
    public const float	m_SpawnOffsetForward = 0f;
    public const float  m_SpawnOffsetUp = 0f;
    public const float m_SpawnOffsetRight = 0.5f;

    public ParticleEmitter m_DropDust;

	/// <summary>
	/// Used at full length forward and at half length upward for the raycast origin; with the
	/// default of 2 the origin sits 2 ahead and 1 up.
	/// </summary>
	public float m_ThrowDistance  = 2.0f;
	/// <summary>
	/// Spawn never sets this, so the delay before landing comes from the prefab's serialized value.
	/// </summary>
	public float m_LatencyTime;
	/// <summary>
	/// Seconds the banana stays in WAIT, counted in real time since startup, so Time.timeScale does
	/// not stretch it.
	/// </summary>
	public float m_LifeTime       = 60.0f;

	
	public string m_AnimFall = "BananaFallB1";
	public string m_AnimWait = "BananaIdleB1";
	
	private State m_eState;
    /// <summary>
    /// Chosen by Spawn or SpawnFall and applied once in Start.
    /// </summary>
    private State m_StateStart;
	/// <summary>
	/// Landing point and surface normal, filled by the LATENCY raycast or supplied directly by
	/// SpawnFall.
	/// </summary>
	private Vector3 m_PostionFall;
	private Vector3 m_NormalFall;
    /// <summary>
    /// Passed along with the collide notification when a vehicle hits the waiting banana.
    /// </summary>
    private float m_buildupvalue;


    public static void Spawn(GameObject InPrefab, ZpItemBase InOwner
        ,ZpVehicleBase InFromVehicle, bool IsForward, int InID,float buildupvalue)
	{
		GameObject LocalObj = (GameObject)GameObject.Instantiate(
		                                                         InPrefab
		                                                         ,InFromVehicle.transform.position
		                                                         ,InFromVehicle.transform.rotation
		                                                         );

		ZpPatternBananaUpgrade LocalThrow = LocalObj.GetComponent<ZpPatternBananaUpgrade>();
        // The track object is added before the component check; DISAPEAR_STATE removes it from the
        // pool again.
        ZpTrackObject LocalTrackObject = LocalObj.AddComponent<ZpTrackObject>();
        LocalTrackObject.m_IsItem = true;

        if (LocalThrow)
        {
            LocalThrow.m_ItemType = BMItemType.BANANA;
			LocalThrow.m_Owner = InOwner;
			LocalThrow.FromVehicle = InFromVehicle;
            // Starting in LATENCY keeps the banana hidden while it waits to land.
            LocalThrow.m_StateStart = State.LATENCY;
            LocalThrow.m_buildupvalue = buildupvalue;
        }
		else
		{
			GameObject.Destroy(LocalObj);
		}
	}
	
	/// <summary>
	/// Skips the delay and the raycast: the banana appears at the given point with no owning item
	/// and goes straight to FALL.
	/// </summary>
	public static void SpawnFall(GameObject InPrefab, ZpVehicleBase InFromVehicle,
	                             Vector3 InPositionFall, Vector3 InNormalFall, int InID)
	{
		GameObject LocalObj = (GameObject)GameObject.Instantiate(
		                                                         InPrefab
		                                                         ,InPositionFall
		                                                         ,Quaternion.identity
		                                                         );

		ZpPatternBananaUpgrade LocalThrow = LocalObj.GetComponent<ZpPatternBananaUpgrade>();
		
		if (LocalThrow)
		{
			// With no owner, SendSuccedMessage reports the upgraded flag as false.
			LocalThrow.m_Owner = null;
			LocalThrow.FromVehicle = InFromVehicle;
			LocalThrow.m_StateStart = State.FALL;
			LocalThrow.m_PostionFall = InPositionFall;
			LocalThrow.m_NormalFall = InNormalFall;
		}
		else
		{
			GameObject.Destroy(LocalObj);
		}
	}
	
	protected override void Start ()
	{
		// The base Start runs first and switches the optional effects off.
		base.Start ();
		
		// Without a FromVehicle no state coroutine is started.
		if (FromVehicle != null)
		{
			SetNextState(m_StateStart);
			NextState();
		}

        m_Priority = 1;
	}
	
	//--------------------------------------
	//-------------------------------------- 
	private void NextState()
	{
		// Builds the method name from the current state, so WAIT becomes "WAIT_STATE", and looks
		// it up among non-public instance methods. If no method matches, GetMethod returns null
		// and Invoke throws.
		string LocalStateString = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo LocalMethod = GetType().GetMethod(LocalStateString,System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		StartCoroutine( (IEnumerator)LocalMethod.Invoke(this,null) );
	}
	
	//--------------------------------------
	//-------------------------------------- 
	public void SetNextState(State InNext)
	{
		// Only records the state. A FALL or WAIT loop that sees a different value exits at its
		// next fixed-update check and then starts that state.
		m_eState = InNext;
	}
	
	//--------------------------------------
	//-------------------------------------- 
	private IEnumerator LATENCY_STATE()
	{
		// Renderers stay off until FALL_STATE turns them back on.
		ZpUtility.EnableRendererRecursive(gameObject,false);

		yield return new WaitForSeconds(m_LatencyTime);
		
		if (FromVehicle != null)
		{
			Vector3	SpawnOffset = 
				FromVehicle.transform.forward * m_SpawnOffsetForward 
					+ FromVehicle.transform.up * m_SpawnOffsetUp 
					+ FromVehicle.transform.right * m_SpawnOffsetRight;
			
			// With the defaults the origin is 2 forward, 1 up and 1 + 0.5 = 1.5 to the right of
			// the thrower.
			Vector3 RaycastPos = FromVehicle.transform.position
				+ FromVehicle.transform.forward * m_ThrowDistance
					+ FromVehicle.transform.up * m_ThrowDistance / 2f
					+ FromVehicle.transform.right
					+ SpawnOffset;
			
			RaycastHit HitData = new RaycastHit();
			LayerMask LayerMask = (1 << ZpGameGlobals.m_LayerRoad) |
				(1 << ZpGameGlobals.m_LayerRoadSide);
			
			// Casts along the thrower's down axis with no distance limit, hitting only road and
			// roadside layers. A miss sends the banana to DISAPEAR.
			bool IsHitted = Physics.Raycast(RaycastPos, -FromVehicle.transform.up
			                                ,out HitData, float.PositiveInfinity, LayerMask);
			
			if (IsHitted)
			{
				m_PostionFall = HitData.point;
				m_NormalFall = HitData.normal;
				SetNextState(State.FALL);
			}
			else
			{
				SetNextState(State.DISAPEAR);
			}
		}
		else
		{
			SetNextState(State.DISAPEAR);
		}
		
		NextState();
	}
	
	private IEnumerator FALL_STATE()
	{
		float				StartTime = Time.realtimeSinceStartup;
		float 				AnimTime = animation[m_AnimFall].length;

        // A fade time of 0 switches to the fall clip at once.
        animation.CrossFade(m_AnimFall, 0.0f);

		ZpUtility.EnableRendererRecursive(gameObject,true);

        if (FromVehicle != null)
        {
			transform.position = m_PostionFall;
			// Takes the thrower's heading while falling; after the clip ends, the banana is
			// re-oriented to the surface normal.
			transform.rotation = FromVehicle.transform.rotation;
        }

		while ( m_eState == State.FALL )
		{	
			// Elapsed real time is compared against the clip length once per fixed update, so the
			// landing happens at the first check after the clip has finished.
			if ( (Time.realtimeSinceStartup - StartTime) > AnimTime )
			{
                if ( m_DropDust )
                {
                    m_DropDust.Emit();
                }

				SetNextState(State.WAIT);
				// Setting transform.up turns the banana so it lies flat on the hit surface.
				transform.up = m_NormalFall;
				break;
			}
			yield return new WaitForFixedUpdate();
		}

		NextState();
	}
	
	private IEnumerator WAIT_STATE()
	{
		float	StartTime = Time.realtimeSinceStartup;

        animation.CrossFade(m_AnimWait);

		while ( m_eState == State.WAIT )
		{
			if ( Time.realtimeSinceStartup - StartTime > m_LifeTime )
			{
				SetNextState(State.DISAPEAR);
				break;
			}
			yield return new WaitForFixedUpdate();
		}
		
		NextState();
	}
	
	private IEnumerator TRIGGER_STATE()
	{
		// Goes straight to DISAPEAR, so a triggered banana is removed on the next fixed update.
		SetNextState(State.DISAPEAR);

		NextState();
		yield break;
	}
	
	private IEnumerator DISAPEAR_STATE()
	{
		yield return new WaitForFixedUpdate();
		// Uses the pool held by m_ScriptWPM when that exists, otherwise searches the scene for
		// one.
		var trackObjPool =  ZpGameGlobals.m_ScriptWPM != null ? ZpGameGlobals.m_ScriptWPM.m_TrackObjPool : FindObjectOfType(typeof(ZpTrackObjectPool)) as ZpTrackObjectPool;
	    if (trackObjPool != null)
	    {
	        trackObjPool.RemoveTrackObject(gameObject.GetComponent<ZpTrackObject>());
	    }
	    Destroy(gameObject);
	}

	private void OnTriggerEnter(Collider InOther)
	{
		// Only colliders with a rigidbody that maps to a vehicle script are considered.
		if (InOther.attachedRigidbody == null)
		{
			return;
		}

		ZpVehicleBase VehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);

		if (VehicleScript == null)
		{
			return;
		}

		bool isItemGuardHasWhile = VehicleScript.IsGuardItem();

	    // A guarded vehicle touching a waiting banana gets the defense effect. Because
	    // BananaCollide is false for it, the banana stays in place.
	    if (isItemGuardHasWhile && m_eState == State.WAIT)
		{
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_HIT_DEFENSE_EFFECT, VehicleScript.m_GameObj);
		}
		
		// A hit also needs the vehicle to be simulated locally and to have physics enabled.
		bool BananaCollide = (InOther.attachedRigidbody != null) &&
			VehicleScript.IsLocalSimulate() &&
				(!VehicleScript.m_OnPhysicsDisable) && (!isItemGuardHasWhile);

		if (m_eState == State.WAIT && BananaCollide)
		{
			if (VehicleScript)
			{
				// The listener is registered only for the length of the notify, under the name of
				// the base method that sets m_IsDefence, which is read just below.
				ZpEventListener.AddListener("SetIsItemDeffence", this);
				ZpVehicleNotify.SendNotify(
                    ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COLLIDE,
                    VehicleScript.m_GameObj,
                    m_buildupvalue
				    );
				ZpEventListener.RemoveListener("SetIsItemDeffence", this);
			}
			
			// Success is reported only when the hit was not defended and the thrower still exists.
			// The UI message goes out only for the local player's vehicle, and the animation only
			// for a locally simulated one.
			if(!m_IsDefence && FromVehicle)
			{
				if(FromVehicle.IsVehicleLocal())
				{
					SendSuccedMessage(BMItemType.BANANA, VehicleScript);
				}
				
				if(FromVehicle.IsLocalSimulate())
				{
					ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS2, FromVehicle.m_GameObj);
				}
			}
			
			// The banana is used up, so it leaves WAIT and heads to removal.
			SetNextState(State.TRIGGER);
			NextState();
		}
	}
}
