/*
 * Plays particle bursts for a whale's right paddle, left paddle and tail. Start looks up the
 * ParticleEmitter on each assigned effect Transform once and caches it. Each Emit method then
 * fires every cached emitter in its own group, so calls made before Start has run fire nothing.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/ZpWhalePaddle")]
public class ZpWhalePaddle : MonoBehaviour
{
	public Transform m_EffectWhalePaddleR;
	public Transform m_EffectWhalePaddleR1;

	public Transform m_EffectWhalePaddleL;
	public Transform m_EffectWhalePaddleL1;

	public Transform m_EffectWhalePaddleTail;
	public Transform m_EffectWhalePaddleTail1;
	public Transform m_EffectWhalePaddleTail2;

	/// <summary>
	/// Filled only in Start from the matching Transform. Stays null when that Transform is
	/// unassigned or has no ParticleEmitter component.
	/// </summary>
	ParticleEmitter m_EmitterWhalePaddleR;
	ParticleEmitter m_EmitterWhalePaddleR1;

	ParticleEmitter m_EmitterWhalePaddleL;
	ParticleEmitter m_EmitterWhalePaddleL1;

	ParticleEmitter m_EmitterWhalePaddleTail;
	ParticleEmitter m_EmitterWhalePaddleTail1;
	ParticleEmitter m_EmitterWhalePaddleTail2;
    
	// Use this for initialization
	void Start ()
	{
		// Every effect Transform is optional. Skipping an unassigned one leaves its emitter null,
		// and the Emit methods then pass over it.
		if(null != m_EffectWhalePaddleR)
		{
			m_EmitterWhalePaddleR = (ParticleEmitter)m_EffectWhalePaddleR.GetComponent(typeof(ParticleEmitter));
		}
		
		if(null != m_EffectWhalePaddleR1)
		{
			m_EmitterWhalePaddleR1 = (ParticleEmitter)m_EffectWhalePaddleR1.GetComponent(typeof(ParticleEmitter));
		}
		
		if(null != m_EffectWhalePaddleL)
		{
			m_EmitterWhalePaddleL = (ParticleEmitter)m_EffectWhalePaddleL.GetComponent(typeof(ParticleEmitter));
		}
		
		if(null != m_EffectWhalePaddleL1)
		{
			m_EmitterWhalePaddleL1 = (ParticleEmitter)m_EffectWhalePaddleL1.GetComponent(typeof(ParticleEmitter));
		}
		
		if(null != m_EffectWhalePaddleTail)
		{
			m_EmitterWhalePaddleTail = (ParticleEmitter)m_EffectWhalePaddleTail.GetComponent(typeof(ParticleEmitter));

		}
		
		if(null != m_EffectWhalePaddleTail1)
		{
			m_EmitterWhalePaddleTail1 = (ParticleEmitter)m_EffectWhalePaddleTail1.GetComponent(typeof(ParticleEmitter));
		}
		
		if(null != m_EffectWhalePaddleTail2)
		{
			m_EmitterWhalePaddleTail2 = (ParticleEmitter)m_EffectWhalePaddleTail2.GetComponent(typeof(ParticleEmitter));
		}

	}
	
	/// <summary>
	/// Fires R and then R1. A null emitter is skipped, so a partly assigned pair still fires
	/// whichever emitters exist.
	/// </summary>
	void EmitEffectWhalePaddleRight()
	{
		if(null != m_EmitterWhalePaddleR)
		{
			m_EmitterWhalePaddleR.Emit();
		}
		
		if(null != m_EmitterWhalePaddleR1)
		{
			m_EmitterWhalePaddleR1.Emit();
		}
	}
	
	void EmitEffectWhalePaddleLeft()
	{
		if(null != m_EmitterWhalePaddleL)
		{
			m_EmitterWhalePaddleL.Emit();
		}
		
		if(null != m_EmitterWhalePaddleL1)
		{
			m_EmitterWhalePaddleL1.Emit();
		}
	}
	
	/// <summary>
	/// The tail group has three emitters, each fired once per call with Emit's default particle
	/// count.
	/// </summary>
	void EmitEffectWhalePaddleTail()
	{
		if(null != m_EmitterWhalePaddleTail)
		{
			m_EmitterWhalePaddleTail.Emit();
		}
		
		if(null != m_EmitterWhalePaddleTail1)
		{
			m_EmitterWhalePaddleTail1.Emit();
		}
		
		if(null != m_EmitterWhalePaddleTail2)
		{
			m_EmitterWhalePaddleTail2.Emit();
		}
	}
}
