/*
 * Drives a banana peel hazard from drop to removal. Spawn makes a thrown peel that starts in
 * LATENCY, which raycasts for a landing point ahead of the thrower. SpawnFall makes a peel that
 * goes straight to FALL at a given point and normal. Each state is a coroutine started by name
 * through NextState, and the states share m_eState and the fall point and normal. Once the peel
 * lies in WAIT, a vehicle entering its trigger sends the collide notification and may credit the
 * thrower. It then passes through TRIGGER to DISAPEAR, which removes it from the track object pool
 * and destroys it.
 */
using UnityEngine;
using System.Collections;


public class ZpPatternBanana : ZpPatternItemBase
{
	public enum State
	{
		THROW		= 0,	// 아직 바나나껍질이 떨어지기 전
		LATENCY,			// 추락 딜레이
		FALL,				// 추락 진행중
		WAIT,				// 바나나껍질이 떨어진 후 대기
		TRIGGER,			// 바나나 껍질 울림
		DISAPEAR,			// 별 이펙트와 함께 사라짐
	}

	/// <summary>
	/// Distance ahead of the vehicle for the landing raycast. Half of it is also the height above
	/// the vehicle at which the ray starts.
	/// </summary>
	public float				m_ThrowDistance		= 2.0f;
	public float				m_LatencyTime		= 0.0f;
	/// <summary>
	/// Seconds the peel lies in WAIT before it disappears on its own.
	/// </summary>
	public float				m_LifeTime			= 60.0f;
	private float				m_SpawnOffsetForward = 0.0f;
	private float				m_SpawnOffsetUp		= 0f;
	/// <summary>
	/// Sideways shift of the landing point. With the defaults, the ray starts 2 ahead, 1 up and 0.5
	/// to the right of the vehicle.
	/// </summary>
	private float				m_SpawnOffsetRight	= 0.5f;
	private State				m_eState;
	/// <summary>
	/// State chosen by Spawn or SpawnFall and entered by Start.
	/// </summary>
	private State				m_StateStart;
	private Vector3				m_PostionFall;
	private Vector3				m_NormalFall;
	/// <summary>
	/// Value sent along with the collide notification to the vehicle that hits the peel.
	/// </summary>
	private float				m_buildupvalue;

	public string				m_AnimFall			= "BananaFallB1";
	public string				m_AnimWait			= "BananaIdleB1";

	public ParticleEmitter		m_DropDust			= null;

	public static void Spawn(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, bool IsForward, int InID, float buildupvalue)
	{
		GameObject Obj = (GameObject)Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
		ZpPatternBanana Script = Obj.GetComponent<ZpPatternBanana>();
		// DISAPEAR_STATE later removes this track object from the pool.
		ZpTrackObject Pii = Obj.AddComponent<ZpTrackObject> ();
		Pii.m_IsItem = true;
		if (Script)
		{
			Script.m_ItemType = BMItemType.BANANA;
			Script.m_Owner = InOwner;
			Script.FromVehicle = InFromVehicle;
			Script.m_StateStart = State.LATENCY;
			Script.m_buildupvalue = buildupvalue;
		}
		else
		{
			Destroy(Obj);
		}
	}

	public static void SpawnFall(GameObject InPrefab, ZpVehicleBase InFromVehicle,
		Vector3 InPositionFall, Vector3 InNormalFall, int InID)
	{
		GameObject Obj = (GameObject)Instantiate(InPrefab, InPositionFall, Quaternion.identity);
		ZpPatternBanana Script = Obj.GetComponent<ZpPatternBanana>();

		if (Script)
		{
			Script.m_Owner = null;
			Script.FromVehicle = InFromVehicle;
			Script.m_StateStart = State.FALL;
			Script.m_PostionFall = InPositionFall;
			Script.m_NormalFall = InNormalFall;
		}
		else
		{
			Destroy(Obj);
		}
	}
	
