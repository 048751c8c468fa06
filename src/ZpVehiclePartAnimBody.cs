/*
 * Drives a vehicle part's transform animation from boost events. Awake enables the part only if
 * all four named clips exist; such a part subscribes to two events and starts on Base. Activation
 * crossfades ChangeStart, then ChangeIdle, and sets m_OnAnimation. Deactivation crossfades
 * ChangeBack, then Base. The play-once event waits 0.25 s, activates, waits until idle is reached
 * plus 1 s, then deactivates. Coroutines are started by string name so they can be stopped by
 * name, and every event is ignored unless its root matches m_ObjectRoot, which is assigned from
 * outside.
 */
using System.Collections;
using UnityEngine;

public class ZpVehiclePartAnimBody : MonoBehaviour
{
	#region ConstantString
	private const string m_ConstAnimBaseIdle = "Base";
	private const string m_ConstAnimChangeStart = "ChangeStart";
	private const string m_ConstAnimChangeIdle = "ChangeIdle";
	private const string m_ConstAnimChangeBack = "ChangeBack";
	#endregion
	
	[HideInInspector]
	public GameObject m_ObjectRoot;
	
	private bool m_IsAnimPart;
	private bool m_OnAnimation;
	private Animation m_Animation;

	// ============================================================================
	// Init
	// ============================================================================

	void Awake()
	{
		m_Animation = GetComponent<Animation>();
		
		if(m_Animation)
		{
			// GetClip gives null for a missing clip, which converts to false, so one missing clip
			// disables the part.
			m_IsAnimPart = (m_Animation.GetClip(m_ConstAnimBaseIdle) &&
			                m_Animation.GetClip(m_ConstAnimChangeStart) &&
			                m_Animation.GetClip(m_ConstAnimChangeIdle) &&
			                m_Animation.GetClip(m_ConstAnimChangeBack));
			
			// With automatic play off, no clip runs until this script plays one.
			m_Animation.playAutomatically = false;
			
			if(m_IsAnimPart)
			{
				ZpEventListener.AddListener("EVENT_ANIM_PART_BOOST_ACTIVATE", this);
				ZpEventListener.AddListener("EVENT_ANIM_PART_BODY_ACTIVATE_ONCE", this);	
				
				m_Animation.Play(m_ConstAnimBaseIdle);
			}
		}
	}
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	// ============================================================================
	// Event
	// ============================================================================

	private void EVENT_ANIM_PART_BODY_ACTIVATE_ONCE()
	{
		if(m_IsAnimPart == false)
			return;
		
		if(m_ObjectRoot == null)
			return;
		
		// Stopping first makes a repeated trigger restart the sequence instead of running a second
		// copy alongside it.
		StopCoroutine("CoroutinePlayOnce");
		StartCoroutine("CoroutinePlayOnce", m_ObjectRoot);
	}
	
	private IEnumerator CoroutinePlayOnce(GameObject InRoot)
	{
		yield return new WaitForSeconds(0.25F);
		
		EVENT_ANIM_PART_BOOST_ACTIVATE(true, InRoot);
		
		// m_OnAnimation becomes true only at the end of CoroutineAnimActivate, so the 1 s hold
		// counts from reaching ChangeIdle.
		while(!m_OnAnimation)
		{
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(1.0F);
		
		EVENT_ANIM_PART_BOOST_ACTIVATE(false, InRoot);
	}
	
	private void EVENT_ANIM_PART_BOOST_ACTIVATE(bool IsActive, GameObject InRoot)
	{
		if(m_IsAnimPart == false)
			return;
		
		// Parts of other vehicles receive the same event; the root comparison keeps only this
		// vehicle's part responding.
		if(m_ObjectRoot == null || InRoot != m_ObjectRoot)
			return;
		
		m_OnAnimation = false;
		
		if(IsActive)
		{
			// Each direction stops the opposite coroutine, so a late deactivate cannot crossfade
			// over a fresh activate, or the reverse.
			StopCoroutine("CoroutineAnimDeactivate");
			StopCoroutine("CoroutineAnimActivate");
			StartCoroutine("CoroutineAnimActivate");
		}
		else
		{
			StopCoroutine("CoroutineAnimActivate");
			StopCoroutine("CoroutineAnimDeactivate");
			StartCoroutine("CoroutineAnimDeactivate");
		}
	}
	
	private IEnumerator CoroutineAnimActivate()
	{
		// Start
		float ALengthStart = m_Animation.GetClip(m_ConstAnimChangeStart).length;
		m_Animation.CrossFade(m_ConstAnimChangeStart, 0.1F);
		
		// The wait is shortened by the 0.1 s fade, so the next crossfade overlaps the clip's end.
		// For example, a 0.6 s clip waits 0.5 s.
		yield return new WaitForSeconds(ALengthStart - 0.1F);
		
		// Idle
		m_Animation.CrossFade(m_ConstAnimChangeIdle, 0.1F);
		m_OnAnimation = true;
	}
	
	private IEnumerator CoroutineAnimDeactivate()
	{
		float ALengthBack = m_Animation.GetClip(m_ConstAnimChangeBack).length;
		
		// DeActive
		m_OnAnimation = false;
		
		// A part already at Base skips ChangeBack, but it still waits the full ChangeBack length
		// before fading to Base.
		if(m_Animation.IsPlaying(m_ConstAnimBaseIdle) == false)
		{
			m_Animation.CrossFade(m_ConstAnimChangeBack, 0.1F);
		}
		
		yield return new WaitForSeconds(ALengthBack - 0.1F);
		
		// Init
		m_Animation.CrossFade(m_ConstAnimBaseIdle, 0.1F);
	}
}
