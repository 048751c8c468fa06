/*
 * Freezes a target vehicle inside a spawned ice object for a limited time, then breaks the ice and
 * releases the vehicle. Spawn creates the prefab and stores the target, velocity, lifetime and
 * buildup value; Start registers the object as a pattern on the target and enters ACTIVATE.
 * NextState starts a coroutine found by reflection from the current state, so SetNextState must
 * run before each NextState call. ACTIVATE_STATE pins the vehicle to this object every fixed step
 * until time runs out, a reset volume is touched or the target is gone, then breaks the ice and
 * chains into DISAPEAR_STATE, which restores vehicle physics, unregisters the pattern and destroys
 * the object.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class ZpPatternIcePoly : ZpPatternItemBase
{
	public GameObject m_PrefabExplsion;

	private const float m_RespawnUpOffset = 0.5f;
	public enum State
	{
		ACTIVATE = 0,
		DISAPEAR = 1,
	};
	private State m_eState;
	private float m_LifeTime;
	private Vector3 m_InitialVelocity;

	private float m_builupvalue;

	/// <summary>
	/// Starts DISAPEAR_STATE at once; a running ACTIVATE_STATE loop then sees that the state no
	/// longer matches and leaves on its next check.
	/// </summary>
	public override void OnStop()
	{
		SetNextState ( State.DISAPEAR );
		NextState ();
	}

	/// <summary>
	/// Creates nothing when the prefab or target is null, and destroys the instance when the prefab
	/// has no ZpPatternIcePoly component.
	/// </summary>
	public static void Spawn( GameObject InPrefab, Vector3 InPosition, Quaternion InRotation, Vector3 InVelocity, ZpVehicleBase InTargetVehicle, float InLifeTime
		, float buildupvalue = 0.0f)
	{
		if ( InPrefab == null || InTargetVehicle == null )
			return;

		GameObject AInstancedObject = (GameObject)Instantiate ( InPrefab, new Vector3 ( InPosition.x, InPosition.y, InPosition.z ), InRotation );
		ZpPatternIcePoly AScript = AInstancedObject.GetComponent<ZpPatternIcePoly> ();
		if ( AScript )
		{
			AScript.m_ItemType = BMItemType.ICEBALL;
			AScript.m_InitialVelocity = InVelocity;
			AScript.TargetVehicle = InTargetVehicle;
			// The buildup value is a percentage added to the lifetime: a lifetime of 4 with a
			// buildup of 25 gives 4 + 4 * 0.25 = 5 seconds.
			AScript.m_LifeTime = InLifeTime + (InLifeTime * (buildupvalue * 0.01f));
			AScript.m_Owner = ZpItemIceBall.ms_ItemDefault;
			AScript.m_builupvalue = buildupvalue;
		}
		else
		{
			Destroy ( AInstancedObject );
		}
	}

	private void NextState()
	{
		// The coroutine name is the enum name plus "_STATE", so ACTIVATE maps to ACTIVATE_STATE;
		// only non-public instance methods are searched, so if a state coroutine is renamed or
		// made public, GetMethod returns null and Invoke throws.
		string 		AStateName = m_eState.ToString () + "_STATE";
		MethodInfo	AMethodInfo = GetType ().GetMethod ( AStateName, BindingFlags.NonPublic | BindingFlags.Instance );
		StartCoroutine ( (IEnumerator)AMethodInfo.Invoke ( this, null ) );
	}

	public void SetNextState( State InNext )
	{
		m_eState = InNext;
	}

	void Start()
	{
		// In tool mode the ice moves at a fixed height with no gravity, and its mesh collider is
		// turned off.
		if ( GlobalsPlayTool.bToolState )
		{
			rigidbody.useGravity = false;
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
			GetComponentInChildren<MeshCollider> ().enabled = false;
		}

		if ( TargetVehicle != null )
		{
			// The target's current pattern is stopped before this one is added.
			TargetVehicle.StopNowAffectedPattern ();
			TargetVehicle.AddPattern ( this );
		}

		rigidbody.velocity = m_InitialVelocity;
		SetNextState ( State.ACTIVATE );
		NextState ();
	}

	IEnumerator ACTIVATE_STATE()
	{
		// Real time is used, so the lifetime does not scale with Time.timeScale.
		float StartTime = Time.realtimeSinceStartup;

		if ( TargetVehicle )
		{
			// Vehicle physics stays off for the whole freeze and is turned back on only in
			// DISAPEAR_STATE.
			TargetVehicle.EnablePhysics ( false );
		}

		if ( TargetVehicle && TargetVehicle.IsLocalSimulate() )
		{
			ZpVehicleNotify AVehicleNotify = new ZpVehicleNotify ();
			AVehicleNotify.m_GameObject = TargetVehicle.gameObject;
			AVehicleNotify.m_Event = ZpVehicleEvent.Create ( ZpVehicleEvent.Type.ITEM_ANI_ICE_FREEZE );
			// The freeze animation event carries the buildup value.
			AVehicleNotify.m_Event.m_ValueFLT = m_builupvalue;
			ZpNotificationCenter.instance.PostNotification ( "VEHICLE_NOTIFICATION", AVehicleNotify );
		}

		if ( TargetVehicle && TargetVehicle.IsVehicleLocal() && m_IsNeedInput )
		{
			ZpNotificationCenter.instance.PostNotification ( "REDUCE_ITEM_EFFECT_ICE", 1 );
		}

		while ( m_eState == State.ACTIVATE )
		{
			// 직접 강제 강제 리셋.

			if ( TargetVehicle )
			{
				// The vehicle's position and the rotation of its main root are copied from the ice
				// every fixed step, so the vehicle moves with the ice.
				TargetVehicle.transform.position = transform.position;
				TargetVehicle.m_MainRoot.transform.rotation = transform.rotation;
			}
			// A one-bit mask for the reset layer: a layer index of 8, for example, gives 1 << 8 =
			// 256.
			int LayerMask = 1 << ZpGameGlobals.m_LayerReset;
			bool IsReset = Physics.CheckSphere ( transform.position, 1f, LayerMask );
			if ( IsReset && TargetVehicle )
			{
				// VehicleReset.
				TargetVehicle.StopCoroutine ( "CoroutineReset" );
				TargetVehicle.StartCoroutine ( "CoroutineReset", false );
				SetNextState ( State.DISAPEAR );
				break;
			}

			// The remaining time shrinks by m_CurrentReduceTime: a lifetime of 5 with a reduction
			// of 2 ends the freeze after 3 real seconds.
			if ( Time.realtimeSinceStartup - StartTime > ( m_LifeTime - m_CurrentReduceTime ) )
			{
				SetNextState( State.DISAPEAR );
				break;
			}
			if ( TargetVehicle == null )
			{
				SetNextState( State.DISAPEAR );
				break;
			}
			yield return new WaitForFixedUpdate();
		}

		Collider ACollider = GetComponent<Collider> ();
		if ( ACollider )
		{
			// The ice becomes a trigger before it breaks, so it stops colliding with other bodies.
			ACollider.isTrigger = true;
		}

		yield return new WaitForFixedUpdate();

		if ( TargetVehicle )
		{
			// The loop overwrote the main root's rotation, so it is reset to the vehicle's own
			// orientation.
			TargetVehicle.m_MainRoot.transform.localRotation = Quaternion.identity;
		}

		GameObject Explosion = (GameObject)Instantiate ( m_PrefabExplsion, transform.position, transform.rotation );
		ParticleEmitter[] ArrayEmitter = Explosion.GetComponentsInChildren<ParticleEmitter> ();
		foreach ( ParticleEmitter AEmitter in ArrayEmitter )
		{
			AEmitter.Emit ();
		}

		if ( TargetVehicle && TargetVehicle.IsLocalSimulate() )
		{
			ZpVehicleNotify AVehicleNotify = new ZpVehicleNotify ();
			AVehicleNotify.m_GameObject = TargetVehicle.gameObject;
			AVehicleNotify.m_Event = ZpVehicleEvent.Create ( ZpVehicleEvent.Type.ITEM_ANI_ICE_SHIVER );
			ZpNotificationCenter.instance.PostNotification ( "VEHICLE_NOTIFICATION", AVehicleNotify );
		}

		if ( TargetVehicle && TargetVehicle.IsVehicleLocal () && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx ( SOUND_FX.ICEBALL_UP_BREAK );
		}

		// The loop or OnStop has already set DISAPEAR, so this starts DISAPEAR_STATE.
		NextState();
	}

	IEnumerator DISAPEAR_STATE()
	{
		yield return new WaitForFixedUpdate ();

		if ( TargetVehicle )
		{
			TargetVehicle.EnablePhysics ( true );
			TargetVehicle.rigidbody.velocity = Vector3.zero;
			TargetVehicle.rigidbody.angularVelocity = Vector3.zero;

			if ( TargetVehicle.IsVehicleLocal () )
			{
				ZpNotificationCenter.instance.PostNotification ( "REDUCE_ITEM_EFFECT_ICE", 0 );
			}

			// Clears the field id and records when the vehicle was last affected.
			TargetVehicle.m_ItemAffectedIceFieldID = 0;
			TargetVehicle.m_ItemLastTimeAffected = Time.time;

			TargetVehicle.RemovePattern ( this );
		}
		
		Destroy ( gameObject );
	}

	void OnCollisionEnter(Collision InCollisionInfo)
	{
		// The crash sound plays only for hits on fence, vehicle or track object layers, and only
		// when the target is the local vehicle.
		if (InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerFence ||
		    InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerVehicle ||
		    InCollisionInfo.gameObject.layer == ZpGameGlobals.m_LayerTrackObject) 
		{
			if( TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
			{	
				ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck( SOUND_FX.ICEBALL_ING_CRASH );
			}

		}
	}
}
