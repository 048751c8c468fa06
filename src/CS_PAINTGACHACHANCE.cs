/// <summary>
/// Numbered from 0, so END is 6, matching the count of members preceding it.
/// </summary>
public enum CS_PAINTGACHACHANCE
{
	i_GachaIndex, 
	i_PaintID, 
	s_Name, 
	i_GoodsType, 
	BillPhase01, 
	LowSilverRate, 
	END
}
