/*
 * Shows a banana stun effect attached to a target vehicle through a timed sequence. Spawn places
 * it at the target and records the target, and Start registers it with the target and enters
 * LATENCY. Each state is a coroutine that NextState finds by name. LATENCY shows only the wind
 * emitter, ACTIVATE shows the whole object, and DISAPEAR hides it, emits smoke, then detaches,
 * unregisters and destroys it. With the defaults, the sequence lasts 0.5 + 2.5 + 2.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ZpPatternBananaStun : ZpPatternItemBase
{

	public enum State
	{
		LATENCY,	// 지연중.	0초~m_LatincyTime까지. NoneCollide
		ACTIVATE,	// 풍선이 붙어 있는 상태. 충돌
		DISAPEAR,	// 풍선이 터진 상태.NoneCollide
	}

	public float			m_LatencyTime = 0.5f;		// 바나나 스턴의 경우, 바나나가 진공청소기처럼 상대에게 걸려 있기 시작하는 지연 시간.
	public float			m_LifeTime = 2.5f;			// 바나나 스턴의 경우, 바나나가 붙어 있는 시간
	public GameObject		m_SmokeRoot;
	private const float		m_SmokeTime = 2.5f;
	public ParticleEmitter	m_EmitterWind;				// 바나나 스턴의 경우, 주서 파티클이 회전하는 이펙트. Client만 관심.

	private State			m_eState;

	/// <summary>
	/// Does nothing when either argument is null.
	/// </summary>
	public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle)
	{
		if (null==InPrefab || null==InTargetVehicle)
		{
			return;
		}

		GameObject Obj = (GameObject)Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		ZpPatternBananaStun Script = Obj.GetComponent<ZpPatternBananaStun>();
		if (Script)
		{
			Script.m_ItemType = BMItemType.BANANA;
			Script.TargetVehicle = InTargetVehicle;
		}
	}
	
	/// <summary>
	/// Jumps to DISAPEAR unless it is already there. The running loop sees the change and exits
	/// without calling NextState, so DISAPEAR_STATE starts only once.
	/// </summary>
	public override void OnStop()
	{
		if (m_eState == State.DISAPEAR)
		{
			return;
		}

		SetNextState(State.DISAPEAR);
		NextState();
	}
	
	void NextState()
	{
		string StrNext = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo MethodInfo = GetType().GetMethod(StrNext,
			System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)MethodInfo.Invoke(this, null));
	}
	
	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}

	protected override void Start()
	{
		base.Start();	// Vehicle의 SendedTetheredPattern를 obj.name 으로 체크하여 동일하게 나올 수 있는 바나나스턴의 경우 충돌됨.
		
		if (null != TargetVehicle)
		{
			TargetVehicle.AddPattern(this);
		}

		SetNextState(State.LATENCY);
		NextState();
	}
																						
	/// <summary>
	/// While attached to the target, everything except the wind emitter stays hidden.
	/// </summary>
	IEnumerator LATENCY_STATE()
	{
		float StartTime	    = Time.realtimeSinceStartup;
		
		ZpUtility.EnableRendererRecursive(gameObject, false);
		m_EmitterWind.renderer.enabled = true;
	
		AttachTargetVehicle(gameObject);
		bool isEnded = false;

		while (m_eState == State.LATENCY)
		{
			if ((Time.realtimeSinceStartup - StartTime) > m_LatencyTime)
			{
				SetNextState(State.ACTIVATE);
				isEnded = true;
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}
		
		// Only a timed end advances the state here. After OnStop, the new state's coroutine is
		// already running.
		if (isEnded)
		{
			NextState();
		}
	}

	IEnumerator ACTIVATE_STATE()
	{
		float StartTime	    = Time.realtimeSinceStartup;
		
		ZpUtility.EnableRendererRecursive(gameObject, true);
		bool isEnded = false;
		
		while (m_eState == State.ACTIVATE)
		{
			if ((Time.realtimeSinceStartup - StartTime) > m_LifeTime)
			{
				SetNextState(State.DISAPEAR);
				isEnded = true;
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}
		
		if (isEnded)
		{
			NextState();
		}
	}
	
	/// <summary>
	/// Each smoke emitter fires one burst, then the loop waits m_SmokeTime of real time before
	/// cleanup.
	/// </summary>
	IEnumerator DISAPEAR_STATE()
	{
		ZpUtility.EnableRendererRecursive(gameObject, false);
		ZpUtility.EnableRendererRecursive(m_SmokeRoot, true);
			
		ParticleEmitter[]	ArrayEmitter = m_SmokeRoot.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter AEmitter in ArrayEmitter)
		{
			AEmitter.Emit();
		}
	
		float StartTime	= Time.realtimeSinceStartup;

		while (m_eState == State.DISAPEAR)
		{
			if ((Time.realtimeSinceStartup - StartTime) > m_SmokeTime)
			{
				break;
			}
			yield return new WaitForFixedUpdate();
		}

		DetachTargetVehicle(gameObject);
		
		if (TargetVehicle !=null)
		{
			TargetVehicle.RemovePattern(this);
		}
		
		Destroy(gameObject);
	}
}
