// Stand-in for the game's server: what it tells by itself when the player data says so. An account
// that is leaving (the platform login's retCode LOGIN_WILL_LEAVE in the data) logs in once the run
// has asked to restore it; a player of the first season (a PacketCSNtSeason1User
// section) is told so after the game-server login; an announcement (a PacketCSNtAnnouncement
// section) is told when the lobby asks for new requests, and so is, once, a friend's invitation to
// a room (a PacketCSSnInviteFriendInGameRoom section: the friend, the room, its channel). The
// notices that the lobby's pop-up queue reads at its start (a VIP grade change, the season move's
// rewards, the day's missions done, the smart pop-up's offer) are told once after the login's social
// info (which they change) when the data has
// their section, and the lobby's own (a league class change, an achievement done, a friend passed in
// the item ranking, the play event's goals and the player's progress) once when the lobby asks for
// new requests; once a run (PlayerRun.cs), whatever its connections. What a notice tells becomes
// the run's: the VIP grade, the league's class and tier, the item ranking's rows, the season move's
// stars and rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRo;

namespace GameServer
{
	public sealed partial class Responder
	{
		private static readonly C2SPacketEnum[] LOGIN_NOTICES =
		{
			C2SPacketEnum.CMD_PacketNtVIPInfo, C2SPacketEnum.CMD_PacketCSNtMoveRewardInfo, C2SPacketEnum.CMD_PacketCSNtCompleteDailyMission,
			C2SPacketEnum.CMD_PacketCSNtSmartPopupInfo,
		};

		private static readonly C2SPacketEnum[] LOBBY_NOTICES =
		{
			C2SPacketEnum.CMD_PacketCSNtChangeLeagueInfo, C2SPacketEnum.CMD_PacketCSNtAchievementSuccess, C2SPacketEnum.CMD_PacketCSNtChangeFriendSocialItemRank,
			C2SPacketEnum.CMD_PacketNtGuerrillaEventInfo, C2SPacketEnum.CMD_PacketNtUpdateGuerrillaUserData,
		};

		private void Tell(C2SPacketEnum requestCode, object reply, List<KeyValuePair<int, object>> after)
		{
			if (requestCode == C2SPacketEnum.CMD_PacketCSRqRestoreAccount)
				m_player.Restored = true;
			else if (requestCode == C2SPacketEnum.CMD_PacketCSRqLoginKakaoGuest && m_player.Restored)
				SetRetCode(reply, ClientErrorMessage.ERROR_NORMAL);
			else if (requestCode == C2SPacketEnum.CMD_PacketCSRqLoginGameServer && m_player.Data.Apply(new PacketCSNtSeason1User()))
				Add(after, C2SPacketEnum.CMD_PacketCSNtSeason1User, null);
			else if (requestCode == C2SPacketEnum.CMD_PacketCSRqUserSocialInfo)
				TellOnce(LOGIN_NOTICES, after);
			else if (requestCode == C2SPacketEnum.CMD_PacketCSRqNewRequestCheck)
			{
				if (m_player.Data.Apply(new PacketCSNtAnnouncement()))
					Add(after, C2SPacketEnum.CMD_PacketCSNtAnnouncement, null);
				TellOnce(LOBBY_NOTICES, after);
				if (!m_player.Invited && m_player.Data.Apply(new PacketCSSnInviteFriendInGameRoom()))
				{
					m_player.Invited = true;
					Add(after, C2SPacketEnum.CMD_PacketCSSnInviteFriendInGameRoom, null);
				}
			}
		}

		// What the notice tells becomes the run's.
		private void Adopt(object notice, List<KeyValuePair<int, object>> after)
		{
			if (notice is PacketNtVIPInfo)
			{
				m_player.VipGrade = ((PacketNtVIPInfo)notice).VIPGrade;
				m_player.VipPoint = ((PacketNtVIPInfo)notice).VIPPoint;
			}
			else if (notice is PacketCSNtChangeLeagueInfo)
			{
				PacketCSNtChangeLeagueInfo change = (PacketCSNtChangeLeagueInfo)notice;
				KMLeagueInfo league = change.GameMode == (byte)SolleNixMode.LEAGUE_SPEED ? m_player.League.SpeedLeagueInfo : m_player.League.ItemLeagueInfo;
				league.CurrentClass = change.ChangeClass;
				league.CurrentTier = change.ChangeTier;
			}
			else if (notice is PacketCSNtChangeFriendSocialItemRank)
			{
				// The player's row and the friend's take their new rank and wins.
				PacketCSNtChangeFriendSocialItemRank change = (PacketCSNtChangeFriendSocialItemRank)notice;
				List<SocialItemRank> rows = new List<SocialItemRank>(m_player.ItemRank.ItemRankList ?? new SocialItemRank[0]);
				foreach (SocialChangeItemRank rank in new[] { change.UserRank, change.FriendRank })
				{
					SocialItemRank row = rows.Find(held => held.UserUID == rank.UserUID);
					if (row == null)
						rows.Add(row = new SocialItemRank { UserUID = rank.UserUID });
					row.WinCount = rank.WinCount;
					row.Ranking = rank.Ranking;
				}
				m_player.ItemRank.ItemRankList = rows.OrderBy(row => row.Ranking).ToArray();
				m_player.ItemRank.UIInfo.UserRank = change.UserRank.Ranking;
			}
			else if (notice is PacketCSNtMoveRewardInfo)
			{
				m_player.Add(KMGoodsType.CASH, ((PacketCSNtMoveRewardInfo)notice).StarAmount);
				foreach (int reward in ((PacketCSNtMoveRewardInfo)notice).RewardIDArray)
					Rewards(reward).ForEach(card => Give(card, after));
			}
		}

		// Each notice whose packet the data file has a section for, once a run.
		private void TellOnce(C2SPacketEnum[] notices, List<KeyValuePair<int, object>> after)
		{
			foreach (C2SPacketEnum notice in notices)
			{
				Type packet = typeof(C2SPacketDecoder).GetMethod("Decode" + notice.ToString().Substring("CMD_".Length)).ReturnType;
				if (!m_player.Told.Contains(notice) && m_player.Data.Apply(Activator.CreateInstance(packet)))
				{
					m_player.Told.Add(notice);
					Adopt(Add(after, notice, null), after);
				}
			}
		}
	}
}
