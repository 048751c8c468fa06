/// <summary>
/// Numbered from 0, so the eight f_ members take 1 through 8 and END is 9.
/// </summary>
public enum C_SLIPSENSITIVITY
{
	i_IndexLevel, 
	f_SlipStiffness, 
	f_DriftSlipStiffness, 
	f_MulSideForce, 
	f_MulSideForceDirChanged, 
	f_DelayTime, 
	f_TimeToReturnZero, 
	f_ClampForce, 
	f_DriftSideForce, 
	END
}
