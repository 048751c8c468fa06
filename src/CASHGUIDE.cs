/// <summary>
/// Values run from NONE as 0 up to MAX as 5, one past SKILL.
/// </summary>
public enum CASHGUIDE
{
	NONE = 0, 
	START, 
	GACHA, 
	UPGRADE, 
	SKILL, 
	MAX
}
