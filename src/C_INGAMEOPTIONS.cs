/// <summary>
/// Members count up from 0, so END is 3, the number of members before it.
/// </summary>
public enum C_INGAMEOPTIONS
{
	i_OptionIndex, 
	s_OptionName, 
	i_UseOption, 
	END
}
