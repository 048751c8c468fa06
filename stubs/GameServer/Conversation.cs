// Stand-in for the game's server: the packets that follow a reply in the room, race, career and
// post conversations, as the client waits for them (ZpNetwork_ProcessItemsAndRooms.cs, ZpNetwork_Game.cs).
// The room is the one that the data file gives (PacketCSRsGameRoomInfo), in the mode that the
// request asks for; the race ends when the local player's lap time reaches the track's last lap,
// and its reward, as a career race's, joins the player's. The reward pick's cards are a career
// stage's drop rewards (cs_CareerDropReward), a channel's the data file's; the card that a pick
// takes joins the player's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AldaRo;

namespace GameServer
{
	public sealed partial class Responder
	{
		// The goods that an energy, gold or star post carries.
		private static readonly Dictionary<byte, KMGoodsType> POST_GOODS = new Dictionary<byte, KMGoodsType>
		{
			{ (byte)KMPostType.FLOWER, KMGoodsType.ENERGY }, { (byte)KMPostType.GOLD, KMGoodsType.GAMEMONEY }, { (byte)KMPostType.STAR, KMGoodsType.CASH },
		};

		private PacketCSRsGameRoomInfo m_room;
		private readonly List<SolleNixResult> m_finished = new List<SolleNixResult>();
		// The random consumables bought in the room.
		private int m_consumableDraws;
		// The local player's winning streak that the last race broke, which its guard can give back.
		private byte m_brokenStreak;
		// The career stage raced, the reward pick's cards in the order the picks take them, and the
		// cards picked that are not yet the player's.
		private short m_careerStage;
		private KMProductItem[] m_cards = new KMProductItem[0];
		private readonly List<KMProductItem> m_picked = new List<KMProductItem>();

		// The room entered in this connection, else the data file's.
		private PacketCSRsGameRoomInfo Room
		{
			get { return m_room ?? (PacketCSRsGameRoomInfo)Build(C2SPacketEnum.CMD_PacketCSRsGameRoomInfo, null); }
		}

