/// <summary>
/// Four parallel eleven-entry tables indexed 0 to 10. From index 0 to 10, the camera follow ratio
/// falls from 0.13 to 0.08 and the body target angle rises from 30 to 50. The time to reach that
/// angle falls from 0.315 to 0.285, and the angle multiplier rises from 0.75 to 1.25, reaching 1.0
/// at index 5.
/// </summary>
public class ZpControlSensitivity
{
    public float[] m_fRaceCameraFollowRatio = new float[11]
    {
        0.13f,
        0.125f,
        0.12f,
        0.115f,
        0.110f,
        0.105f,
        0.100f,
        0.095f,
        0.09f,
        0.085f,
        0.08f
    };

    public float[] m_fTargetAngleOfBody = new float[11]
    {
        30.0f,
        32.0f,
        34.0f,
        36.0f,
        38.0f,
        40.0f,
        42.0f,
        44.0f,
        46.0f,
        48.0f,
        50.0f
    };

    public float[] m_fTimeToTargetAngle = new float[11]
    {
        0.315f,
        0.312f,
        0.309f,
        0.306f,
        0.303f,
        0.30f,
        0.297f,
        0.294f,
        0.291f,
        0.288f,
        0.285f
    };

    public float[] m_fAngleMultiplier = new float[11]
    {
        0.75f,
        0.8f,
        0.85f,
        0.9f,
        0.95f,
        1.0f,
        1.05f,
        1.1f,
        1.15f,
        1.2f,
        1.25f
    };
}
