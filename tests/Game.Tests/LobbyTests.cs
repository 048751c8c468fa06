using System.Linq;
using UnityEngine;
using Xunit;
using Start = Game.Tests.StartTests.Start;

namespace Game.Tests
{
    // The lobby's boxes, manuals, buttons, menus and notices from the start (player/), each job as a
    // person runs it.
    public class LobbyTests
    {
        private static Start Lobby(bool offline, params string[] overlays)
        {
            Start start = new Start(offline, overlays);
            start.Drive((offline ? new[] { "Press OnClick" } : StartTests.OnlineLogin).Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
            return start;
        }

        private static T Shown<T>() where T : Component
        {
            return Object.FindObjectsOfType(typeof(T)).Cast<T>().LastOrDefault(found => found.gameObject.activeInHierarchy);
        }

        private static void AssertNoException(Start start)
        {
            Assert.DoesNotContain("Exception", start.Log);
        }

        // The store's TOTO tab opens the global GUI's coming-soon box, which its close button closes.
        [Fact]
        public void TotoTabOpensTheComingSoonBoxThatClosesOnItsCloseButton()
        {
            using (Start start = Lobby(true))
            {
                start.Drive(new[] { "StoreBtn OnClick", "AvatarTabBtn OnClick", "TotoTabBtn OnClick" }, () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().IsShowState(), 300);
                ZpMessageBox box = Shown<ZpMessageBox>();
                Assert.Equal("prefabMessageBox_AfterUpdateNotice", box.name);
                Assert.True(box.CloseButton.gameObject.activeSelf);
                Assert.False(box.CancelButton.gameObject.activeSelf);

                start.Drive(new[] { "CloseButton OnClick" }, () => box == null, 120);
                AssertNoException(start);
            }
        }

        // A garage tap as the lobby's tutorials run: the garage's and the paint's completions are
        // each taken for their own, the play tutorial that starts in the garage leaves the screen
        // to the player, and back in the lobby it runs to its end.
        [Fact]
        public void GarageTapDuringTheTutorialsLeavesTheScreenUsableAndThePlayTutorialEnds()
        {
            using (Start start = new Start(false))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial).Concat(new[] { "m_obtGarageBtn OnClick" }),
                    () => ZpGlobals.SceneM.MainMenuScene.menuState == ZpMainMenuScene.MENU.MYROOM && ZpGlobals.TutorialSystem.IsProgressingTutorialPlay(), 4000);
                start.Drive(new[] { "btn_golobby_ OnClick" }, StartTests.TutorialsDone, 1500);