		private void Converse(C2SPacketEnum requestCode, object request, object reply, List<KeyValuePair<int, object>> after)
		{
			switch (requestCode)
			{
			case C2SPacketEnum.CMD_PacketCSRqCreateGameRoom:
				EnterRoom(KMCreateMode.WITH_FRIEND, true, request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqQuickJoinGameRoom:
				EnterRoom(KMCreateMode.WITH_TOGETHER, false, request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqCreatePracticeGameRoom:
				EnterRoom(KMCreateMode.PRACTICE, true, request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqResponseInviteFriend:
				{
					// An invitation accepted enters the room it names, the file's, whose owner is the
					// inviting friend, in the room's mode and the invitation's channel.
					PacketCSRqResponseInviteFriend response = (PacketCSRqResponseInviteFriend)request;
					if (!response.IsAccept)
						break;
					PacketCSRsGameRoomInfo room = m_player.Data.Read<PacketCSRsGameRoomInfo>();
					KMPlayerInfo inviter = Array.Find(room.arrPlayerInfo ?? new KMPlayerInfo[0], player => player.UserUID == response.friendUID);
					if (inviter == null || (long)room.ulGameRoomUID != response.RoomID)
					{
						SetRetCode(reply, ClientErrorMessage.SOCIAL_INVITE_GAME_ROOM_JOIN_FAIL);
						break;
					}
					EnterRoom(KMCreateMode.WITH_FRIEND, false, request, after);
					m_room.byOwnerSlotID = inviter.slotId;
					m_room.byChannelType = (byte)m_player.Data.Read<PacketCSSnInviteFriendInGameRoom>().roomGroup;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSCnInviteFriendInGameRoom:
				JoinInvited(((PacketCSCnInviteFriendInGameRoom)request).friendUserUid, request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqRoomBan:
				Ban(((PacketCSRqRoomBan)request).slotId, request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqReadyGameRoom:
				((PacketCSSnChangeReadyState)Add(after, C2SPacketEnum.CMD_PacketCSSnChangeReadyState, request)).slotId = Room.byMySlotID;
				// A guest's ready is the last one that the room's owner waits for: the owner starts.
				if (Room.byOwnerSlotID != Room.byMySlotID && ((PacketCSRqReadyGameRoom)request).state == (byte)PlayerState.READY)
					StartGame(request, after);
				else
					TellStartEnabled(request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqChangeTrack:
				if (m_room != null)
					m_room.nTrackID = ((PacketCSRqChangeTrack)request).trackId;
				((PacketCSRsChangeTrack)reply).RecordArray = TimeAttackRecords(((PacketCSRqChangeTrack)request).trackId);
				break;
			case C2SPacketEnum.CMD_PacketCSRqTeamChange:
				ChangeTeam((PacketCSRsTeamChange)reply);
				break;
			case C2SPacketEnum.CMD_PacketCSRqStartGame:
				StartGame(request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqMultiLapTime:
				FinishLap((PacketCSRqMultiLapTime)request, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqWinningStreakGuardTicket:
				GuardStreak((PacketCSRsWinningStreakGuardTicket)reply);
				break;
			case C2SPacketEnum.CMD_PacketCSNtRewardDone:
			case C2SPacketEnum.CMD_PacketCSNtExitRace:
				((PacketCSNtMoveWaitRoom)reply).slotId = Room.byMySlotID;
				((PacketCSNtMoveWaitRoom)reply).isRewardDone = true;
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerRaceEnd:
				{
					// The stage played keeps the goals it completed, this race's with the earlier ones;
					// a race that completed one opens the next stage of the career table, if it is
					// not open yet. A race run to its end (a rank) earns the reward that the data
					// file gives, a retired one none.
					PacketCSRqCareerRaceEnd raceEnd = (PacketCSRqCareerRaceEnd)request;
					PacketCSRsCareerRaceEnd ended = (PacketCSRsCareerRaceEnd)reply;
					if (raceEnd.RaceRanking == 0)
						ended.RewardGameMoney = ended.Exp = 0;
					Reward(ended.RewardGameMoney, ended.Exp, after);
					KMCareerStageInfo stage = m_player.Stage(raceEnd.stageNumber);
					for (int goal = 0; goal < stage.Complete.Length && goal < raceEnd.Complete.Length; ++goal)
						stage.Complete[goal] |= raceEnd.Complete[goal];
					List<KMCareerStageInfo> opened = new List<KMCareerStageInfo> { stage };
					short next = NextCareerStage(raceEnd.stageNumber);
					if (Array.IndexOf(raceEnd.Complete, true) >= 0 && next > 0 && !m_player.Stages.Exists(info => info.StageNumber == next))
						opened.Add(m_player.Stage(next));
					ended.openStageInfo = opened.ToArray();
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardChoice:
			case C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardChoice:
				{
					// The cards in a drawn order; the first pick takes the first (whichever box the
					// player taps, the client shows it there), which is the player's once picked
					// (TakePicked). A channel whose row (c_RaceResultGacha) does not show the pick
					// offers none.
					FieldInfo cards = reply.GetType().GetField("RewardCandidateArray");
					if (requestCode == C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardChoice && Tables.Int(Tables.Row("CSV/c_RaceResultGacha", "ChannelID", Room.byChannelType), "Show") == 0)
					{
						SetRetCode(reply, ClientErrorMessage.REWARD_PLAY_CHANNEL_NON_REWARDABLE_CHANNEL);
						break;
					}
					KMProductItem[] offered = requestCode == C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardChoice ? DropRewards(m_careerStage) : (KMProductItem[])cards.GetValue(reply);
					m_cards = offered.OrderBy(card => s_random.Next()).ToArray();
					cards.SetValue(reply, m_cards);
					m_picked.Add(m_cards[0]);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerAcceptFavor:
				{
					// The friends given their favour, each of whom asked for it, have it no more to
					// ask.
					long[] friends = ((PacketCSRqCareerAcceptFavor)request).FriendUIDArray;
					if (!Array.TrueForAll(friends, uid => m_player.FavorAsks.Exists(friend => friend.lUserUID == uid)))
						SetRetCode(reply, ClientErrorMessage.CAREER_FAVOR_NO_DATA);
					else
						m_player.FavorAsks.RemoveAll(friend => Array.IndexOf(friends, friend.lUserUID) >= 0);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerAskFavor:
				{
					// A friend is asked once.
					long[] friends = ((PacketCSRqCareerAskFavor)request).FriendUIDArray;
					if (friends.Any(m_player.FavorAsked.Contains))
						SetRetCode(reply, ClientErrorMessage.CAREER_FAVOR_REQUEST_FAIL);
					else
						m_player.FavorAsked.AddRange(friends);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCompleteTutorial:
				// The tutorial is done, played through or skipped.
				m_player.CompleteTutorial(((PacketCSRqCompleteTutorial)request).TutorialType);
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerFavorAcceptList:
				{
					// The next episode opens by itself its favours' wait (cs_CareerOpenCondition's
					// FavorWaitHour) after the run's start: the episode after the last one open, the
					// last one's row past it.
					int next = m_player.Stages.Select(stage => stage.StageNumber / 100).DefaultIfEmpty(0).Max() + 1;
					Dictionary<string, string> condition = Tables.Rows("CSV/cs_CareerOpenCondition").LastOrDefault(row => Tables.Int(row, "Episode") <= next);
					((PacketCSRsCareerFavorAcceptList)reply).CareerAutoOpenTick = m_player.Started.AddHours(Tables.Int(condition, "FavorWaitHour")).Ticks;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqTakeDailyLeagueReward:
				TakeLeagueReward(reply, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqLoginKakaoGuest:
			case C2SPacketEnum.CMD_PacketCSRqRestoreAccount:
			case C2SPacketEnum.CMD_PacketCSRqLoginGameServer:
			case C2SPacketEnum.CMD_PacketCSRqUserSocialInfo:
			case C2SPacketEnum.CMD_PacketCSRqNewRequestCheck:
				Tell(requestCode, reply, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqFriendListInfo:
			case C2SPacketEnum.CMD_PacketCSRqResponseFriend:
			case C2SPacketEnum.CMD_PacketCSRqSearchFriend:
			case C2SPacketEnum.CMD_PacketCSRqSendRefreshFatigueGoods:
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllGameMoney:
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllCash:
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllPostFlower:
			case C2SPacketEnum.CMD_PacketCSRqAddFriend:
			case C2SPacketEnum.CMD_PacketCSRqSetFriendRequest:
			case C2SPacketEnum.CMD_PacketCSRqRemoveRequestFriend:
			case C2SPacketEnum.CMD_PacketCSRqRemoveFriend:
			case C2SPacketEnum.CMD_PacketCSRqGetUserInfo:
				ConverseFriends(requestCode, request, reply);
				break;
			case C2SPacketEnum.CMD_PacketCSRqUserLeagueInfo:
				Ranker(((PacketCSRqUserLeagueInfo)request).UserUID, (PacketCSRsUserLeagueInfo)reply);
				break;
			case C2SPacketEnum.CMD_PacketCSRqLeagueUserList:
				ListLeague((PacketCSRqLeagueUserList)request, (PacketCSRsLeagueUserList)reply);
				break;
			case C2SPacketEnum.CMD_PacketCSRqRegistNickName:
				m_player.Nickname = ((PacketCSRqRegistNickName)request).NickName;
				break;
			case C2SPacketEnum.CMD_PacketCSRqProfileImgChange:
				m_player.Photo.ProfileImgIndex = ((PacketCSRqProfileImgChange)request).ProfileIndex;
				m_player.Photo.ProfileImgURL = ((PacketCSRqProfileImgChange)request).ProfileURL;
				break;
			case C2SPacketEnum.CMD_PacketCSRqSocialRankInfo:
				// The rankings are renewed at the start of the next day.
				((PacketCSRsSocialRankInfo)reply).NextRenewalTime = DateTime.Today.AddDays(1).Ticks;
				break;
			case C2SPacketEnum.CMD_PacketCSRqSocialSpeedRaceRank:
				// The data file's speed rows are its track's; another track has no record yet.
				if (((PacketCSRqSocialSpeedRaceRank)request).TrackID != m_player.Data.Read<PacketCSRsSocialSpeedRaceRank>().TrackID)
				{
					((PacketCSRsSocialSpeedRaceRank)reply).UIInfo = new SocialRankUIInfo();
					((PacketCSRsSocialSpeedRaceRank)reply).SpeedRankList = new SocialSpeedRank[0];
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerRaceStart:
			case C2SPacketEnum.CMD_PacketCSRqCareerReRaceStart:
				// A race on a daily stage, and its retry, takes one of its plays today. The race's
				// start and its retry take the stage's energy (cs_Career's ReqEnergy), as the
				// stage window and the result's retry check it on the client.
				m_careerStage = (short)request.GetType().GetField("stageNumber").GetValue(request);
				if (!PayFor(reply, KMGoodsType.ENERGY, Tables.Int(Tables.Row("CSV/cs_Career", "StageIndex", m_careerStage), "ReqEnergy"), ClientErrorMessage.GAME_ROOM_NEED_FLOWER))
					break;
				CountDailyPlays(m_careerStage, -1, after);
				break;
			}
		}

		// The daily stage's plays today change by the count, and the daily stages with their plays
		// are told after the reply; a stage that is not a daily one has none.
		private void CountDailyPlays(short stageNumber, int count, List<KeyValuePair<int, object>> after)
		{
			KMDailyStageInfo daily = m_player.DailyStages.Find(stage => stage.StageNumber == stageNumber);
			if (daily == null)
				return;
			daily.RemainCount += count;
			((PacketCSNtDailyStageInfo)Add(after, C2SPacketEnum.CMD_PacketCSNtDailyStageInfo, null)).DailyStage = m_player.DailyStages.ToArray();
		}

		// The stage after a normal one on the career table's main path: the next normal stage, else
		// the episode's boss (21); none after the boss or a special stage.
		private static short NextCareerStage(short stageNumber)
		{
			if (stageNumber % 100 > 20)
				return 0;
			foreach (int next in new[] { stageNumber + 1, stageNumber / 100 * 100 + 21 })
			{
				if (Tables.Row("CSV/cs_Career", "StageIndex", next) != null)
					return (short)next;
			}
			return 0;
		}

		// The room of the data file in the request's mode, then the relay to race through. Quick join
		// and an invitation find the file's room, which another player may own, its other guests
		// ready; a created or practice room is the player's own, with the player alone in it. The
		// player's slot has the run's win streak, character and parts worn. The owner is told
		// whether the room can start.
		private void EnterRoom(KMCreateMode mode, bool own, object request, List<KeyValuePair<int, object>> after)
		{
			m_room = (PacketCSRsGameRoomInfo)Add(after, C2SPacketEnum.CMD_PacketCSRsGameRoomInfo, request);
			m_room.byCreateMode = (byte)mode;
			m_consumableDraws = 0;
			if (LocalPlayer(m_room) != null)
			{
				LocalPlayer(m_room).winningStreak = m_player.WinStreak;
				m_player.SetEquipment(LocalPlayer(m_room));
			}
			if (own)
			{
				m_room.byOwnerSlotID = m_room.byMySlotID;
				m_room.arrPlayerInfo = Array.FindAll(m_room.arrPlayerInfo, player => player.slotId == m_room.byMySlotID);
			}
			foreach (KMPlayerInfo player in m_room.arrPlayerInfo)
			{
				if (player.slotId != m_room.byMySlotID && player.slotId != m_room.byOwnerSlotID)
					player.PlayerState = (byte)PlayerState.READY;
			}
			Add(after, C2SPacketEnum.CMD_PacketCSNtRelayServerInfo, null);
			if (m_room.byOwnerSlotID == m_room.byMySlotID)
				TellStartEnabled(request, after);
		}

		// A friend invited to the room accepts and enters it, as the friend's own answer would, in
		// the first free slot and not ready: the friend whose kart the data file's room holds (Ann).
		// The room's owner is told both, and that the room can't start until the friend is ready.
		private void JoinInvited(long friendUid, object request, List<KeyValuePair<int, object>> after)
		{
			KMPlayerInfo friend = Array.Find(((PacketCSRsGameRoomInfo)Build(C2SPacketEnum.CMD_PacketCSRsGameRoomInfo, null)).arrPlayerInfo, player => player.UserUID == friendUid);
			if (m_room == null || friend == null || Array.Exists(m_room.arrPlayerInfo, player => player.UserUID == friendUid))
				return;
			byte slot = 0;
			while (Array.Exists(m_room.arrPlayerInfo, player => player.slotId == slot))
				++slot;
			if (slot >= ZpWaitingRoom.MAX_PLAYER)
				return;
			friend.slotId = slot;
			friend.PlayerState = (byte)PlayerState.NOT_READY;
			m_room.arrPlayerInfo = new List<KMPlayerInfo>(m_room.arrPlayerInfo) { friend }.ToArray();
			PacketCSNtResponseInviteFriend answer = (PacketCSNtResponseInviteFriend)Add(after, C2SPacketEnum.CMD_PacketCSNtResponseInviteFriend, null);
			answer.IsAccept = true;
			answer.friendName = friend.Name;
			((PacketCSNtEnterRoomPlayer)Add(after, C2SPacketEnum.CMD_PacketCSNtEnterRoomPlayer, null)).playerInfo = friend;
			TellStartEnabled(request, after);
		}

		// The owner's kick takes the slot's player out of the room, which every player in it is
		// told as that player's leave; the room can start again once the others are ready.
		private void Ban(byte slotId, object request, List<KeyValuePair<int, object>> after)
		{
			PacketCSRsGameRoomInfo room = Room;
			if (slotId == room.byMySlotID || !Array.Exists(room.arrPlayerInfo, player => player.slotId == slotId))
				return;
			room.arrPlayerInfo = Array.FindAll(room.arrPlayerInfo, player => player.slotId != slotId);
			((PacketCSNtLeaveRoomPlayer)Add(after, C2SPacketEnum.CMD_PacketCSNtLeaveRoomPlayer, null)).slotId = slotId;
			TellStartEnabled(request, after);
		}

		// The room can start once every other player in it is ready (none, alone).
		private void TellStartEnabled(object request, List<KeyValuePair<int, object>> after)
		{
			PacketCSRsGameRoomInfo room = Room;
			((PacketCSSnEnableGameStart)Add(after, C2SPacketEnum.CMD_PacketCSSnEnableGameStart, request)).enableStart =
				Array.TrueForAll(room.arrPlayerInfo, player => player.slotId == room.byMySlotID || player.PlayerState == (byte)PlayerState.READY);
		}

		// The room's race starts on its track.
		private void StartGame(object request, List<KeyValuePair<int, object>> after)
		{
			m_finished.Clear();
			((PacketCSNtStartGame)Add(after, C2SPacketEnum.CMD_PacketCSNtStartGame, request)).trackId = Room.nTrackID;
		}

		// The slot moves to the other team (from none to red).
		private void ChangeTeam(PacketCSRsTeamChange reply)
		{
			KMPlayerInfo player = Array.Find(Room.arrPlayerInfo, info => info.slotId == reply.slotId);
			if (player == null)
				return;
			player.teamType = (byte)(player.teamType == (byte)BMTeamColor.RED ? BMTeamColor.BLUE : BMTeamColor.RED);
			reply.teamType = player.teamType;
		}

		// A slot that reaches the track's last lap has finished, in the order of arrival; the local
		// player's finish ends the race, with the others that have not finished retired.
		private void FinishLap(PacketCSRqMultiLapTime lap, List<KeyValuePair<int, object>> after)
		{
			PacketCSRsGameRoomInfo room = Room;
			KMTrackInfo track = Array.Find(room.kTrackInfoArray, info => info.TrackID == room.nTrackID);
			if (track == null || lap.lapCount < track.MaxLapCount || m_finished.Exists(result => result.slotId == lap.slotID))
				return;
			m_finished.Add(new SolleNixResult { slotId = lap.slotID, rank = (byte)(m_finished.Count + 1), raceTime = lap.clientTick });
			if (lap.slotID != room.byMySlotID)
				return;

			if (room.byGameMode == (byte)SolleNixMode.TIMEATTACK)
			{
				// The notice tells the time first, then the track's ranking before it (the client's
				// result puts a new best into its rank itself); the time is then the player's best
				// on the track if it is below the one kept.
				PacketCSNtTimeAttackEndGame end = (PacketCSNtTimeAttackEndGame)Add(after, C2SPacketEnum.CMD_PacketCSNtTimeAttackEndGame, null);
				KMTimeAttackRecord[] records = TimeAttackRecords(room.nTrackID);
				float best;
				if (!m_player.BestTimes.TryGetValue(room.nTrackID, out best) || lap.clientTick < best)
					m_player.BestTimes[room.nTrackID] = lap.clientTick;
				end.ResultArray = new[] { new KMTimeAttackResult(records[0].TimeAttackInfo.NickName, lap.clientTick) }.Concat(records.Skip(1).Select(record => record.TimeAttackInfo)).ToArray();
				return;
			}
			List<SolleNixResult> gameResults = new List<SolleNixResult>(m_finished);
			foreach (KMPlayerInfo player in room.arrPlayerInfo)
			{
				if (!m_finished.Exists(result => result.slotId == player.slotId))
					gameResults.Add(new SolleNixResult { slotId = player.slotId, rank = (byte)(gameResults.Count + 1), retire = true });
			}
			PacketCSNtEndGame endGame = (PacketCSNtEndGame)Add(after, C2SPacketEnum.CMD_PacketCSNtEndGame, null);
			endGame.gameResults = gameResults.ToArray();
			endGame.winningStreak = CountStreak(room, gameResults[0].slotId == room.byMySlotID);
			// The reward that the data file gives a race joins the player's, and the race is counted,
			// in its kind of mode (a won one as a win too).
			endGame.playCount = ++m_player.User.playCount;
			if (room.byGameMode == (byte)SolleNixMode.SPEED || room.byGameMode == (byte)SolleNixMode.LEAGUE_SPEED)
				++m_player.Races.SpeedModeCount;
			else
				++m_player.Races.ItemModeCount;
			if (gameResults[0].slotId == room.byMySlotID)
				++m_player.User.winCount;
			Reward(endGame.rewardGold, endGame.rewardExp, after);
		}

		// The time attack's records of the track: the player's own first (the best time the run
		// keeps for it, else the data file's, RecordArray's first, with the items equipped), then
		// the ranking: the other racers' records of the track (the data file's "PacketCSRsChangeTrack
		// <track id>", none for a track it has no section of) and the player's best, the ten fastest.
		private KMTimeAttackRecord[] TimeAttackRecords(int trackId)
		{
			KMTimeAttackRecord[] records = ((PacketCSRsChangeTrack)Build(C2SPacketEnum.CMD_PacketCSRsChangeTrack, null)).RecordArray;
			KMTimeAttackRecord mine = records.Length > 0 ? records[0] : new KMTimeAttackRecord { TimeAttackInfo = new KMTimeAttackResult(), EquipInfo = new KMSocialEquipInfo() };
			mine.TimeAttackInfo.NickName = m_player.Nickname ?? mine.TimeAttackInfo.NickName;
			mine.EquipInfo = mine.EquipInfo ?? new KMSocialEquipInfo();
			m_player.SetEquipment(mine.EquipInfo);
			PacketCSRsChangeTrack track = new PacketCSRsChangeTrack();
			if (m_player.Data.Apply(track, trackId))
				Fill(track, null, 0);
			List<KMTimeAttackRecord> ranking = (track.RecordArray ?? new KMTimeAttackRecord[0]).ToList();
			float best;
			if (m_player.BestTimes.TryGetValue(trackId, out best))
			{
				mine.TimeAttackInfo.RaceRecordTime = best;
				ranking.Add(mine);
			}
			return new[] { mine }.Concat(ranking.OrderBy(record => record.TimeAttackInfo.RaceRecordTime).Take(10)).ToArray();
		}

		// The race's reward joins the player's: the silver, and the exp, told in its notice with the
		// level that the client's level table gives it.
		private void Reward(int silver, int exp, List<KeyValuePair<int, object>> after)
		{
			m_player.Add(KMGoodsType.GAMEMONEY, silver);
			m_player.User.exp += exp;
			m_player.User.level = (byte)Tables.Int(Tables.Rows("CSV/cs_EXP_Table").FindLast(row => Tables.Int(row, "Exp") <= m_player.User.exp), "Level");
			PacketCSNtUpdateUserExpInfo notice = (PacketCSNtUpdateUserExpInfo)Add(after, C2SPacketEnum.CMD_PacketCSNtUpdateUserExpInfo, null);
			notice.Exp = m_player.User.exp;
			notice.Level = m_player.User.level;
		}

		// The career stage's drop rewards (cs_CareerDropReward), as the reward pick's cards.
		private static KMProductItem[] DropRewards(short stageNumber)
		{
			return Tables.Rows("CSV/cs_CareerDropReward").FindAll(row => Tables.Int(row, "StageIndex") == stageNumber).SelectMany(row => Rewards(Tables.Int(row, "RewardID"))).ToArray();
		}

		// The reward's rows (cs_Reward) as cards: goods (cs_Goods) by their goods type and count
		// (ItemType 3, as the card shows goods), an item (cs_Items) by its id (ItemType 1).
		private static List<KMProductItem> Rewards(int rewardId)
		{
			List<KMProductItem> cards = new List<KMProductItem>();
			foreach (Dictionary<string, string> row in Tables.Rows("CSV/cs_Reward").FindAll(reward => Tables.Int(reward, "RewardID") == rewardId))
			{
				Dictionary<string, string> goods = Tables.Row("Table/cs_Goods", "i_GoodsID", Tables.Int(row, "TargetID"));
				Dictionary<string, string> item = Tables.Row("CSV/cs_Items", "Id", Tables.Int(row, "TargetID"));
				cards.Add(Tables.Int(row, "RewardType") == (int)RewardType.REWARD_GOODS
					? new KMProductItem { ItemID = Tables.Int(goods, "i_GoodsType"), Quantity = Tables.Int(goods, "i_Quantity"), ItemType = 3 }
					: new KMProductItem { ItemID = Tables.Int(item, "TargetItemId"), Quantity = Tables.Int(item, "Quantity"), ItemType = 1 });
			}
			return cards;
		}

		// The reward pick's cards picked become the player's at the client's next request after the
		// pick (but its pings, the room's too), as the pick itself tells the server nothing: the
		// channel's reward done, a second pick's request, the career's next request once its result
		// shows.
		private void TakePicked(C2SPacketEnum requestCode, List<KeyValuePair<int, object>> after)
		{
			if (requestCode == C2SPacketEnum.CMD_PacketCSRqPing || requestCode == C2SPacketEnum.CMD_PacketCSRqRoomBroadcastPing)
				return;
			m_picked.ForEach(card => Give(card, after));
			m_picked.Clear();
		}

		// The card's goods join the player's balance of them, its item the inventory (told after the
		// reply).
		private void Give(KMProductItem card, List<KeyValuePair<int, object>> after)
		{
			if (card.ItemType == 3)
				m_player.Add((KMGoodsType)card.ItemID, card.Quantity);
			else
				((PacketCSSnUserItem)Add(after, C2SPacketEnum.CMD_PacketCSSnUserItem, null)).itemArr = new[] { m_player.AddItem(card.ItemID, 1) };
		}

		// The league's reward of the day, once: the day's row of the league's daily rewards for the
		// player's best class and tier (as the league dialog shows it).
		private void TakeLeagueReward(object reply, List<KeyValuePair<int, object>> after)
		{
			KMLeagueInfo item = m_player.League.ItemLeagueInfo, speed = m_player.League.SpeedLeagueInfo;
			if (m_player.League.LeagueRewardState != (byte)KMLeagueRewardState.POSSIBLE_PROVIDE)
			{
				SetRetCode(reply, ClientErrorMessage.EVENT_DAILY_NOT_TO_DAY_REWARD);
				return;
			}
			KMLeagueInfo best = item.CurrentClass >= speed.CurrentClass ? item : speed;
			int tier = item.CurrentClass != speed.CurrentClass ? best.CurrentTier : Math.Min(item.CurrentTier == 0 ? 5 : item.CurrentTier, speed.CurrentTier == 0 ? 5 : speed.CurrentTier);
			Dictionary<string, string> row = Tables.Rows("CSV/cs_LeagueDailyReward").Find(reward => Tables.Int(reward, "Class") == Math.Max(1, (int)best.CurrentClass) && Tables.Int(reward, "Tier") == tier);
			foreach (KMProductItem reward in Rewards(Tables.Int(row, DateTime.Now.DayOfWeek.ToString())))
				Give(reward, after);
			m_player.League.LeagueRewardState = (byte)KMLeagueRewardState.COMPLETE_PROVIDE;
		}

		// The local player's winning streak goes up by one with a win and back to none with anything
		// else; a streak broken is kept for its guard.
		private byte CountStreak(PacketCSRsGameRoomInfo room, bool won)
		{
			KMPlayerInfo local = LocalPlayer(room);
			if (local == null)
				return 0;
			m_brokenStreak = won ? (byte)0 : local.winningStreak;
			local.winningStreak = m_player.WinStreak = won ? (byte)(local.winningStreak + 1) : (byte)0;
			return local.winningStreak;
		}

		// The local player's own slot of the room.
		private static KMPlayerInfo LocalPlayer(PacketCSRsGameRoomInfo room)
		{
			return Array.Find(room.arrPlayerInfo, player => player.slotId == room.byMySlotID);
		}

		// The guard gives the broken streak back for stars: the streak times the const table's price
		// a win (strait_defence_price_level), as the client asks it.
		private void GuardStreak(PacketCSRsWinningStreakGuardTicket reply)
		{
			int price = m_brokenStreak * ConstValue("strait_defence_price_level");
			if (m_brokenStreak == 0)
				SetRetCode(reply, ClientErrorMessage.WINNINGSTREAK_LESS_BACKUP_WINNING_COUNT);
			else if (PayFor(reply, KMGoodsType.CASH, price, ClientErrorMessage.WINNINGSTREAK_LESS_STAR))
			{
				LocalPlayer(Room).winningStreak = m_player.WinStreak = m_brokenStreak;
				reply.winningStreakCount = m_brokenStreak;
				m_brokenStreak = 0;
			}
		}

		// The notice for the post's kind: energy, gold and star posts carry goods, the others an item.
		private C2SPacketEnum AttachmentCode(long postUid)
		{
			KMPost post = Post(postUid);
			return post != null && !POST_GOODS.ContainsKey(post.type) ? C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentItem : C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentGoods;
		}

		// The post leaves the post box: its goods join the player's balance of them, or its item the
		// inventory with a new uid.
		private void TakeAttachment(object notice, long postUid)
		{
			KMPost post = Post(postUid);
			PacketCSNotiPostGetAttachmentGoods goods = notice as PacketCSNotiPostGetAttachmentGoods;
			if (post == null)
			{
				SetRetCode(notice, ClientErrorMessage.POST_NOT_EXIST_POST);
				return;
			}
			m_player.Posts.Remove(post);
			if (goods != null)
			{
				KMGoodsType goodsType = POST_GOODS[post.type];
				m_player.Add(goodsType, post.quantity);
				goods.goodsType = (byte)goodsType;
				goods.totalAmount = m_player.Balance(goodsType);
			}
			else
			{
				KMUserItem item = m_player.AddItem(post.itemID, 1);
				item.Quantity = (short)post.quantity;
				((PacketCSNotiPostGetAttachmentItem)notice).item = item;
			}
		}

		private KMPost Post(long postUid)
		{
			return m_player.Posts.Find(post => post.postUid == postUid);
		}
	}
}
