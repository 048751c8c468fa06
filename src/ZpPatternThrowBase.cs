/*
 * Short-lived visual for a thrown item, run by a coroutine state machine that finds each state's
 * coroutine by name. Throw creates it at the thrower's pose and stores the owner, the vehicle and
 * the delay. Start begins THROW only when a vehicle was set. THROW follows the vehicle while the
 * throw clip plays. LATENCY hides the object, waits, then sends m_MethodName to the owner, after
 * which DISAPEAR destroys it.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternThrowBase : MonoBehaviour 
{
    /// <summary>
    /// Sent to the owner with SendMessage at the end of LATENCY; a receiver is not required.
    /// </summary>
    public string m_MethodName;
	public string m_AnimThrow = "ItemFlyF1";

    //--------------------------------------
    //-------------------------------------- 
    public enum State
    {
        THROW,
		LATENCY,
        DISAPEAR
    }

    private State m_eState;
    private GameObject  m_Owner;
	private ZpVehicleBase	m_FromVehicle;
	private float		m_LatencyTime;
	
	public static void Throw(
        GameObject InPrefab,
        GameObject InOwner,
		ZpVehicleBase	InFromVehicle,
		float			InLatency)
	{
        GameObject LocalObj = (GameObject)GameObject.Instantiate(
            InPrefab,
			InFromVehicle.transform.position,
			InFromVehicle.transform.rotation);

        ZpPatternThrowBase LocalThrow = LocalObj.GetComponent<ZpPatternThrowBase>();
        if (LocalThrow)
        {
            LocalThrow.m_Owner = InOwner;
			LocalThrow.m_FromVehicle = InFromVehicle;
			LocalThrow.m_LatencyTime = InLatency;
        }
		else
		{
			GameObject.Destroy(LocalObj);
		}
	}

    //--------------------------------------
    //-------------------------------------- 
    private void NextState()
    {
        // Same rule as in the banana: each state needs a private coroutine named STATE_STATE.
        string LocalStateString = m_eState.ToString() + "_STATE";
        System.Reflection.MethodInfo LocalMethod = GetType().GetMethod(LocalStateString,
                                        System.Reflection.BindingFlags.NonPublic |
                                        System.Reflection.BindingFlags.Instance);

        StartCoroutine((IEnumerator)LocalMethod.Invoke(this, null));
    }

    //--------------------------------------
    //-------------------------------------- 
    public void SetNextState(State InNext)
    {
        m_eState = InNext;
    }

    private void Start()
    {
		if (m_FromVehicle != null)
		{
	        SetNextState(State.THROW);
	        NextState();
		}
    }

    private IEnumerator THROW_STATE()
    {
		float				LocalStartTime = Time.realtimeSinceStartup;
		float 				AnimTime = animation[m_AnimThrow].length;

		animation.CrossFade(m_AnimThrow);
		
		// Rotation is copied once, so during the throw the object follows the vehicle's position
		// but not its turning.
		transform.rotation = m_FromVehicle.transform.rotation;

        
        while ((State.THROW == m_eState))
        {
			transform.position = m_FromVehicle.transform.position;
            
			// The elapsed time is measured in unscaled real time against the throw clip's length.
			if ( (Time.realtimeSinceStartup - LocalStartTime) > AnimTime )
			{
				SetNextState(State.LATENCY);
				break;
			}
			
            yield return new WaitForFixedUpdate();
        }

        NextState();
    }
	
	private IEnumerator LATENCY_STATE()
	{
		ZpUtility.EnableRendererRecursive(gameObject,false);
		
		yield return new WaitForSeconds(m_LatencyTime);
		
		if (m_Owner != null)
		{
			// With DontRequireReceiver, an owner that lacks the method is simply skipped.
			m_Owner.SendMessage(m_MethodName
			                    ,SendMessageOptions.DontRequireReceiver);
		}
		
		SetNextState(State.DISAPEAR);
		
		NextState();
	}

    private IEnumerator DISAPEAR_STATE()
    {
        Destroy(gameObject);
        yield break;
    }
}
