/// <summary>
/// Members run from 0 in order, so END equals 5, the count before it.
/// </summary>
public enum C_CONTROLSENSITIVITY
{
	i_Sensitivity, 
	f_CameraFollowRatio, 
	f_TargetAngleOfBody, 
	f_TimeToTargetAngle, 
	f_AngleMultiplier, 
	END
}
