/*
 * When a vehicle flagged as entering the shortcut road collides with this object, ends that entry
 * through ZpGameGlobals.m_ScriptWPM and marks the entry as already calculated.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/ZpShortcutRoad_CheckEnterFailded")]
public class ZpShortcutRoad_CheckEnterFailed : MonoBehaviour
{
    private void OnCollisionEnter(Collision _collision)
    {
        ZpVehicleBase vehicleScript = ZpGameGlobals.GetVehicleScript(_collision.gameObject);
        if (vehicleScript == null)
        {
            return;
        }
        if (vehicleScript.m_IsEnterShortcutRoad)
        {
            ZpGameGlobals.m_ScriptWPM.EndEnterInShortcutRoad(vehicleScript);
            vehicleScript.m_IsCalculatedEnterShortcutRoad = true;
        }
    }
}
