/*
 * Puts a timed electric-shock effect on one vehicle. Spawn creates the prefab at the target and
 * passes it the target and lifetime. Start then registers the effect with the vehicle and enters
 * ACTIVATE, and DISAPEAR removes the registration and destroys the object. NextState starts each
 * state as a coroutine chosen by name, so m_eState is the only state they share, and OnStop can
 * end the lifetime early by forcing DISAPEAR.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

public class ZpPatternThunderHit : ZpPatternItemBase
{
    /// <summary>
    /// Each member name plus "_STATE" must match a private instance coroutine, because NextState
    /// finds the method through that string.
    /// </summary>
    public enum State
    {
        ACTIVATE,
        DISAPEAR
    }

    private State m_eState;

    private float m_LifeTime;

    public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, float InLifeTime)
    {
        if (InPrefab == null || InTargetVehicle == null) return;

        // Unity calls Start after Instantiate returns, so the fields set below are already in
        // place when the state machine begins.
        GameObject SpawnedObj = (GameObject)GameObject.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);

        ZpPatternThunderHit PatternItem = SpawnedObj.GetComponent<ZpPatternThunderHit>();

        if (PatternItem)
        {
            PatternItem.m_ItemType = BMItemType.THUNDER;
            PatternItem.TargetVehicle = InTargetVehicle;
            PatternItem.m_LifeTime = InLifeTime;
        }
    }

    /// <summary>
    /// If no method matches, GetMethod returns null and Invoke throws, so renaming a state member
    /// or its coroutine on its own breaks the transition.
    /// </summary>
    private void NextState()
    {
        string sNextState = "" + m_eState + "_STATE";

        MethodInfo NextMethod = GetType().GetMethod(sNextState, BindingFlags.NonPublic | BindingFlags.Instance);

        StartCoroutine((IEnumerator)NextMethod.Invoke(this, null));
    }

    public void SetNextState(State InNext) { m_eState = InNext; }

    public override void OnStop()
    {
        SetNextState(State.DISAPEAR);
        NextState();
    }

    void Start()
    {
        if (TargetVehicle != null)
            TargetVehicle.AddPattern(this);

        SetNextState(State.ACTIVATE);
        NextState();
    }

    private IEnumerator ACTIVATE_STATE()
    {
        if(TargetVehicle != null)
        {
            ZpVehicleNotify noti = new ZpVehicleNotify();
            noti.m_GameObject = TargetVehicle.gameObject;
            noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK1);
            ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);
        }
        
        
        float StartTime = Time.realtimeSinceStartup;
		
		
        // Elapsed time comes from realtimeSinceStartup, so the time scale does not stretch the
        // shock. With a lifetime of 0, the >= test passes on the first pass and DISAPEAR starts in
        // the same frame. A state change made by OnStop also ends this loop.
        while (m_eState == State.ACTIVATE)
        {
            if (Time.realtimeSinceStartup - StartTime >= m_LifeTime)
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
		
        if (TargetVehicle != null)
        {
            ZpVehicleNotify noti = new ZpVehicleNotify();
            noti.m_GameObject = TargetVehicle.gameObject;
            noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK1_END);
            ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);

            TargetVehicle.RemovePattern(this);
            // Stores scaled game time on the target once this pattern has been removed from it.
            TargetVehicle.m_ItemLastTimeAffected = Time.time;
        }

        DetachTargetVehicle( this.gameObject );
        GameObject.Destroy(this.gameObject);

        yield return new WaitForFixedUpdate();
    }
}
