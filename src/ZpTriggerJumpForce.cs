/*
 * Works like the plain jump trigger, but also gives slow vehicles a push along their facing. A
 * vehicle whose horizontal speed is at or below m_ForceEnableSpeed gets m_Force added along its
 * normalized forward. Faster vehicles only get the vertical launch speed sqrt(2·30·m_JumpHeight).
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("BM-Script/@Trigger/ZpJumpTrigger")]
public class ZpTriggerJumpForce : ZpTrigger
{
	public float m_JumpHeight = 5.0f;
	public float m_Force = 13.0f;	
	public float m_ForceEnableSpeedKMPerHour = 40.0f;
	private float m_ForceEnableSpeed;	
	
	private float m_Grivity = 30.0f;

	void Start()
	{
		// The threshold is converted once in Start, so later edits to m_ForceEnableSpeedKMPerHour
		// have no effect at runtime.
		m_ForceEnableSpeed = ZpUtility.ConvertKMPerHourToMetersPerSecond(m_ForceEnableSpeedKMPerHour);	
	}
	
	public IEnumerator OnTriggerEnter(Collider InOther)     //jumpTrigger
	{
		bool IsLocalSimulate = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		if (IsLocalSimulate && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			Rigidbody RBody = InOther.attachedRigidbody;
			GameObject FlyObject = InOther.attachedRigidbody.gameObject;
			
			if (RBody && FlyObject)
			{
				float HeightVelocity = Mathf.Sqrt(2 * m_Grivity * m_JumpHeight);	// 목표 Height에 도달할 수 있는 속도로 변환.... (h = g * t^2 / 2) -> v = sqrt(2 * g * h)
				
				// y is dropped so that only horizontal speed is compared with the threshold.
				Vector3 Velocity = new Vector3(RBody.velocity.x, 0, RBody.velocity.z);
				
				if (Velocity.magnitude > m_ForceEnableSpeed)			// 기준 속도 이상이면 높이만 한다.
				{
					RBody.velocity = new Vector3(RBody.velocity.x, HeightVelocity, RBody.velocity.z);	
				}
				else
				{
					Vector3 Force = FlyObject.transform.forward;
					Force.Normalize();
					Force *= m_Force;					
					
					// Example: a vehicle facing +z at 5 m/s with m_Force 13 leaves at 18 m/s along
					// z and about 17.32 m/s upward.
					RBody.velocity = new Vector3(Force.x + RBody.velocity.x, HeightVelocity, Force.z + RBody.velocity.z);	
				}
				
				if (m_Particle != null)
				{
					m_Particle.Emit();	
				}
				
				if (m_Animation != null)
				{
					m_Animation.Stop();
					m_Animation.Play();
				}
			}
			
			base.OnTriggerEnter(InOther);
		}
		
		yield break;
	}
}
