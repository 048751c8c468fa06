using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The lobby's pop-ups from the start (player/Scenes.LobbyPopups.cs): each job as a person runs
    // it after the login, against the server stand-in's player data.
    public class LobbyPopupsTests
    {
        // Online, logged in and through the main menu's tutorials.
        private static StartTests.Start InLobby()
        {
            StartTests.Start start = new StartTests.Start(false);
            start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
            return start;
        }

        private static ZpLobby Lobby
        {
            get { return ZpGlobals.SceneM.MainMenuScene.Lobby; }
        }

        private static void AssertNoException(StartTests.Start start)
        {
            Assert.DoesNotContain("Exception", start.Log);
        }

        [Fact]
        public void ProfileShowsThePlayersNicknameLevelAndEquipment()
        {
            using (StartTests.Start start = InLobby())
            {
                start.Drive(new[] { "ProfileBtn OnClick" }, () => Lobby.Profile != null, 300);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqGetUserInfo + " -> ", start.Log);
                Assert.Equal("Racer", Lobby.Profile.m_LabelName.text);
                Assert.Equal("Lv.5", Lobby.Profile.m_LabelLevel.text);
                Assert.Equal("Basic Kart", Lobby.Profile.m_EquipItems[(int)ZpLobby_ProfileEquipment.EquipmentType.BODY].m_LabelEquipName.text);
                AssertNoException(start);
            }
        }

        // The day's mission row with its progress and reward under the missions' manual, the
        // week's rows on their tab, over which the help button shows the manual again (its page
        // highlights the first three rows of the tab), and the achievement row of the grade in
        // progress, its definition read from the achievement table.
        [Fact]
        public void DailyMissionsAndAchievementsShowTheirRows()
        {
            using (StartTests.Start start = InLobby())
            {
                start.Drive(new[] { "DailyMissionBtn OnClick" }, () => Lobby.MissionDialog != null && Lobby.MissionDialog.GetComponentInChildren<ZpMissionGridSlotItem>() != null, 300);
                LobbyTests.ReadManual(start, eTutorial_ManualType.MANUAL_LOBBY_DAILYMISSION);
                ZpMissionGridSlotItem mission = Lobby.MissionDialog.GetComponentInChildren<ZpMissionGridSlotItem>();
                Assert.Equal("Race", mission.mLabel_MissionName.text);
                Assert.Equal("1/3", mission.mLabel_ConditionCount.text);
                Assert.Equal("100", mission.mLabel_RewardItemQuantity.text);
                start.Drive(new[] { "WeeklyTab OnClick" }, () => Lobby.MissionDialog.GetComponentInChildren<ZpMissionGridSlotItem>().mLabel_MissionName.text == "Weekly Race", 300);
                Assert.Equal(new[] { "Weekly Race 4/10", "Weekly Win 1/3", "Weekly Items 12/20" }, Lobby.MissionDialog.GetComponentsInChildren<ZpMissionGridSlotItem>().Select(row => row.mLabel_MissionName.text + " " + row.mLabel_ConditionCount.text));
                start.Drive(new[] { "ManualBtn OnClick" }, () => ZpGlobals.TutorialSystem.IsProgressingTutorialManual(), 300);
                LobbyTests.ReadManual(start, eTutorial_ManualType.MANUAL_LOBBY_DAILYMISSION);

                start.Drive(new[] { "CloseBtn OnClick", "m_obtAchiBtn OnClick" }, () => Lobby.Achievement != null && Lobby.Achievement.GetComponentInChildren<ZpAchievementItem>() != null, 300);
                ZpAchievementItem achievement = Lobby.Achievement.GetComponentInChildren<ZpAchievementItem>();
                Assert.Equal("Body collector II", achievement.m_LabelTitle.text);
                Assert.Equal("Collect 5 bodies", achievement.m_LabelConditionDesc.text);
                Assert.Equal("40%", achievement.m_LabelObtainNum.text);
                Assert.Equal("0 / 1", Lobby.Achievement.m_LabelCompleted.text);
                AssertNoException(start);
            }
        }

        [Fact]
        public void LeagueShowsTheRankOfEachMode()
        {
            using (StartTests.Start start = InLobby())
            {
                start.Drive(new[] { "LeagueBtn OnClick" }, () => Lobby.League != null, 300);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqMyLeagueInfo + " -> ", start.Log);
                Assert.Equal("Bronze 2 tier", Lobby.League.m_LabeliClassAndTear.text);
                Assert.Equal("Bronze 1 tier", Lobby.League.m_LabelsClassAndTear.text);
                AssertNoException(start);
            }
        }

        [Fact]
        public void RankingShowsTheFriendsRows()
        {
            using (StartTests.Start start = InLobby())
            {
                start.Drive(new[] { "RankingBtn OnClick" }, () => Lobby.Ranking != null && Lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>().Length == 2, 300);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqSocialItemRaceRank + " -> ", start.Log);
                ZpRanking_FriendsListContents[] rows = Lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>();
                Assert.Equal(new[] { "1 Eve", "2 Racer" }, rows.Select(row => row.m_LabelRank.text + " " + row.m_LabelID.text));
                Assert.Equal("Win item races to climb the friends' ranking", Lobby.Ranking.m_labelRankingTypeExplanation.text);
                LobbyTests.ReadManual(start, eTutorial_ManualType.MANUAL_LOBBY_RANKING);

                // The server's refresh time is ahead: the ranking opened again asks only for the
                // friends, not for the ranking info.
                start.Drive(new[] { "CloseBtn OnClick" }, () => Lobby.Ranking == null || !Lobby.Ranking.gameObject.activeInHierarchy, 300);
                start.Drive(new[] { "RankingBtn OnClick" }, () => Lobby.Ranking != null && Lobby.Ranking.gameObject.activeInHierarchy && Lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>().Length == 2, 300);
                Assert.Single(start.Log.Split(C2SPacketEnum.CMD_PacketCSRqSocialRankInfo + " -> ").Skip(1));

                // The player's own row asks for the player's profile, which opens over the ranking.
                start.Drive(new[] { "prefabRanking_FriendsList#2 OnClick" }, () => Lobby.Profile != null && Lobby.Profile.m_LabelName.text == "Racer", 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqGetUserInfo + " -> ", start.Log);

                // The speed tab lists the records on its first track (Track 01), and its track list
                // the other track, whose pick asks for that track's rows: none yet.
                start.Drive(new[] { "prefabProfile/CloseBtn OnClick", "m_checkBoxSpeedModeRankTab OnClick" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqSocialSpeedRaceRank + " -> ")
                    && Lobby.Ranking.m_popupListTracks.gameObject.activeInHierarchy && Lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>().Length == 2, 300);
                rows = Lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>();
                Assert.Equal(new[] { "1 Eve " + ZpUtility.RecordTimeToString(95.5f), "2 Racer " + ZpUtility.RecordTimeToString(101.25f) }, rows.Select(row => row.m_LabelRank.text + " " + row.m_LabelID.text + " " + row.m_LabePointlValue.text));
                Assert.Equal(new[] { TrackName(80500001), TrackName(80400001) }, new[] { Lobby.Ranking.m_popupListTracks.txt_current_condition.text, Lobby.Ranking.GetComponentInChildren<ZpPopupListItem>().m_labelCondition.text });
                start.Drive(new[] { "m_btnTrackList OnClick", "PrefabRanking_TrackPopupListItem OnClick" }, () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqSocialSpeedRaceRank + " -> ").Length == 3
                    && Lobby.Ranking.m_popupListTracks.txt_current_condition.text == TrackName(80400001) && Lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>().Length == 0, 300);
                AssertNoException(start);
            }
        }

        // A weekly reward tier up to rank 3 spans ranks 1 to 3, so the player's rank 2 earns it.
        [Fact]
        public void RankingRewardsFirstTierFromRankOne()
        {
            string data = Path.Combine(Path.GetTempPath(), "RankReward-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(data, "{ \"PacketCSRsSocialRankInfo\": { \"listReward\": [ { \"TrackID\": 0, \"listGrade\": [ { \"MaxRank\": 3, \"RewardID\": 9001 } ] } ] } }");
            using (StartTests.Start start = new StartTests.Start(false, data))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
                start.Drive(new[] { "RankingBtn OnClick" }, () => Lobby.Ranking != null && Lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>().Length == 2, 300);
                string grade = ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Grade");
                Assert.Equal(string.Format("1{0} ~ 3{0}", grade), Lobby.Ranking.m_arrayRewardInfo[0].m_labelRewardRankRange.text);
                Assert.True(Lobby.Ranking.m_LabelCurrentMyRewardTotal.gameObject.activeSelf);
                AssertNoException(start);
            }
            File.Delete(data);
        }

        private static string TrackName(int track)
        {
            return ((string)ZpItemDB.Instance.GetItemDB(track, KEY_ITEMDB.s_Name.ToString())).Split('[')[0];
        }

        // The login asks for the day's attendance, and the lobby's pop-up queue shows its reward
        // dialog (after the recommended items) with the days up to the server's second checked,
        // whose info button shows the reward info (closed by its own button), until its close
        // button.
        [Fact]
        public void DailyAttendanceShowsTheDayInTheLobbysQueue()
        {
            using (StartTests.Start start = InLobby())
            {
                start.Drive(new[] { "RecommendCloseBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>() != null && UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>().IsClosePossible(), 300);
                ZpDailyRewardDialogSlot[] slots = UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>().m_Grid.GetComponentsInChildren<ZpDailyRewardDialogSlot>(true);
                Assert.Equal(new[] { true, true, false, false }, slots.Select(slot => slot.m_CheckAni.gameObject.activeSelf));
                Assert.Equal("Silver", slots[0].mLabel_MsyhItemName.text);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqDailyEvent + " -> ", start.Log);
                ZpDailyRewardDialogInfo info = UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>().m_RewardInfo;
                start.Drive(new[] { "RewardInfoBtn OnClick" }, () => info.gameObject.activeInHierarchy, 60);
                start.Drive(new[] { "RewardInfoCloseBtn OnClick" }, () => !info.gameObject.activeSelf, 60);

                start.Drive(new[] { "CloseBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>() == null, 600);
                Assert.Equal(0, PlayerPrefs.GetInt(PropertyString._DAILY_REWARD_SHOW_POPUP_DAYCOUNT));
                AssertNoException(start);
            }
        }

        // An attendance past the dialog's four days (the fifth of five rewards) shows the four
        // days checked, and the dialog closes.
        [Fact]
        public void DailyAttendancePastTheFourthDayChecksTheFourDays()
        {
            string data = Path.Combine(Path.GetTempPath(), "DailyEvent-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(data, "{ \"PacketCSRsDailyEvent\": { \"day\": 5, \"UserType\": 1, \"RewardIDArray\": [ 1, 1, 1, 1, 1 ] } }");
            using (StartTests.Start start = new StartTests.Start(false, data))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
                start.Drive(new[] { "RecommendCloseBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>() != null && UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>().IsClosePossible(), 300);
                ZpDailyRewardDialogSlot[] slots = UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>().m_Grid.GetComponentsInChildren<ZpDailyRewardDialogSlot>(true);
                Assert.Equal(new[] { true, true, true, true }, slots.Select(slot => slot.m_CheckAni.gameObject.activeSelf));
                start.Drive(new[] { "CloseBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>() == null, 600);
                AssertNoException(start);
            }
            File.Delete(data);
        }

        // A data file of the server stand-in laid over its player data.
        internal static string Data(string name)
        {
            return Path.Combine(EngineHost.ResourcesPath, "..", "..", "stubs", "GameServer", name);
        }

        // A first login asks for a nickname, which goes to the server and back before the title
        // (a name of one character gets the length message's tweet and is not sent); the profile
        // shows it.
        [Fact]
        public void FirstLoginRegistersTheNicknameTyped()
        {
            using (StartTests.Start start = new StartTests.Start(false, Data("FirstLogin.json")))
            {
                start.Drive(StartTests.OnlineLogin.Take(4).Concat(new[] { "NickNameInput OnInput N", "m_ButtonOK OnClick" }), () => UnityEngine.Object.FindObjectOfType<ZpTweetBox>() != null, 3000);
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqRegistNickName + " -> ", start.Log);
                start.Drive(new[] { "NickNameInput OnInput \\b", "NickNameInput OnInput Neo", "m_ButtonOK OnClick", "Press OnClick" }, StartTests.IsInLobby, 3000);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqRegistNickName + " -> ", start.Log);
                Assert.Equal("Neo", ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName);

                // The server keeps the nickname registered: the profile shows it.
                start.Drive(StartTests.GachaTutorial.Concat(new[] { "ProfileBtn OnClick" }), () => Lobby.Profile != null && Lobby.Profile.m_LabelName.text == "Neo", 4000);
                AssertNoException(start);
            }
        }

        // A leaving account is restored on Yes, then logs in.
        [Fact]
        public void LeavingAccountIsRestoredAndLogsIn()
        {
            using (StartTests.Start start = new StartTests.Start(false, Data("Leaving.json")))
            {
                string[] lines = StartTests.OnlineLogin.Take(4).Concat(new[] { "ZpMessageBox Press_Comfirm", "ZpMessageBox Press_Comfirm", "Press OnClick" }).ToArray();
                start.Drive(lines, StartTests.IsInLobby, 3000);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqRestoreAccount + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // A first-season player is asked at the login to move the account, and Yes goes to the server.
        [Fact]
        public void FirstSeasonPlayerMovesTheAccount()
        {
            using (StartTests.Start start = new StartTests.Start(false, Data("Season1.json")))
            {
                string[] lines = StartTests.OnlineLogin.Concat(new[] { "ZpMessageBox Press_Comfirm" }).ToArray();
                start.Drive(lines, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqMoveToSeason2 + " -> "), 3000);
                start.Drive(new string[0], StartTests.IsInLobby, 3000);
                AssertNoException(start);
            }
        }

        // The GM console (which its menu switches off, so it is opened as the menu's button would):
        // the command goes to the server, and the console reads the reply as a success.
        [Fact]
        public void GMConsoleSendsTheCommandAndReadsTheSuccess()
        {
            using (StartTests.Start start = InLobby())
            {
                zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabCheat");
                start.Drive(new[] { "SendCheatBtn OnClick" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqGMCommand + " -> "), 300);
                start.Drive(new string[0], () => start.Log.Contains("teat"), 60);
                AssertNoException(start);
            }
        }

        // An announcement that the server tells scrolls by in the lobby's right menu.
        [Fact]
        public void AnnouncementScrollsByInTheRightMenu()
        {
            using (StartTests.Start start = new StartTests.Start(false, Data("Announcement.json")))
            {
                start.Drive(StartTests.OnlineLogin, () => StartTests.IsInLobby() && UnityEngine.Object.FindObjectOfType<ZpLobby_WholeNoticeMessage>() != null, 3000);

                ZpLobby_WholeNoticeMessage notice = UnityEngine.Object.FindObjectOfType<ZpLobby_WholeNoticeMessage>();
                Assert.Equal("Ann drew Basic Paint from the paint gacha", notice.m_labelMessage.text);
                Assert.Same(Lobby.m_rightMenu.m_wholeNoticeMessageList.gameObject, notice.transform.parent.gameObject);
                AssertNoException(start);
            }
        }

        // The weekly ranking event opens on the lobby's button, asks the server for last week's
        // ranking on its button, and closes on the lobby's next tap.
        [Fact]
        public void WeeklyRankingEventOpensAndClosesOnTheLobbysButton()
        {
            using (StartTests.Start start = InLobby())
            {
                start.Drive(new[] { "WeeklyRankingEventBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpLobby_WeeklyRankingEvent>() != null, 60);
                start.Drive(new[] { "LastWeekRankingBtn OnClick" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqPrevWeeklyRankInfo + " -> "), 300);
                start.Drive(new[] { "WeeklyRankingEventBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpLobby_WeeklyRankingEvent>() == null, 60);
                AssertNoException(start);
            }
        }

        // Offline: the music switch is stored, and read back by the option window after a restart
        // that reads the saved values again; the control tab's choices go to PlayerPrefs; the push
        // switch and the withdrawal's yes send nothing; the coupon and customer-service web views
        // end in their failure.
        [Fact]
        public void OptionsStoreTheSoundSettingAcrossARestartAndTheControlChoices()
        {
            string persistentPath = EngineHost.PersistentPath;
            EngineHost.PersistentPath = Path.Combine(Path.GetTempPath(), "LobbyPopupsTests_" + Guid.NewGuid().ToString("N"));
            try
            {
                string[] options = { "Press OnClick", "btn_option_root OnClick" };
                using (StartTests.Start start = new StartTests.Start(true))
                {
                    start.Drive(options.Concat(new[] { "m_BGM OnClick", "m_Push OnClick", "m_checkBoxControlTab OnClick", "ControlType1 OnClick", "Sensitivity4 OnClick",
                        "m_checkBoxInfoTab OnClick", "UnregisterBtn OnClick", "ZpMessageBox Press_Comfirm", "CouponBtn OnClick", "CustomerServiceBtn OnClick" }), () => start.Log.Contains("CustomerSupport view is failed."), 1200);

                    Assert.Equal(Setting.OFF, ZpSingleton<ZpSettingManager>.instance.BGM);
                    Assert.Equal(Setting.OFF, ZpSingleton<ZpSettingManager>.instance.PUSH);
                    ZpSingleton<ZpSettingManager>.instance.PUSH = Setting.ON;
                    Assert.Equal(1, PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_"));
                    Assert.Equal(4, PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_"));
                    Assert.Contains("Coupon view is failed.", start.Log);
                    AssertNoException(start);
                }

                ZpPlayerPrefs.Load();
                using (StartTests.Start start = new StartTests.Start(true))
                {
                    start.Drive(options, () => Lobby.OptionWindow != null, 1200);
                    Assert.False(Lobby.OptionWindow.m_Option_Game.m_BGM.isChecked);
                    Assert.True(Lobby.OptionWindow.m_Option_Game.m_SFX.isChecked);
                }
            }
            finally
            {
                Directory.Delete(EngineHost.PersistentPath, true);
                EngineHost.PersistentPath = persistentPath;
                ZpPlayerPrefs.Load();
            }
        }

        // Offline: the auto handling's easy level, picked after the most hard one, turns the
        // dynamic physics that the most hard one turned on off again.
        [Fact]
        public void OptionsEasyHandlingAfterTheMostHardTurnsDynamicPhysicsOff()
        {
            using (StartTests.Start start = new StartTests.Start(true))
            {
                start.Drive(new[] { "Press OnClick", "btn_option_root OnClick", "m_checkBoxControlTab OnClick", "ControlType0 OnClick", "Sensor3 OnClick", "Sensor0 OnClick" },
                    () => PlayerPrefs.GetInt("_POWER_HANDLE_LEVEL_", -1) == 0, 1200);
                Assert.Equal(0, PlayerPrefs.GetInt("_USE_DYNAMIC_PHYSICS_", -1));
                AssertNoException(start);
            }
        }

        // Online: the push switch goes to the server, and the withdrawal asks the server, whose yes
        // the sign-in SDK's stand-in cannot carry out.
        [Fact]
        public void OptionsSendThePushFlagAndTheWithdrawal()
        {
            using (StartTests.Start start = InLobby())
            {
                start.Drive(new[] { "btn_option_root OnClick", "m_Push OnClick", "m_checkBoxInfoTab OnClick", "UnregisterBtn OnClick", "ZpMessageBox Press_Comfirm" },
                    () => start.Log.Contains("Unregister Failed."), 600);

                Assert.Equal(Setting.OFF, ZpSingleton<ZpSettingManager>.instance.PUSH);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqChangeOption + " -> ", start.Log);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqWithdrawalAccount + " -> ", start.Log);
                ZpSingleton<ZpSettingManager>.instance.PUSH = Setting.ON;
                AssertNoException(start);
            }
        }
    }
}
