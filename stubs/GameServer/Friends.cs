// Stand-in for the game's server: the friends and post box replies, from the run's player
// (PlayerRun.cs). A search finds the player of that nickname among the friends, the requests, the
// recommendations and the people whose profile the run holds, and a person's profile is that
// person's section of the data file ("PacketCSRsGetUserInfo <uid>": record, equipment and exp),
// the player's own as the run holds it (PlayerRun); the profile and the search tell what the
// person is to the player (a friend, one who asked the player, one whom the player asked, a social
// platform's friend); a request refused leaves, one accepted joins the friends; a recommended
// player, or another person whose profile the run holds, asked is a sent request, which a cancel
// takes back to the recommendations, and asking a friend, or one who asked or was asked, is
// refused as already so; a friend removed leaves the friends; the option to take
// requests is kept; all stays so for the run. A friend sent energy can be sent energy again a day
// later, not before; taking all energy, gold or star posts takes each post of that kind, its goods
// added to the player's. A racer of the league's lists is told by its league in each mode
// (League.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRo;

namespace GameServer
{
	public sealed partial class Responder
	{
		private void ConverseFriends(C2SPacketEnum requestCode, object request, object reply)
		{
			switch (requestCode)
			{
			case C2SPacketEnum.CMD_PacketCSRqFriendListInfo:
				((PacketCSRsFriendListInfo)reply).FriendCount = (byte)m_player.Friends.Count;
				((PacketCSRsFriendListInfo)reply).RequestCount = (byte)m_player.Received.Count;
				break;
			case C2SPacketEnum.CMD_PacketCSRqResponseFriend:
				{
					PacketCSRqResponseFriend response = (PacketCSRqResponseFriend)request;
					KMSocialProfile asking = m_player.Received.Find(profile => profile.UserUID == response.friendUID);
					if (asking == null)
					{
						SetRetCode(reply, ClientErrorMessage.SOCIAL_FRIEND_NOT_RECV_REQUEST_FAIL);
						break;
					}
					m_player.Received.Remove(asking);
					if (response.IsAccept)
						m_player.Friends.Add(asking);
					((PacketCSRsResponseFriend)reply).FriendCount = m_player.Friends.Count;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqAddFriend:
				{
					// A recommended player, or another person whose profile the run holds, asked; a
					// friend, or one who asked the player or whom the player asked, is already so.
					long friendUid = ((PacketCSRqAddFriend)request).friendUID;
					KMRecommendPlayerInfo player = Person(person => person.UserUID == friendUid);
					FriendState relation = Relation(friendUid);
					if (relation == FriendState.FRIEND || relation == FriendState.REQUEST_FRIEND || relation == FriendState.ADD_FRIEND)
					{
						SetRetCode(reply, ClientErrorMessage.ERROR_FRIEND_ALREADY_FRIEND);
						break;
					}
					if (player == null)
					{
						SetRetCode(reply, ClientErrorMessage.SOCIAL_NOT_FOUND_USER);
						break;
					}
					m_player.Recommended.Remove(player);
					m_player.Sent.Add(new KMSocialProfile { UserUID = player.UserUID, name = player.Nickname, level = player.Level });
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqSetFriendRequest:
				m_player.TakesRequests = ((PacketCSRqSetFriendRequest)request).IsAccept;
				break;
			case C2SPacketEnum.CMD_PacketCSRqRemoveRequestFriend:
				{
					long friendUid = ((PacketCSRqRemoveRequestFriend)request).friendUID;
					KMSocialProfile asked = m_player.Sent.Find(profile => profile.UserUID == friendUid);
					if (asked == null)
						break;
					m_player.Sent.Remove(asked);
					m_player.Recommended.Add(new KMRecommendPlayerInfo { UserUID = asked.UserUID, Nickname = asked.name, Level = asked.level });
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqRemoveFriend:
				m_player.Friends.RemoveAll(profile => profile.UserUID == ((PacketCSRqRemoveFriend)request).friendUID);
				break;
			case C2SPacketEnum.CMD_PacketCSRqSearchFriend:
				{
					string nickName = ((PacketCSRqSearchFriend)request).NickName;
					KMSocialUserInfo user = ((PacketCSRsSearchFriend)reply).socialInfo.SocialUserInfo;
					KMSocialProfile found = m_player.Friends.Concat(m_player.Received).Concat(m_player.Sent).FirstOrDefault(profile => profile.name == nickName);
					KMRecommendPlayerInfo recommended = Person(player => player.Nickname == nickName);
					if (found != null)
					{
						user.UserUID = found.UserUID;
						user.Level = found.level;
					}
					else if (recommended != null)
					{
						user.UserUID = recommended.UserUID;
						user.Level = recommended.Level;
					}
					else
					{
						SetRetCode(reply, ClientErrorMessage.SOCIAL_NOT_FOUND_USER);
						break;
					}
					user.Name = nickName;
					((PacketCSRsSearchFriend)reply).socialInfo.FriendState = (byte)Relation(user.UserUID);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqGetUserInfo:
				{
					// The player's own profile for the player's uid, else the person's of the data
					// file, with what the person is to the player.
					long uid = ((PacketCSRqGetUserInfo)request).friendUID;
					if (uid == m_player.Data.Read<PacketCSRsLoginGameServer>().userUid)
						break;
					if (!m_player.Data.Apply(reply, uid))
					{
						SetRetCode(reply, ClientErrorMessage.SOCIAL_NOT_FOUND_USER);
						break;
					}
					Fill(reply, null, 0);
					((PacketCSRsGetUserInfo)reply).socialInfo.FriendState = (byte)Relation(uid);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqSendRefreshFatigueGoods:
				{
					// Each friend's send, unless its next send time is still ahead.
					PacketCSRsSendRefreshFatigueGoods sent = (PacketCSRsSendRefreshFatigueGoods)reply;
					for (int i = 0; i < sent.UserUIDArray.Length; ++i)
					{
						long next;
						if (m_player.EnergySent.TryGetValue(sent.UserUIDArray[i], out next) && next > DateTime.Now.Ticks)
							sent.retCodeArray[i] = (short)ClientErrorMessage.FRIEND_NEED_MORE_TIME_FOR_SEND_GIFT;
						else
							m_player.EnergySent[sent.UserUIDArray[i]] = next = DateTime.Now.AddDays(1).Ticks;
						sent.SendToNextTimeArray[i] = next;
					}
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllGameMoney:
				((PacketCSRsAcceptAllGameMoney)reply).RemovePostUIDArray = TakeAll(KMPostType.GOLD);
				break;
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllCash:
				((PacketCSRsAcceptAllCash)reply).RemovePostUIDArray = TakeAll(KMPostType.STAR);
				break;
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllPostFlower:
				((PacketCSRsAcceptAllPostFlower)reply).postGoods = TakeAll(KMPostType.FLOWER)
					.Select(postUid => new KMUserPostGoods { postUid = postUid, goodsType = (byte)KMGoodsType.ENERGY, totalAmount = m_player.Balance(KMGoodsType.ENERGY) }).ToArray();
				break;
			}
		}

		// What the person is to the player in the run: a friend, one who asked the player, one whom
		// the player asked, a friend on the social platform, or none.
		private FriendState Relation(long uid)
		{
			if (m_player.Friends.Exists(profile => profile.UserUID == uid))
				return FriendState.FRIEND;
			if (m_player.Received.Exists(profile => profile.UserUID == uid))
				return FriendState.REQUEST_FRIEND;
			if (m_player.Sent.Exists(profile => profile.UserUID == uid))
				return FriendState.ADD_FRIEND;
			if ((m_player.Data.Read<PacketCSRsKakaoFriendList>().socialInfoList ?? new KMSocialProfile[0]).Any(profile => profile.UserUID == uid))
				return FriendState.KAKAO_FRIEND;
			return FriendState.NONE;
		}

		// The first recommended player that matches, else the first person whose profile the run
		// holds (the data file's "PacketCSRsGetUserInfo <uid>"), as a recommendation; null for none.
		private KMRecommendPlayerInfo Person(Func<KMRecommendPlayerInfo, bool> match)
		{
			return m_player.Recommended.Concat(m_player.Data.ReadAll<PacketCSRsGetUserInfo>().Select(profile => profile.socialInfo.SocialUserInfo)
				.Select(user => new KMRecommendPlayerInfo { UserUID = user.UserUID, Nickname = user.Name, Level = user.Level })).FirstOrDefault(match);
		}

		// A racer of the league's lists (League.cs): its nickname and level, and its league in each
		// mode.
		private void Ranker(long uid, PacketCSRsUserLeagueInfo reply)
		{
			LeagueRacer ranker = Racers().Find(racer => racer.UserUID == uid);
			if (ranker == null)
			{
				SetRetCode(reply, ClientErrorMessage.SOCIAL_NOT_FOUND_USER);
				return;
			}
			reply.NickName = ranker.NickName;
			reply.Level = ranker.Level;
			reply.ItemLeagueInfo = ranker.ItemLeagueInfo ?? reply.ItemLeagueInfo;
			reply.SpeedLeagueInfo = ranker.SpeedLeagueInfo ?? reply.SpeedLeagueInfo;
		}

		// Each post of the kind leaves the post box, its goods added to the player's; their uids.
		private long[] TakeAll(KMPostType type)
		{
			List<KMPost> posts = m_player.Posts.FindAll(post => post.type == (byte)type);
			foreach (KMPost post in posts)
			{
				m_player.Add(POST_GOODS[post.type], post.quantity);
				m_player.Posts.Remove(post);
			}
			return posts.Select(post => post.postUid).ToArray();
		}
	}
}
