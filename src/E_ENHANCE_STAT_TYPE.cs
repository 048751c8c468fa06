/// <summary>
/// Implicit values: eSTAT_SPEED is 0, eSTAT_ACCEL is 1, eSTAT_TURBO is 2.
/// </summary>
public enum E_ENHANCE_STAT_TYPE
{
	eSTAT_SPEED,
	eSTAT_ACCEL,
	eSTAT_TURBO
}
