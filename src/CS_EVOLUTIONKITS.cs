/// <summary>
/// Numbered from 0, making END 6, the count of members listed before it.
/// </summary>
public enum CS_EVOLUTIONKITS
{
	i_index, 
	s_Name, 
	s_Icon, 
	i_PartsType, 
	i_ElementType, 
	i_Class, 
	END
}
