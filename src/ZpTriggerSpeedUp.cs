/*
 * A fixed booster that gives one km/h boost to a locally simulated vehicle with physics on, and
 * defines the Parameter type used by both speed-up triggers. Start derives the per-second rate. A
 * trigger entry adds a bonus from CheckDistance, based on how far the vehicle trails the race
 * leader. A collision entry uses the base boost only.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerSpeedUp")]
public class ZpTriggerSpeedUp : ZpTrigger 
{
    /* 방향성을 가지는 Yaw, Roll, Pitch를 가지는지 확인 */	
	public bool m_IsDirectional = false;
	
	/* 현재 Speed Up 정도 */
	public float m_SpeedUpKMPerHour = 50.0f;
		
	/* 해당 Speed Up 의 기간 */
	public float m_DurationTime = 5.0f;
	
	/* 초당 변경 Speed의 양 계산 */
	float m_SpeedUpPerSec = 25.0f;
	
	/* 현재 State의 Distance에 따른 가속 변수 */		
	float [] m_DistanceSpeed = new float[]{ 50.0f, 80.0f, 120.0f };
	/// <summary>
	/// Bonus percentages for the three distance bands that start at the matching m_DistanceSpeed
	/// values.
	/// </summary>
	float [] m_AddSpeed = new float[]{ 20.0f, 25.0f, 30.0f };


	/// <summary>
	/// Builds a parameter with boost level 0; the overload below sets the level.
	/// </summary>
	public 
		static ZpTriggerSpeedUp.Parameter CreateSpeedUpParameter (float InSpeedUpKPS, float InSpeedUpPerSecondKPS, float InDuration, Vector3 InDirection, ZpVehicleBase.BOOST InType)
	{
		ZpTriggerSpeedUp.Parameter returnParameter = new ZpTriggerSpeedUp.Parameter();
		
		returnParameter.InIncreaseSpeed = InSpeedUpKPS;
		returnParameter.InIncreasePerSecond = InSpeedUpPerSecondKPS;
		returnParameter.InDuration = InDuration;
		returnParameter.InDirection = InDirection;
		returnParameter.BoostType = InType;
		returnParameter.InBoostLevel = 0;
		
		return returnParameter;
	}

	public 
		static ZpTriggerSpeedUp.Parameter CreateSpeedUpParameter (float InSpeedUpKPS, float InSpeedUpPerSecondKPS, float InDuration, Vector3 InDirection, ZpVehicleBase.BOOST InType, int InBoostLevel)
	{
		return new ZpTriggerSpeedUp.Parameter()
		{
			InIncreaseSpeed 		= InSpeedUpKPS,
			InIncreasePerSecond 	= InSpeedUpPerSecondKPS,
			InDuration 				= InDuration,
			InDirection 			= 	InDirection,
			BoostType 				= InType,
			InBoostLevel			= InBoostLevel
		};
	}
		
	/// <summary>
	/// Boost request passed to a vehicle's CommandSpeedUpZone coroutine; the triggers fill
	/// InIncreaseSpeed in meters per second.
	/// </summary>
	public class Parameter : Object
	{
		public ZpVehicleBase.BOOST BoostType;
		public float InIncreaseSpeed;
		public float InIncreasePerSecond;
		public float InDuration;
		public Vector3 InDirection;
		public int InBoostLevel;
	}

	// Use this for initialization
	public void Start () 
	{
		
		// Rate is km/h per second of duration: 50 over 5 s gives 10.
		m_SpeedUpPerSec = m_SpeedUpKMPerHour / m_DurationTime;
		
	}
	
		
	/// <summary>
	/// Returns the km/h bonus: a distance of 90 falls in the 80 to 120 band, so 25 percent of 50
	/// gives 12.5. Under 50, including zero or negative, gives 0.
	/// </summary>
	public float CheckDistance (float InDistance)
	{
		float AddSpeed = 0.0f;
		float ReturnAdd = 0.0f;

		
		if(m_DistanceSpeed[0] <= InDistance && InDistance < m_DistanceSpeed[1])
		{
			AddSpeed = m_AddSpeed[0] *0.01f;
		}
		else if(m_DistanceSpeed[1] <= InDistance && InDistance < m_DistanceSpeed[2])
		{
			AddSpeed = m_AddSpeed[1] *0.01f;
		}
		else if(m_DistanceSpeed[2] <= InDistance)
		{
			AddSpeed = m_AddSpeed[2] *0.01f;
		}

		if(AddSpeed == 0.0f)
		{
			return 0.0f;
		}

		ReturnAdd =  m_SpeedUpKMPerHour * AddSpeed;

		return ReturnAdd;
		
	}

		
	public void OnTriggerEnter (Collider InOther)
	{
		
		bool isLocalSimVhic = (null != InOther.attachedRigidbody) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		

		// 피직스 사용 중일 때만 가속 처리.
		if(isLocalSimVhic && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			ZpVehicleBase AttachVehicle = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			if(AttachVehicle)
			{
				float AddSpeed = 0.0f;
				float Distance = 0.0f;
				System.Collections.ArrayList list = ZpGameGlobals.m_ScriptGM.GetCurrentRankList();
				ZpVehicleBase firstVehicle = null;
				
				if(list.Count > 0)
					firstVehicle = list[0] as ZpVehicleBase;
				
				if(firstVehicle)
				{
					// Distance is the leader's m_CurrentDistance minus this vehicle's; the leader
					// itself gets 0 and no bonus.
					Distance = firstVehicle.m_CurrentDistance - AttachVehicle.m_CurrentDistance;
				}
				
				AddSpeed = CheckDistance(Distance);
				
				
				float TotalKMPHSpeed = m_SpeedUpKMPerHour + AddSpeed;
				
				
				Vector3 Direction = m_IsDirectional ? transform.forward : Vector3.zero;
				AttachVehicle.CancelSpeedUpZone (true, 0, 0);
	
                ZpTriggerSpeedUp.Parameter Parameter	= new ZpTriggerSpeedUp.Parameter();
				
				Parameter.InIncreaseSpeed				= ZpUtility.ConvertKMPerHourToMetersPerSecond(TotalKMPHSpeed);
				Parameter.InIncreasePerSecond			= m_SpeedUpPerSec;
				Parameter.InDuration					= m_DurationTime;
				Parameter.InDirection					= Direction;
				Parameter.BoostType						= ZpVehicleBase.BOOST.ZONE;
				
				AttachVehicle.StartCoroutine("CommandSpeedUpZone", Parameter);

				// The UI notice always carries level 2 here.
				if(0.0f < AddSpeed && AttachVehicle == ZpGameGlobals.GetVehicleLOCAL()) 
				{
					/* UI PlusBooster Show */
					ZpNotificationCenter.instance.PostNotification("UI_SHOW_PLUSBOOSTER", 2);
				}
				
				base.OnTriggerEnter(InOther);

			}
		}
	}
	
	/// <summary>
	/// Same boost as a trigger entry but without the distance bonus or UI notice.
	/// </summary>
	public void OnCollisionEnter (Collision InOther)
	{
		// 캐릭터가 장애물을 지났을 때 처리
		bool isLocalSimVhic = ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.gameObject);
		
		// 피직스 사용 중일 때만 가속 처리.
		if(isLocalSimVhic && ZpGameGlobals.IsPhysicsEnabled(InOther.gameObject))
		{
			ZpVehicleBase AttachVehicle = ZpGameGlobals.GetVehicleScript(InOther.gameObject);
			if(AttachVehicle)
			{
				Vector3 Direction = m_IsDirectional ? transform.forward : Vector3.zero;
				AttachVehicle.CancelSpeedUpZone (true, 0, 0);

                ZpTriggerSpeedUp.Parameter Parameter	= new ZpTriggerSpeedUp.Parameter();
				
				Parameter.InIncreaseSpeed				= ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedUpKMPerHour);
				Parameter.InIncreasePerSecond			= m_SpeedUpPerSec;
				Parameter.InDuration					= m_DurationTime;
				Parameter.InDirection					= Direction;
				Parameter.BoostType						= ZpVehicleBase.BOOST.ZONE;
				
				AttachVehicle.StartCoroutine("CommandSpeedUpZone", Parameter);
				
				base.OnCollisionEnter(InOther);
			}
		}
	}
}
