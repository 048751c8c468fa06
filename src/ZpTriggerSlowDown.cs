/*
 * Slows locally simulated vehicles while they stay in the zone, by trigger or collision. Entry
 * starts a slowdown built from the inspector fields and records the vehicle with AddTrigger. Exit
 * cancels it only when RemoveTrigger reports the pair was recorded.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerSlowDown")]
public class ZpTriggerSlowDown : ZpTrigger
{
	/// <summary>
	/// Slowdown values handed to StartSlowDownZone; CreateSlowDownParameter fills the four fields.
	/// </summary>
	public class Parameter : Object
	{
		public float InDecreasePercent;
		public float InDecreasePerHour;
		public float InDuration;
		public float InSlowDownSpeed;
	}
	
	public float m_SlowDownPercent = 0.5f;
	public float m_DurationTime = 5.0f;
	public float m_SlowDownPerSec = 100.0f;
	
	void Awake ()
	{
		m_TriggerType = TriggerType.TRIGGER_SLOWDOWN;
	}
	
	public static ZpTriggerSlowDown.Parameter CreateSlowDownParameter (float InDecreasePercent, float InDecreasePerHour, float InDuration, float InSlowDownSpeed)
	{
		return new ZpTriggerSlowDown.Parameter()
		{
			InDecreasePercent	= InDecreasePercent,
			InDecreasePerHour 	= InDecreasePerHour,
			InDuration 			= InDuration,
			InSlowDownSpeed		= InSlowDownSpeed
		};
	}
	
	public void OnTriggerEnter (Collider InOther)
	{
		bool isLocalSimVhic = (null != InOther.attachedRigidbody) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		// 피직스 사용 중일 때만 제동.
		if(isLocalSimVhic && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			ZpVehicleBase vehicleObject = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			if(vehicleObject)
			{
				ZpTriggerSlowDown.Parameter slowParam = CreateSlowDownParameter(m_SlowDownPercent, m_SlowDownPerSec, m_DurationTime, 0.0f);
				vehicleObject.StartSlowDownZone(slowParam, true);
				base.OnTriggerEnter(InOther);
				
				AddTrigger(vehicleObject, this);
			}
		}
	}
	
	public void OnTriggerExit (Collider InOther)
	{
		bool isLocalSimVhic = (null != InOther.attachedRigidbody) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		// 피직스 사용 중일 때만 제동.
		if(isLocalSimVhic && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			ZpVehicleBase vehicleObject = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			if(vehicleObject)
			{
				// Cancels only when a matching AddTrigger entry existed, so an exit without a
				// recorded entry leaves the slowdown alone.
				if(RemoveTrigger(vehicleObject, this))
				{
					vehicleObject.CancelSlowDownZone();
				}
				
				base.OnTriggerExit(InOther);
			}
		}
	}
	
	public void OnCollisionEnter (Collision InCollisionInfo)
	{
		ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleScript(InCollisionInfo.gameObject);
		if(!vehicle)
		{
			return;
		}
		
		// The collision path checks local simulation on the vehicle itself and does not check
		// whether physics is enabled.
		if(vehicle.IsLocalSimulate())
		{
			ZpTriggerSlowDown.Parameter slowParam = CreateSlowDownParameter(m_SlowDownPercent, m_SlowDownPerSec, m_DurationTime, 0.0f);
			vehicle.StartSlowDownZone(slowParam, true);
			base.OnCollisionEnter(InCollisionInfo);
			
			AddTrigger(vehicle, this);
		}
	}
	
	public void OnCollisionExit (Collision InCollisionInfo)
	{
		ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleScript(InCollisionInfo.gameObject);
		if(!vehicle)
		{
			return;
		}
		
		if(vehicle.IsLocalSimulate())
		{
			if(RemoveTrigger(vehicle, this))
			{
				vehicle.CancelSlowDownZone();
			}
			
			base.OnCollisionExit(InCollisionInfo);
		}
	}
}
