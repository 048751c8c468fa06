// Stand-in for the game's server: the league's lists. Its racers are the player (the class, tier
// and points of each mode of the run's league, as its notices change it) and the data file's other racers
// (LeagueRacers: each one's row and its league in each mode). A list is the racers of the mode,
// class and tier that the request asks for, by their points, highest first; asked for the highest
// (KMLeagueClass.MAX), it is the highest class and tier that a racer of the mode holds.
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRo;

namespace GameServer
{
	// The data file's section of the league's other racers.
	public sealed class LeagueRacers
	{
		public LeagueRacer[] Racers;
	}

	// A racer: its row of the lists and its league in each mode.
	public sealed class LeagueRacer : KMListLeagueInfo
	{
		public KMLeagueInfo ItemLeagueInfo;
		public KMLeagueInfo SpeedLeagueInfo;

		public KMLeagueInfo League(byte gameMode)
		{
			return gameMode == (byte)SolleNixMode.LEAGUE_SPEED ? SpeedLeagueInfo : ItemLeagueInfo;
		}
	}

	public sealed partial class Responder
	{
		// The rows of the mode, class and tier asked for, with the class and tier they are of.
		private void ListLeague(PacketCSRqLeagueUserList request, PacketCSRsLeagueUserList reply)
		{
			List<LeagueRacer> racers = Racers().FindAll(racer => racer.League(request.GameMode) != null && racer.League(request.GameMode).CurrentClass != 0);
			reply.LeagueClass = request.RequestClass;
			reply.LeagueTier = request.RequestTier;
			if (request.RequestClass == (byte)KMLeagueClass.MAX && racers.Count > 0)
			{
				KMLeagueInfo top = racers.Select(racer => racer.League(request.GameMode)).OrderByDescending(league => league.CurrentClass).ThenBy(league => league.CurrentTier).First();
				reply.LeagueClass = top.CurrentClass;
				reply.LeagueTier = top.CurrentTier;
			}
			reply.UserList = racers.Select(racer => new { racer, league = racer.League(request.GameMode) })
				.Where(entry => entry.league.CurrentClass == reply.LeagueClass && entry.league.CurrentTier == reply.LeagueTier)
				.OrderByDescending(entry => entry.league.RatingPoint)
				.Select(entry => new KMListLeagueInfo { UserUID = entry.racer.UserUID, NickName = entry.racer.NickName, Level = entry.racer.Level, RatingPoint = entry.league.RatingPoint })
				.ToArray();
			Fill(reply, null, 0);
		}

		// The data file's racers and the player.
		private List<LeagueRacer> Racers()
		{
			List<LeagueRacer> racers = new List<LeagueRacer>(m_player.Data.Read<LeagueRacers>().Racers ?? new LeagueRacer[0]);
			PacketCSRsMyLeagueInfo mine = m_player.League;
			racers.Add(new LeagueRacer
			{
				UserUID = m_player.Data.Read<PacketCSRsLoginGameServer>().userUid, NickName = m_player.Nickname, Level = m_player.User.level,
				ItemLeagueInfo = mine.ItemLeagueInfo, SpeedLeagueInfo = mine.SpeedLeagueInfo,
			});
			return racers;
		}
	}
}
