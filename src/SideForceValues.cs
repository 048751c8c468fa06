/*
 * Holds tuning tables for sideways tire force, each a three-entry float array, so one index from 0
 * to 2 selects a matching value from every table.
 */
using UnityEngine;

public class SideForceValues
{
    public float[] fStiffness = new float[] { 7000.0f, 5000.0f, 4500.0f };              // 포르쉐 일때 스티프니스..
    /// <summary>
    /// At every index the drifting stiffness is exactly double the normal one (7000 to 14000),
    /// while the drifting clamp values below sit far under the normal clamp.
    /// </summary>
    public float[] fStiffnessWhileDrifting = new float[] { 14000.0f, 10000.0f, 9000.0f };
    public float[] fMultiflyWhenDirChanged = new float[] { 1.0f, 1.1f, 1.15f }; // 방향바꿀때 포스 멀티
    public float[] fDelayTime = new float[] { 0.2f, 0.3f, 0.35f };              // 방향바뀌고 나서 딜레이타임
    public float[] fClampForce = new float[] { 3500.0f, 5000.0f, 6000.0f };
    public float[] fClampForceWhileDrifting = new float[] { 500.0f, 700.0f, 800.0f };
    public float[] fSideForceMultifly = new float[] { 1.15f, 1.25f, 1.3f };
    public float[] fRerutnTime = new float[] { 1.5f, 2.0f, 2.5f };
}
