/*
 * On entry by the local simulated player's vehicle, any current auto-drive is cancelled. A new
 * CommandAutoDrive coroutine is then started on that vehicle, running from this trigger's position
 * and forward direction toward m_TargetTransform at m_Speed. Base effects are played afterwards,
 * still subject to m_OnlyLocal and m_Timing.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerAutoDrive")]
public class ZpTriggerAutoDrive : ZpTrigger
{
    public Transform m_TargetTransform;
    public float     m_Speed = 100;

    public class Parameter : Object
    {
        public float InSpeed;
        public Vector3 InStartDiretion;
        public Vector3 InStart;
        public Vector3 InTarget;
    }

    /// <summary>
    /// Hides the base handler; the base one runs only through the explicit call below.
    /// </summary>
    public void OnTriggerEnter(Collider InOther)
    {
        bool isLocalPlayer = (InOther.attachedRigidbody != null) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
        if (isLocalPlayer)
        {
            ZpVehicleBase vehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
            if (vehicleScript)
            {
                // Cancelling first keeps one auto-drive command running on the vehicle.
                vehicleScript.CancelAutoDrive();
                ZpTriggerAutoDrive.Parameter parameter = new ZpTriggerAutoDrive.Parameter();
                parameter.InSpeed = this.m_Speed;
                parameter.InStartDiretion = base.transform.forward;
                parameter.InStart = base.transform.position;
                // m_TargetTransform must be assigned, or this dereference fails before the
                // coroutine starts.
                parameter.InTarget = this.m_TargetTransform.position;
                vehicleScript.StartCoroutine("CommandAutoDrive", parameter);
                base.OnTriggerEnter(InOther);
            }
        }
    }
}
