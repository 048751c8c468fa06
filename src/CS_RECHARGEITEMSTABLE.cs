/// <summary>
/// Members count from 0, so END equals 4, the number of members ahead of it.
/// </summary>
public enum CS_RECHARGEITEMSTABLE
{
	i_Index, 
	s_Icon, 
	s_Name, 
	s_Description, 
	END
}
