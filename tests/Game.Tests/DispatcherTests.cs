/*
 * Drives the client's network dispatch from the server side. Each test queues reply packets with
 * Reply, pumps the client until a condition holds, then checks two things: the events
 * NetEventRecorder heard, and the state left in the ZpGlobals managers. The recorder's methods are
 * private and reached only by their names, so each method's name and parameters must match what
 * the dispatcher sends. Replies sent one after another are handled in that order, which lets a
 * test compare the whole Heard list. Some tests also read the client's outgoing requests with
 * ReadRequest, or open a second listener that the client joins as its game server.
 */
using System.Collections.Generic;
using AldaRo;
using NorlaNix;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Replies of the login, lobby, social, post, ranking and mission areas sent by a loopback
    // server to the game's ZpNetwork, which reads them in its Update and hands them on through
    // ProcessPacketTCP.
    public class DispatcherTests : LoopbackServerTests<DispatcherTests.NetEventRecorder>
    {
        /// <summary>
        /// The normal return code, cast to the short type the replies' retCode fields take.
        /// </summary>
        const short Ok = (short)ClientErrorMessage.ERROR_NORMAL;
        /// <summary>
        /// A non-normal return code, used wherever a test needs a reply to fail; the handlers here
        /// take their failure branch on it.
        /// </summary>
        const short Refused = (short)ClientErrorMessage.LOGIN_GAME_SERVER_NOT_AUTH;

        // The screen side of the events: records each one it hears with its arguments.
        public class NetEventRecorder : MonoBehaviour
        {
            /// <summary>
            /// Event names in arrival order, with the arguments each method appends. Tests compare
            /// this list exactly, so the text of each entry is part of what they check.
            /// </summary>
            public readonly List<string> Heard = new List<string>();
            /// <summary>
            /// Keeps the ZpParameter of the last weekly ranking reward event so a test can read its
            /// slots.
            /// </summary>
            public ZpParameter Parameter;
            void OnNETClientPingTest() { Heard.Add("OnNETClientPingTest"); }
            void NET_LOGIN_PLATFORM_RESULT(bool IsSuccess) { Heard.Add("NET_LOGIN_PLATFORM_RESULT " + IsSuccess); }
            void NET_LOGIN_GAMESERVER_RESULT(bool IsSuccess) { Heard.Add("NET_LOGIN_GAMESERVER_RESULT " + IsSuccess); }
            void NET_LOGIN_USER_INFO_RESULT() { Heard.Add("NET_LOGIN_USER_INFO_RESULT"); }
            void NET_LOGIN_USER_SOCIAL_INFO_RESULT(bool IsFirst) { Heard.Add("NET_LOGIN_USER_SOCIAL_INFO_RESULT " + IsFirst); }
            void NET_LOGIN_USER_INVENTORY_RESULT(bool IsFirst) { Heard.Add("NET_LOGIN_USER_INVENTORY_RESULT"); }
            void NET_RECEIVE_GAMEFRIENDSLIST() { Heard.Add("NET_RECEIVE_GAMEFRIENDSLIST"); }
            void NET_RESPONSE_FRIEND(int InCount, bool IsSuccess) { Heard.Add("NET_RESPONSE_FRIEND " + InCount + " " + IsSuccess); }
            /// <summary>
            /// Records only the uid and the success flag, so a batch energy reply gives one entry
            /// per friend.
            /// </summary>
            void NET_SEND_ENERGY_RESULT(long InUid, long InNext, bool IsSuccess) { Heard.Add("NET_SEND_ENERGY_RESULT " + InUid + " " + IsSuccess); }
            void NET_SEND_ENERGY_RESULT_FAILED(long InUid, int InCount) { Heard.Add("NET_SEND_ENERGY_RESULT_FAILED " + InUid + " " + InCount); }
            void NET_POST_NEW_CHECK(bool HasPost) { Heard.Add("NET_POST_NEW_CHECK " + HasPost); }
            void NET_LOGIN_CONTINUE_REQUEST_RESULT() { Heard.Add("NET_LOGIN_CONTINUE_REQUEST_RESULT"); }
            void NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD(ZpParameter InParam) { Heard.Add("NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD"); Parameter = InParam; }
            void SetRankingTrackRewardInfo(bool IsSuccess) { Heard.Add("SetRankingTrackRewardInfo " + IsSuccess); }
            void NET_MISSION_UPDATE() { Heard.Add("NET_MISSION_UPDATE"); }
            /// <summary>
            /// Records the lengths of the two arrays: "NET_DAILYMISSION_SHOW 1 1" means one mission
            /// and one reward.
            /// </summary>
            void NET_DAILYMISSION_SHOW(KMMissionInfo[] InMissions, KMMissionRewardInfo[] InRewards) { Heard.Add("NET_DAILYMISSION_SHOW " + InMissions.Length + " " + InRewards.Length); }
            void NET_WEEKLY_FRIENDS_SCOUR() { Heard.Add("NET_WEEKLY_FRIENDS_SCOUR"); }
            void NET_ACHIEVEMENT_UPDATE() { Heard.Add("NET_ACHIEVEMENT_UPDATE"); }
        }

        [Fact]
        public void PlatformLoginAsksForTheGameServerConnectsToItAndItsLoginLeavesTheLobbyState()
        {
            // The platform login reply carries the auth ticket. Once the player manager holds 777,
            // the client has sent its next request, asking which game server to join.
            Reply(C2SPacketEnum.CMD_PacketCSRsLoginKakaoGuest, new PacketCSRsLoginKakaoGuest { retCode = Ok, authTicket = 777 });
            PumpUntil(() => ZpGlobals.PlayerM.GetAuthTicket() == 777);
            Assert.Equal(C2SPacketEnum.CMD_PacketC2SReqPossibleLoginGameServerInfo, ReadRequest());

            // Opens a second listener. Its port goes in the next reply, so the client connects to
            // it as the game server, and Accept(1) takes that connection.
            int gamePort = Listen();
            Reply(C2SPacketEnum.CMD_PacketS2CResPossibleLoginGameServerInfo, new PacketS2CResPossibleLoginGameServerInfo { retCode = Ok, strServerIP = "127.0.0.1", nServerPort = gamePort, uidChannel = 5 });
            PumpUntil(() => m_Heard.Heard.Contains("NET_LOGIN_PLATFORM_RESULT True"));
            // The channel uid 5 from the reply is stored as an unsigned value, hence 5u.
            Assert.Equal(5u, ZpGlobals.PlayerM.LoginChannelUID);
            Accept(1);

            // A refused game server login takes the failure branch; the accepted one enters the lobby.
            Reply(C2SPacketEnum.CMD_PacketCSRsLoginGameServer, new PacketCSRsLoginGameServer { retCode = Refused });
            PumpUntil(() => m_Heard.Heard.Contains("NET_LOGIN_GAMESERVER_RESULT False"));
            Assert.False(m_Network.IsNetState(NET_STATE.LOBBY));
            Reply(C2SPacketEnum.CMD_PacketCSRsLoginGameServer, new PacketCSRsLoginGameServer { retCode = Ok, userUid = 31, giftFlag = true });
            PumpUntil(() => m_Heard.Heard.Contains("NET_LOGIN_GAMESERVER_RESULT True"));
            Assert.True(m_Network.IsNetState(NET_STATE.LOBBY));
            Assert.Equal(31, ZpGlobals.PlayerM.GetUserUID());
            // The giftFlag in the accepted login reply turns on the new post notice.
            Assert.True(ZpGlobals.PlayerM.NewPostNoti);

            // A ping reply, here with the value 12, reaches the screen only as
            // OnNETClientPingTest, with no arguments.
            Reply(C2SPacketEnum.CMD_PacketCSRsPing, new PacketCSRsPing(12));
            PumpUntil(() => m_Heard.Heard.Contains("OnNETClientPingTest"));
        }

        [Fact]
        public void UserInfoSetsLevelAndGoodsAndSocialInfoTheNickname()
        {
            // Every nested object and array is set, and is left empty where the test checks
            // nothing.
            Reply(C2SPacketEnum.CMD_PacketCSRsUserInfo, new PacketCSRsUserInfo
            {
                retCode = Ok,
                userInfo = new KMUserInfo { selectedCharacter = (int)BMAvatarClass.VANILLA, level = 7, exp = 350, silver = 1200, gold = 30, energy = 4, user_id = "", FixedChargeData = new KMFixedChargeData() },
                TutorialInfo = new KMTutorialInfo[0],
                ItemMode = new KMLeagueInfo { CurrentClass = 2, CurrentTier = 3 },
                SpeedMode = new KMLeagueInfo()
            });
            // Sent straight after the user info reply; the Heard list must show the two events in
            // that order.
            Reply(C2SPacketEnum.CMD_PacketCSRsUserSocialInfo, new PacketCSRsUserSocialInfo
            {
                retCode = Ok,
                socialInfo = new KMSocialInfo
                {
                    SocialUserInfo = new KMSocialUserInfo { UserUID = 31, Name = "Racer", Level = 7 },
                    SocialProfileInfo = new KMSocialProfileInfo { ProfileImgURL = "", Notice = "" }
                }
            });
            PumpUntil(() => m_Heard.Heard.Contains("NET_LOGIN_USER_SOCIAL_INFO_RESULT True"));

            ZpPlayerManager player = ZpGlobals.PlayerM;
            Assert.Equal(new[] { "NET_LOGIN_USER_INFO_RESULT", "NET_LOGIN_USER_SOCIAL_INFO_RESULT True" }, m_Heard.Heard);
            Assert.Equal(7, player.Level);
            // The reply's silver (1200) becomes the player's GameMoneyGold and its gold (30)
            // becomes CashStar, so the field names differ between the packet and the manager.
            Assert.Equal(1200, player.GameMoneyGold);
            Assert.Equal(30, player.CashStar);
            Assert.Equal(4, player.Energy);
            // Only the item mode league is checked: its CurrentClass of 2 becomes LItemClass.
            Assert.Equal(2, player.LeagueInfos.LItemClass);
            // The selected character in the user info sets the inventory's current avatar type.
            Assert.Equal(BMAvatarClass.VANILLA, ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType);
            // The nickname comes from the social info reply's Name, not from the user info.
            Assert.Equal("Racer", player.SocialUser.m_UserInfo.m_NickName);
            Assert.Equal(31, player.GetUserUID());
        }

        [Fact]
        public void InventoryPagesLoadTogetherOnTheLastPage()
        {
            // Loading a vehicle part reads the skill tables.
            ZpCSVDataPool.Instance.InitAllData();
            ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
            // The inventory is reached globally through ZpGlobals, so it is emptied first; after
            // that, only uids 601 and 602 can be found.
            inventory.UserInventory_Clear();
            // This page has IsEnd false, so its item waits for the page marked IsEnd. Both items
            // use the default vehicle body id and differ only by uid.
            Reply(C2SPacketEnum.CMD_PacketCSNtUserGeneralItem, new PacketCSNtUserGeneralItem { items = new[] { new KMUserItem { itemUid = 601, itemId = ZpFactory.m_ConstDefaultBodyID_VEHICLE, PropertyInfoArray = new KMPropertyInfo[0] } }, IsEnd = false });
            Reply(C2SPacketEnum.CMD_PacketCSNtUserGeneralItem, new PacketCSNtUserGeneralItem { items = new[] { new KMUserItem { itemUid = 602, itemId = ZpFactory.m_ConstDefaultBodyID_VEHICLE, PropertyInfoArray = new KMPropertyInfo[0] } }, IsEnd = true });
            // The inventory reply is what raises NET_LOGIN_USER_INVENTORY_RESULT, and the test
            // waits for it before checking both uids.
            Reply(C2SPacketEnum.CMD_PacketCSRsUserInventory, new PacketCSRsUserInventory { retCode = Ok });
            PumpUntil(() => m_Heard.Heard.Contains("NET_LOGIN_USER_INVENTORY_RESULT"));

            Assert.True(inventory.IsContainsUserInventoryByUid(601));
            Assert.True(inventory.IsContainsUserInventoryByUid(602));
        }

        [Fact]
        public void FriendListFillsTheGameFriendsAndEnergyResultsGoToEachFriend()
        {
            // Two friends, uids 41 and 42; their names become readable through GetGameFriendName.
            Reply(C2SPacketEnum.CMD_PacketCSRsFriendList, new PacketCSRsFriendList
            {
                retCode = Ok,
                socialInfoList = new[] { new KMSocialProfile { UserUID = 41, name = "Ann", profileImgURL = "", PlatformID = "" }, new KMSocialProfile { UserUID = 42, name = "Bo", profileImgURL = "", PlatformID = "" } }
            });
            // A refused friend response still reports its FriendCount, so the recorder hears
            // "NET_RESPONSE_FRIEND 2 False".
            Reply(C2SPacketEnum.CMD_PacketCSRsResponseFriend, new PacketCSRsResponseFriend { retCode = Refused, FriendCount = 2 });
            // The three arrays are read by index: entry 0 is uid 41, Ok, next send at 9000; entry
            // 1 is uid 42, refused, 0. Each entry raises NET_SEND_ENERGY_RESULT, and the refused
            // one also raises NET_SEND_ENERGY_RESULT_FAILED with count 1.
            Reply(C2SPacketEnum.CMD_PacketCSRsSendRefreshFatigueGoods, new PacketCSRsSendRefreshFatigueGoods
            {
                retCodeArray = new[] { Ok, Refused }, UserUIDArray = new long[] { 41, 42 }, SendToNextTimeArray = new long[] { 9000, 0 }
            });
            // Five events: the friend list, the friend response, two energy results and one
            // failure.
            PumpUntil(() => m_Heard.Heard.Count >= 5);

            Assert.Equal(new[]
            {
                "NET_RECEIVE_GAMEFRIENDSLIST", "NET_RESPONSE_FRIEND 2 False",
                "NET_SEND_ENERGY_RESULT 41 True", "NET_SEND_ENERGY_RESULT 42 False", "NET_SEND_ENERGY_RESULT_FAILED 42 1"
            }, m_Heard.Heard);
            Assert.Equal("Ann", ZpGlobals.PlayerM.GetGameFriendName(41));
            // The successful entry's next time, 9000, is stored on friend 41 as
            // sendEnergyRefreshTime.
            Assert.Equal(9000, ZpGlobals.PlayerM.GetGameFriendInfo(41).sendEnergyRefreshTime);
        }

        [Fact]
        public void PostBoxLoadSortsThePostsAndANewPostLightsTheNotice()
        {
            bool loaded = false;
            // UpdatePost sends the load request at once and runs the callback when the post box
            // reply is handled.
            ZpPostDataManager.UpdatePost(E_PostType.ALL, () => loaded = true);
            Assert.Equal(C2SPacketEnum.CMD_PacketCSRqLoadPostBox, ReadRequest());
            // A flower post and a gold post: the flower one goes to the energy list, and the gold
            // one, uid 2, to the rest list.
            Reply(C2SPacketEnum.CMD_PacketCSRsLoadPostBox, new PacketCSRsLoadPostBox
            {
                retCode = Ok,
                posts = new[] { new KMPost { postUid = 1, type = (byte)KMPostType.FLOWER, info = "" }, new KMPost { postUid = 2, type = (byte)KMPostType.GOLD, info = "" } }
            });
            // An empty add-post notice is enough to raise NET_POST_NEW_CHECK True and turn on
            // NewPostNoti.
            Reply(C2SPacketEnum.CMD_PacketCSNtAddPost, new PacketCSNtAddPost());
            PumpUntil(() => m_Heard.Heard.Contains("NET_POST_NEW_CHECK True"));

            Assert.True(loaded);
            Assert.Single(ZpPostDataManager.GetEnergyPostList());
            Assert.Equal(2, ZpPostDataManager.GetRestPostList()[0].postUid);
            Assert.True(ZpGlobals.PlayerM.NewPostNoti);
        }

        // The lobby loads the post box each time it opens: a second load lists each post once.
        [Fact]
        public void PostBoxLoadedAgainListsEachPostOnce()
        {
            // The same two posts are sent on both loads, so lists that grew with each load would
            // hold two of each.
            KMPost[] posts = { new KMPost { postUid = 1, type = (byte)KMPostType.FLOWER, info = "" }, new KMPost { postUid = 2, type = (byte)KMPostType.GOLD, info = "" } };
            for (int load = 0; load < 2; load++)
            {
                bool loaded = false;
                ZpPostDataManager.UpdatePost(E_PostType.ALL, () => loaded = true);
                Reply(C2SPacketEnum.CMD_PacketCSRsLoadPostBox, new PacketCSRsLoadPostBox { retCode = Ok, posts = posts });
                // Each load waits for its own callback before the next request goes out, so each
                // reply pairs with its request.
                PumpUntil(() => loaded);
            }

            Assert.Single(ZpPostDataManager.GetEnergyPostList());
            Assert.Single(ZpPostDataManager.GetRestPostList());
        }

        [Fact]
        public void WeeklyRankQueuesItsRewardAndLetsTheLobbyGoOnAndARefusedRankingInfoFails()
        {
            // Rank 2 and score 800 reach the reward popup through its ZpParameter, and
            // nextUpdateDate 123456 is stored on the player.
            Reply(C2SPacketEnum.CMD_PacketCSRsWeeklyRankUpdate, new PacketCSRsWeeklyRankUpdate
            {
                retCode = Ok, rank = 2, score = 800, nextUpdateDate = 123456, friendCount = 1,
                topRankingFriendInfo = new[] { new KMTopRankingFriendInfo { userUID = 41, score = 900 } }
            });
            // A refused social rank info gives SetRankingTrackRewardInfo False, and its
            // NextRenewalTime of 99 is not taken as the refresh tick.
            Reply(C2SPacketEnum.CMD_PacketCSRsSocialRankInfo, new PacketCSRsSocialRankInfo { resultCode = Refused, NextRenewalTime = 99, listReward = new SocialRankReward[0] });
            // Three events: the queued reward, the lobby's continue event and the refused rank
            // info.
            PumpUntil(() => m_Heard.Heard.Count >= 3);

            Assert.Equal(new[] { "NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD", "NET_LOGIN_CONTINUE_REQUEST_RESULT", "SetRankingTrackRewardInfo False" }, m_Heard.Heard);
            // The parameter holds the score at index 2 and the rank at index 3.
            Assert.Equal(800, (int)m_Heard.Parameter[2]);
            Assert.Equal(2, (int)m_Heard.Parameter[3]);
            Assert.Equal(123456, ZpGlobals.PlayerM.NextWeeklyUpdateDate);
            Assert.NotEqual(99, ZpGlobals.PlayerM.RankingBaseInfo.refreshRankingTimeTick);
        }

        [Fact]
        public void AppFriendsRankScoresUpdateTheFriendsTheWaitingRoomRanks()
        {
            // The friend is keyed by the platform id as a string, while the rank score packet
            // carries it as a number; the update still finds the entry.
            ZpGlobals.PlayerM.KMAppFriends["5001"] = new KMAppFriendInfo { platformID = "5001", score = 10 };
            Reply(C2SPacketEnum.CMD_PacketCSRsAppFriendsRankScore, new PacketCSRsAppFriendsRankScore(Ok, new[] { new KMAppFriendRankScoreInfo { platformID = 5001, score = 900 } }));
            PumpUntil(() => m_Heard.Heard.Contains("NET_WEEKLY_FRIENDS_SCOUR"));

            Assert.Equal(900, ZpGlobals.PlayerM.KMAppFriends["5001"].score);
        }

        [Fact]
        public void MissionListFillsTheMissionsAndShowsThemAndACompletedDailyMissionIsKept()
        {
            // The day-change flag is on before the mission list arrives, and by the end the
            // one-day list flag is on as well.
            ZpGlobals.PlayerM.ChageDay = true;
            // Mission 11 at value 3 and reward 70 on schedule 1; the player's tables key them by
            // MissionID and by ScheduleID.
            Reply(C2SPacketEnum.CMD_PacketCSRsMissionList, new PacketCSRsMissionList
            {
                retCode = Ok,
                MissionInfoArray = new[] { new KMMissionInfo { MissionID = 11, CurrentValue = 3 } },
                MissionRewardInfoArray = new[] { new KMMissionRewardInfo { ScheduleID = 1, RewardID = 70 } }
            });
            // The completion notice for mission 11 sets IsDailyComplete, which is the condition
            // the test waits on.
            Reply(C2SPacketEnum.CMD_PacketCSNtCompleteDailyMission, new PacketCSNtCompleteDailyMission { MissionID = 11 });
            PumpUntil(() => ZpGlobals.PlayerM.IsDailyComplete);

            // The list reply raises the update event and then the show event, which records one
            // mission and one reward.
            Assert.Equal(new[] { "NET_MISSION_UPDATE", "NET_DAILYMISSION_SHOW 1 1" }, m_Heard.Heard);
            Assert.Equal(3, ZpGlobals.PlayerM.MissionInfoArrayData[11].CurrentValue);
            Assert.Equal(70, ZpGlobals.PlayerM.MissionRewardInfoArrayData[1].RewardID);
            Assert.True(ZpGlobals.PlayerM.ChageOneDayMisstionList);
        }

        [Fact]
        public void AchievementListFillsWhatTheAchievementScreenReadsAndAnUpdateMovesItOn()
        {
            ZpAchievementDB db = ZpAchievementDB.Instance;
            // The achievement list is built first so the list reply has entries to fill.
            db.InitAchievementList();
            // One entry for the play-match goal: value 40, goal 50, grade 1 and 3, which
            // getAchievementInfoCount reads back.
            Reply(C2SPacketEnum.CMD_PacketCSRsAchievementList, new PacketCSRsAchievementList(Ok,
                new[] { new KMAchievement((int)KEY_ACHIEVEMENT.GOAL_PLAY_PLAY_MATCH, 40, 50, 1, 3) }, new int[0]));
            PumpUntil(() => m_Heard.Heard.Contains("NET_ACHIEVEMENT_UPDATE"));

            AchievementInfo info = db.getAchievementInfo(KEY_ACHIEVEMENT.GOAL_PLAY_PLAY_MATCH);
            Assert.Equal(40, info.value);
            Assert.Equal(50, info.getGradeInfo((ACHIEVEMENT_GRADE)info.completedGrade).goal);
            Assert.Equal(3, db.getAchievementInfoCount(info.index));
            // With grade 1 of 3 done, the achievement does not count as completed.
            Assert.Equal(0, db.getCompletedCount());

            // The last grade done completes it, in the same entry.
            Reply(C2SPacketEnum.CMD_PacketCSNtUpdateAchievementList, new PacketCSNtUpdateAchievementList(
                new[] { new KMAchievement((int)KEY_ACHIEVEMENT.GOAL_PLAY_PLAY_MATCH, 200, 200, 3, 3) }));
            // Value 200 reaches goal 200 at grade 3 of 3. The completed count becomes 1 while the
            // total count stays 1, so no second entry was added.
            PumpUntil(() => db.getCompletedCount() == 1);
            Assert.Equal(1, db.getTotalCount());
        }
    }
}
