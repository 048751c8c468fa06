/// <summary>
/// Members count up from 0, so END is 3, the number of members ahead of it.
/// </summary>
public enum C_WAITINGROOMMATCHINGBUTTON
{
	i_IndexLevel, 
	s_type, 
	i_bool, 
	END
}
