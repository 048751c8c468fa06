/*
 * Applies a rock hit to a vehicle for the owner's m_FlattenTime. Spawn instantiates the prefab at
 * the vehicle and stores the vehicle and owner, then Start enters ACTIVATE, which flattens and
 * stops the vehicle and cancels its item. After the wait, DISAPEAR reverses the flatten, the stop
 * and the m_OnTriggerRock flag, then destroys the object one fixed update later.
 */
using UnityEngine;
using System.Collections;

//================================================================
public class ZpPatternRockHit : MonoBehaviour
{
    public enum State
    {
        ACTIVATE,
        DISAPEAR,
    }

    State       m_eState;

    ZpVehicleBase           m_TargetVehicle;
    ZpTriggerRock           m_Owner;

    //----------------------------------------------------------------
	public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, ZpTriggerRock InOwner)
    {
        // Nothing is spawned without both a prefab and a vehicle.
        if (InPrefab == null || InTargetVehicle == null)
            return;

		GameObject GO = (GameObject)MonoBehaviour.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		ZpPatternRockHit Script = GO.GetComponent<ZpPatternRockHit>();
        if(Script)
        {
            Script.m_TargetVehicle = InTargetVehicle;
			Script.m_Owner = InOwner;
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
        SetNextState(State.ACTIVATE);
        NextState();
    }

    IEnumerator ACTIVATE_STATE()
    {
        m_TargetVehicle.SetVehicleFlatten(m_Owner);
        // CancelStop runs before CommandStop is started by name on the vehicle, with m_FlattenTime
        // as its argument, matching the wait below.
        m_TargetVehicle.CancelStop();
        m_TargetVehicle.StartCoroutine("CommandStop", m_Owner.m_FlattenTime);
		m_TargetVehicle.m_OnTriggerRock = true;
		m_TargetVehicle.CancelItem();
		
        yield return new WaitForSeconds(m_Owner.m_FlattenTime);
        SetNextState(State.DISAPEAR);
        NextState();
    }

    IEnumerator DISAPEAR_STATE()
    {
		// Reverses each change ACTIVATE made: the stop, the flatten and the m_OnTriggerRock flag.
		m_TargetVehicle.CancelStop();
        m_TargetVehicle.StopVehicleFlatten();
		m_TargetVehicle.m_OnTriggerRock = false;
		
        yield return new WaitForFixedUpdate();
        Destroy(gameObject);
    }
}
