/// <summary>
/// Members take implicit values from 0 in the order written, so i_KeyIndex is 0, i_Index is 1 and
/// END is 30, equal to the number of members before it.
/// </summary>
public enum CS_CARPARTS
{
	i_KeyIndex, 
	i_Index, 
	s_Name, 
	s_Description, 
	s_Icon, 
	i_PartsType, 
	i_SetID, 
	i_MaxSpeed, 
	i_Acceleration, 
	i_Turbo, 
	i_Handling, 
	i_Class, 
	i_ReqLv, 
	i_UniqueType, 
	i_MaxAffect, 
	i_AffectID1, 
	i_AffectID2, 
	i_AffectID3, 
	i_Decompose, 
	i_RareFlag, 
	i_AffectFlag, 
	i_StatType, 
	i_Illustrated, 
	i_ItemGetPosition, 
	i_CarPartsType, 
	i_FreeDrift, 
	i_PartsExp, 
	i_SellType, 
	i_MaterialIndex, 
	i_possibleGachaPaint, 
	END
}
