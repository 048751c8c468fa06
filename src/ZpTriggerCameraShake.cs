/*
 * Shakes the script camera with m_ShakeStr along m_ShakeDir when the local simulated player's
 * rigidbody enters this trigger.
 */
using UnityEngine;

public class ZpTriggerCameraShake : MonoBehaviour
{
    public Vector3 m_ShakeDir = new Vector3(0.0f, 1.0f, 0.0f);
    public float   m_ShakeStr = 2.0f;

    private void OnTriggerEnter(Collider InObject)
    {
        if ((InObject.attachedRigidbody != null) && ZpGameGlobals.IsLocalSimPlayerGameObject(InObject.attachedRigidbody.gameObject))
        {
            ZpGameGlobals.m_ScriptCamera.Shake(this.m_ShakeStr, this.m_ShakeDir, this.m_ShakeDir);
        }
    }
}
