/*
 * Animates an ice ball thrown from a vehicle and dropped on a track point ahead of or behind it,
 * where it spawns an ice field. Throw creates it at the vehicle and stores the owner, distance,
 * latency and buildup; Start picks forward or backward animations from the sign of the distance
 * and enters THROW. The states chain through the reflection-based NextState: THROW finds the
 * ground target and plays the throw while attached to the vehicle, LATENCY hides the ball for the
 * rest of the latency, FALL shows it at the target and spawns the field and explosion, and
 * DISAPEAR destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class ZpPatternIceThrow : ZpPatternItemBase
{
    public GameObject m_PrefabExplsion;

	private const float m_RandomRange = 2.5f;
	private const float m_MinRaycastDistance = 50.0f;
	private const float m_DistanceIncrease = 20.0f;

	public string m_AnimThrowF = "IceBallFlyF1";
	public string m_AnimThrowB = "IceBallFlyB1";
	public string m_AnimFallF = "IceBallFallF1";
	public string m_AnimFallB = "IceBallFallB1";

	public enum State
	{
		THROW = 0,
		THROW_NET = 1,
		LATENCY = 2,
		FALL = 3,
		DISAPEAR = 4,
	};
	State m_eState;

	float m_Distance = 0.0f;
	bool m_TargetCalcSuccess = false;
	Vector3 m_GroundTagetPos;
	Vector3 m_GroundTagetNormal;
	string	m_AnimThrow;
	string	m_AnimFall;
	State m_StartState;
	float m_LatencyTimeTotal;
	float m_LatencyTime;

	float	m_buildupvalue = 0.0f;

	/// <summary>
	/// InFromVehicle is read at once for the spawn position, so it must not be null.
	/// </summary>
	public static void Throw( GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, float InDistance, float InLatency, float buildupvalue = 0.0f )
	{
		GameObject AInstancedObject = (GameObject)Instantiate ( InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation );
		ZpPatternIceThrow AScript = AInstancedObject.GetComponent<ZpPatternIceThrow> ();
		if ( AScript )
		{
			AScript.m_ItemType = BMItemType.ICEBALL;
			AScript.m_Owner = InOwner;
			AScript.FromVehicle = InFromVehicle;
			AScript.m_Distance = InDistance;
			AScript.m_StartState = State.THROW;
			AScript.m_LatencyTimeTotal = InLatency;

			AScript.m_buildupvalue = buildupvalue;
		}
		else
		{
			Destroy ( AInstancedObject );
		}
	}

    private void NextState()
	{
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
		// A positive distance uses the forward animations; zero or a negative distance uses the
		// backward ones.
		m_AnimThrow = ( m_Distance > 0.0f ) ? m_AnimThrowF : m_AnimThrowB;
		m_AnimFall = ( m_Distance > 0.0f ) ? m_AnimFallF : m_AnimFallB;

		SetNextState ( m_StartState );
		NextState ();
	}

	IEnumerator THROW_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation [m_AnimThrow].length;
		animation.CrossFade ( m_AnimThrow );		

		float CurrentDistance = m_Distance;
		if ( FromVehicle != null )
		{
			// The target point and its surface normal come from the track, at the given distance
			// from the vehicle.
			m_GroundTagetPos = ZpGameGlobals.m_ScriptTrackM.GetForwardPosition ( FromVehicle.gameObject, CurrentDistance, out m_GroundTagetNormal );
		}	
		m_TargetCalcSuccess = true;
		// The hidden wait is the latency minus the throw animation: a latency of 2 with a 0.8
		// second animation hides the ball for 1.2 seconds, so the fall begins about InLatency
		// seconds after the throw.
		m_LatencyTime = m_LatencyTimeTotal - AnimTime;

		// The ball follows the vehicle during the throw and is detached before the next state
		// starts.
		AttachFromVehicle ( this.gameObject );
		while ( m_eState == State.THROW )
		{
			if ( Time.realtimeSinceStartup - StartTime > AnimTime )
			{
				if ( m_TargetCalcSuccess )
				{
					SetNextState ( State.LATENCY );
				}
				else
				{
					SetNextState ( State.DISAPEAR );
				}
				break;
			}
			yield return new WaitForFixedUpdate ();
		}

		DetachFromVehicle ( this.gameObject );
		NextState ();
	}

	IEnumerator LATENCY_STATE()
	{
		ZpUtility.EnableRendererRecursive ( this.gameObject, false );
		yield return new WaitForSeconds ( m_LatencyTime );
		SetNextState ( State.FALL );
		NextState ();
	}

	IEnumerator FALL_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation [m_AnimFall].length;
		ZpUtility.EnableRendererRecursive ( this.gameObject, true );
		animation.CrossFade ( m_AnimFall, 0.0f );
		if ( FromVehicle != null )
		{
			transform.rotation = FromVehicle.transform.rotation;
			// The fall plays at the stored target point with the vehicle's current rotation.
			transform.position = m_GroundTagetPos; 
		}

		while ( m_eState == State.FALL )
		{
			if ( Time.realtimeSinceStartup - StartTime > AnimTime )
			{
				// The ice field spawns only after the fall animation has played in full.
				ZpItemIceBall.SpawnIceField ( FromVehicle, m_GroundTagetPos, m_GroundTagetNormal, false, m_buildupvalue );
				ZpItemIceBall.IncreaseCounter();
				SetNextState( State.DISAPEAR );
				break;
			}
			yield return new WaitForFixedUpdate();
		}

		GameObject Explosion = (GameObject)Instantiate ( m_PrefabExplsion, transform.position, transform.rotation );
		ParticleEmitter[] ArrayEmitter = Explosion.GetComponentsInChildren<ParticleEmitter> ();
		foreach ( ParticleEmitter AEmitter in ArrayEmitter )
		{
			AEmitter.Emit ();
		}

		// The object is destroyed 3 seconds after the explosion appears.
		yield return new WaitForSeconds(3f);

		NextState ();
	}

	IEnumerator DISAPEAR_STATE()
	{
        Destroy(this.gameObject);
		yield break;
	}
}
