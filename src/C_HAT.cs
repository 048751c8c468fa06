/// <summary>
/// Numbered from 0: i_Index is 0, i_RequireHair is 1, and END is 2.
/// </summary>
public enum C_HAT
{
	i_Index, 
	i_RequireHair, 
	END
}
