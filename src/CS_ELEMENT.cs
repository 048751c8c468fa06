/// <summary>
/// Numbered from 0 in order, so END is 7, the number of members ahead of it.
/// </summary>
public enum CS_ELEMENT
{
	i_index, 
	s_Name, 
	s_Icon, 
	i_Selltype, 
	i_ElementType, 
	i_Class, 
	i_Lineup, 
	END
}
