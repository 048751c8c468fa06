/// <summary>
/// Numbered from 0: i_Index 0, s_Name 1, s_Icon 2, and END 3.
/// </summary>
public enum C_SPECIALITEM
{
	i_Index, 
	s_Name, 
	s_Icon, 
	END
}
