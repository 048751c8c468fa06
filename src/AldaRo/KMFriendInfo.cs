namespace AldaRo
{
	/// <summary>
	/// A friend kept by name in the player data's KMFriends table. Nothing fills or reads its
	/// fields yet, so it has none.
	/// </summary>
	public class KMFriendInfo
	{
	}
}
