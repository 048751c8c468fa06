/// <summary>
/// Numbered from 0, so the seven i_Override members are 1 through 7 and END is 8.
/// </summary>
public enum C_OVERRIDECHARACTER
{
	i_Index, 
	i_OverrideBone, 
	i_OverrideHair, 
	i_OverrideHat, 
	i_OverrideTop, 
	i_OverridePants, 
	i_OverrideGloves, 
	i_OverrideShoes, 
	END
}
