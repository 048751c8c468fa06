/// <summary>
/// Backed by short: PLAYING is -1, WAITING follows as 0, and LOGOUT is short.MaxValue.
/// </summary>
public enum CLIENT_PLAYER_STATE : short
{
	PLAYING = -1, 
	WAITING, 
	LOGOUT = 32767
}
