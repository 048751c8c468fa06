/// <summary>
/// Members count from 0, giving END the value 7, the number of entries before it.
/// </summary>
public enum CS_COUPON
{
	i_Index, 
	s_Form, 
	s_Type, 
	i_ItemID, 
	i_Qty, 
	s_Icon, 
	s_Name, 
	END
}
