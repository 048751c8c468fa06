using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The friends list and the post box, online from the start against the server stand-in.
    public partial class FriendsTests
    {
        private const string Confirm = "ZpMessageBox Press_Comfirm";

        // The lobby after the login and its tutorials, the server's player data under the data files
        // named.
        private static StartTests.Start Lobby(params string[] overlays)
        {
            StartTests.Start start = new StartTests.Start(false, overlays);
            start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
            return start;
        }

        // The friends list, once it has opened on the social friends tab (it checks its first tab
        // again 0.2 s after it opens).
        private static StartTests.Start OpenFriends()
        {
            StartTests.Start start = Lobby();
            int shown = 0;
            start.Drive(new[] { "FriendsBtn OnClick" }, () => Dialog() != null && Names(Dialog().m_socialFriends).Length == 1 && ++shown > 10, 600);
            return start;
        }

        private static ZpFriendsListDialog Dialog()
        {
            return ZpGlobals.SceneM.MainMenuScene.FriendsDialog;
        }

        // The nicknames that a list of a tab shows, in its order.
        private static string[] Names(ZpUITabMenu_Contents tab, int list = 0)
        {
            ZpUIDraggablePanelEx panel = tab.GetDragPanelEx(list);
            return Enumerable.Range(0, tab.GetContentsCount(list)).Select(i => panel.GetGridItem(i).contents)
                .Select(row => ((UILabel)row.GetType().GetField("m_labelNickName").GetValue(row)).text).ToArray();
        }

        // Whether the received and the sent requests' lists are shown.
        private static bool[] Shown(ZpFriendTabMenu_RequestGameFriend requests)
        {
            return new[] { requests.GetDragPanelEx(0).gameObject.activeInHierarchy, requests.GetDragPanelEx(1).gameObject.activeInHierarchy };
        }

        private static int Requests(StartTests.Start start, C2SPacketEnum code)
        {
            return start.Log.Split(code + " -> ").Length - 1;
        }

        [Fact]
        public void FriendsListShowsItsTabsAndSortsTheGameFriendsByName()
        {
            using (StartTests.Start start = OpenFriends())
            {
                Assert.Equal(new[] { "Eve" }, Names(Dialog().m_socialFriends));
                start.Drive(new[] { "GameFriendsTab OnClick" }, () => Names(Dialog().m_gameFriends).Length == 2, 300);
                start.Drive(new[] { "SortByName OnClick" }, () => Names(Dialog().m_gameFriends).SequenceEqual(new[] { "Bo", "Ann" }), 60);
                start.Drive(new[] { "InviteFriendsTab OnClick" }, () => Dialog().m_inviteSocialFriends.IsInitializeTab(), 60);
                Assert.Equal(0f, Dialog().m_inviteSocialFriends.m_Spr_Invite_Gauge.fillAmount);
                start.Drive(new[] { "RequestFriendsTab OnClick" }, () => Names(Dialog().m_requestGameFriend, 2).Length == 1, 300);
                Assert.Equal(new[] { "Cy", "Gil" }, Names(Dialog().m_requestGameFriend));
                Assert.Equal(new[] { "Dee" }, Names(Dialog().m_requestGameFriend, 2));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // A player found by nickname takes the place of the recommendations; a name nobody has,
        // typed once the first is cleared (two backspaces), finds no one.
        [Fact]
        public void SearchShowsThePlayerOfThatNickname()
        {
            using (StartTests.Start start = OpenFriends())
            {
                start.Drive(new[] { "RequestFriendsTab OnClick" }, () => Names(Dialog().m_requestGameFriend, 2).Length == 1, 300);
                start.Drive(new[] { "m_inputName OnInput Cy", "SearchBtn OnClick" }, () => Names(Dialog().m_requestGameFriend, 2).SequenceEqual(new[] { "Cy" }), 300);
                start.Drive(new[] { "m_inputName OnInput \\b\\bZed", "SearchBtn OnClick" }, () => Requests(start, C2SPacketEnum.CMD_PacketCSRqSearchFriend) == 2 && ZpGlobals.GlobalGUI.IsExistPopup(), 300);
                Assert.Equal("Zed", Object.FindObjectOfType<ZpFriendSearch>().m_inputName.text);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRsSearchFriend + " retCode " + (int)ClientErrorMessage.SOCIAL_NOT_FOUND_USER, start.Log);
                Assert.Equal(new[] { "Cy" }, Names(Dialog().m_requestGameFriend, 2));
            }
        }

        // A person whose profile the server holds, neither a friend nor recommended (Eve, the social
        // friend), is found by her nickname and asked: she joins the sent requests.
        [Fact]
        public void SearchFindsAndAsksAPersonTheServerKnows()
        {
            using (StartTests.Start start = OpenFriends())
            {
                ZpFriendTabMenu_RequestGameFriend requests = Dialog().m_requestGameFriend;
                start.Drive(new[] { "RequestFriendsTab OnClick" }, () => Names(requests, 2).Length == 1, 300);
                start.Drive(new[] { "m_inputName OnInput Eve", "SearchBtn OnClick" }, () => Names(requests, 2).SequenceEqual(new[] { "Eve" }), 300);
                start.Drive(new[] { "SentRequestsTab OnClick", "RequestBtn OnClick", Confirm }, () => Names(requests, 1).SequenceEqual(new[] { "Eve" }), 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRsAddFriend + " retCode " + (int)ClientErrorMessage.ERROR_NORMAL, start.Log);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // One of the data's two friends is removed; the option not to take requests is sent as it
        // is switched; a received request (Cy's) is refused and stays refused, the other (Gil's) is
        // accepted and joins the friends; a recommended player asked is a sent request, which is
        // cancelled; the friend removed stays removed when the list is opened again. Each child tab
        // shows its own list alone.
        [Fact]
        public void RequestsAreRefusedAcceptedSentAndCancelledAndAFriendIsRemoved()
        {
            using (StartTests.Start start = OpenFriends())
            {
                start.Drive(new[] { "GameFriendsTab OnClick" }, () => Names(Dialog().m_gameFriends).Length == 2, 300);
                string[] friends = null;
                start.Drive(new[] { "RemoveFriendBtn OnClick", Confirm }, () => (friends = Names(Dialog().m_gameFriends)).Length == 1, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqRemoveFriend + " -> ", start.Log);
                ZpFriendTabMenu_RequestGameFriend requests = Dialog().m_requestGameFriend;
                start.Drive(new[] { "RequestFriendsTab OnClick" }, () => Names(requests, 2).Length == 1, 300);
                bool accepting = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_IsAcceptFriendRequest;
                start.Drive(new[] { "m_QuiesceCheckBtn OnClick" }, () => ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_IsAcceptFriendRequest != accepting && requests.m_QuiesceCheckBtn.enabled, 300);
                Assert.Equal(1, Requests(start, C2SPacketEnum.CMD_PacketCSRqSetFriendRequest));
                start.Drive(new[] { "RefuseBtn OnClick", Confirm }, () => Names(requests).SequenceEqual(new[] { "Gil" }), 300);
                start.Drive(new[] { "m_objAcceptBtn OnClick", Confirm }, () => ZpGlobals.PlayerM.GetGameFriendInfo(2006) != null, 300);
                Assert.Empty(Names(requests));
                Assert.Equal(2, Requests(start, C2SPacketEnum.CMD_PacketCSRqResponseFriend));
                start.Drive(new[] { "SentRequestsTab OnClick", "RequestBtn OnClick", Confirm }, () => Names(requests, 1).SequenceEqual(new[] { "Dee" }) && Names(requests, 2).Length == 0, 300);
                Assert.Equal(new[] { false, true }, Shown(requests));
                start.Drive(new[] { "RefuseBtn OnClick", Confirm }, () => Names(requests, 1).Length == 0, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqRemoveRequestFriend + " -> ", start.Log);
                start.Drive(new[] { "ReceivedRequestsTab OnClick" }, () => Requests(start, C2SPacketEnum.CMD_PacketCSRqFriendRequestList) == 2, 300);
                Assert.Empty(Names(requests));
                Assert.Equal(new[] { true, false }, Shown(requests));
                int lists = Requests(start, C2SPacketEnum.CMD_PacketCSRqFriendList);
                start.Drive(new[] { "GameFriendsTab OnClick" }, () => Requests(start, C2SPacketEnum.CMD_PacketCSRqFriendList) > lists, 300);
                start.Drive(new string[0], () => Names(Dialog().m_gameFriends).OrderBy(name => name).SequenceEqual(friends.Concat(new[] { "Gil" }).OrderBy(name => name)), 300);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // A game friend's row opens that friend's profile: the friend's name, level (from the
        // friend's exp) and record, and the friend's menu, whose gift button tells that gifts are
        // coming; the second row's is the second friend's, whose delete button removes that friend;
        // a received request's row asks for its player's profile too.
        [Fact]
        public void AGameFriendsRowOpensTheFriendsProfile()
        {
            using (StartTests.Start start = OpenFriends())
            {
                ZpLobby_Profile profile = null;
                start.Drive(new[] { "GameFriendsTab OnClick", "FriendInfoBtn OnClick" }, () => (profile = UnityEngine.Object.FindObjectOfType<ZpLobby_Profile>()) != null, 300);
                Assert.Equal(new[] { "Ann", "Lv.8" }, new[] { profile.m_LabelName.text, profile.m_LabelLevel.text });
                Assert.True(profile.m_BtnDeleteFriend.gameObject.activeInHierarchy && !profile.m_BtnAddFriend.gameObject.activeInHierarchy);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqGetUserInfo + " -> ", start.Log);
                ZpTweetBox tweet = null;
                start.Drive(new[] { "m_BtnFriendPresent OnClick" }, () => (tweet = UnityEngine.Object.FindObjectOfType<ZpTweetBox>()) != null, 300);
                Assert.Equal(ZpGlobalText.Instance.GetString("CommingSoon_Notice1"), tweet.m_LabelTitle.text);
                string annsRate = profile.m_LabelWinningRateValue.text;
                start.Drive(new[] { "prefabProfile/CloseBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.Profile == null, 300);
                start.Drive(new[] { "FriendInfoBtn#2 OnClick" }, () => (profile = UnityEngine.Object.FindObjectOfType<ZpLobby_Profile>()) != null && profile.m_LabelName.text == "Bo", 300);
                Assert.Equal("Lv.12", profile.m_LabelLevel.text);
                Assert.NotEqual(annsRate, profile.m_LabelWinningRateValue.text);
                start.Drive(new[] { "m_BtnDeleteFriend OnClick", Confirm }, () => ZpGlobals.PlayerM.GetGameFriendInfo(2002) == null, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqRemoveFriend + " -> ", start.Log);
                start.Drive(new[] { "prefabProfile/CloseBtn OnClick", "RequestFriendsTab OnClick", "RequestProfileBtn OnClick" },
                    () => Requests(start, C2SPacketEnum.CMD_PacketCSRqGetUserInfo) == 3 && (profile = UnityEngine.Object.FindObjectOfType<ZpLobby_Profile>()) != null && profile.m_LabelName.text == "Cy", 300);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The social friend's row opens her profile, which the server tells as a social friend's:
        // the social friend's menu, with the gift request, whose yes asks the platform to send it;
        // its stand-in cannot, and the failure dialog shows.
        [Fact]
        public void ASocialFriendsProfileOffersTheGiftRequest()
        {
            using (StartTests.Start start = OpenFriends())
            {
                ZpLobby_Profile profile = null;
                start.Drive(new[] { "SocialProfileBtn OnClick" }, () => (profile = UnityEngine.Object.FindObjectOfType<ZpLobby_Profile>()) != null && profile.m_LabelName.text == "Eve", 300);
                Assert.True(profile.m_KaKaoFriendMenu.activeInHierarchy && profile.m_BtnFriendRequest.gameObject.activeInHierarchy);
                Assert.False(profile.m_FriendMenu.activeInHierarchy || profile.m_UnFriendMenu.activeInHierarchy);
                // Her platform ID, which the server sends encrypted, reads whole: her row's messages go to it.
                Assert.Equal("platform_friend_eve_2005", ZpGlobals.PlayerM.GetSocialFriendInfo(2005).m_strPlatformID);
                ZpMessageBox failure = null;
                start.Drive(new[] { "m_BtnFriendRequest OnClick", Confirm }, () => (failure = UnityEngine.Object.FindObjectOfType<ZpMessageBox>()) != null && failure.MessageObject.text.StartsWith("NMResult("), 300);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The profile of one who asked the player, which the server tells so, offers the accept,
        // whose yes makes her a friend: the profile turns to the friend's menu.
        [Fact]
        public void ARequestersProfileAccepts()
        {
            using (StartTests.Start start = OpenFriends())
            {
                ZpLobby_Profile profile = null;
                start.Drive(new[] { "RequestFriendsTab OnClick", "RequestProfileBtn OnClick" }, () => (profile = UnityEngine.Object.FindObjectOfType<ZpLobby_Profile>()) != null && profile.m_LabelName.text == "Cy", 300);
                Assert.True(profile.m_BtnAddFriend.gameObject.activeInHierarchy);
                start.Drive(new[] { "m_BtnAddFriend OnClick", Confirm }, () => ZpGlobals.PlayerM.GetGameFriendInfo(2003) != null && profile.m_BtnDeleteFriend.gameObject.activeInHierarchy, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqResponseFriend + " -> ", start.Log);
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqAddFriend + " -> ", start.Log);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // Energy goes to the social friend, to the second game friend's row, then to all the game
        // friends who can take it; each can take energy again only later, also when listed again.
        [Fact]
        public void EnergyIsSentToOneFriendAndToAll()
        {
            using (StartTests.Start start = OpenFriends())
            {
                start.Drive(new[] { "m_buttonEnergy OnClick", Confirm }, () => !ZpGlobals.PlayerM.IsReadySendEnergyInSocialFriends(2005), 300);
                start.Drive(new[] { "GameFriendsTab OnClick" }, () => Names(Dialog().m_gameFriends).Length == 2, 300);
                start.Drive(new[] { "m_buttonEnergy#2 OnClick", Confirm }, () => !ZpGlobals.PlayerM.IsReadySendEnergyFriends(2002), 300);
                Assert.True(ZpGlobals.PlayerM.IsReadySendEnergyFriends(2001));
                start.Drive(new[] { "SendEnergyToAllBtn OnClick", Confirm }, () => !ZpGlobals.PlayerM.IsReadySendEnergyFriends(2001), 300);
                Assert.Equal(3, Requests(start, C2SPacketEnum.CMD_PacketCSRqSendRefreshFatigueGoods));
                Assert.All(Dialog().m_gameFriends.GetComponentsInChildren<ZpContentsFriendGame>().Where(row => row.gameObject.activeSelf),
                    row => Assert.False(row.m_buttonEnergy.collider.enabled));
                // Listed again by the server, each friend sent to still waits for its next send.
                int lists = Requests(start, C2SPacketEnum.CMD_PacketCSRqFriendList);
                start.Drive(new[] { "RequestFriendsTab OnClick", "GameFriendsTab OnClick" }, () => Requests(start, C2SPacketEnum.CMD_PacketCSRqFriendList) > lists && Names(Dialog().m_gameFriends).Length == 2, 300);
                Assert.False(ZpGlobals.PlayerM.IsReadySendEnergyFriends(2001) || ZpGlobals.PlayerM.IsReadySendEnergyFriends(2002));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The invite tab lists the social platform's friends who do not play yet (a guest has none:
        // the test hands in one, as the platform's friend list would at the login); an invite is
        // confirmed, then the platform's stand-in cannot send it and its failure dialog shows.
        [Fact]
        public void InvitingASocialFriendEndsInThePlatformsFailureDialog()
        {
            using (StartTests.Start start = OpenFriends())
            {
                ZpGlobals.PlayerM.Friends.Add(new ZpPlayerManager.SocialFriendInfo { m_strPlatformID = "-9", m_strNickName = "Fay" });
                start.Drive(new[] { "InviteFriendsTab OnClick" }, () => Names(Dialog().m_inviteSocialFriends).SequenceEqual(new[] { "Fay" }), 60);
                ZpMessageBox failure = null;
                start.Drive(new[] { "InviteBtn OnClick", Confirm }, () => (failure = UnityEngine.Object.FindObjectOfType<ZpMessageBox>()) != null && failure.MessageObject.text.StartsWith("NMResult("), 120);
                // The failure is the platform's result, and the server is not told of an invite.
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqKakaoInviteFriend + " -> ", start.Log);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // An app friend of the platform that the server's list lacks (a guest has none: the test
        // hands in one, as the platform's friend list would at the login, its id as long as the
        // platform's) shows as a season-one friend; its invite asks, and yes puts it on its day's
        // wait.
        [Fact]
        public void ASeasonOneFriendIsInvitedOnceADay()
        {
            using (StartTests.Start start = Lobby())
            {
                ZpGlobals.PlayerM.AppFriends["88000000000000000007"] = new ZpPlayerManager.SocialFriendInfo { m_strPlatformID = "88000000000000000007", m_strNickName = "Sue", m_strProfileImgURL = string.Empty };
                ZpContentsFriendSocial row = null;
                start.Drive(new[] { "FriendsBtn OnClick" }, () => Dialog() != null && (row = Dialog().m_socialFriends.GetComponentsInChildren<ZpContentsFriendSocial>().FirstOrDefault(found => found.m_buttonFriendSeason.gameObject.activeInHierarchy)) != null, 600);
                Assert.Equal("send_invite_on", row.mspr_SeasonImg.spriteName);
                start.Drive(new[] { "m_buttonFriendSeason OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpMessageBox>() != null, 300);
                start.Drive(new[] { Confirm }, () => row.mspr_SeasonImg.spriteName == "send_invite_off", 300);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The waiting room's friend list, in the room that the start builds (online: offline the
        // text tables are not loaded), names its social friends' tab after the social platform
        // that the social manager names.
        [Fact]
        public void WaitingRoomFriendListReadsTheSocialManager()
        {
            using (StartTests.Start start = StartTests.EnterRoom(false, StartTests.TimeAttack))
            {
                Assert.Equal("Kakao friends", ZpGlobals.SceneM.WaitingRoom.FriendList.m_socialFriendsTabBtn.nameLabel.text);
            }
        }

        // A friend's invitation to a room, which the server tells, shows; accepting it enters the
        // friend's room in its mode, the friend its host: in a team room (TeamRoom.json) the guest's
        // team change button shows, and moves the player to the other team.
        [Fact]
        public void AnInvitationAcceptedEntersTheFriendsWaitingRoom()
        {
            using (StartTests.Start start = Lobby(LobbyPopupsTests.Data("Invitation.json"), LobbyPopupsTests.Data("TeamRoom.json")))
            {
                ZpMessageBox invitation = null;
                start.Drive(new string[0], () => (invitation = UnityEngine.Object.FindObjectOfType<ZpMessageBox>()) != null, 300);
                Assert.Equal("Ann invites you to a race.", invitation.MessageObject.text);
                start.Drive(new[] { Confirm }, () => ZpGlobals.SceneM.WaitingRoom != null && ZpGlobals.SceneM.WaitingRoom.IsShowComplete(), 1200);
                ZpRoomData room = ZpGlobals.PlayerM.GetRoomData();
                Assert.Equal(KMCreateMode.WITH_FRIEND, room.m_CreateMode);
                Assert.Equal("Ann", ZpGlobals.PlayerM.GetRoomPlayerFromSlot(room.m_SlotHost).m_Nick);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqResponseInviteFriend + " -> ", start.Log);
                Assert.Equal(SolleNixMode.ITEMTEAM, room.m_GameMode);
                Assert.Equal(BMTeamColor.BLUE, ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Team);
                start.Drive(new[] { "m_ButtonTeamChange OnClick" }, () => ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Team == BMTeamColor.RED
                    && !ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket(C2SPacketEnum.CMD_PacketCSRqTeamChange), 300);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // Offline the post box has no path of its own: its tap loads nothing and asks for no
        // posts; the profile's, the daily missions' (no server has sent any), the league's and the
        // weekly ranking event's last-week taps ask no server and open nothing; later taps work.
        [Fact]
        public void OfflineThePostBoxTapLeavesLaterTapsWorking()
        {
            using (StartTests.Start start = new StartTests.Start(true))
            {
                start.Drive(new[] { "Press OnClick" }, StartTests.IsInLobby, 1200);
                start.Drive(new[] { "PostBtn OnClick", "PostBtn OnClick", "ProfileBtn OnClick", "DailyMissionBtn OnClick", "LeagueBtn OnClick", "WeeklyRankingEventBtn OnClick", "LastWeekRankingBtn OnClick", "m_obtGarageBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.menuState == ZpMainMenuScene.MENU.MYROOM, 300);
                Assert.NotNull(ZpGlobals.SceneM.MainMenuScene.MailBox);
                Assert.Null(ZpGlobals.SceneM.MainMenuScene.Lobby.Profile);
                Assert.Null(ZpGlobals.SceneM.MainMenuScene.Lobby.MissionDialog);
                Assert.Null(ZpGlobals.SceneM.MainMenuScene.Lobby.League);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The post box opens on its energy post; taking it raises the energy counter and offers
        // energy back to its sender; the item tab's post is taken and its item joins the
        // inventory, then all the gold tab's, whose silver (1,000) the counter shows.
        [Fact]
        public void PostBoxTakesAPostAndAllPostsOfATab()
        {
            using (StartTests.Start start = Lobby())
            {
                start.Drive(new[] { "PostBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.MailBox.GetComponentInChildren<ZpContentsTakePost>() != null, 300);
                // The post's time left until the post box deletes it, a week from the run's start.
                Assert.Equal("6d", ZpGlobals.SceneM.MainMenuScene.MailBox.GetComponentInChildren<ZpContentsTakePost>().m_RemainTime.text);
                int energy = ZpGlobals.PlayerM.Energy;
                start.Drive(new[] { "TakePostBtn OnClick" }, () => ZpPostDataManager.GetEnergyPostList().Count == 0, 300);
                Assert.Equal(energy + 1, ZpGlobals.PlayerM.Energy);
                start.Drive(new string[0], () => ZpTaskBar.TaskBar().LabelEnergyHaveCount.text.StartsWith(energy + 1 + "/"), 120);
                start.Drive(new[] { Confirm }, () => !ZpGlobals.PlayerM.IsReadySendEnergyFriends(2001), 300);
                int wheels = StartTests.Held(20600100), silver = ZpGlobals.PlayerM.GameMoneyGold;
                start.Drive(new[] { "ItemPostTab OnClick", "TakePostBtn OnClick" }, () => ZpPostDataManager.GetRestPostList().Count == 2, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSNotiPostGetAttachmentItem.ToString(), start.Log);
                Assert.Equal(wheels + 1, StartTests.Held(20600100));
                start.Drive(new[] { "GoldPostTab OnClick", "btn_AllAccept OnClick" }, () => ZpPostDataManager.GetRestPostList().Count == 1 && ZpGlobals.PlayerM.GameMoneyGold == silver + 1000, 300);
                start.Drive(new string[0], () => ZpTaskBar.TaskBar().LabelSilver.text == ZpUIHelper.GetValueToCommaNumber(silver + 1000), 120);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }
    }
}
