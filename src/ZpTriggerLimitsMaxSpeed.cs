/*
 * Caps a vehicle's maximum speed while it is inside this zone. Entry, whether by trigger or by
 * collision, applies to a locally simulated, physics-enabled vehicle. It sets the vehicle's limit
 * flags and m_fLimitedMaxSpeed, then registers the vehicle with AddTrigger. Exit clears these only
 * when RemoveTrigger reports that this vehicle was registered with this trigger. Trigger and
 * collision callbacks share the same code, so the zone works with either kind of collider.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerLimitsMaxSpeed")]
public class ZpTriggerLimitsMaxSpeed : ZpTrigger
{
    public float    m_LimitedMaxSpeed = 100.0f;
	
    void Awake()
	{
		// Tags this trigger's type in Awake, before any contact callback can run.
		m_TriggerType = ZpTrigger.TriggerType.TRIGGER_LIMITS_MAXSPEED;
	}

	bool OnStartLimitsMaxSpeed( Collider InOther )
	{
		bool IsLocalSimulate = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		if (IsLocalSimulate && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			if(AVehicleScript)
			{
				AVehicleScript.m_bOnLimitedMaxSpeedTrigger = true;
	            AVehicleScript.m_bOnLimitedMaxSpeedZone = true;
	            // The vehicle takes this trigger's limit. A later zone overwrites it.
	            AVehicleScript.m_fLimitedMaxSpeed = m_LimitedMaxSpeed;

				AddTrigger(AVehicleScript, this);
				
				return true;
			}
		}
		
		return false;
	}
	
	bool OnEndLimitsMaxSpeed( Collider InOther )
	{
		bool IsLocalSimulate = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		if (IsLocalSimulate && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			// The values are reset only when this trigger had registered the vehicle, so an
			// unmatched exit leaves the vehicle's state as it was.
			if(AVehicleScript && RemoveTrigger(AVehicleScript, this))
			{
				AVehicleScript.m_bOnLimitedMaxSpeedTrigger = false;
	            AVehicleScript.m_bOnLimitedMaxSpeedZone = false;
	            // Zero is stored together with both flags cleared.
	            AVehicleScript.m_fLimitedMaxSpeed = 0.0f;
				
				return true;
			}
		}
		
		return false;
	}
	
	public void OnTriggerEnter( Collider InOther )
	{
		OnStartLimitsMaxSpeed(InOther);
	}
	
	public void OnTriggerExit( Collider InOther )
    {
		OnEndLimitsMaxSpeed(InOther);
	}
	
	public void OnCollisionEnter( Collision InCollisionInfo )
	{
		OnStartLimitsMaxSpeed(InCollisionInfo.collider);		
	}
	
	public void OnCollisionExit( Collision InCollisionInfo )
    {
		OnEndLimitsMaxSpeed(InCollisionInfo.collider);
	}	
}
