// Stand-in for the game's server: the friends and post box replies that carry more than the data
// file gives. A search finds the player of that nickname among those the file names; the friends
// and request counts are the file's lists, one more friend after a request is accepted; a friend
// sent energy can be sent energy again a day later; taking all gold or star posts takes each post
// of that kind that the file holds.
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
			KMSocialProfile[] friends = ((PacketCSRsFriendList)Build(C2SPacketEnum.CMD_PacketCSRsFriendList, null)).socialInfoList;
			KMSocialProfile[] requests = ((PacketCSRsFriendRequestList)Build(C2SPacketEnum.CMD_PacketCSRsFriendRequestList, null)).socialInfoList;
			switch (requestCode)
			{
			case C2SPacketEnum.CMD_PacketCSRqFriendListInfo:
				((PacketCSRsFriendListInfo)reply).FriendCount = (byte)friends.Length;
				((PacketCSRsFriendListInfo)reply).RequestCount = (byte)requests.Length;
				break;
			case C2SPacketEnum.CMD_PacketCSRqResponseFriend:
				((PacketCSRsResponseFriend)reply).FriendCount = friends.Length + (((PacketCSRqResponseFriend)request).IsAccept ? 1 : 0);
				break;
			case C2SPacketEnum.CMD_PacketCSRqSearchFriend:
				{
					string nickName = ((PacketCSRqSearchFriend)request).NickName;
					KMSocialUserInfo user = ((PacketCSRsSearchFriend)reply).socialInfo.SocialUserInfo;
					KMSocialProfile found = friends.Concat(requests).FirstOrDefault(profile => profile.name == nickName);
					KMRecommendPlayerInfo recommended = Array.Find(((PacketCSRsRecommendFriendList)Build(C2SPacketEnum.CMD_PacketCSRsRecommendFriendList, null)).RecommendFriendArray, player => player.Nickname == nickName);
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
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqSendRefreshFatigueGoods:
				{
					long[] nextTimes = ((PacketCSRsSendRefreshFatigueGoods)reply).SendToNextTimeArray;
					for (int i = 0; i < nextTimes.Length; ++i)
						nextTimes[i] = DateTime.Now.AddDays(1).Ticks;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllGameMoney:
				((PacketCSRsAcceptAllGameMoney)reply).RemovePostUIDArray = Posts(KMPostType.GOLD).Select(post => post.postUid).ToArray();
				break;
			case C2SPacketEnum.CMD_PacketCSRqAcceptAllCash:
				((PacketCSRsAcceptAllCash)reply).RemovePostUIDArray = Posts(KMPostType.STAR).Select(post => post.postUid).ToArray();
				break;
			}
		}

		private IEnumerable<KMPost> Posts(KMPostType type)
		{
			return ((PacketCSRsLoadPostBox)Build(C2SPacketEnum.CMD_PacketCSRsLoadPostBox, null)).posts.Where(post => post.type == (byte)type);
		}
	}
}
