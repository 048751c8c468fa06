/*
 * Drives a homing missile as a chain of coroutine states. Launch spawns the prefab and fills in
 * its properties, Start enters RISING, and each state method runs until m_eState changes, then
 * calls NextState to start the coroutine named after the new state. The missile rises, then either
 * closes on its target or flies ahead of it, swerves in a random curve and steers in. It ends in
 * HITTED on contact or when its run time runs out, or in SUICIDE when its lifetime expires or it
 * has no target. Speed, heading and the elapsed-time counter are shared fields that the flight
 * states carry from one to the next, and the impact outcome decides which particle sets play
 * before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternMissile : ZpPatternItemBase
{
	/// <summary>
	/// State order is relied on: Update treats every value below HITTED as still flying, which
	/// covers NONE through RUN_AFTER but not SUICIDE. Each member except NONE has a coroutine with
	/// its name plus an _STATE suffix.
	/// </summary>
	public enum StateMissile
	{
		NONE      = 0, 
		RISING,           // 상승
		RUN_AFTER_TIME,   // 차량 따라감
		CURVE,            // 꼬여여여여여여
		CURVE_REVERSE,    // 꼬꼬여여여여여
		RUN_AFTER,        // 대가리꽂아
		HITTED,           // 사고터짐
		SUICIDE = 7,
	}
	
	/// <summary>
	/// Outcome of an impact, chosen in HITTED_STATE; it selects which particle arrays play and how
	/// the delay before destruction is spent.
	/// </summary>
	enum HitState
	{
		HIT,
		NO_TARGET,
		GUARD,
		GOD_SHIELD,
	}

	/// <summary>
	/// Distance in world units below which a curving missile that has a target drops the curve and
	/// starts steering straight in (see CURVE_STATE).
	/// </summary>
	private const float m_MinDistanceToCurveState	= 15.0f;	// 타겟과 최소 사거리 떨어졋을때 유도 상태 돌입한다.

	/// <summary>
	/// Speed cap for every accelerating state, given per hour and converted with
	/// ConvertKMPerHourToMetersPerSecond before m_CurrentSpeedPerSec is clamped to it.
	/// </summary>
	public float	m_SpeedPerHourdRunAfter	= 450.0f;
	public float	m_AccelationPerHour		= 250.0f;

	public float	m_LifeTime				= 10.0f;

	/// <summary>
	/// These inspector values only take effect when no target vehicle is given; otherwise
	/// InitProperties replaces m_RisingTime and m_RunAfterTime with the ZpItemMissile values.
	/// </summary>
	public float	m_RisingTime			= 0.1f;
	public float	m_RisingSpeedUp			= 3.0f;
	public float	m_RisingSpeedRight		= 7.0f;

	public float	m_RunAfterTime			= 0.5f;
	/// <summary>
	/// Base curve duration, scaled down by launch speed in CURVE_STATE and then raised to at least
	/// 0.1 seconds, so with the default 0.015 the floor always decides.
	/// </summary>
	public float	m_CurveTime				= 0.015f;

	public float	m_RadiusMax				= 3.0f;
	/// <summary>
	/// Seconds the effects stay alive after HITTED or SUICIDE before the missile object is
	/// destroyed.
	/// </summary>
	public float	m_DelayExplosion		= 3.0f;

	public GameObject		m_MissileModel;
	/// <summary>
	/// Each effect group exists twice: as a legacy ParticleEmitter array, and as a GameObject array
	/// whose entries are driven through either a ParticleEmitter or a ParticleSystem, whichever the
	/// object carries.
	/// </summary>
	public ParticleEmitter[] m_ArrayEmitterExplosion		= null;
	public ParticleEmitter[] m_ArrayEmitterFailed			= null;
	public ParticleEmitter[] m_ArrayEmitterFly				= null;
	public ParticleEmitter[] m_ArrayEmitterGuard			= null;
	public ParticleEmitter[] m_ArrayEmitterGodShield		= null;		// 무적 shield

	public GameObject[] m_ArrayParticleExplosion		= null;
	public GameObject[] m_ArrayParticleFailed			= null;
	public GameObject[] m_ArrayParticleFly				= null;
	public GameObject[] m_ArrayParticleGuard			= null;
	public GameObject[] m_ArrayParticleGodShield		= null;		// 무적 shield

	/// <summary>
	/// Scaled game time since InitProperties, advanced in Update; the states compare it with
	/// m_RunAfterTime and m_LifeTime, while their own timers use unscaled realtimeSinceStartup.
	/// </summary>
	private float		m_ElapsedTime			= 0.0f;
	private float		m_InitialSpeedPerSec	= 0.0f;
	private float		m_CurrentSpeedPerSec	= 0.0f;
	private float		m_AccelationPerSec		= 0.0f;

	/// <summary>
	/// A count of 0, 1 or 2 picks a straight, right-offset or left-offset rise in RISING_STATE.
	/// </summary>
	private int			m_LaunchCount			= 0;

	private GameObject	m_TargetObject			= null;

	private StateMissile	m_eState			= StateMissile.NONE;

	private Vector3		m_CurrentDirection = Vector3.zero;
	/// <summary>
	/// Swerve target picked in CURVE_STATE; the random offsets are kept so CURVE_REVERSE_STATE can
	/// mirror them.
	/// </summary>
	private Vector3		m_RandomDirection  = Vector3.zero;
	private float		m_RandomHorizon	   = 0.0f;
	private float		m_RandomVertical   = 0.0f;
	private float		m_buildup_value	   = 0.0f;


	/// <summary>
	/// Spawns the missile and initialises it at once, before Unity calls Start on the new object,
	/// so the RISING state already sees the speed and the target. The launch speed is the firing
	/// vehicle's current speed, so a faster shooter launches a faster missile. The warning event
	/// goes out only when the target is the local vehicle.
	/// </summary>
	public static void Launch(GameObject InPrefab, Vector3 InPosition, Quaternion InRotation, ZpVehicleBase InFromVehicle, GameObject InTarget, ZpItemBase InOwner, ZpVehicleBase InTargetVehicle ,float buildup_value, int InLaunchCount = 0)
	{
		GameObject MissileObject = (GameObject)GameObject.Instantiate(InPrefab, InPosition, InRotation);

		ZpPatternMissile ScriptMissile = MissileObject.GetComponent<ZpPatternMissile>();
		ScriptMissile.m_ItemType = BMItemType.MISSILE;
		ScriptMissile.InitProperties(InOwner, InTarget, InFromVehicle.m_CurrentSpeedPerHour, InTargetVehicle, buildup_value, InLaunchCount);

		if(InTargetVehicle && InTargetVehicle.IsVehicleLocal())
		{
			ZpEventListener.Broadcast("EVENT_UI_WARNING", InFromVehicle.m_PlayerSlot);
		}
		if(ZpGameGlobals.m_ScriptGM && InTargetVehicle)
		{
			ZpGameGlobals.m_ScriptGM.PopupHelpMessageOnTeamMode(InTargetVehicle.m_PlayerSlot);
		}
	}

	void Start()
	{
		SetNextState(StateMissile.RISING); 
		NextState();
	}

	/// <summary>
	/// Stops the incoming-missile warning however the missile ends, since Update requests it every
	/// frame while the missile flies at a local target.
	/// </summary>
	void OnDestroy()
	{
		if(TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSILE_FLY_WARNING);
		}
	}

	void Update()
	{	
		// Requests the warning sound only while the missile is still flying (state below HITTED)
		// at the local player's vehicle and the game is not paused.
		if(TargetVehicle && TargetVehicle.IsVehicleLocal() && m_eState < StateMissile.HITTED && ZpGameGlobals.m_ScriptSC && !ZpGameGlobals.m_ScriptGM.IsPause())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck(SOUND_FX.MISSILE_FLY_WARNING);
		}
		
		m_ElapsedTime += Time.deltaTime;
	}

	/// <summary>
	/// Resetting m_ElapsedTime here means it counts from launch and includes the rising phase.
	/// Acceleration is converted with the same helper as the speeds.
	/// </summary>
	public void InitProperties(ZpItemBase InOwner, GameObject InTarget, float InSpeed, ZpVehicleBase InTargetVehicle, float buildup_protage, int InLaunchCount = 0)
	{
		m_Owner				= InOwner;
		m_TargetObject		= InTarget;
		m_InitialSpeedPerSec = ZpUtility.ConvertKMPerHourToMetersPerSecond(InSpeed);
		m_CurrentSpeedPerSec = m_InitialSpeedPerSec;
		m_AccelationPerSec	= ZpUtility.ConvertKMPerHourToMetersPerSecond(m_AccelationPerHour);
		TargetVehicle = InTargetVehicle;
		m_LaunchCount		= InLaunchCount;
		m_ElapsedTime		= 0.0f;
		m_buildup_value		= buildup_protage;

		if(InOwner)
			FromVehicle		= InOwner.m_ScriptOwner;

		// With a target vehicle, the shared ZpItemMissile timings override this instance's
		// inspector values.
		if(TargetVehicle != null)
		{
			m_RisingTime = ZpItemMissile.m_RisingTime;
			m_RunAfterTime = ZpItemMissile.m_RunAfterTime;
		}
	}

	/// <summary>
	/// Looks up a private instance method named after the current state plus _STATE (for example
	/// CURVE becomes CURVE_STATE) and starts it as a coroutine. Renaming a state or its method
	/// breaks this lookup, and NONE has no such method, so NONE must never be the state when this
	/// runs.
	/// </summary>
	private void NextState()
	{
		string		FunctionName = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo MethodInfo	= GetType().GetMethod(FunctionName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

		StartCoroutine((IEnumerator)MethodInfo.Invoke(this, null));
	}

	/// <summary>
	/// Only records the state. The running coroutine notices the change at its next fixed-update
	/// check and calls NextState itself, so callers such as OnTriggerEnter must not call NextState.
	/// </summary>
	public void SetNextState(StateMissile InNext)
	{
		m_eState = InNext;
	}
	
	/// <summary>
	/// Sets the launch velocity once and waits m_RisingTime. It then straightens to forward-only
	/// motion at the current speed, turns on the flight trail and passes to RUN_AFTER_TIME after a
	/// further 0.05 s. Angular velocity is zeroed both times because the next state takes its
	/// heading from transform.forward.
	/// </summary>
	private IEnumerator RISING_STATE()
	{
		// Any count other than 0, 1 or 2 sets no velocity here.
		if(m_LaunchCount == 0)
		{
			rigidbody.velocity = transform.forward * m_CurrentSpeedPerSec + transform.up * m_RisingSpeedUp;
		}
			
		if(m_LaunchCount == 1)
		{
			rigidbody.velocity = transform.forward * m_CurrentSpeedPerSec + transform.up * m_RisingSpeedUp + transform.right * m_RisingSpeedRight;
		}
		
		if(m_LaunchCount == 2)
		{
			rigidbody.velocity = transform.forward * m_CurrentSpeedPerSec + transform.up * m_RisingSpeedUp - transform.right * m_RisingSpeedRight;
		}
		
		rigidbody.angularVelocity = Vector3.zero;

		yield return new WaitForSeconds(m_RisingTime);

		rigidbody.velocity = transform.forward * m_CurrentSpeedPerSec;
		rigidbody.angularVelocity = Vector3.zero;

		foreach(ParticleEmitter AEmitter in m_ArrayEmitterFly)
		{
			AEmitter.emit = true;
		}

		foreach(GameObject AParticle in m_ArrayParticleFly)
		{
			if(AParticle.GetComponent<ParticleEmitter>() != null)
			{
				AParticle.GetComponent<ParticleEmitter>().emit = true;
			}
			else if(AParticle.GetComponent<ParticleSystem>() != null)
			{
				AParticle.GetComponent<ParticleSystem>().Play();
			}
		}

		yield return new WaitForSeconds(0.05f);
		
		SetNextState(StateMissile.RUN_AFTER_TIME); 
		NextState();
	}

	/// <summary>
	/// Works in two modes. With a target collider the missile is moved directly each step, covering
	/// the remaining distance divided by the remaining time (m_RunAfterTime minus m_ElapsedTime),
	/// and switches to HITTED when that time runs out. Without one it flies straight along its
	/// launch heading, accelerating up to the cap, and enters CURVE once m_ElapsedTime passes the
	/// run time.
	/// </summary>
	private IEnumerator RUN_AFTER_TIME_STATE()
	{
		yield return new WaitForFixedUpdate();
		
		Collider TargetCollider = null;
		if(m_TargetObject)
		{
			TargetCollider = m_TargetObject.GetComponent<Collider>();
		}

		float RunAfterTime = m_RunAfterTime;
		if(m_TargetObject == null)
		{
			// Without a target the straight flight lasts longer; for example 0.5 s becomes 0.75 s.
			RunAfterTime *= 1.5f;
		}

		m_CurrentDirection = transform.forward;

		float LastTime = Time.realtimeSinceStartup;
		while(m_eState == StateMissile.RUN_AFTER_TIME)
		{
			float DeltaTime = Time.realtimeSinceStartup - LastTime;
			if(TargetCollider)
			{
				Vector3 Direction = TargetVehicle.transform.position - transform.position;
				
				RunAfterTime = m_RunAfterTime - m_ElapsedTime;
				
				// Example: with 0.25 s left and a 0.02 s step, the missile moves 0.02 / 0.25 = 8%
				// of the remaining distance, so the fraction per step grows as the remaining time
				// shrinks. The velocity is then zeroed so physics adds no motion on top of the
				// direct move.
				Direction = Direction / RunAfterTime * DeltaTime;
				
				transform.LookAt (TargetVehicle.transform);

				transform.position += Direction;
				rigidbody.velocity	= Vector3.zero;
				
				if(RunAfterTime <= 0.0f)
				{
					SetNextState(StateMissile.HITTED);
				}
			}
			else
			{
				DeltaTime = Time.realtimeSinceStartup - LastTime;

				m_CurrentSpeedPerSec = m_CurrentSpeedPerSec + m_AccelationPerSec * DeltaTime;
				m_CurrentSpeedPerSec = Mathf.Clamp(m_CurrentSpeedPerSec, 0.0f, ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedPerHourdRunAfter));

				rigidbody.velocity =  m_CurrentDirection.normalized * m_CurrentSpeedPerSec;

				if(m_ElapsedTime > RunAfterTime)
				{
					SetNextState(StateMissile.CURVE); 
				}
			}

			LastTime = Time.realtimeSinceStartup;
			yield return new WaitForFixedUpdate();
		}
		
		NextState();
	}


	/// <summary>
	/// Swerves toward a random up-and-sideways direction while accelerating at half rate. With a
	/// target it leaves for RUN_AFTER when it comes closer than m_MinDistanceToCurveState, when its
	/// forward axis points against m_CurrentDirection, or when the curve time ends. Without a
	/// target it turns to SUICIDE when the time ends.
	/// </summary>
	private IEnumerator CURVE_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;

		// Example with the default 0.015 and a launch speed of zero: 0.015 × 1 = 0.015, raised to
		// the 0.1 floor. A launch speed above the 250 per-hour reference makes the product
		// negative, which the floor also catches.
		float CurveTime = m_CurveTime*(1.0f - m_InitialSpeedPerSec/ZpUtility.ConvertKMPerHourToMetersPerSecond(250.0f));
		if(CurveTime < 0.1f)
			CurveTime = 0.1f;

		if(m_TargetObject == null)
		{
			CurveTime = 0.2f;
		}
		
		m_RandomHorizon  = Random.Range(-1.0f, 1.0f);
		// A missile without a target climbs more steeply (vertical 1 to 1.5 against 0.25 to 0.5),
		// with a random sideways component of up to 1 either way.
		m_RandomVertical = m_TargetObject == null? Random.Range(1.0f, 1.5f) : Random.Range(0.25f, 0.5f);
		m_RandomDirection = transform.up* m_RandomVertical + transform.right * m_RandomHorizon;

		float LastTime = Time.realtimeSinceStartup;
		while(m_eState == StateMissile.CURVE)
		{
			float DeltaTime = Time.realtimeSinceStartup - LastTime;
			
			// A Lerp with t = 2·DeltaTime turns the heading gradually; at a 0.02 s step it moves
			// 4% of the way toward the swerve direction each iteration.
			m_CurrentDirection = Vector3.Lerp(m_CurrentDirection, m_RandomDirection.normalized, DeltaTime*2.0f);

			transform.LookAt(transform.position + m_CurrentDirection, Vector3.up);

			m_CurrentSpeedPerSec = m_CurrentSpeedPerSec + m_AccelationPerSec * DeltaTime * 0.5f;
			m_CurrentSpeedPerSec = Mathf.Clamp(m_CurrentSpeedPerSec, 0.0f, ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedPerHourdRunAfter));

			rigidbody.velocity =  m_CurrentDirection.normalized * m_CurrentSpeedPerSec;

			if(m_TargetObject && Vector3.Dot(transform.forward, m_CurrentDirection) < 0.0f)
			{
				SetNextState(StateMissile.RUN_AFTER);
			}
			
			// 끝에처리 거리 탈출하여버리는일을 대비..
			if(m_TargetObject)
			{
				Vector3 Distance = m_TargetObject.transform.position - transform.position;
				if(Distance.magnitude < m_MinDistanceToCurveState)
				{
					SetNextState(StateMissile.RUN_AFTER);
				}
			}

			if(Time.realtimeSinceStartup - StartTime > CurveTime)
			{
				StateMissile NextMissileState = m_TargetObject == null ? StateMissile.SUICIDE : StateMissile.RUN_AFTER;
				SetNextState(NextMissileState); 
			}

			LastTime = Time.realtimeSinceStartup;
			yield return new WaitForFixedUpdate();
		}
		
		// Detaches from any parent before the next state starts.
		transform.parent = null;
		NextState();
	}

	/// <summary>
	/// Mirrors the last CURVE swerve: it goes down and to the opposite side with double the
	/// sideways offset. Its time is scaled by the current speed rather than the launch speed, and
	/// it runs 1.5 times that time before switching to RUN_AFTER.
	/// </summary>
	private IEnumerator CURVE_REVERSE_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		
		float CurveTime = m_CurveTime*(1.0f - m_CurrentSpeedPerSec/ZpUtility.ConvertKMPerHourToMetersPerSecond(250.0f));
		if(CurveTime < 0.1f)
			CurveTime = 0.1f;
		
		m_RandomDirection = -transform.up * m_RandomVertical - transform.right * m_RandomHorizon * 2.0f;

		float LastTime = Time.realtimeSinceStartup;
		while(m_eState == StateMissile.CURVE_REVERSE)
		{
			float DeltaTime = Time.realtimeSinceStartup - LastTime;
			
			m_CurrentDirection = Vector3.Lerp(m_CurrentDirection, m_RandomDirection.normalized, DeltaTime*2.0f);
			
			transform.LookAt(transform.position + m_CurrentDirection, Vector3.up);

			m_CurrentSpeedPerSec = m_CurrentSpeedPerSec + m_AccelationPerSec * DeltaTime;
			m_CurrentSpeedPerSec = Mathf.Clamp(m_CurrentSpeedPerSec, 0.0f, ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedPerHourdRunAfter));
			
			rigidbody.velocity =  m_CurrentDirection.normalized * m_CurrentSpeedPerSec;

			if(Time.realtimeSinceStartup - StartTime > CurveTime*1.5f)
			{
				SetNextState(StateMissile.RUN_AFTER); 
			}

			LastTime = Time.realtimeSinceStartup;
			yield return new WaitForFixedUpdate();
		}
		
		transform.parent	= null;
		NextState();
	}

	/// <summary>
	/// Plays the launch sound and sends an approach notification for the target. It then steers
	/// toward the centre of the target collider's bounds, or the target transform without a
	/// collider, while accelerating to the cap. It leaves when OnTriggerEnter sets HITTED, turns to
	/// SUICIDE once m_ElapsedTime exceeds m_LifeTime, and destroys itself if the target object
	/// disappears.
	/// </summary>
	private IEnumerator RUN_AFTER_STATE()
	{
		// 미사일 발사음 사운드(RUN_AFTER_STATE 시점에서 재생)
		if(TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.MISSILE_ON_FIRE);
		}
		if(TargetVehicle && TargetVehicle.IsLocalSimulate())
		{
			ZpVehicleNotify	noti	= new ZpVehicleNotify();
			noti.m_GameObject = TargetVehicle.gameObject;
			noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_APPROACH);

			ZpNotificationCenter.instance.PostNotification( "VEHICLE_NOTIFICATION", noti );
		}

		yield return new WaitForFixedUpdate();
		
		Collider TargetCollider = m_TargetObject.GetComponent<Collider>();

		float	LerpRatio			= 1.00f;

		float LastTime = Time.realtimeSinceStartup;
		while(m_eState == StateMissile.RUN_AFTER)
		{
			float DeltaTime = Time.realtimeSinceStartup - LastTime;

			if(m_TargetObject != null)
			{
				Vector3 TargetPos = m_TargetObject.transform.position;
				if(TargetCollider != null)
				{
					TargetPos	= TargetCollider.bounds.center;
				}

				// LerpRatio starts at 1 and grows by 25 per second, so turning tightens over time;
				// after 0.2 s it is 6, giving t = 0.12 for a 0.02 s step. Vector3.Lerp clamps t at
				// 1, where the heading snaps straight at the target.
				LerpRatio += DeltaTime* 25.0f;


				Vector3 Direction = TargetPos- transform.position;
				m_CurrentDirection = Vector3.Lerp(m_CurrentDirection, Direction.normalized, DeltaTime*LerpRatio);

				transform.LookAt(transform.position + m_CurrentDirection, Vector3.up);
				
				m_CurrentSpeedPerSec = m_CurrentSpeedPerSec + m_AccelationPerSec * DeltaTime;
				m_CurrentSpeedPerSec = Mathf.Clamp(m_CurrentSpeedPerSec, 0.0f, ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedPerHourdRunAfter));
				
				rigidbody.velocity =  m_CurrentDirection.normalized * m_CurrentSpeedPerSec;

				if(m_ElapsedTime > m_LifeTime)
				{
					SetNextState(StateMissile.SUICIDE);
				}
			}
			else
			{
				Destroy(gameObject);
			}

			LastTime = Time.realtimeSinceStartup;
			yield return new WaitForFixedUpdate();
		}
		
		NextState();
	}

	/// <summary>
	/// Decides the outcome first. No target vehicle, or one whose EnableStop refuses this item's
	/// priority, gives NO_TARGET. An accepted hit stops the vehicle's current pattern and sends the
	/// hit notification with the buildup value, then becomes GUARD if m_IsDefence is set
	/// afterwards, otherwise HIT. The missile is then frozen, the matching effects play, the model
	/// is hidden, and the object is destroyed after m_DelayExplosion.
	/// </summary>
	private IEnumerator HITTED_STATE()
	{
		HitState	FailedCondition = HitState.HIT;
		bool	OnTarget = false;

		// 타겟이 없다. 타겟이 없을땐, 그냥 터진다
		if(TargetVehicle == null)
		{
			FailedCondition = HitState.NO_TARGET;
		}

		if(TargetVehicle)
		{
			if(TargetVehicle.EnableStop(m_Priority))
			{
				OnTarget = true;
				TargetVehicle.StopNowAffectedPattern();
				
				// The listener exists only while the hit notification is sent; m_IsDefence is read
				// right after.
				ZpEventListener.AddListener("SetIsItemDeffence", this);
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_MISSILE_HITTED, TargetVehicle.m_GameObj, m_buildup_value);
				ZpEventListener.RemoveListener("SetIsItemDeffence", this);
			}
			else
			{
				FailedCondition = HitState.NO_TARGET;
			}
		}
		
		if(OnTarget)
		{
			if(m_IsDefence)
			{
				FailedCondition = HitState.GUARD;
			}		
		}

		rigidbody.velocity  = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;

		if(TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSILE_FLY_WARNING);
		}

		switch(FailedCondition)
		{
		case HitState.HIT:
			foreach(ParticleEmitter AEmitter in m_ArrayEmitterExplosion)
			{
				AEmitter.Emit();
			}

			foreach(GameObject AParticle in m_ArrayParticleExplosion)
			{
				if(AParticle.GetComponent<ParticleEmitter>() != null)
				{
					AParticle.GetComponent<ParticleEmitter>().Emit();
				}
				else if(AParticle.GetComponent<ParticleSystem>() != null)
				{
					AParticle.GetComponent<ParticleSystem>().Play();
				}
			}
						
			// Success is reported only by the firing vehicle when it is local, and the success
			// animation is sent only where the shooter is simulated locally.
			if(FromVehicle && FromVehicle.IsVehicleLocal())
			{
				SendSuccedMessage(BMItemType.MISSILE, TargetVehicle);
			}


			if(FromVehicle && FromVehicle.IsLocalSimulate())
			{
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1, FromVehicle.m_GameObj);
			}

			break;

		case HitState.NO_TARGET:
			foreach(ParticleEmitter AEmitter in m_ArrayEmitterFailed)
			{
				AEmitter.worldVelocity = rigidbody.velocity;
				AEmitter.Emit();
			}

			foreach(GameObject AParticle in m_ArrayParticleFailed)
			{
				if(AParticle.GetComponent<ParticleEmitter>() != null)
				{
					AParticle.GetComponent<ParticleEmitter>().worldVelocity = rigidbody.velocity;
					AParticle.GetComponent<ParticleEmitter>().Emit();
				}
				else if(AParticle.GetComponent<ParticleSystem>() != null)
				{
					AParticle.GetComponent<ParticleSystem>().Play();
				}
			}

			break;
		case HitState.GUARD:
			foreach(ParticleEmitter AEmitter in m_ArrayEmitterGuard)
			{
				AEmitter.worldVelocity = rigidbody.velocity;
				AEmitter.Emit();
			}
			foreach(GameObject AParticle in m_ArrayParticleGuard)
			{
				if(AParticle.GetComponent<ParticleEmitter>() != null)
				{
					AParticle.GetComponent<ParticleEmitter>().worldVelocity = rigidbody.velocity;
					AParticle.GetComponent<ParticleEmitter>().Emit();
				}
				else if(AParticle.GetComponent<ParticleSystem>() != null)
				{
					AParticle.GetComponent<ParticleSystem>().Play();
				}
			}
			break;
		}

		foreach(ParticleEmitter AEmitter in m_ArrayEmitterFly)
		{
			if(TargetVehicle)
			{
				AEmitter.worldVelocity = TargetVehicle.rigidbody.velocity;
			}
			AEmitter.emit = false;
		}

		foreach(GameObject AParticle in m_ArrayParticleFly)
		{
			if(AParticle.GetComponent<ParticleEmitter>() != null)
			{
				if(TargetVehicle)
				{
					AParticle.GetComponent<ParticleEmitter>().worldVelocity = rigidbody.velocity;
				}
				AParticle.GetComponent<ParticleEmitter>().emit = false;
			}
			else if(AParticle.GetComponent<ParticleSystem>() != null)
			{
				AParticle.GetComponent<ParticleSystem>().Stop();
			}
		}

		// The model is hidden rather than destroyed, so the effects keep playing on this object
		// until the delay ends.
		MeshRenderer[] ArrayRenderer = m_MissileModel.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer ARenderer in ArrayRenderer)
		{
			ARenderer.enabled = false;
		}

		switch(FailedCondition)
		{
		case HitState.HIT:
		{
			float StartTime = Time.realtimeSinceStartup;
			// On a hit the explosion effects are moved onto the target every fixed step for
			// m_DelayExplosion seconds, so the blast follows the moving vehicle; the guard effects
			// below do the same.
			while(Time.realtimeSinceStartup - StartTime < m_DelayExplosion)
			{
				if(TargetVehicle)
				{
					foreach(ParticleEmitter AEmitter in m_ArrayEmitterExplosion)
					{
						AEmitter.gameObject.transform.position = TargetVehicle.transform.position;
					}

					foreach(GameObject AParticle in m_ArrayParticleExplosion)
					{
						AParticle.transform.position = TargetVehicle.transform.position;
					}
				}
				yield return new WaitForFixedUpdate();
			}
		}
			// Stamps when the target was last affected by an item, only after the effects finish.
			TargetVehicle.m_ItemLastTimeAffected = Time.time;
			break;
		case HitState.NO_TARGET:
			yield return new WaitForSeconds(m_DelayExplosion);
			break;
		case HitState.GUARD:
		{
			float StartTime = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup - StartTime < m_DelayExplosion)
			{
				if(TargetVehicle)
				{
					foreach(ParticleEmitter AEmitter in m_ArrayEmitterGuard)
					{
						AEmitter.gameObject.transform.position	= TargetVehicle.transform.position;
					}

					foreach(GameObject APartic in m_ArrayParticleGuard)
					{
						APartic.transform.position = TargetVehicle.transform.position;
					}
				}
				yield return new WaitForFixedUpdate();
			}
		}
			break;
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// Ends the missile without a hit. It tells the owner through a Suicide message that needs no
	/// receiver, stops the warning, plays the failed effects and turns off the trail. It then hides
	/// the model and destroys the object after m_DelayExplosion.
	/// </summary>
	private IEnumerator SUICIDE_STATE()
	{
		if(m_Owner)
		{
			m_Owner.SendMessage("Suicide", SendMessageOptions.DontRequireReceiver);
		}

		if(TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSILE_FLY_WARNING);
		}

		rigidbody.velocity  = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;

		foreach(ParticleEmitter AEmitter in m_ArrayEmitterFailed)
		{
			AEmitter.Emit();
		}
		
		foreach(GameObject AParticle in m_ArrayParticleFailed)
		{
			if(AParticle.GetComponent<ParticleEmitter>() != null)
			{
				AParticle.GetComponent<ParticleEmitter>().Emit();
			}
			else if(AParticle.GetComponent<ParticleSystem>() != null)
			{
				AParticle.GetComponent<ParticleSystem>().Play();
			}
		}


		foreach(ParticleEmitter AEmitter in m_ArrayEmitterFly)
		{
			AEmitter.emit = false;
		}

		foreach(GameObject AParticle in m_ArrayParticleFly)
		{
			if(AParticle.GetComponent<ParticleEmitter>() != null)
			{
				AParticle.GetComponent<ParticleEmitter>().emit = false;
			}
			else if(AParticle.GetComponent<ParticleSystem>() != null)
			{
				AParticle.GetComponent<ParticleSystem>().Stop();
			}
		}




		MeshRenderer[] ArrayRenderer = m_MissileModel.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer ARenderer in ArrayRenderer)
		{
			ARenderer.enabled = false;
		}
				
		yield return new WaitForSeconds(m_DelayExplosion);

		Destroy(gameObject);
	}

	/// <summary>
	/// Counts as a hit only when the collider shares a root hierarchy with the target object.
	/// Missiles without a target ignore all contacts and end through the CURVE-to-SUICIDE path.
	/// Setting HITTED ends the running state's loop at its next check, which then starts
	/// HITTED_STATE.
	/// </summary>
	public void OnTriggerEnter(Collider InCollisionInfo)
	{
		if(m_TargetObject == null)
		{
			return;
		}

		if(InCollisionInfo.gameObject == m_TargetObject.transform.root || InCollisionInfo.gameObject.transform.root == m_TargetObject.transform.root)
		{
			rigidbody.velocity  = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			SetNextState(StateMissile.HITTED);
		}
	}	
}
