/*
 * A zone that makes the local simulated player's vehicle bumpy and slows it down while inside.
 * Entry starts the bump effect and an open-ended slowdown and records the zone in the shared
 * trigger table. Exit ends both only when the vehicle has left its last zone of this type. Base
 * effects play only when the start or end step succeeds.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerBumpyAndSlowDownArea")]
public class ZpTriggerBumpyAndSlowDownArea : ZpTrigger
{
    /// <summary>
    /// Passed first to CreateSlowDownParameter with m_SlowDownPerSec and m_MinSlowDownSpeed; their
    /// meaning is set by that method.
    /// </summary>
    public float m_SlowDownPercent = 0.5f;
    public float m_SlowDownPerSec = 100;
    public float m_MinSlowDownSpeed = 5;

    private void Awake()
    {
        // Set in Awake so the type is in place before any enter records this zone under it.
        m_TriggerType   = ZpTrigger.TriggerType.TRIGGER_BUMPY_AND_SLOWDOW_AREA;
    }

    private bool OnStartBumpyAndSlowDownAreaEffect (Collider InOther)
    {
        bool result = ((InOther.attachedRigidbody != null) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject));
        // Vehicles with physics disabled are ignored both on entry and exit.
        if (result && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
        {
            ZpVehicleBase vb = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            if (vb)
            {
                vb.OnTriggerBumpyAreaEffect(true);

                // The third argument is positive infinity; the slowdown is ended by CancelSlowDown
                // on exit, not by this parameter.
                ZpTriggerSlowDown.Parameter para = ZpTriggerSlowDown.CreateSlowDownParameter(m_SlowDownPercent, m_SlowDownPerSec, float.PositiveInfinity, m_MinSlowDownSpeed);

                // Each entry restarts the slowdown, even when the vehicle is already inside
                // another zone of this type.
                vb.StartSlowDown(para, true);
                AddTrigger(vb, this);

                return true;
            }
        }
        return false;
    }

    bool OnEndBumpyAndSlowDownAreaEffect (Collider InOther)
    {
        bool result = ((InOther.attachedRigidbody != null) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject));
        if (result && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
        {
            ZpVehicleBase vb = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            // With overlapping zones A and B, leaving A returns false and keeps the effect;
            // leaving B, the last one, cancels it.
            if (vb && RemoveTrigger(vb, this))
            {
                vb.OnTriggerBumpyAreaEffect(false);
                vb.CancelSlowDown();
                return true;
            }
        }
        return false;
    }

    public void OnTriggerEnter(Collider InOther)
    {
        if (OnStartBumpyAndSlowDownAreaEffect(InOther))
            base.OnTriggerEnter(InOther);
    }

    public void OnTriggerExit(Collider InOther)
    {
        if (OnEndBumpyAndSlowDownAreaEffect(InOther))
            base.OnTriggerExit(InOther);
    }

    /// <summary>
    /// Solid colliders get the same start and end handling as triggers, through the collider in the
    /// collision data.
    /// </summary>
    public void OnCollisionEnter(Collision InCollisionInfo)
    {

        if (OnStartBumpyAndSlowDownAreaEffect(InCollisionInfo.collider))
            base.OnCollisionEnter(InCollisionInfo); 
    }

    public void OnCollisionExit(Collision InCollisionInfo)
    {
        if (OnEndBumpyAndSlowDownAreaEffect(InCollisionInfo.collider))
            base.OnCollisionExit(InCollisionInfo);
    }
}
