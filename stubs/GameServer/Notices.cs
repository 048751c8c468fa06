// Stand-in for the game's server: what it tells by itself when the player data says so. An account
// that is leaving (the platform login's retCode LOGIN_WILL_LEAVE in the data) logs in once this
// connection has asked to restore it; a player of the first season (a PacketCSNtSeason1User
// section) is told so after the game-server login; an announcement (a PacketCSNtAnnouncement
// section) is told when the lobby asks for new requests, and so is, once, a friend's invitation to
// a room (a PacketCSSnInviteFriendInGameRoom section: the friend, the room, its channel).
using System.Collections.Generic;
using AldaRo;

namespace GameServer
{
	public sealed partial class Responder
	{
		private bool m_restored;
		private bool m_invited;

		private void Tell(C2SPacketEnum requestCode, object reply, List<KeyValuePair<int, object>> after)
		{
			if (requestCode == C2SPacketEnum.CMD_PacketCSRqRestoreAccount)
				m_restored = true;
			else if (requestCode == C2SPacketEnum.CMD_PacketCSRqLoginKakaoGuest && m_restored)
				SetRetCode(reply, ClientErrorMessage.ERROR_NORMAL);
			else if (requestCode == C2SPacketEnum.CMD_PacketCSRqLoginGameServer && m_player.Data.Apply(new PacketCSNtSeason1User()))
				Add(after, C2SPacketEnum.CMD_PacketCSNtSeason1User, null);
			else if (requestCode == C2SPacketEnum.CMD_PacketCSRqNewRequestCheck)
			{
				if (m_player.Data.Apply(new PacketCSNtAnnouncement()))
					Add(after, C2SPacketEnum.CMD_PacketCSNtAnnouncement, null);
				if (!m_invited && m_player.Data.Apply(new PacketCSSnInviteFriendInGameRoom()))
				{
					m_invited = true;
					Add(after, C2SPacketEnum.CMD_PacketCSSnInviteFriendInGameRoom, null);
				}
			}
		}
	}
}
