/// <summary>
/// Members run from 0, which makes END 9, the number of members ahead of it.
/// </summary>
public enum CS_COSTUME
{
	i_Index, 
	i_AvartarType, 
	s_Name, 
	s_Description, 
	s_Icon, 
	i_Voicetype, 
	i_Illustrated, 
	s_Theme, 
	i_RareFlag, 
	END
}
