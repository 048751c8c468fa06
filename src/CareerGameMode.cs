/// <summary>
/// ITEM starts at 1 and GRANDPRIX_ITEM jumps to 11, so END is 13, not a member count.
/// </summary>
public enum CareerGameMode
{
	ITEM = 1, 
	SPEED, 
	ITEMTEAM, 
	GRANDPRIX_ITEM = 11, 
	GRANDPRIX_SPEED, 
	END
}