                Assert.False(ZpGlobals.GlobalGUI.m_Collider.enabled);
                Assert.False(ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.GARAGE_TUTORIAL));
                Assert.DoesNotContain("Tutorial not completed", start.Log);
                AssertNoException(start);
            }
        }

        // Both agreement boxes ticked: the toast tells the day of the agreement.
        [Fact]
        public void AgreementToastTellsTheDayAgreed()
        {
            using (Start start = new Start(false))
            {
                string day = System.DateTime.Now.ToString("yyyy-MM-dd");
                start.Drive(StartTests.OnlineLogin.Take(2), () => start.Log.Contains("[Toast] "), 600);

                Assert.Contains("[Toast] You agreed to the terms on " + day + ".", start.Log);
            }
        }

        // Taps through the manual's pages, each once its tips have shown, until it closes; the
        // manual is then cleared, so that only its screen's help button shows it again.
        internal static void ReadManual(Start start, eTutorial_ManualType type)
        {
            start.Drive(new string[0], () => ZpGlobals.TutorialSystem.IsProgressingTutorialManual(), 600);
            ZpTutorial_MANUAL manual = ZpGlobals.TutorialSystem.GetComponentInChildren<ZpTutorial_MANUAL>();
            ZpTutorial_Manual_STEP[] pages = manual.GetComponentsInChildren<ZpTutorial_Manual_STEP>().OrderBy(page => page.m_nStep).ToArray();
            Assert.NotEmpty(pages);
            foreach (ZpTutorial_Manual_STEP page in pages)
            {
                start.Drive(new string[0], page.IsShowEnd, 300);
                start.Drive(new[] { "ManualTouch OnClick" }, () => page.IsCompleted, 300);
            }
            start.Drive(new string[0], () => manual == null, 300);
            Assert.True(ZpGlobals.TutorialSystem.IsClearManual(type.ToString()));
        }

        // A screen's manual: shown at its first open unless only its help button shows it, read to
        // its end, then shown again by the help button (if it has one) and read; the screen then
        // closes (the close lines given).
        private static void Manual(Start start, string[] open, eTutorial_ManualType type, bool atFirstOpen, params string[] close)
        {
            Manual(start, open, type, atFirstOpen, "ManualBtn", close);
        }

        private static void Manual(Start start, string[] open, eTutorial_ManualType type, bool atFirstOpen, string help, string[] close)
        {
            start.Drive(open, () => ZpGlobals.TutorialSystem.IsProgressingTutorialManual() || !atFirstOpen && GameObject.Find(help) != null, 600);
            if (atFirstOpen)
            {
                ReadManual(start, type);
            }
            if (help != null)
            {
                start.Drive(new[] { help + " OnClick" }, () => ZpGlobals.TutorialSystem.IsProgressingTutorialManual(), 300);
                ReadManual(start, type);
            }
            start.Drive(close, () => close.Length == 0 || GameObject.Find(help ?? "m_btnShowManual") == null, 900);
        }

        // The manuals not yet seen, as a new player has them (each test starts and ends so).
        internal static void ClearManuals()
        {
            foreach (eTutorial_ManualType type in System.Enum.GetValues(typeof(eTutorial_ManualType)))
            {
                ZpPlayerPrefs.DeleteKey("_" + type + "_");
            }
        }

        // The lobby's screens with a manual: the friends' ranking (which the pop-up queue opens after
        // the recommended items, the attendance and the invite offer), the daily missions (whose
        // open updates the right menu's mission notice), the achievements and the
        // magic box show it at their first open, the premium store on its help button (the magic
        // box, closed before a box is opened, leaves no help button of its own).
        [Fact]
        public void LobbyScreensShowTheirManualsAtTheFirstOpenAndOnTheirHelpButtons()
        {
            using (Start start = Lobby(false))
            {
                ClearManuals();
                Manual(start, StartTests.Queue.Take(3).ToArray(), eTutorial_ManualType.MANUAL_LOBBY_RANKING, true, "CloseBtn OnClick");
                Manual(start, new[] { "DailyMissionBtn OnClick" }, eTutorial_ManualType.MANUAL_LOBBY_DAILYMISSION, true, "CloseBtn OnClick");
                Assert.DoesNotContain("has no UpdateDailyMissionInfo", start.Log);
                Manual(start, new[] { "m_obtAchiBtn OnClick" }, eTutorial_ManualType.MANUAL_LOBBY_ACHIEVEMENT, true, "CloseBtn OnClick");
                Manual(start, new[] { "m_MagicBoxBtn OnClick" }, eTutorial_ManualType.MANUAL_LOBBY_MAGICBOX, true, "MagicBoxCloseBtn OnClick");
                Manual(start, new[] { "ZpTaskBar PressButtonPremiumPoint" }, eTutorial_ManualType.MANUAL_PREMIUM_STORE, false, "SpecialStoreCloseBtn OnClick");

                Assert.DoesNotContain("Failed StartTutorial_Manual", start.Log);
                AssertNoException(start);
                ClearManuals();
            }
        }

        // The garage shows its manual at its first open and on its help button, and so does its
        // disassembly pop-up.
        [Fact]
        public void GarageAndItsDisassemblyShowTheirManuals()
        {
            using (Start start = Lobby(false))
            {
                ClearManuals();
                Manual(start, new[] { "m_obtGarageBtn OnClick" }, eTutorial_ManualType.MANUAL_GARAGE, true, "GarageManualBtn", new string[0]);
                Manual(start, new[] { "go_btn_disassemble OnClick" }, eTutorial_ManualType.MANUAL_DISASSEMBLE, true);

                Assert.DoesNotContain("Failed StartTutorial_Manual", start.Log);
                AssertNoException(start);
                ClearManuals();
            }
        }

        // Each waiting room of one's own (item, speed, time attack) shows its manual at its first
        // entry, and the item and speed rooms on their help button too (a practice room shows none).
        [Theory]
        [InlineData("Personal_WithFriend", eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM)]
        [InlineData("Speed_WithFriend", eTutorial_ManualType.MANUAL_WAITINGROOM_SPEED)]
        [InlineData("TimeAttack", eTutorial_ManualType.MANUAL_WAITINGROOM_TIMEATTACK)]
        public void WaitingRoomShowsItsManual(string mode, eTutorial_ManualType type)
        {
            using (Start start = Lobby(false))
            {
                ClearManuals();
                bool practice = type == eTutorial_ManualType.MANUAL_WAITINGROOM_TIMEATTACK;
                string[] open = practice ? new[] { "m_objSPlayBtn OnClick", mode + " OnClick" } : new[] { "m_objMPlayBtn OnClick", "Premium OnClick", "DefaultJoin OnClick", mode + " OnClick" };
                Manual(start, open, type, true, practice ? null : "m_btnShowManual", new[] { "btn_golobby_ OnClick" });

                Assert.DoesNotContain("Failed StartTutorial_Manual", start.Log);
                AssertNoException(start);
                ClearManuals();
            }
        }

        // The league: the rankers' list ranks the server's rows of the top class and tier of each
        // mode, a row's racer shows its league info, the tier steps up to the next tier's rows, the
        // day's reward is taken once, and the classes and the rewards of each class open and close.
        [Fact]
        public void LeagueListsTheRankersShowsARacerTakesTheRewardAndShowsTheClassesAndRewards()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "LeagueBtn OnClick", "RankerTab OnClick" }, () => Shown<ZpLeagueContain_List>() != null && !ZpLeagueDialog.IsNetLock, 600);
                Assert.Equal(new[] { "1 Ann 1,400", "2 Racer 1,200" }, LeagueRows());

                start.Drive(new[] { "prefabLeagueContain_List OnClick" }, () => Shown<ZpLeagueInfoPopup>() != null, 300);
                Assert.Equal("Ann", Shown<ZpLeagueInfoPopup>().mLabel_NickName.text);
                Assert.StartsWith("Bronze 2", Shown<ZpLeagueInfoPopup>().m_ItemModeInfo.mLabel_Tier.text);

                start.Drive(new[] { "mBtn_Close OnClick", "SpeedTab OnClick" }, () => !ZpLeagueDialog.IsNetLock && LeagueRows().SequenceEqual(new[] { "1 Bo 1,100", "2 Racer 1,000" }), 300);
                start.Drive(new[] { "MineTab OnClick", "TierUpBtn OnClick" }, () => ZpLeagueDialog.m_NowLeagueTier == 3 && !ZpLeagueDialog.IsNetLock && LeagueRows().SequenceEqual(new[] { "1 Bo 900" }), 300);
                // The day's reward, as the dialog names it, is the player's, once.
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                ItemUIInfo reward = ZpItemUtil.GetItemUIInfoWithReward(ZpCSVDataPool.Instance.IfLeague.GetNowRewardID(ZpGlobals.PlayerM.LeagueInfos.GetMaxClass(), ZpGlobals.PlayerM.LeagueInfos.GetMaxTier()))[0];
                start.Drive(new[] { "RewardBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.League.m_SpriteTimerFinish.spriteName == "button_bg_cancel" && ZpGlobals.PlayerM.GameMoneyGold == silver + reward.quantity, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqTakeDailyLeagueReward + " -> ", start.Log);
                ZpGlobals.Network.SendTCP_UserLeagueReward();
                start.Drive(new string[0], () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRsTakeDailyLeagueReward + " retCode " + (int)ClientErrorMessage.EVENT_DAILY_NOT_TO_DAY_REWARD), 300);
                Assert.Equal(silver + reward.quantity, ZpGlobals.PlayerM.GameMoneyGold);

                start.Drive(new[] { "TierBtn OnClick" }, () => Shown<ZpLeagueTier>() != null, 300);
                start.Drive(new[] { "ComfirmButton OnClick", "PayHelpBtn OnClick", "m_UISpriteTab7 OnClick" }, () => Shown<ZpLeagueRewardPopup>() != null && Shown<ZpLeagueRewardPopup>().m_ContatinInfo[0].m_labelWeek.gameObject.activeSelf, 300);
                Assert.Null(Shown<ZpLeagueTier>());
                start.Drive(new[] { "CompensationCloseBtn OnClick" }, () => Shown<ZpLeagueRewardPopup>() == null, 300);
                AssertNoException(start);
            }
        }

        // The league list's rows shown: rank, nickname and points.
        private static string[] LeagueRows()
        {
            return Object.FindObjectsOfType(typeof(ZpLeagueContain_List)).Cast<ZpLeagueContain_List>().Where(row => row.gameObject.activeInHierarchy)
                .Select(row => row.m_LabelRank.text + " " + row.m_LabelName.text + " " + row.m_LabelPoint.text).OrderBy(row => row).ToArray();
        }

        // Options online: the talk-message and profile-image switches go to the server, low spec
        // asks before its second change; the information tab copies the platform id, then the
        // player id, opens the policy and the menu tutorial's pages, its option buttons open their
        // pop-ups and the profile, and the logout leaves for the title.
        [Fact]
        public void OptionsSendTheSwitchesCopyTheIdsOpenTheLinksAndLogOut()
        {
            using (Start start = Lobby(false))
            {
                ZpSettingManager settings = ZpSingleton<ZpSettingManager>.instance;
                start.Drive(new[] { "btn_option_root OnClick", "m_ReceiveMessage OnClick", "m_ProfileImage OnClick", "m_LowSpec OnClick", "m_LowSpec OnClick" }, () => Shown<ZpMessageBox>() != null, 600);
                Assert.Equal(Setting.ON, settings.LOWSPEC_TEMP);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => settings.LOWSPEC_TEMP == Setting.OFF, 300);
                Assert.Equal(Setting.OFF, settings.RECEIVEMESSAGE);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqChangeOption + " -> ", start.Log);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqSetProfileImageOption + " -> ", start.Log);
                // The server's push-alarm flag turns the push switch off.
                ZpEventListener.Broadcast("NET_OPTION_CHANGE_FLAG", (int)AldaRo.GameOption.MsgAlarm, false);
                Assert.False(Shown<ZpLobby_OptionWindow>().m_Option_Game.m_Push.isChecked);

                start.Drive(new[] { "m_checkBoxInfoTab OnClick", "CopyIdBtn OnClick", "SwitchIdBtn OnClick", "CopyIdBtn OnClick", "PolicyBtn OnClick", "MenuTutorialBtn OnClick" },
                    () => start.Log.Contains("Application.OpenURL : " + ZpGlobalURL.Instance.GetURL("BoongTutorial")), 300);
                ZpPlayerManager.SocialUserInfo user = ZpGlobals.PlayerM.SocialUser.m_UserInfo;
                Assert.Contains("PlatformManager.CopyClipboard : " + user.m_UserPlatformID + "\n", start.Log);
                Assert.Contains("PlatformManager.CopyClipboard : " + user.m_UserPlayerID + "\n", start.Log);
                Assert.Contains("Application.OpenURL : " + ZpGlobalURL.Instance.GetURL("BoongPolicy"), start.Log);

                // The option buttons open their pop-ups over the pop-up background, whose close
                // button closes them, and the profile's; the race tutorial's replay says it comes.
                ZpLobby_OptionWindow window = Shown<ZpLobby_OptionWindow>();
                start.Drive(new[] { "RestorePurchasesBtn OnClick" }, () => window.m_Option_RestorePurchases.m_Popup.activeInHierarchy, 300);
                start.Drive(new[] { "PopupCloseBtn OnClick" }, () => !window.m_PopupBG.activeSelf && !window.m_Option_RestorePurchases.m_Popup.activeSelf, 300);
                start.Drive(new[] { "ReplayRaceTutorialBtn OnClick" }, () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().MessageObject.text == "Tutorial is coming you ASAP", 300);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm", "OptionProfileBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.Profile != null, 300);
                start.Drive(new[] { "prefabProfile/CloseBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.Profile == null, 300);

                start.Drive(new[] { "LogoutBtn OnClick", "ZpMessageBox Press_Comfirm", "ZpMessageBox Press_Comfirm" }, () => Application.loadedLevelName == "020_TitleScene", 600);
                settings.RECEIVEMESSAGE = settings.PROFILEIMGAE = settings.PUSH = Setting.ON;
                AssertNoException(start);
            }
        }

        // The tutorials completed stay done for the server's run: logged out through the options
        // and in again, the player has no tutorial left to play, and no second free part is drawn.
        [Fact]
        public void TutorialsDoneStayDoneAtASecondLoginInTheRun()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "btn_option_root OnClick", "m_checkBoxInfoTab OnClick", "LogoutBtn OnClick", "ZpMessageBox Press_Comfirm", "ZpMessageBox Press_Comfirm" }, () => Application.loadedLevelName == "020_TitleScene", 600);
                start.Drive(StartTests.OnlineLogin, StartTests.TutorialsDone, 4000);
                Assert.False(ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.GACHA_TUTORIAL));
                Assert.Single(start.Log.Split(C2SPacketEnum.CMD_PacketCSRqCompleteGachaTutorial + " -> ").Skip(1));
                AssertNoException(start);
            }
        }

        // The profile's buttons: the VIP grades' benefits with the player's points toward the next
        // grade, a nickname bought for the const table's price in stars, a photo chosen (the
        // profile opened again, from the server's answer, shows it), the player's league, and the
        // player's room (the model view).
        [Fact]
        public void ProfileShowsTheVipInfoChangesTheNicknameAndPhotoAndOpensTheLeagueAndTheRoom()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "ProfileBtn OnClick", "VIPInfoBtn OnClick" }, () => Shown<ZpVIP_InfoDialog>() != null && Shown<ZpVIP_InfoDialog>().IsShowState(), 600);
                start.Drive(new string[0], () => Shown<ZpVIP_InfoDialog>().m_LabelMyVIPPoint.text == "0 / 200", 60);

                int stars = ZpGlobals.PlayerM.CashStar;
                long price;
                ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Nickname_Change_GoldPrice", out price);
                start.Drive(new[] { "VipTipCloseBtn OnClick", "m_NickNameChangeBtn OnClick", "m_SelectItemBtn_2 OnClick", "NickNameInput OnInput Max", "m_ButtonOK OnClick" },
                    () => ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName == "Max", 600);
                Assert.Equal(stars - price, ZpGlobals.PlayerM.CashStar);

                start.Drive(new[] { "m_BtnPhotoChange OnClick", "m_SelPhotoList1Slot OnClick" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqProfileImgChange + " -> "), 300);
                Assert.Equal(2, ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex);
                ZpPlayerManager.ZpSocialUser user = ZpGlobals.PlayerM.SocialUser;
                start.Drive(new[] { "prefabProfile/CloseBtn OnClick", "ProfileBtn OnClick" }, () => ZpGlobals.PlayerM.SocialUser != user && Shown<ZpLobby_Profile>() != null, 600, 30);
                Assert.Equal(2, ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex);

                start.Drive(new[] { "ProfileLeagueBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.League != null, 300);
                start.Drive(new[] { "m_BtnViewMyRoom OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.GetComponent<ZpModelViewMode>().IsShow(), 300);
                AssertNoException(start);
            }
        }

        // The lobby's menus: the illustrated book's page (bottom and side menu), the notice and
        // event web views (which the sign-in SDK's stand-in cannot show), the special store on its
        // characters' tab, the side menu's event (coming soon) and daily missions, and the bottom
        // menu's mode, channel and garage buttons.
        [Fact]
        public void LobbyMenusOpenTheirPagesViewsStoreAndBoxes()
        {
            using (Start start = Lobby(false))
            {
                string book = "Application.OpenURL : " + ZpGlobalURL.Instance.GetURL("IllustratedBookURL");
                start.Drive(new[] { "TalkBtn OnClick", "IllustratedBookBtn OnClick", "NoticeBtn OnClick", "EventBtn OnClick" },
                    () => start.Log.Contains("Promotion view is failed.") && start.Log.Contains(book), 300);
                Assert.Contains("Notice view is failed.", start.Log);

                start.Drive(new[] { "SpecialStoreBtn OnClick" }, () => Shown<ZpSpecialStorePopup>() != null && Shown<ZpSpecialStorePopup>().m_tabMenuCharacters.m_checkBtn.isChecked, 300);
                start.Drive(new[] { "SpecialStoreCloseBtn OnClick", "SideEventBtn OnClick" }, () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().name == "prefabMessageBox_AfterUpdateNotice", 300);
                start.Drive(new[] { "CloseButton OnClick", "SideDailyMissionBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.MissionDialog != null, 300);
                start.Drive(new[] { "SideIllustratedBookBtn OnClick" }, () => start.Log.Split(book).Length == 3, 300);

                // The bottom menu's own buttons: the mode select, the channel select, the garage
                // (on the scene stack).
                ZpMainMenuScene scene = ZpGlobals.SceneM.MainMenuScene;
                start.Drive(new[] { "SinglePlayBtn OnClick" }, () => Shown<ZpGameModeSelect>() != null, 300);
                start.Drive(new[] { "btn_golobby_ OnClick", "MultiPlayBtn OnClick" }, () => Shown<ZpChannelSelect>() != null, 300);
                start.Drive(new[] { "btn_golobby_ OnClick", "GarageBtn OnClick" }, () => scene.menuState == ZpMainMenuScene.MENU.MYROOM, 300);
                AssertNoException(start);
            }
        }

        // A data file of the server stand-in laid over its player data.
        private static string Data(string name)
        {
            return System.IO.Path.Combine(EngineHost.ResourcesPath, "..", "..", "stubs", "GameServer", name);
        }

        // The lobby's pop-up queue of a returning player (Returning.json): after the recommended
        // items, the first-buy offer, the welcome back, the attendance, the invite offer, and the
        // weekly ranking's reward that the server's weekly check sends, its friends ranked around
        // the player; then the friends' ranking.
        [Fact]
        public void ReturningPlayersQueueShowsTheFirstBuyWelcomeInviteAndWeeklyReward()
        {
            using (Start start = new Start(false, Data("Returning.json")))
            {
                PlayerPrefs.DeleteKey(PropertyString._INDUCE_FIRST_BUY_DAY_);
                PlayerPrefs.DeleteKey(PropertyString._INDUCE_FRIEND_INVITE_DAY_);
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
                start.Drive(new[] { "RecommendCloseBtn OnClick" }, () => Shown<ZpInduceFirstBuyDialog>() != null, 600);
                start.Drive(new[] { "FirstBuyCancelBtn OnClick", "FirstBuyCancelBtn OnClick" }, () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().name.StartsWith("prefabMessageBox_Large"), 600);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => Shown<ZpDailyRewardDialog>() != null && Shown<ZpDailyRewardDialog>().IsClosePossible(), 600);
                start.Drive(new[] { "CloseBtn OnClick" }, () => Shown<ZpInduceInviteDialog>() != null, 600);
                start.Drive(new[] { "InviteCloseBtn OnClick" }, () => Shown<ZpLobby_WeeklyRankingReward>() != null, 600);
                ZpLobby_WeeklyRankingReward reward = Shown<ZpLobby_WeeklyRankingReward>();
                start.Drive(new string[0], () => reward.UIDraggablePanelEx.GetComponentsInChildren<ZpContentsWeeklyRankingRewardItem>().Length == 2, 60);
                Assert.Equal(new[] { "Icon_Rank_1", "Icon_Rank_3" }, reward.UIDraggablePanelEx.GetComponentsInChildren<ZpContentsWeeklyRankingRewardItem>().Select(row => row.TextureRank.mainTexture.name).OrderBy(name => name));
                Assert.Equal("Icon_Rank_2", reward.MyRankItem.TextureRank.mainTexture.name);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqWeeklyRankUpdate + " -> ", start.Log);
                Assert.Empty(ZpGlobals.PlayerM.RequestInfoList);

                start.Drive(new[] { "WeeklyRewardCloseBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.Ranking != null, 600);
                AssertNoException(start);
            }
        }

        // Online with the data file laid over the player data, through the tutorials, with the
        // day's invite offer and weekly ranking event already seen; then the recommended items and
        // the attendance are closed.
        private static Start QueueWith(string data)
        {
            Start start = new Start(false, Data(data));
            PlayerPrefs.SetInt(PropertyString._INDUCE_FRIEND_INVITE_DAY_, System.DateTime.Now.Day);
            PlayerPrefs.SetInt("_DAILY_WEEKLY_POPUP_", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("_COUNT_WEEKLY_POPUP_", 3);
            start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
            start.Drive(new[] { "RecommendCloseBtn OnClick" }, () => Shown<ZpDailyRewardDialog>() != null && Shown<ZpDailyRewardDialog>().IsClosePossible(), 600);
            start.Drive(new[] { "CloseBtn OnClick" }, () => Shown<ZpDailyRewardDialog>() == null, 600);
            return start;
        }

        // A VIP grade up that the server tells at the login shows in the lobby's queue, from the
        // grade before to the new one, which the server's profile then shows.
        [Fact]
        public void VipGradeUpShowsItsNoticeInTheQueue()
        {
            using (Start start = QueueWith("VIPGradeUp.json"))
            {
                start.Drive(new string[0], () => Shown<ZpVIP_GradeChangeNoticeDialog>() != null && Shown<ZpVIP_GradeChangeNoticeDialog>().m_ObjUpgradeEffect.activeSelf, 600);
                Assert.Equal("VIP grade up", Shown<ZpVIP_GradeChangeNoticeDialog>().m_LabelTitle.text);
                // Once its effects have played, the change is taken as told.
                start.Drive(new string[0], () => ZpGlobals.PlayerM.VIPGradeChange == VIPUpgrade.NONE, 300);
                start.Drive(new[] { "VipChangeOkBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.Ranking != null, 600);
                start.Drive(new[] { "CloseBtn OnClick", "ProfileBtn OnClick" }, () => Shown<ZpLobby_Profile>() != null && start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqGetUserInfo + " -> "), 600);
                Assert.Equal(ZpItemUtil.GetVIPIconName(ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade), Shown<ZpLobby_Profile>().spr_VIP_icon.spriteName);
                Assert.Equal(VIP_GRADE.VIP_Brass + 1, ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPInfo.m_VipGrade);
                AssertNoException(start);
            }
        }

        // The day's missions done (told at the login) show their modaless box in the queue, whose
        // yes asks the queue for its next pop-up (none is left: the friends' ranking is open).
        [Fact]
        public void DailyMissionsDoneShowTheirBoxInTheQueue()
        {
            using (Start start = QueueWith("MissionsDone.json"))
            {
                start.Drive(new string[0], () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().name.StartsWith("prefabMessageBoxModaless"), 600);
                Assert.False(ZpGlobals.PlayerM.IsDailyComplete);
                ZpPopUpDialogManager queue = ZpSingleton<ZpPopUpDialogManager>.instance;
                Assert.Equal(ZpPopUpDialogManager.POPUP_TYPE.RANKING_FRIENDS_POPUP, queue.getCurrentPopupType());
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => queue.getCurrentPopupType() == ZpPopUpDialogManager.POPUP_TYPE.NONE && ZpGlobals.SceneM.MainMenuScene.Lobby.Ranking != null, 600);
                AssertNoException(start);
            }
        }

        // The season move's rewards (told at the login) show after the friends' ranking: the
        // rewards' goods, then the stars; both are the player's, once: a second login in the run
        // is not told them again.
        [Fact]
        public void SeasonMoveRewardsShowInTheQueue()
        {
            using (Start start = QueueWith("SeasonMove.json"))
            {
                start.Drive(new[] { "CloseBtn OnClick" }, () => Shown<ZpTransferReward_Level>() != null, 600);
                start.Drive(new[] { "TransferLevelOkBtn OnClick" }, () => Shown<ZpTransferReward_Goods>() != null, 600);
                Assert.Equal("50 stars", Shown<ZpTransferReward_Goods>().txt_star.text);
                start.Drive(new[] { "TransferCashOkBtn OnClick" }, () => Shown<ZpTransferReward_Goods>() == null, 600);
                // The data's 500 stars, the move's 50 and its reward's one (cs_Reward 9002).
                Assert.Equal(500 + 50 + 1, ZpGlobals.PlayerM.CashStar);
                start.Drive(new[] { "btn_option_root OnClick", "m_checkBoxInfoTab OnClick", "LogoutBtn OnClick", "ZpMessageBox Press_Comfirm", "ZpMessageBox Press_Comfirm" }, () => Application.loadedLevelName == "020_TitleScene", 600);
                start.Drive(StartTests.OnlineLogin, StartTests.TutorialsDone, 4000);
                Assert.Equal(500 + 50 + 1, ZpGlobals.PlayerM.CashStar);
                AssertNoException(start);
            }
        }

        // A league class change that the server tells in the lobby (LeagueUp.json: bronze 2 to
        // bronze 1 in the item league) shows its pop-up with the up effect, and the player's item
        // league is the new tier, also in the server's league info and lists, which list the
        // player in it.
        [Fact]
        public void LeagueChangeShowsItsPopupAndTheNewTier()
        {
            using (Start start = new Start(false, Data("LeagueUp.json")))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), () => StartTests.TutorialsDone() && Shown<ZpLeagueChangePopup>() != null, 4000);
                Assert.True(Shown<ZpLeagueChangePopup>().m_UpEffect.activeSelf);
                // Its icons: the class before (bronze 2), then the class after (bronze 1).
                Assert.Equal(new[] { ZpCSVDataPool.Instance.IfLeague.GetSystemIconName(1, 2), ZpCSVDataPool.Instance.IfLeague.GetSystemIconName(1, 1) }, Shown<ZpLeagueChangePopup>().m_Sprite.Select(icon => icon.mainTexture.name));
                Assert.Equal(1, ZpGlobals.PlayerM.LeagueInfos.LItemTier);
                start.Drive(new[] { "LeagueChangeCloseBtn OnClick" }, () => Shown<ZpLeagueChangePopup>() == null, 300);
                ZpGlobals.PlayerM.LeagueInfos.LItemTier = 0;
                start.Drive(new[] { "LeagueBtn OnClick" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqMyLeagueInfo + " -> ") && ZpGlobals.PlayerM.LeagueInfos.LItemTier != 0
                    && Shown<ZpLeagueContain_List>() != null && !ZpLeagueDialog.IsNetLock, 600);
                Assert.Equal(1, ZpGlobals.PlayerM.LeagueInfos.LItemTier);
                Assert.Equal(new[] { "1 Racer 1,200" }, LeagueRows());
                AssertNoException(start);
            }
        }

        // An achievement done that the server tells in the lobby (AchievementDone.json) slides in
        // its banner with the achievement's title, which leaves once shown.
        [Fact]
        public void AchievementDoneShowsItsBannerUntilItLeaves()
        {
            using (Start start = new Start(false, Data("AchievementDone.json")))
            {
                start.Drive(StartTests.OnlineLogin, () => ZpRewardNotification.IsShowNoti(), 3000);
                Assert.Equal("Body collector II", Shown<ZpRewardNotification>().m_NotificationLabel.text);
                start.Drive(new string[0], () => !ZpRewardNotification.IsShowNoti() && Shown<ZpRewardNotification>() == null, 300);
                AssertNoException(start);
            }
        }

        // A friend passed in the item ranking, told by the server in the lobby (RankingUp.json:
        // from 2nd to 1st past Ann), shows its pop-up once no other is open: the friend's card by
        // the friend's profile, and the player's rank and wins turn to the new ones, which the
        // server's ranking (the file's before it: Ann first) then lists.
        [Fact]
        public void RankingChangeShowsThePlayerPassingTheFriend()
        {
            using (Start start = QueueWith("RankingUp.json"))
            {
                start.Drive(new string[0], () => Shown<ZpRanking_ChangeRankingNotice>() != null && Shown<ZpRanking_ChangeRankingNotice>().m_spriteUpImg.enabled, 600);
                ZpRanking_ChangeRankingNotice popup = Shown<ZpRanking_ChangeRankingNotice>();
                Assert.Equal("Ann", popup.m_labelNickNameTarget.text);
                Assert.Equal("1", popup.m_labelRankingMine.text);
                Assert.Equal("7 wins", popup.m_labelRankingPointMine.text);
                start.Drive(new[] { "RankingChangeCloseBtn OnClick" }, () => popup == null, 600);
                ZpLobby lobby = ZpGlobals.SceneM.MainMenuScene.Lobby;
                start.Drive(new[] { "RankingBtn OnClick" }, () => lobby.Ranking != null && lobby.Ranking.gameObject.activeInHierarchy && lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>().Length > 0, 600);
                ZpRanking_FriendsListContents mine = lobby.Ranking.GetComponentsInChildren<ZpRanking_FriendsListContents>()[0];
                Assert.Equal("1 Racer", mine.m_LabelRank.text + " " + mine.m_LabelID.text);
                AssertNoException(start);
            }
        }

        // A school transfer that the login's request list asks about (SchoolTransfer.json): the
        // server names the new school, and the queue's large box tells it by the school table.
        [Fact]
        public void SchoolTransferDoneShowsTheNewSchoolInTheQueue()
        {
            using (Start start = QueueWith("SchoolTransfer.json"))
            {
                start.Drive(new string[0], () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().name.StartsWith("prefabMessageBox_Large"), 600);
                Assert.Equal("You have moved to Hill High.", Shown<ZpMessageBox>().MessageObject.text);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => ZpGlobals.SceneM.MainMenuScene.Lobby.Ranking != null, 600);
                AssertNoException(start);
            }
        }

        // The smart pop-up's offer, told at the login (SmartPopup.json) and opened by the patch's
        // switches after the friends' ranking: its stars, goods and price from its table row. Its
        // real-money purchase asks the server for a transaction, the app store's stand-in leaves
        // it unpaid, and the fail dialog's yes closes the offer; the stars stay as they were.
        [Fact]
        public void SmartPopupShowsItsOfferWhosePurchaseEndsUnpaid()
        {
            using (Start start = QueueWith("SmartPopup.json"))
            {
                long stars = ZpGlobals.PlayerM.CashStar;
                start.Drive(new[] { "CloseBtn OnClick" }, () => Shown<ZpSmartPopUp>() != null && Shown<ZpSmartPopUp>().IsClosePossible(), 600);
                ZpSmartPopUp popup = Shown<ZpSmartPopUp>();
                Assert.Equal("Stars 500", popup.m_LabelStar.text);
                Assert.Equal("Missile 3", popup.m_LabelListItem[2].text);
                Assert.Equal("11,000", popup.m_labelCashPrice.text);
                // Its detail button shows the withdrawal offer's box, which its yes closes.
                start.Drive(new[] { "SmartPopUpDetailBtn OnClick" }, () => Shown<ZpMessageBox>() != null && Shown<ZpMessageBox>().name.StartsWith("prefabMessageBoxOfferWithdrawn"), 300);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => Shown<ZpMessageBox>() == null, 300);

                start.Drive(new[] { "SmartPopUpBuyBtn OnClick", "ComfirmButton OnClick" }, () => StoreTests.FailShown(start), 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID + " -> ", start.Log);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => popup == null, 600);
                Assert.Equal(stars, ZpGlobals.PlayerM.CashStar);
                AssertNoException(start);
            }
        }

        // The play event's goal reached, told in the lobby (PlayEventDone.json: three speed races
        // of three, for 1,000 silver), shows its pop-up at the stand-by of the waiting room
        // entered next, with the reward's icon by its amount.
        [Fact]
        public void PlayEventGoalReachedShowsInTheNextWaitingRoom()
        {
            using (Start start = QueueWith("PlayEventDone.json"))
            {
                start.Drive(new[] { "CloseBtn OnClick" }.Concat(StartTests.ItemWithFriends), () => Shown<ZpPlayEventSuccessView>() != null, 1200);
                ZpPlayEventSuccessView popup = Shown<ZpPlayEventSuccessView>();
                Assert.NotNull(ZpGlobals.SceneM.WaitingRoom);
                Assert.Equal("GOODS_SILVER_04", popup.txt_Item.mainTexture.name);
                start.Drive(new[] { "PlayEventOkBtn OnClick" }, () => popup == null, 300);
                Assert.False(ZpGlobals.PlayerM.UserPlayEventView);
                AssertNoException(start);
            }
        }
    }
}
