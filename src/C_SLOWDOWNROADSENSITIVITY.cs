/// <summary>
/// Members run from 0 in order, so END equals 4, the count before it.
/// </summary>
public enum C_SLOWDOWNROADSENSITIVITY
{
	i_IndexLevel, 
	f_DecreasePercent, 
	f_DecreasePerHour, 
	f_MinSlowDownSpeed, 
	END
}
