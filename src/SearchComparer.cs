using UnityEngine;
using System.Collections;

/// <summary>
/// Search comparer.
/// </summary>
public class SearchComparer:IComparer
{
    /// <summary>
    /// The forward (local coordinates)
    /// </summary>
    private Vector3 m_LocalForward;

    /// <summary>
    /// The position (local coordinates)
    /// </summary>
    private Vector3 m_LocalPosition;

    /// <summary>
    /// Constructor
    /// </summary>
    public SearchComparer (Vector3 InForward, Vector3 InPosition)
    {
        m_LocalForward = InForward;
        m_LocalPosition = InPosition;
    }

    /// <summary>
    /// The angle and distance observer.
    /// </summary>
    int IComparer.Compare (object x, object y)
    {
        float Ax, Ay;
        float Ax_dis, Ay_dis;
        ZpVehicleBase Ambx = x as ZpVehicleBase;
        ZpVehicleBase Amby = y as ZpVehicleBase;
        Ax = Vector3.Angle (m_LocalForward, Ambx.transform.position - m_LocalPosition);
        Ay = Vector3.Angle (m_LocalForward, Amby.transform.position - m_LocalPosition);
        Ax_dis = Vector3.Distance (Ambx.transform.position, m_LocalPosition);
        Ay_dis = Vector3.Distance (Amby.transform.position, m_LocalPosition);
        // Distance times sin(angle) is the offset from the forward line. For example, 10 units
        // away at 30 degrees gives 5.
        Ax_dis *= Mathf.Sin (Mathf.Deg2Rad * Ax);
        Ay_dis *= Mathf.Sin (Mathf.Deg2Rad * Ay);

        // Never returns 0, so equal offsets sort as greater. Since sin(150°) equals sin(30°), a
        // rival behind ties with one ahead.
        return (Ax_dis < Ay_dis) ? -1 : 1;
    }
}
