/*
 * Cancels shortcut-road entry for a colliding vehicle whose player type is listed in
 * m_arrayCloseTarget, marking it as calculated and not entering. A null or empty list turns the
 * component off, and matching stops at the first listed type equal to the vehicle's.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/ZpShortcutRoad_ForceClose")]
public class ZpShortcutRoad_ForcedClose : MonoBehaviour
{
    /// <summary>
    /// Defaults to AI and remote players, so vehicles of any other player type pass through
    /// unaffected unless their type is added.
    /// </summary>
    public BMPlayerType[] m_arrayCloseTarget = new BMPlayerType[]
    {
        BMPlayerType.AI,
        BMPlayerType.REMOTE
    };

    private void OnCollisionEnter(Collision _collision)
    {
        if (this.m_arrayCloseTarget == null || this.m_arrayCloseTarget.Length <= 0)
        {
            return;
        }
        ZpVehicleBase vehicleScript = ZpGameGlobals.GetVehicleScript(_collision.gameObject);
        if (vehicleScript == null)
        {
            return;
        }
        bool closedForVehicle = false;
        for (int i = 0; i < this.m_arrayCloseTarget.Length; i++)
        {
            if (this.m_arrayCloseTarget[i] == vehicleScript.m_PlayerType)
            {
                vehicleScript.m_IsCalculatedEnterShortcutRoad = true;
                vehicleScript.m_IsEnterShortcutRoad = false;
                closedForVehicle = true;
                break;
            }
        }
    }
}
