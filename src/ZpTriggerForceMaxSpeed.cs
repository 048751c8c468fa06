/*
 * A zone that caps the local simulated player's vehicle speed while it is inside. Entry sets the
 * vehicle's forced-speed flags and m_fForcedMaxSpeed, then records the zone in the shared trigger
 * table. Exit clears them only when the vehicle leaves its last zone of this type. No base class
 * effects are played.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerForceMaxSpeed")]
public class ZpTriggerForceMaxSpeed : ZpTrigger
{
    public float m_ForcedMaxSpeed = 100f;

    private void Awake()
    {
        // Set in Awake so AddTrigger files this zone under the forced-speed type.
        m_TriggerType = ZpTrigger.TriggerType.TRIGGER_FORCE_MAXSPEED;
    }

    private bool OnStartForceMaxSpeed (Collider InOther)
    {
        bool result = ((InOther.attachedRigidbody != null) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject));
        if (result && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
        {
            ZpVehicleBase vb = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            if(vb)
            {
                vb.m_bOnForcedMaxSpeedTrigger = true;
                vb.m_bOnForcedMaxSpeedZone = true;
                // The most recently entered zone's speed wins. Example: enter A (100), then B
                // (80), and the limit is 80; leaving A keeps the flags and 80; leaving B resets
                // them.
                vb.m_fForcedMaxSpeed = this.m_ForcedMaxSpeed;
                AddTrigger(vb, this);

                return true;
            }
        }
        return false;
    }

    bool OnEndForceMaxSpeed(Collider InOther)
    {
        bool result = ((InOther.attachedRigidbody != null) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject));
        if (result && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
        {
            ZpVehicleBase vb = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            if (vb && RemoveTrigger(vb, this))
            {
                vb.m_bOnForcedMaxSpeedTrigger = false;
                vb.m_bOnForcedMaxSpeedZone = false;
                // Zero goes with both flags being false after the vehicle's last zone of this type
                // is left.
                vb.m_fForcedMaxSpeed = 0f;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hides the base handler and does not call it, so m_Timing and the effect components set on
    /// this object are never used.
    /// </summary>
    public void OnTriggerEnter(Collider InOther)
    {
        OnStartForceMaxSpeed(InOther);
    }

    public void OnTriggerExit(Collider InOther)
    {
        OnEndForceMaxSpeed(InOther);
    }

    public void OnCollisionEnter(Collision InCollisionInfo)
    {

        OnStartForceMaxSpeed(InCollisionInfo.collider);
    }

    public void OnCollisionExit(Collision InCollisionInfo)
    {
        OnEndForceMaxSpeed(InCollisionInfo.collider);
    }
}
