/// <summary>
/// Members count up from 0, so END is 6, the number of members before it.
/// </summary>
public enum CS_ACTIVEITEMLIST
{
	i_Index, 
	s_ShopItemName, 
	s_Description, 
	s_Icon, 
	s_ItemType, 
	i_UpgradeFlag, 
	END
}
