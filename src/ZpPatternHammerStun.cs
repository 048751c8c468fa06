/*
 * Places a stun item on a target vehicle and runs it through three timed coroutine states. It is
 * hidden for m_LatencyTime, shown for m_LifeTime, then hidden again while the smoke children emit
 * for m_SmokeTime, after which it detaches and destroys itself. With the defaults the whole effect
 * lasts about 0.5 + 2.5 + 2.5 = 5.5 seconds of real time. Spawn creates and configures the
 * instance, Start registers it with the target and starts the chain, and OnStop jumps straight to
 * the smoke phase.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

/////////////////////////////////////////////////////////////////////////////
// class  ZpPatternHammerStun
/////////////////////////////////////////////////////////////////////////////
public class ZpPatternHammerStun : ZpPatternItemBase
{
	public enum State
	{
		LATENCY,
		ACTIVATE,
		DISAPEAR
	}

	/// <summary>
	/// Fixed length of the smoke phase; unlike the other two durations it cannot be set per prefab.
	/// </summary>
	private const float m_SmokeTime  = 2.5f;   // 연기 타임

	////////////////////////////////////////////////////////////////
	// public variables
	public float	m_LatencyTime   = 0.5f;  // 지연 타임
	public float	m_LifeTime	    = 2.5f;  // 활성화 타임

	public GameObject m_SmokeRoot = null;
	
	////////////////////////////////////////////////////////////////
	// private variables
	State			m_eState;
	
	////////////////////////////////////////////////////////////////
	// static methods
	/////////////////////////////////////////////////////////
	public static  void	Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle)
	{
		// Nothing is spawned without both a prefab and a target.
		if( InPrefab==null || InTargetVehicle==null )
			return;
			
		// 설치합니다.
		GameObject objItem = (GameObject)GameObject.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		
		ZpPatternHammerStun pHammerStun = objItem.GetComponent<ZpPatternHammerStun>();
		
		if (pHammerStun)
		{			
			pHammerStun.m_ItemType	   = BMItemType.HAMMER;
			// Only the item type and target are set; no owner or thrower is recorded.
			pHammerStun.TargetVehicle  = InTargetVehicle;
		}
	}
	
	////////////////////////////////////////////////////////////////
	// protected methods
	////////////////////////////////////////////////////////////////
	// public methods
	/////////////////////////////////////////////////////////
	public override void	OnStop()
	{
		// Once in DISAPEAR, the smoke phase is already running and will destroy the object itself.
		if (m_eState == State.DISAPEAR)
		{
			return;
		}
		
		SetNextState(State.DISAPEAR);
		NextState();
	}

	//////////////////////////////////////////////////////////////
	void 		NextState()
	{
		string coroutinename = m_eState.ToString()+"_STATE";
		var  method = this.GetType().GetMethod(coroutinename, BindingFlags.NonPublic  | BindingFlags.Instance);
		StartCoroutine((IEnumerator) method.Invoke(this, null));
	}
	//////////////////////////////////////////////////////////////
	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}	
	//////////////////////////////////////////////////////////////
	// private methods
	//////////////////////////////////////////////////////////////
	protected override void Start()
	{
		// Without a target no state coroutine starts, so nothing in this class destroys the
		// object.
		base.Start();
		
		if (TargetVehicle != null)
		{
			TargetVehicle.AddPattern(this);
			SetNextState(State.LATENCY);
			NextState();
		}
	}

	// 지연 상태
	IEnumerator LATENCY_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		
		ZpUtility.EnableRendererRecursive(gameObject, false);
		// Attached to the target while still hidden, so it already follows the vehicle when it
		// appears in ACTIVATE.
		AttachTargetVehicle(gameObject);
		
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
	
	// 활성화 상태
	IEnumerator ACTIVATE_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		
		ZpUtility.EnableRendererRecursive(gameObject, true);
		
		while (m_eState == State.ACTIVATE)
		{	
			if (Time.realtimeSinceStartup - StartTime > m_LifeTime)
			{
				SetNextState(State.DISAPEAR);
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}				
		
		NextState();
	}

	// 소멸 상태
	IEnumerator DISAPEAR_STATE()
	{
		// The hammer itself is hidden first; only the smoke stays visible.
		ZpUtility.EnableRendererRecursive(gameObject, false);

		if(m_SmokeRoot)
		{
			ZpUtility.EnableRendererRecursive(m_SmokeRoot, true);

			if(m_SmokeRoot)
			{
				ParticleEmitter[] ArrayEmitter =  m_SmokeRoot.GetComponentsInChildren<ParticleEmitter>();
				
				foreach( ParticleEmitter AEmitter in ArrayEmitter)
				{
					AEmitter.Emit();
				}
			}
		}

		// The smoke timer starts after the particles are emitted.
		float StartTime = Time.realtimeSinceStartup;

		while (m_eState == State.DISAPEAR)
		{
			// 잠시 기다려주기용
			if(Time.realtimeSinceStartup-StartTime > m_SmokeTime)
			{
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}

		DetachTargetVehicle(gameObject);
		
		// 타겟 차량이 있으면.. 파괴전에 연결되어있던 부착 이펙트 제거해줄것.
		if(TargetVehicle != null) 
		{
			// The pattern added in Start is removed before the object is destroyed.
			TargetVehicle.RemovePattern(this);
		}

		GameObject.Destroy(gameObject);
	}
}
