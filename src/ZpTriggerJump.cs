/*
 * Launches a vehicle upward when a locally simulated, physics-enabled vehicle enters. Its vertical
 * velocity is replaced so that it rises m_JumpHeight under this class's own gravity of 30, and its
 * horizontal velocity is left unchanged. For example, h = 5 gives sqrt(2·30·5) ≈ 17.32 m/s. The
 * handler returns IEnumerator and ends immediately.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu( "BM-Script/@Trigger/ZpJumpTrigger" )]
public class ZpTriggerJump : ZpTrigger
{
	public float m_JumpHeight = 5.0f;
	
	/// <summary>
	/// Used only in the launch speed formula. It is separate from the physics engine's gravity
	/// setting.
	/// </summary>
	private float m_Grivity = 30.0f;
	
	public IEnumerator OnTriggerEnter( Collider InOther )     //jumpTrigger
	{
		bool IsLocalSimulate = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		if (IsLocalSimulate && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			Rigidbody RBody = InOther.attachedRigidbody;
			GameObject FlyObject = InOther.attachedRigidbody.gameObject;
			
			if (RBody && FlyObject)
			{
				float HeightVelocity = Mathf.Sqrt(2 * m_Grivity * m_JumpHeight);	// 목표 Height에 도달할 수 있는 속도로 변환.... (h = g * t^2 / 2) -> v = sqrt(2 * g * h)
				RBody.velocity = new Vector3(RBody.velocity.x, HeightVelocity, RBody.velocity.z);
				
				if (m_Particle != null)
				{
					m_Particle.Emit();	
				}
				
				if (m_Animation != null)
				{
					// The animation is stopped first so that Play restarts it from the beginning
					// on every jump.
					m_Animation.Stop();
					m_Animation.Play();
				}
			}
			
			base.OnTriggerEnter(InOther);
		}
		yield break;
	}
}
