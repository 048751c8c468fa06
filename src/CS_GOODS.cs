/// <summary>
/// Numbered from 0 in order, so END equals 5, the count of members before it.
/// </summary>
public enum CS_GOODS
{
	i_GoodsID, 
	s_Name, 
	s_Icon, 
	i_GoodsType, 
	i_Quantity, 
	END
}
