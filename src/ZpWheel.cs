using UnityEngine;

/// <summary>
/// Wheel struct.
/// </summary>
[RequireComponent (typeof(Rigidbody))]
public class ZpWheel
{
    /// <summary>
    /// The wheel graphic.
    /// </summary>
    public Transform m_WheelGraphic;
    /// <summary>
    /// Fields are filled in from outside, because this class sets nothing except m_LastSkidmark's
    /// starting value of -1.
    /// </summary>
    public Transform m_TireGraphic;

    /// <summary>
    /// The wheel collider.
    /// </summary>
    public WheelCollider m_Collider;

    /// <summary>
    /// The radius of the wheel.
    /// </summary>
    public float m_WheelRadius;

    /// <summary>
    /// The current suspention.
    /// </summary>
    public float m_CurrentSuspention;

    /// <summary>
    /// Speed of the wheel on the ground.
    /// </summary>
    public Vector3 m_GroundSpeed;

    /// <summary>
    /// The skidmark time.
    /// </summary>
    public float m_SkidmarkTime;

    /// <summary>
    /// The mark intensity.
    /// </summary>
    public float m_MarkIntensity;

    /// <summary>
    /// The last skidmark.
    /// </summary>
    public int m_LastSkidmark = -1;
}
