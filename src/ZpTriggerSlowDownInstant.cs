/*
 * On trigger entry, cuts the speed of a locally simulated vehicle with physics on by
 * m_SlowDownPercent at once, with no duration or exit handling.
 */
using UnityEngine;


[AddComponentMenu("BM-Script/@Trigger/ZpTriggerSlowDownInstant")]
public class ZpTriggerSlowDownInstant : ZpTrigger
{
	
	public float m_SlowDownPercent = 0.5f;

	
	public void OnTriggerEnter (Collider InOther)
	{
		bool isLocalSimVhic = (null != InOther.attachedRigidbody) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		// 피직스 사용 중일 때만 제동.
		if(isLocalSimVhic && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			ZpVehicleBase vehicleObject = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			// Vehicles in boost state are not slowed.
			if(vehicleObject != null && vehicleObject.m_OnBoostState == false)
			{
				vehicleObject.SlowInstant(m_SlowDownPercent);
				base.OnTriggerEnter(InOther);
			}
		}
	}
}
