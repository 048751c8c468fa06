/// <summary>
/// Numbered from 0 in order, so END comes out as 8, the count before it.
/// </summary>
public enum CS_CONSUMEITEMS
{
	i_Index, 
	s_ShopItemName, 
	s_Description, 
	i_ItemPrice, 
	s_IconName, 
	s_Type, 
	f_Consumvalue1, 
	f_Consumvalue2, 
	END
}
