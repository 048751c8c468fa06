/// <summary>
/// Names of ZpNetwork's connection states as the menus read them.
/// </summary>
public class ZpNetworkManager
{
	public class NetState
	{
		/// <summary>
		/// Connected and in the lobby, where the mail box and the friend list may open.
		/// </summary>
		public const NET_STATE ACTIVE = NET_STATE.LOBBY;

		/// <summary>
		/// Not connected yet: the state ZpNetwork starts in.
		/// </summary>
		public const NET_STATE STATE_OFFLINE = NET_STATE.END;
	}
}
