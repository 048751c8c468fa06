/// <summary>
/// Members count up from 0, so END is 7, the number of entries ahead of it.
/// </summary>
public enum CS_GAUGEITEMLIST
{
	i_Index, 
	s_ShopItemName, 
	s_Description, 
	s_Icon, 
	s_ItemType, 
	i_Percent, 
	i_GaugeGetRate, 
	END
}
