using UnityEngine;

/// <summary>
/// Wait room version of the gold label. Its slide offset is shared with ZpGUIEventExpWaitRoom.
/// </summary>
public class ZpGUIEventGoldWaitRoom : MonoBehaviour
{
    public static Vector3 ms_TargetPosAdd = Vector3.zero;
}
