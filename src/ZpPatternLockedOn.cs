/*
 * Warning marker that follows a target vehicle. Spawn instantiates the prefab at the vehicle and
 * hands it the vehicle and a lifetime, then Start runs LATENCY, ACTIVATE and DISAPEAR in order.
 * LATENCY hides the renderers and plays the missile warning sound for m_LatencyTime seconds.
 * ACTIVATE shows the marker for the lifetime, and DISAPEAR stops the sound and destroys the
 * object. Both timed states copy the vehicle's pose every fixed update and count time with
 * Time.realtimeSinceStartup, which Time.timeScale does not slow or pause.
 */
using UnityEngine;
using System.Collections;

//================================================================
public class ZpPatternLockedOn : MonoBehaviour
{
	const float             m_SmokeTime = 2.5f;

    public enum State
    {
        LATENCY,
        ACTIVATE,
        DISAPEAR,
    }

    public float            m_LatencyTime;

    State                   m_eState;

    ZpVehicleBase           m_TargetVehicle;
    float                   m_LifeTime;
    
    //----------------------------------------------------------------
	public static GameObject Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, float InLifeTime)
    {
        // Returns null without spawning when either argument is missing. If the prefab lacks this
        // component, the object is still returned, with no target and a zero lifetime.
        if (InPrefab == null || InTargetVehicle == null)
            return null;

		GameObject GO = (GameObject)MonoBehaviour.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		ZpPatternLockedOn Script = GO.GetComponent<ZpPatternLockedOn>();
        if(Script)
        {
            Script.m_TargetVehicle = InTargetVehicle;
			Script.m_LifeTime = InLifeTime;
        }
		return GO;
    }
    
    //----------------------------------------------------------------
    void NextState()
    {
        string MethodName = m_eState.ToString() + "_STATE";
        System.Reflection.MethodInfo Info = GetType().GetMethod(MethodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // Starts the coroutine named after the current state, so ACTIVATE runs ACTIVATE_STATE.
        StartCoroutine((IEnumerator)Info.Invoke(this, null));
    }

    public void SetNextState(State InNext)
    {
        m_eState = InNext;
    }

    //----------------------------------------------------------------
    void Start()
    {
        SetNextState(State.LATENCY);
        NextState();
    }
    //----------------------------------------------------------------
    void OnDestroy()
    {
        // Stops the warning sound as well when other code destroys the object before DISAPEAR
        // runs.
        if (ZpGameGlobals.m_ScriptSC != null)
        {
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSLE_WARNNING);
        }
    }
    IEnumerator LATENCY_STATE()
    {
        float StartTime = Time.realtimeSinceStartup;
        ZpUtility.EnableRendererRecursive(gameObject, false);

        if (ZpGameGlobals.m_ScriptSC != null)
        {
            ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck(SOUND_FX.MISSLE_WARNNING);
        }

        while (State.LATENCY == m_eState)
        {
            if(m_TargetVehicle)
            {
                transform.position = m_TargetVehicle.transform.position;
                transform.rotation = m_TargetVehicle.transform.rotation;
            }

            // Breaks out as soon as the elapsed time passes the limit, so the next state starts in
            // the same frame rather than after another wait.
            if (Time.realtimeSinceStartup - StartTime > m_LatencyTime)
            {
                SetNextState(State.ACTIVATE);
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        NextState();
    }

    IEnumerator ACTIVATE_STATE()
    {
        float StartTime = Time.realtimeSinceStartup;
        ZpUtility.EnableRendererRecursive(gameObject, true);
        
        while (State.ACTIVATE == m_eState)
        {
            if (m_TargetVehicle)
            {
                transform.position = m_TargetVehicle.transform.position;
                transform.rotation = m_TargetVehicle.transform.rotation;
            }

			// The lifetime counts from the end of LATENCY, so the marker lasts about m_LatencyTime
			// plus the lifetime. With 1 and 3 that is roughly 4 s.
			if (Time.realtimeSinceStartup - StartTime > m_LifeTime)
            {
                SetNextState(State.DISAPEAR);
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        NextState();
    }

    IEnumerator DISAPEAR_STATE()
    {
        if (ZpGameGlobals.m_ScriptSC != null)
        {
            ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MISSLE_WARNNING);
        }
        Destroy(gameObject);
        yield break;
    }
}
