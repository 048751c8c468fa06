/*
 * Animates a wing part like the body part, with one extra mode. If the part has an Idle clip, it
 * only loops Idle: Update restarts Idle whenever it stops, no events are subscribed, and both
 * event handlers return at once. Otherwise the part needs all four clips to respond. The boost
 * event crossfades ChangeStart then ChangeIdle, and the reverse crossfades ChangeBack then Base.
 * The wing play-once event waits 0.25 s, activates, holds 1 s after idle is reached, then
 * deactivates. Events count only when their root matches m_ObjectRoot.
 */
using System.Collections;
using UnityEngine;

public class ZpVehiclePartAnimWing : MonoBehaviour
{
	#region ConstantString
	private const string m_ConstAnimBaseIdleLoop = "Idle";
	private const string m_ConstAnimBaseIdle = "Base";
	private const string m_ConstAnimChangeStart = "ChangeStart";
	private const string m_ConstAnimChangeIdle = "ChangeIdle";
	private const string m_ConstAnimChangeBack = "ChangeBack";
	#endregion
	
	[HideInInspector]
	public GameObject m_ObjectRoot;

	private bool m_IsIdleLoopAnimPart;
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
			m_IsAnimPart = (m_Animation.GetClip(m_ConstAnimBaseIdle) &&
			                m_Animation.GetClip(m_ConstAnimChangeStart) &&
			                m_Animation.GetClip(m_ConstAnimChangeIdle) &&
			                m_Animation.GetClip(m_ConstAnimChangeBack));
			
			// The Idle clip takes priority over the four-clip set, even when both are present.
			m_IsIdleLoopAnimPart = m_Animation.GetClip(m_ConstAnimBaseIdleLoop);
			
			m_Animation.playAutomatically = false;
			
			if(m_IsIdleLoopAnimPart)
			{
                // An idle-loop part returns before subscribing, so it never receives boost or
                // play-once events.
                return;
			}
			
			if(m_IsAnimPart)
			{
				ZpEventListener.AddListener("EVENT_ANIM_PART_BOOST_ACTIVATE", this);
				ZpEventListener.AddListener("EVENT_ANIM_PART_WING_ACTIVATE_ONCE", this);
				
				m_Animation.Play(m_ConstAnimBaseIdle);
			}
		}
	}
	
	void Update()
	{
		// Checking the clip again keeps Play from being called with a name the component no longer
		// holds.
		if(m_IsIdleLoopAnimPart && m_Animation.IsPlaying(m_ConstAnimBaseIdleLoop) == false && m_Animation.GetClip(m_ConstAnimBaseIdleLoop) != null)
		{
			m_Animation.Play(m_ConstAnimBaseIdleLoop);
		}
	}
	
	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}
	
	// ============================================================================
	// Event
	// ============================================================================

	private void EVENT_ANIM_PART_WING_ACTIVATE_ONCE()
	{
		// The handlers repeat the idle-loop check so a direct call still leaves looping parts
		// untouched.
		if(m_IsIdleLoopAnimPart)
			return;
		
		if(m_IsAnimPart == false)
			return;
		
		if(m_ObjectRoot == null)
			return;
		
		// Stopping by name before starting means a repeated trigger restarts the 0.25 s delay
		// rather than running two sequences.
		StopCoroutine("CoroutinePlayOnce");
		StartCoroutine("CoroutinePlayOnce", m_ObjectRoot);
	}
	
	private IEnumerator CoroutinePlayOnce(GameObject InRoot)
	{
		yield return new WaitForSeconds(0.25F);
		
		EVENT_ANIM_PART_BOOST_ACTIVATE(true, InRoot);
		
		// The loop ends only when CoroutineAnimActivate finishes and sets m_OnAnimation, which
		// happens ChangeStart's length after activation.
		while(!m_OnAnimation)
		{
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(1.0F);
		
		EVENT_ANIM_PART_BOOST_ACTIVATE(false, InRoot);
	}
	
	private void EVENT_ANIM_PART_BOOST_ACTIVATE(bool IsActive, GameObject InRoot)
	{
		if(m_IsIdleLoopAnimPart)
			return;
		
		if(m_IsAnimPart == false)
			return;
		
		// The boost event reaches every listening part, and the root comparison limits the
		// response to this vehicle.
		if(m_ObjectRoot == null || InRoot != m_ObjectRoot)
			return;
		
		// The flag is cleared in both directions, so the play-once loop waits for a fresh
		// activation to complete.
		m_OnAnimation = false;
		
		if(IsActive)
		{
			// Stopping the opposite coroutine keeps a pending crossfade from one direction from
			// overriding the other.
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
		
		// Subtracting the 0.1 s fade starts ChangeIdle as ChangeStart finishes. For example, a 1.0
		// s clip waits 0.9 s.
		yield return new WaitForSeconds(ALengthStart - 0.1F);
		
		// Idle
		m_Animation.CrossFade(m_ConstAnimChangeIdle, 0.1F);
		m_OnAnimation = true;
	}
	
	private IEnumerator CoroutineAnimDeactivate()
	{
		float ALengthBack = m_Animation.GetClip(m_ConstAnimChangeBack).length;
		
		// Deactive
		m_OnAnimation = false;
		
		// If the part is already resting on Base, ChangeBack is skipped, yet the wait and the
		// final fade to Base still run.
		if(m_Animation.IsPlaying(m_ConstAnimBaseIdle) == false)
		{
			m_Animation.CrossFade(m_ConstAnimChangeBack, 0.1F);
		}
		
		yield return new WaitForSeconds(ALengthBack - 0.1F);
		
		// Init
		m_Animation.CrossFade(m_ConstAnimBaseIdle, 0.1F);
	}
}
