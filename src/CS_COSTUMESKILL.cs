/// <summary>
/// Numbered from 0, so END equals 7, the count of the members listed before it.
/// </summary>
public enum CS_COSTUMESKILL
{
	i_Index, 
	i_AvartarType, 
	i_RaraBonus, 
	i_PointBonus, 
	i_AffectID1, 
	i_AffectID2, 
	i_AffectID3, 
	END
}
