/// <summary>
/// The six i_Default members sit at 4 through 9, and END is 11.
/// </summary>
public enum CS_DEFAULTCHARACTER
{
	i_Index, 
	s_Name, 
	s_Description, 
	i_AvartarType, 
	i_DefaultHair, 
	i_DefaultHat, 
	i_DefaultTop, 
	i_DefaultPants, 
	i_DefaultGloves, 
	i_DefaultShoes, 
	i_CharReqLv, 
	END
}
