/*
 * Plays the thrown stage of the thunder item at the thrower before the strike. Throw spawns the
 * prefab at the throwing vehicle. Start runs THROW, which plays the throw clip while following
 * that vehicle. LATENCY then hides the model, waits out the latency and calls the owning item's
 * Thunder, and DISAPEAR destroys the object. NextState picks each coroutine by the name of
 * m_eState, and OnStop jumps to DISAPEAR unless it is already there.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class ZpPatternThunderThrow : ZpPatternItemBase
{
	
    public enum State
    {
        THROW,
        LATENCY,
        FALL,
        DISAPEAR
    }

    private State m_eState;

	private float m_LatencyTime;

    public string m_AnimThrow = "ItemFlyF1";
	
    public static void Throw(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, float InLatency)
    {
        GameObject SpawnedObj = (GameObject)GameObject.Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);

        ZpPatternThunderThrow PatternItem = SpawnedObj.GetComponent<ZpPatternThunderThrow>();

        if (PatternItem)
        {
            PatternItem.m_ItemType = BMItemType.THUNDER;
            PatternItem.m_Owner = InOwner;
            PatternItem.FromVehicle = InFromVehicle;
			PatternItem.m_LatencyTime = InLatency;
        }
		else
		{
			// A prefab without this component is destroyed at once instead of being left in the
			// scene.
			GameObject.Destroy(SpawnedObj);
		}
    }

    public override void OnStop()
    {
        // Prevents a second stop from starting another DISAPEAR coroutine.
        if(m_eState == State.DISAPEAR) return;

        SetNextState(State.DISAPEAR);
        NextState();
    }

    private void NextState()
    {
        string sNextState = "" + m_eState + "_STATE";

        MethodInfo NextMethod = GetType().GetMethod(sNextState, BindingFlags.NonPublic | BindingFlags.Instance);

        StartCoroutine((IEnumerator)NextMethod.Invoke(this, null));
    }

    public void SetNextState(State InNext) { m_eState = InNext; }

    void Start()
    {
        SetNextState(State.THROW);
        NextState();
    }

    private IEnumerator THROW_STATE()
    {
        float StartTime = Time.realtimeSinceStartup;
        // The length of the throw clip sets how long the throw phase lasts.
        float AnimTime = animation[m_AnimThrow].length;

        animation.CrossFade(m_AnimThrow);

        if (FromVehicle != null)
            transform.rotation = FromVehicle.transform.rotation;

        // Pinned to the thrower on each physics step so the clip plays where the vehicle is. A
        // state change made by OnStop also ends the loop.
        while (m_eState == State.THROW)
        {
            if(FromVehicle != null) transform.position = FromVehicle.transform.position;

            if(Time.realtimeSinceStartup - StartTime > AnimTime)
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
		ZpUtility.EnableRendererRecursive(this.gameObject,false);
		
        // WaitForSeconds uses scaled time, unlike the realtime checks in the other states.
        yield return new WaitForSeconds(m_LatencyTime);

        if (m_Owner != null)
        {
            // A non-null owner is expected to be a ZpItemThunder, because the result of the as
            // cast is used without a check.
            ZpItemThunder ItemOwner = m_Owner as ZpItemThunder;
            ItemOwner.Thunder();
        }

        SetNextState(State.DISAPEAR);
        NextState();
    }
    /// <summary>
    /// Shows the renderers again and replays the throw clip from its start with no blend, then
    /// moves to DISAPEAR after one clip length.
    /// </summary>
    private IEnumerator FALL_STATE()
    {
		
        float StartTime = Time.realtimeSinceStartup;
		
        float AnimTime = animation[m_AnimThrow].length;

		ZpUtility.EnableRendererRecursive(this.gameObject,true);

        animation.CrossFade(m_AnimThrow, 0.0f);
		
        while (m_eState == State.FALL)
        {
            if (Time.realtimeSinceStartup - StartTime > AnimTime)
            {
                SetNextState(State.DISAPEAR);
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        NextState();
    }
    private IEnumerator DISAPEAR_STATE()
    {
		GameObject.Destroy(this.gameObject);

        yield break;
    }
}
