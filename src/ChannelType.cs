/// <summary>
/// Values run from NONE as 0 through PRO as 3, and MAX is 4.
/// </summary>
public enum ChannelType
{
	NONE, 
	DUMMY, 
	ROOKIE, 
	PRO, 
	MAX
}
