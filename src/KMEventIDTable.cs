/// <summary>
/// Event names that the player data broadcasts through ZpEventListener by the member's name.
/// </summary>
public enum KMEventIDTable
{
	OnRefreshMagicPoint,
}
