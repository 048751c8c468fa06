/// <summary>
/// USERID is 0 and TOKEN is 1, so COUNT equals 2, the number before it.
/// </summary>
public enum ChannelAccountInfo
{
	USERID, 
	TOKEN, 
	COUNT
}
