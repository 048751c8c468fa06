/// <summary>
/// Members count up from 0, so END is 11, the number of members preceding it.
/// </summary>
public enum CS_CHARACTERSKILL
{
	i_Index, 
	s_Faceicon, 
	i_AvartarType, 
	i_Maxlevel, 
	i_MaxspeedBonus, 
	i_UpgradeMaxSpeedPerLevel, 
	i_AccelBonus, 
	i_UpgradeAccelPerLevel, 
	i_TurboBonus, 
	i_UpgradeTurboPerLevel, 
	i_UpgradePrice, 
	END
}
