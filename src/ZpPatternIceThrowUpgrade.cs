/*
 * Works like the single ice throw but drops ice at several points, one for each distance in the
 * array. Throw sets the THROW start state, which works out jittered ground points from the track;
 * ThrowNet takes points already worked out and starts in THROW_NET, which only plays the throw
 * animation. Both paths continue through LATENCY, which hides the ball, then FALL, which places
 * the ball at the first point and, after the fall animation, spawns an ice field and explosion at
 * each point 0.3 seconds apart. The object is destroyed 5 seconds after the last drop. Forward
 * animations are always used.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

public class ZpPatternIceThrowUpgrade : ZpPatternItemBase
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

	float[] m_ArrayDistance= null;
	bool m_TargetCalcSuccess = false;
	Vector3[] m_ArrayGroundTagetPos;
	Vector3[] m_ArrayGroundTagetNormal;
	string m_AnimThrow;
	string m_AnimFall;
	State m_StartState;
	float m_LatencyTimeTotal;
	float m_LatencyTime;

	float	m_buildupvalue = 0.0f;

	public static void Throw( GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, float[] InArrayDistance, float InLatency, float InDelayTime, float buildupvalue = 0.0f )
	{
		GameObject AInstancedObject = (GameObject)Instantiate ( InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation );
		ZpPatternIceThrowUpgrade AScript = AInstancedObject.GetComponent<ZpPatternIceThrowUpgrade> ();
		if ( AScript )
		{
			AScript.m_ItemType = BMItemType.ICEBALL;
			AScript.m_Owner = InOwner;
			AScript.FromVehicle = InFromVehicle;
			AScript.m_ArrayDistance = InArrayDistance;
			AScript.m_StartState = State.THROW;
			AScript.m_LatencyTimeTotal = InLatency;

			AScript.m_buildupvalue = buildupvalue;
		}
		else
		{
			Destroy ( AInstancedObject );
		}
	}


	/// <summary>
	/// The item type is left unset and the owner is null. Both point arrays must have at least as
	/// many entries as InArrayDistance, because FALL_STATE indexes them up to that length.
	/// </summary>
	public static void ThrowNet( GameObject InPrefab, ZpVehicleBase InFromVehicle, Vector3[] InArrayTargetPos, Vector3[] InArrayNormal, float InLatency, float[] InArrayDistance, float InDelayTime, float buildupvalue = 0.0f )
	{
		GameObject AInstancedObject = (GameObject)Instantiate ( InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation );
		ZpPatternIceThrowUpgrade AScript = AInstancedObject.GetComponent<ZpPatternIceThrowUpgrade> ();
		if ( AScript )
		{
			AScript.m_Owner = null;
			AScript.FromVehicle = InFromVehicle;
			AScript.m_ArrayDistance = InArrayDistance;
			AScript.m_ArrayGroundTagetPos = InArrayTargetPos;
			AScript.m_ArrayGroundTagetNormal = InArrayNormal;
			AScript.m_StartState = State.THROW_NET;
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
		m_AnimThrow = m_AnimThrowF;
		m_AnimFall = m_AnimFallF;


		SetNextState ( m_StartState );
		NextState ();
	}

	IEnumerator THROW_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation [m_AnimThrow].length;
		animation.CrossFade ( m_AnimThrow );			

		// Calcurate Ground Position. 
		m_ArrayGroundTagetNormal = new Vector3[ m_ArrayDistance.Length ];
		m_ArrayGroundTagetPos = new Vector3[ m_ArrayDistance.Length ];
        ZpItemIceBall.DropInfo[] ArrayDropInfo = new ZpItemIceBall.DropInfo[m_ArrayDistance.Length];
        for (int i =0; i < m_ArrayDistance.Length; i++)
        {
			float CurrentDistance = m_ArrayDistance[ i ];
			if ( FromVehicle != null )
			{
				m_ArrayGroundTagetPos[ i ] = ZpGameGlobals.m_ScriptTrackM.GetForwardPosition ( FromVehicle.gameObject, CurrentDistance, out m_ArrayGroundTagetNormal[ i ] );
			}
			// Each point is moved by 0 to 8.5 units in positive x and z only, so a point at (10,
			// 0, 20) lands between (10, 0, 20) and (18.5, 0, 28.5).
			m_ArrayGroundTagetPos [i] .x += UnityEngine.Random.Range ( 0.0f, 8.5f );
			m_ArrayGroundTagetPos [i] .z += UnityEngine.Random.Range ( 0.0f, 8.5f );

			ZpItemIceBall.DropInfo dropInfo = new ZpItemIceBall.DropInfo(m_ArrayGroundTagetPos[i], m_ArrayGroundTagetNormal[i], true);
			ArrayDropInfo[i] = dropInfo;
			m_TargetCalcSuccess = true;
        }
		// The hidden time is the latency minus the throw animation, as in the single throw.
		m_LatencyTime = m_LatencyTimeTotal - AnimTime;


		if ( FromVehicle != null )
		{
			// The rotation is set once, but the position follows the vehicle on every fixed step.
			transform.rotation = FromVehicle.transform.rotation;
		}
		while ( m_eState == State.THROW )
		{
			if ( FromVehicle != null )
			{
				transform.position = FromVehicle.transform.position;
			}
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
		NextState ();
	}

	IEnumerator THROW_NET_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation [m_AnimThrow].length;
		animation.CrossFade ( m_AnimThrow );		

		m_LatencyTime = m_LatencyTimeTotal - AnimTime;

		while ( m_eState == State.THROW_NET )
		{
			if ( FromVehicle != null )
			{
				// Unlike THROW, both position and rotation follow the vehicle on every step.
				transform.position = FromVehicle.transform.position;
				transform.rotation = FromVehicle.transform.rotation;
			}
			if ( Time.realtimeSinceStartup - StartTime > AnimTime )
			{
				SetNextState ( State.LATENCY );
				break;
			}
			yield return new WaitForFixedUpdate ();
		}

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

		float AnimTime = animation [m_AnimFall].length;
		ZpUtility.EnableRendererRecursive ( this.gameObject, true );
		animation.CrossFade ( m_AnimFall, 0.0f );
		if ( FromVehicle != null )
		{
			transform.rotation = FromVehicle.transform.rotation;
			// Only the first point is used for the visible fall.
			transform.position = m_ArrayGroundTagetPos [0];
		}

		yield return new WaitForSeconds(AnimTime);

		// With three points, fields spawn at 0, 0.3 and 0.6 seconds after the fall animation; the
		// counter is increased once for the whole group.
		for ( int i = 0; i < m_ArrayDistance.Length; ++i )
		{
			ZpItemIceBall.SpawnIceField ( FromVehicle, m_ArrayGroundTagetPos[i], m_ArrayGroundTagetNormal[i], true, m_buildupvalue );
			GameObject Explosion = (GameObject)Instantiate ( m_PrefabExplsion, m_ArrayGroundTagetPos[i], transform.rotation );
			ParticleEmitter[] ArrayEmitter = Explosion.GetComponentsInChildren<ParticleEmitter> ();
			foreach ( ParticleEmitter AEmitter in ArrayEmitter )
			{
				AEmitter.Emit ();
			}
			yield return new WaitForSeconds(0.3f);
		}

		ZpItemIceBall.IncreaseCounter();
		// The state is set before the 5 second wait, and NextState after the wait destroys the
		// object.
		SetNextState( State.DISAPEAR );

		yield return new WaitForSeconds(5f);
		NextState ();
	}


	IEnumerator DISAPEAR_STATE()
	{
        Destroy(this.gameObject);
		yield break;
	}
}
