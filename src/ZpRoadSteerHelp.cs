/*
 * When an AI-controlled vehicle collides with this object, copies this component's m_OnSteerHelp
 * flag onto the vehicle; other colliders and non-AI vehicles are ignored.
 */
using UnityEngine;

public class ZpRoadSteerHelp : MonoBehaviour
{
    public bool m_OnSteerHelp;

    public void OnCollisionEnter(Collision InCollisionInfo)
    {
        ZpVehicleBase vehicle = InCollisionInfo.gameObject.GetComponent<ZpVehicleBase>();
        if (vehicle == null)
        {
            return;
        }
        if (!vehicle.IsPlayerTypeAI())
        {
            return;
        }
        vehicle.m_OnSteerHelp = this.m_OnSteerHelp;
    }
}
