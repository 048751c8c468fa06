/// <summary>
/// Numbered from 0, so END equals 3, the count of members ahead of it.
/// </summary>
public enum CS_CHANNELDROPINFO
{
	chnanel_name, 
	i_index, 
	chance_id, 
	END
}
