using UnityEngine;

public class ZpRoadSteerHelp : MonoBehaviour
{
    public bool m_OnSteerHelp;

    /// <summary>
    /// Only AI vehicles take this collider's steer-help flag. Other vehicles and non-vehicle
    /// objects are ignored.
    /// </summary>
    public void OnCollisionEnter(Collision InCollisionInfo)
    {
        ZpVehicleBase component = InCollisionInfo.gameObject.GetComponent<ZpVehicleBase>();
        if (component == null)
        {
            return;
        }
        if (!component.IsPlayerTypeAI())
        {
            return;
        }
        component.m_OnSteerHelp = this.m_OnSteerHelp;
    }
}