	/// <summary>
	/// Without a FromVehicle, no state coroutine starts, and the peel stays as spawned.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		if (FromVehicle != null)
		{
			// Vehicle 정보로부터 바나나 낙하위치 계산
			SetNextState(m_StateStart);
			NextState();
		}
	}
	
	/// <summary>
	/// Starts the coroutine named after the current state plus "_STATE", found through reflection
	/// among the private instance methods.
	/// </summary>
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
	
	/// <summary>
	/// Keeps the peel hidden during the delay, then casts a ray of unlimited length along the
	/// vehicle's -up onto the road or roadside layers. A miss, or a missing vehicle, sends the peel
	/// to DISAPEAR instead of dropping it.
	/// </summary>
	IEnumerator LATENCY_STATE()
	{
		ZpUtility.EnableRendererRecursive(gameObject, false);

		yield return new WaitForSeconds(m_LatencyTime);
		
		if (FromVehicle != null)
		{
			Vector3 SpawnOffset = FromVehicle.transform.forward * m_SpawnOffsetForward
									+	FromVehicle.transform.up * m_SpawnOffsetUp
									+	FromVehicle.transform.right * m_SpawnOffsetRight;

			Vector3 RaycastPos = FromVehicle.transform.position
								+	FromVehicle.transform.forward * m_ThrowDistance
								+	(FromVehicle.transform.up * m_ThrowDistance / 2.0f)
								+	SpawnOffset;

			RaycastHit	HitData = new RaycastHit();
			LayerMask	LayerMask = (1 << ZpGameGlobals.m_LayerRoad) | (1 << ZpGameGlobals.m_LayerRoadSide);

			bool IsHitted = Physics.Raycast(RaycastPos, -(FromVehicle.transform.up), out HitData,
												Mathf.Infinity
												,LayerMask);
			
			if (IsHitted)
			{
				m_PostionFall		= HitData.point;
				m_NormalFall		= HitData.normal;
				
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
		
	IEnumerator FALL_STATE()
	{
		float StartTime	=	Time.realtimeSinceStartup;
		// The length of the fall clip decides when the peel has landed.
		float AnimTime	=	animation[m_AnimFall].length;

		animation.CrossFade(m_AnimFall, 0.0f);
		
		ZpUtility.EnableRendererRecursive(gameObject, true);
		
		if (FromVehicle != null)
		{
			// While falling, the peel faces the same way as the vehicle; it is tilted to the
			// ground normal only after landing.
			transform.position	= m_PostionFall;
			transform.rotation	= FromVehicle.transform.rotation;
		}
		
		while (m_eState == State.FALL)
		{
			if ((Time.realtimeSinceStartup - StartTime) > AnimTime)
			{
				if (m_DropDust)
				{
					m_DropDust.Emit();
				}
				
				SetNextState(State.WAIT);

				transform.up					= m_NormalFall;
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}
		
		NextState();
	}
	
	IEnumerator WAIT_STATE()
	{
		float StartTime	= Time.realtimeSinceStartup;

		animation.CrossFade(m_AnimWait);
		
		// The loop also ends early when another path changes the state.
		while (m_eState == State.WAIT)
		{			
			if ((Time.realtimeSinceStartup - StartTime) > m_LifeTime)
			{
				SetNextState(State.DISAPEAR);
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}

		NextState();
	}
	
	/// <summary>
	/// Pass-through state that moves straight on to DISAPEAR.
	/// </summary>
	IEnumerator TRIGGER_STATE()
	{
		SetNextState(State.DISAPEAR);
		NextState();

		yield break;
	}

	IEnumerator DISAPEAR_STATE()
	{		
		// Waits one physics step before removal.
		yield return new WaitForFixedUpdate();

		// Takes the pool from the global manager when one exists, and otherwise searches the scene
		// for it.
		ZpTrackObjectPool m_TrackObjPool = ZpGameGlobals.m_ScriptWPM != null ? ZpGameGlobals.m_ScriptWPM.m_TrackObjPool : FindObjectOfType (typeof(ZpTrackObjectPool)) as ZpTrackObjectPool;
		if (m_TrackObjPool != null)
		{
			m_TrackObjPool.RemoveTrackObject (this.gameObject.GetComponent<ZpTrackObject>());
		}
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Acts only on rigidbodies that belong to a vehicle.
	/// </summary>
	void OnTriggerEnter(Collider InOther)
	{
		if (InOther.attachedRigidbody == null)
		{
			return;
		}

		ZpVehicleBase Script = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
		if (!Script)
		{
			return;
		}

		bool isGuardEffect = Script.IsGuardItem();

		// A guarded vehicle that touches a lying peel only gets the defense effect and is not
		// affected.
		if (isGuardEffect && m_eState == State.WAIT)
		{
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_HIT_DEFENSE_EFFECT, Script.m_GameObj);
		}

		// Only the side that simulates this vehicle applies the hit, and not while the vehicle's
		// physics is disabled.
		bool bAffectable = InOther.attachedRigidbody != null && Script.IsLocalSimulate() &&
			!Script.m_OnPhysicsDisable && !isGuardEffect;
		if (m_eState == State.WAIT && bAffectable)
		{
			// The listener is registered only around the collide notification, so a defense
			// response during that call can set m_IsDefence before it is read below.
			ZpEventListener.AddListener("SetIsItemDeffence", this);
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_BANANA_COLLIDE, Script.m_GameObj, m_buildupvalue);
			ZpEventListener.RemoveListener("SetIsItemDeffence", this);

			// The thrower gets credit only when the hit was not defended. The local player sends
			// the success message, and whoever simulates the thrower sends the success animation.
			if (!m_IsDefence && (null != FromVehicle))
			{
				if (FromVehicle.IsVehicleLocal())
				{
					SendSuccedMessage(BMItemType.BANANA, Script);
				}

				if (FromVehicle.IsLocalSimulate())
				{
					ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1, FromVehicle.m_GameObj);
				}
			}

			// Moving to TRIGGER ends WAIT_STATE's loop and removes the peel.
			SetNextState(State.TRIGGER);
			NextState();
		}
		
	}
}
