/*
 * Throw animation for a warp item. Throw instantiates the prefab at the throwing vehicle and
 * passes it the owner, vehicle and a latency, then THROW, LATENCY and DISAPEAR run in order. THROW
 * plays m_AnimThrow while following the vehicle's position. LATENCY hides the object, waits, then
 * asks the owner by message to spawn the warp gate, and DISAPEAR destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternWarpThrow : ZpPatternItemBase
{
    public enum State
    {
        THROW,
        LATENCY,
        FALL,
        DISAPEAR,
    }

    public string        m_AnimThrow = "ItemFlyF1";

    State                m_eState;
    float                m_LatencyTime;
    
    //----------------------------------------------------------------
    public static void Throw(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, float InLatency)
    {
		GameObject GO = (GameObject)MonoBehaviour.Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
		ZpPatternWarpThrow Script = GO.GetComponent<ZpPatternWarpThrow>();
		if(Script)
        {
			Script.m_ItemType = BMItemType.WARP;
            Script.m_Owner = InOwner;
            Script.FromVehicle = InFromVehicle;
            Script.m_LatencyTime = InLatency;
        }
        else
        {
            // Without the component, the new object is destroyed at once, since nothing else would
            // drive or remove it.
            UnityEngine.Object.Destroy(GO);
        }
    }
    
    //----------------------------------------------------------------
    void NextState()
    {
        string MethodName = m_eState.ToString() + "_STATE";
        System.Reflection.MethodInfo Info = GetType().GetMethod(MethodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)Info.Invoke(this, null));
    }

    public void SetNextState(State InNext)
    {
        m_eState = InNext;
    }

    //----------------------------------------------------------------
    void Start()
    {
        SetNextState(State.THROW);
        NextState();
    }

    IEnumerator THROW_STATE()
    {
        float StartTime = Time.realtimeSinceStartup;
        float AnimTime = animation[m_AnimThrow].length;
        animation.CrossFade(m_AnimThrow);
        // Rotation is copied once at the start, while the position follows the vehicle every fixed
        // update, so the thrown object keeps the heading it had when thrown.
        if (FromVehicle) transform.rotation = FromVehicle.transform.rotation;
        while (State.THROW == m_eState)
        {
            if (FromVehicle) transform.position = FromVehicle.transform.position;
            if (Time.realtimeSinceStartup - StartTime > AnimTime)
            {
                SetNextState(State.LATENCY);
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        NextState();
    }

    IEnumerator LATENCY_STATE()
    {
        ZpUtility.EnableRendererRecursive(gameObject, false);
        yield return new WaitForSeconds(m_LatencyTime);
        // Because of DontRequireReceiver, an owner with no SpawnWarpGate method is skipped without
        // an error being logged.
        if(m_Owner != null)
            m_Owner.SendMessage("SpawnWarpGate", SendMessageOptions.DontRequireReceiver);

        SetNextState(State.DISAPEAR);
        NextState();
    }

    IEnumerator DISAPEAR_STATE()
    {
		Destroy(gameObject);
        yield break;
    }
}
