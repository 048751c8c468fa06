/// <summary>
/// The one room invite or room move being handled. While one is stored, new invites are dropped
/// (OnInvitingState); EndInvitingState forgets it. The server fields say where the client
/// reconnects to join the room.
/// </summary>
public class ZpInviteGameInfo
{
	static ZpInviteGameInfo ms_InviteInfo = null;

	public bool		is_invite;
	public long		m_FriendUserUID;
	public ulong	m_RoomID;
	public int		m_ChannelID;
	public string	m_FromUserName;
	public int		m_ProfileIndex;
	public string	m_ProfileURL;
	public string	m_ServerIP;
	public int		m_ServerPort;
	public long		m_MoveingTicket;
	public ulong	m_ChannelUID;

	public static implicit operator bool(ZpInviteGameInfo InInfo)
	{
		return InInfo != null;
	}

	public static bool OnInvitingState()
	{
		return ms_InviteInfo != null;
	}

	public static void SetInviteInfo(ZpInviteGameInfo InInfo)
	{
		ms_InviteInfo = InInfo;
	}

	public static ZpInviteGameInfo GetInviteInfo()
	{
		return ms_InviteInfo;
	}

	public static void EndInvitingState()
	{
		ms_InviteInfo = null;
	}
}
