using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The career mode's world map, from the single-play mode select of the online start.
    public partial class StartTests
    {
        // The map loads its episodes' stages (with the faces of the friends on them, which unfold,
        // ask for a friend's profile and fold), and a stage button opens the stage window with the
        // stage's missions; closed, the next stage's window shows its own three.
        [Fact]
        public void CareerMapOpensAStagesWindowWithItsMissions()
        {
            using (Start start = EnterCareer())
            {
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerFriendsStageInfo, new[] { "StageBtn1 OnClick" }, () => Missions().Length == 3);
                Assert.Equal(101, ZpGlobals.SceneM.CareerMode.m_SelectedStage.GetEpisodStageNumber());
                // Ann, a game friend, has reached stage 102: her face stands there.
                ZpCareerMode_StageInfo friends;
                Assert.True(ZpGlobals.SceneM.CareerMode.m_WorldMng.GetStageInfoFromEpisodStageNumber(102, out friends));
                UITexture face = friends.m_FriendsProfileRoot.GetComponentInChildren<UITexture>();
                Assert.True(face != null && face.mainTexture != null);
                // Her face's tap unfolds the stage's faces, a second asks for her profile (closed);
                // a touch held on it folds them again.
                string tap = "prefabCareer_Stage_FriendsProfile OnClick";
                start.Drive(new[] { "btn_golobby_ OnClick", tap }, () => friends.IsUnfoldFriendsProfile() && friends.m_FriendsProfileRoot.transform.localScale == Vector3.one, 600, 30);
                ZpLobby_Profile profile = null;
                start.Drive(new[] { tap }, () => (profile = UnityEngine.Object.FindObjectOfType<ZpLobby_Profile>()) != null && profile.m_LabelName.text == "Ann", 300, 30);
                start.Drive(new[] { "CloseBtn OnClick", "prefabCareer_Stage_FriendsProfile OnPress true", "prefabCareer_Stage_FriendsProfile OnPress false" }, () => !friends.IsUnfoldFriendsProfile(), 300, 15);
                start.Drive(new[] { "StageBtn2 OnClick" }, () => ZpGlobals.SceneM.CareerMode.m_SelectedStage.GetEpisodStageNumber() == 102
                    && ZpGlobals.SceneM.CareerMode.m_CareerUI.StageWindow != null && ZpGlobals.SceneM.CareerMode.m_CareerUI.StageWindow.IsPossibleActive(), 600);
                Assert.Equal(3, Missions().Length);
            }
        }

        // Driven to the goal, the career race ends: its reward is the player's, a card of the reward
        // pick is picked and taken, the result shows the stage's missions, and its exit goes back to
        // the map, where the stage that the won race opened (the server tells it) is the token's.
        [Fact]
        public void CareerRaceDrivenToTheGoalShowsItsResultWhoseExitReturnsToTheMap()
        {
            using (Start start = EnterCareer())
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold, exp = ZpGlobals.PlayerM.Exp;
                ZpGUIRaceResult_CareerMode result = RaceToResult(start, 2);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardChoice + " -> ", start.Log);
                ZpVehicleBase local = ZpGameGlobals.GetVehicleLOCAL();
                int rewardGold = local.m_RewardGold;
                Assert.True(rewardGold > 0);
                Assert.Equal(exp + local.m_RewardExp, ZpGlobals.PlayerM.Exp);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqCareerRaceEnd + " -> ", start.Log);
                Assert.Equal(1, ZpGameGlobals.GetVehicleLOCAL().m_FinalRank);
                Assert.Equal(3, result.GetComponentsInChildren<ZpCareerMode_StageMission>().Length);
                start.Drive(new[] { "m_ExitBtn OnClick" }, () => ZpGlobals.SceneM.CareerMode != null && Application.loadedLevelName == "060_CarreerMode"
                    && ZpGlobals.SceneM.CareerMode.m_Player.m_nCurrentEpisodStage == 103 && !ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation, 1500);
                // The race's reward and the silver of the card picked are the player's (the card's
                // once the client asks anything after the pick: the map's request).
                Assert.Equal(silver + rewardGold + Picked.Take(1).Where(card => card.ItemType == 3 && card.ItemID == (int)KMGoodsType.GAMEMONEY).Sum(card => card.Quantity), ZpGlobals.PlayerM.GameMoneyGold);
                Assert.Equal(103, ZpCareerManager.instance.LastOpenEpisodStage);
                AssertNoException(start);
            }
        }

        // After the first card, the reward pick's second pick asks the server, and the box is
        // picked again: for stars, or with a race reward's coupon held (RaceCoupon.json), which
        // takes the stars' button's place and is used up.
        [Theory]
        [InlineData("obj_repick_button")]
        [InlineData("obj_coupon_button", "RaceCoupon.json")]
        public void CareerRewardPickPicksASecondCard(string button, params string[] overlays)
        {
            using (Start start = EnterCareer(overlays))
            {
                int coupons = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_RACE_REWARD);
                Assert.Equal(overlays.Length, coupons);
                int stars = ZpGlobals.PlayerM.CashStar;
                RaceToResult(start, 1, "RewardCardArray1 OnClick", button + " OnClick", "RewardCardArray2 OnClick", "obj_OK_button OnClick");
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardMoreUseCash + " -> ", start.Log);
                Assert.Equal(0, ZpGlobals.PlayerM.GetCouponCount(KMCouponType.GACHA_RACE_REWARD));
                // The two cards picked (the stage's drop rewards) are the player's once the client
                // asks anything after the pick (the map's request); the stars' pick costs its
                // price, the coupon's none.
                long price = overlays.Length == 0 ? ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("RaceRewardGachaMorePickPrice") : 0;
                start.Drive(new[] { "m_ExitBtn OnClick" }, () => Application.loadedLevelName == "060_CarreerMode"
                    && ZpGlobals.PlayerM.CashStar == stars - price + Picked.Take(2).Where(card => card.ItemType == 3 && card.ItemID == (int)KMGoodsType.CASH).Sum(card => card.Quantity), 1500);
                AssertNoException(start);
            }
        }

        // The coupon's second pick is the last: once it is picked, the stars' button is not offered
        // for a third.
        [Fact]
        public void CareerRewardPickOffersNoThirdPickAfterTheCoupons()
        {
            using (Start start = EnterCareer("RaceCoupon.json"))
            {
                start.Drive(new[] { "StageBtn1 OnClick", "m_objStartBtn OnClick" }, () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 1500);
                DriveToTheGoal();
                start.Drive(new[] { "RewardCardArray1 OnClick" }, () => PickedCards() != null, 1500);
                ZpGUIRaceResult_RewardGacha pick = UnityEngine.Object.FindObjectOfType<ZpGUIRaceResult_RewardGacha>();
                start.Drive(new[] { "obj_coupon_button OnClick", "RewardCardArray2 OnClick" }, () => pick.obj_WaitingMessage.activeSelf, 1500);
                Assert.False(pick.obj_repick_button.gameObject.activeSelf);
                AssertNoException(start);
            }
        }

        // The career result's retry asks the server for the stage again, which takes the stage's
        // energy as the start does, and runs the race anew.
        [Fact]
        public void CareerResultRetryRunsTheRaceAgain()
        {
            using (Start start = EnterCareer())
            {
                RaceToResult(start, 1);
                int before = start.Log.Length, energy = ZpGlobals.PlayerM.Energy;
                start.Drive(new[] { "m_RetryBtn OnClick" }, () => start.Log.IndexOf("[scene] Track01", before) >= 0 && ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 1500);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqCareerReRaceStart + " -> ", start.Log);
                int required = ZpCareerManager.instance.CurrentPlayCareerInfo.reqEnergy;
                Assert.NotEqual(0, required);
                start.Drive(new string[0], () => ZpGlobals.PlayerM.Energy == energy - required, 300);
                AssertNoException(start);
            }
        }

        // The career result's next stage goes back to the map, which opens the window of the stage
        // after the one played.
        [Fact]
        public void CareerResultNextStageOpensTheNextStagesWindow()
        {
            using (Start start = EnterCareer())
            {
                RaceToResult(start, 1);
                start.Drive(new[] { "m_ShowNextStageBtn OnClick" }, () => ZpGlobals.SceneM.CareerMode != null && Missions().Length == 3, 1500);
                Assert.Equal(102, ZpGlobals.SceneM.CareerMode.m_SelectedStage.GetEpisodStageNumber());
                AssertNoException(start);
            }
        }

        // The race of the episode's stage from its window, driven to the goal (the physics stand-in
        // moves no kart, so the test moves it), through the reward pick to the career result.
        private static ZpGUIRaceResult_CareerMode RaceToResult(Start start, int stage, params string[] picks)
        {
            start.Drive(new[] { "StageBtn" + stage + " OnClick", "m_objStartBtn OnClick" }, () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 1500);
            DriveToTheGoal();
            Func<ZpGUIRaceResult_CareerMode> result = () => (ZpGUIRaceResult_CareerMode)UnityEngine.Object.FindObjectOfType(typeof(ZpGUIRaceResult_CareerMode));
            string[] lines = picks.Length > 0 ? picks : new[] { "RewardCardArray1 OnClick", "obj_OK_button OnClick" };
            start.Drive(lines.Take(1), () => PickedCards() != null, 1500);
            Picked = PickedCards();
            start.Drive(lines.Skip(1), () => result() != null && result().m_ExitBtn.gameObject.activeInHierarchy, 1500);
            return result();
        }

        // The cards of the last race's reward pick.
        private static AldaRo.KMProductItem[] Picked;

        // The cards of the open reward pick, in the order its picks take them.
        internal static AldaRo.KMProductItem[] PickedCards()
        {
            ZpGUIRaceResult_RewardGacha pick = UnityEngine.Object.FindObjectOfType<ZpGUIRaceResult_RewardGacha>();
            return pick == null ? null : (AldaRo.KMProductItem[])typeof(ZpGUIRaceResult_RewardGacha).GetField("Reward_Info", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(pick);
        }

        // The race on the local kart's track moved to its goal.
        private static void DriveToTheGoal()
        {
            ZpGameMaster gm = ZpGameGlobals.m_ScriptGM;
            ZpVehicleBase local = ZpGameGlobals.GetVehicleLOCAL();
            for (int frame = 0; frame < 600 && gm.IsOnGame(); frame++)
            {
                Vector3 normal;
                local.transform.position = ZpGameGlobals.m_ScriptTrackM.GetForwardPositionRaw(local.gameObject, 25f, out normal) + normal * 0.5f;
                EngineHost.Frame();
            }
        }

        // An item's hit on a computer kart in a career race (stage 102, an item race): the player
        // picks a thunder from an item box and uses it by the HUD's item slot; it strikes the kart
        // ahead, the attack splash shows that kart with the item's icon, and the stage's
        // item-attack mission (one hit) counts it. The physics stand-in moves no kart and fires no
        // trigger, so the test moves a computer ahead and enters a box's trigger with the player's
        // kart, as the engine would; the race master's next item for the player makes the box's
        // draw a thunder.
        [Fact]
        public void CareerItemHitShowsTheAttackSplashAndCountsTheItemAttackMission()
        {
            using (Start start = EnterCareer())
            {
                start.Drive(new[] { "StageBtn2 OnClick", "m_objStartBtn OnClick" }, () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 1500);
                ZpVehicleBase local = ZpGameGlobals.GetVehicleLOCAL();
                ZpVehicleBase computer = ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values.First(vehicle => !vehicle.IsVehicleLocal());
                Vector3 normal;
                computer.transform.position = ZpGameGlobals.m_ScriptTrackM.GetForwardPositionRaw(computer.gameObject, 25f, out normal) + normal * 0.5f;
                ZpGameGlobals.m_ScriptGM.SetNextItemForLocal(BMItemType.THUNDER);
                GameObject.Find("ItemBox0").GetComponent<ZpTriggerItemBox>().OnTriggerEnter(local.m_ColliderBody);
                Assert.Equal(BMItemType.THUNDER, local.GetRaceItemNum(0).m_BaseType);
                ZpGUIAttackTargetInfo splash = null;
                start.Drive(new[] { "m_ObjectItemUse0 OnPress true" }, () => (splash = UnityEngine.Object.FindObjectOfType<ZpGUIAttackTargetInfo>()) != null && splash.IsShow, 300);
                Assert.Equal("thunderbolt_01", splash.m_spriteIcon.spriteName);
                Assert.True(computer.IsNowAffectedPattern(BMItemType.THUNDER));
                Assert.Null(local.GetRaceItemNum(0));
                ZpCareerManager.cCareerConditionData attacks = ZpCareerManager.instance.GetConditionData(ConditionType.ITEMATTACK_SUCCESS_COUNT);
                Assert.Equal(1f, attacks.fCurrent);
                Assert.True(attacks.arrayCompleted[0]);
                AssertNoException(start);
            }
        }

        // A grand prix stage (two tracks) races each track to its goal, by the race master's
        // routines of its mode; after each the standings show the players' points, the next runs
        // the second track, and after the last the career result shows. Stage 103 is an item grand
        // prix (open in CareerFavor.json), stage 104 a speed one, opened for gold on the map after
        // 103.
        [Theory]
        [InlineData(3, CareerGameMode.GRANDPRIX_ITEM, new string[0], "CareerFavor.json")]
        [InlineData(4, CareerGameMode.GRANDPRIX_SPEED, new[] { "StageLockBtn3 OnClick", "ZpMessageBox Press_Comfirm", "StageLockBtn4 OnClick", "ZpMessageBox Press_Comfirm" })]
        public void CareerGrandPrixRacesItsTracksToTheResult(int stage, CareerGameMode mode, string[] opens, params string[] overlays)
        {
            using (Start start = EnterCareer(overlays))
            {
                Func<ZpGUIRaceResult_GrandPrixMode> standings = () => (ZpGUIRaceResult_GrandPrixMode)UnityEngine.Object.FindObjectOfType(typeof(ZpGUIRaceResult_GrandPrixMode));
                start.Drive(opens, () => ZpCareerManager.instance.LastOpenEpisodStage >= 100 + stage && ZpGlobals.SceneM.CareerMode.m_Player.m_nCurrentEpisodStage == ZpCareerManager.instance.LastOpenEpisodStage, 1800, 60);
                start.Drive(new[] { "StageBtn" + stage + " OnClick", "m_objStartBtn OnClick" }, () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 1500);
                Assert.Equal("CAREER_" + mode, typeof(ZpGameMaster).GetField("m_ModePostfix", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ZpGameGlobals.m_ScriptGM));
                for (int track = 0; track < 2; track++)
                {
                    DriveToTheGoal();
                    start.Drive(new string[0], () => standings() != null && standings().m_btnNext.GetComponent<Collider>().enabled, 1500);
                    Assert.Equal(track, ZpCareerManager.instance.CurrentPlayCareerInfo.track.GetCurrentTrackIndex());
                    // The winner of four gets four points a track.
                    Assert.Equal(4 * (track + 1), ZpCareerManager.instance.GetGrandPrixConditionData().GetScoreResult()[ZpGameGlobals.GetVehicleLOCAL().m_PlayerSlot].Key);
                    start.Drive(new[] { "m_btnNext OnClick" }, () => track == 0 ? ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame() : true, 1500);
                }
                Func<ZpGUIRaceResult_CareerMode> result = () => (ZpGUIRaceResult_CareerMode)UnityEngine.Object.FindObjectOfType(typeof(ZpGUIRaceResult_CareerMode));
                start.Drive(new[] { "RewardCardArray1 OnClick", "obj_OK_button OnClick" }, () => result() != null && result().m_ExitBtn.gameObject.activeInHierarchy, 1500);
                start.Drive(new[] { "m_ExitBtn OnClick" }, () => ZpGlobals.SceneM.CareerMode != null && Application.loadedLevelName == "060_CarreerMode", 1500);
                AssertNoException(start);
            }
        }

        // The next stage's lock button offers it for gold; yes opens it for the const table's price
        // (CareerGoldOpenPrice: 30 stars), the token walks its path there, and its window opens.
        [Fact]
        public void CareerLockedStageOpensForGold()
        {
            using (Start start = EnterCareer())
            {
                int stars = ZpGlobals.PlayerM.CashStar;
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerForcedOpen, new[] { "StageLockBtn3 OnClick", "ZpMessageBox Press_Comfirm" },
                    () => ZpCareerManager.instance.LastOpenEpisodStage == 103 && ZpGlobals.SceneM.CareerMode.m_Player.m_nCurrentEpisodStage == 103);
                start.Drive(new[] { "StageBtn3 OnClick" }, () => Missions().Length == 3, 600);
                Assert.Equal(stars - 30, ZpGlobals.PlayerM.CashStar);
                Assert.Equal(iTweenPath.GetPath("stage_103")[1], ZpGlobals.SceneM.CareerMode.m_Player.transform.position);
            }
        }

        // The stage window's start loads the stage's track with its computer drivers, and the
        // count starts the race; leaving it from the pause pop-up ends it and goes back to the map.
        [Fact]
        public void CareerRaceStartsFromTheStageWindowAndItsExitReturnsToTheMap()
        {
            using (Start start = EnterCareer())
            {
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerRaceStart, new[] { "StageBtn1 OnClick", "m_objStartBtn OnClick" },
                    () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame());
                Assert.Equal("Track01", Application.loadedLevelName);
                Assert.Equal(4, ZpGlobals.PlayerM.GetCountPlayer());
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerRaceEnd, new[] { "m_PauseBtn OnClick", "m_btnExit OnClick" },
                    () => ZpGlobals.SceneM.CareerMode != null && Application.loadedLevelName == "060_CarreerMode" && !ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation);
            }
        }

        // The career tutorial, the last of the lobby's, by its own path for a new player (who has
        // it ahead): the map's first visit gives it its turn, which only closes it (its steps have
        // no texts), so the first career race, past its favour step, completes it by the result's
        // check (TutorialCheck); back on the map its completion shows, and the task bar's back
        // button leaves the map for the lobby, which keeps the player (no tutorial's turn takes
        // the player back).
        [Fact]
        public void CareerTutorialCompletesAfterTheFirstRaceAndTheBackButtonLeavesTheMapForTheLobby()
        {
            using (Start start = EnterCareerAsNewPlayer())
            {
                Func<int> completions = () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqCompleteTutorial + " -> ").Length;
                int before = completions();
                PlayCareerTutorial(start);
                Assert.False(ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL));
                Assert.Equal(before + 1, completions());
                Assert.Equal(0, ZpPlayerPrefs.GetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString(), 0));
                start.Drive(new[] { "ZpMessageBox Press_Comfirm", "btn_golobby_ OnClick" }, IsInLobby, 1500, 45);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqLeaveCareerMap + " -> ", start.Log);
                for (int frame = 0; frame < 90; frame++)
                {
                    EngineHost.Frame();
                }
                Assert.True(TutorialsDone() && Application.loadedLevelName == "030_MainMenuScene");
                AssertNoException(start);
            }
        }

        // On the map, the career tutorial's turn taken, which leaves it to be done: its favour
        // step, which has no text, stores the progress (2) at which the career race listens for
        // the result's check, so the test stores it; the first stage's race driven to its goal
        // ends in its result, whose exit goes back to the map, where the completion shows.
        internal static void PlayCareerTutorial(Start start)
        {
            TakeTutorialTurn(start);
            Assert.True(ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.CAREER_MODE_TUTORIAL));
            ZpPlayerPrefs.SetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString(), 2);
            RaceToResult(start, 1);
            start.Drive(new[] { "m_ExitBtn OnClick" }, () => ZpGlobals.SceneM.CareerMode != null && GameObject.Find("prefabMessageBoxTutorial(Clone)") != null, 1500);
        }

        // The career tutorial's turn on the map entered, which starts at the end of the map's entry
        // and only closes.
        private static void TakeTutorialTurn(Start start)
        {
            start.Drive(new string[0], ZpGlobals.TutorialSystem.IsProgressingTutorialInMainMenu, 600);
            start.Drive(new string[0], () => !ZpGlobals.TutorialSystem.IsProgressingTutorialInMainMenu() && ZpGlobals.SceneM.CareerMode.m_bEnableChangeSelected, 600);
        }

        // The tutorial stage (100), whose window the career tutorial's last step opens (its step
        // has no text yet, so the test makes the step's call): its race shows the tutorial's
        // notice and waits for it, and the notice's button lets the count start.
        [Fact]
        public void CareerTutorialStageRaceWaitsForItsNotice()
        {
            using (Start start = EnterCareerAsNewPlayer())
            {
                Func<ZpTutorial_InGamePartsChangePopup> notice = () => UnityEngine.Object.FindObjectOfType<ZpTutorial_InGamePartsChangePopup>();
                TakeTutorialTurn(start);
                ZpGlobals.SceneM.CareerMode.ShowStageWindow(ZpTutorial_CAREERMODE.TUTORIAL_STAGE);
                start.Drive(new[] { "m_objStartBtn OnClick" }, () => notice() != null, 1500);
                Assert.True(ZpCareerManager.instance.IsPlayingTutorial());
                for (int frame = 0; frame < 60; frame++)
                {
                    EngineHost.Frame();
                }
                Assert.False(ZpGameGlobals.m_ScriptGM.IsOnGame());
                start.Drive(new[] { "m_labelConfirmButton OnClick" }, () => ZpGameGlobals.m_ScriptGM.IsOnGame(), 1500);
                AssertNoException(start);
            }
        }

        // Each stage allows parts up to its class (1): with a class-2 body equipped in the garage,
        // the stage window's start shows the class limit and no race starts; its button closes it.
        [Fact]
        public void CareerStageStartIsRefusedAboveItsClassLimit()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                Func<ZpCareerMode_LimitPartsClassPopup> limit = () => UnityEngine.Object.FindObjectOfType<ZpCareerMode_LimitPartsClassPopup>();
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => Item(ZpGlobals.s_ScriptInventoryM.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY)).itemClass == 2, 300);
                start.Drive(new[] { "btn_golobby_ OnClick", "m_objSPlayBtn OnClick", "CareerMode OnClick" },
                    () => ZpGlobals.SceneM.CareerMode != null && !ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation, 1500);
                start.Drive(new[] { "StageBtn1 OnClick", "m_objStartBtn OnClick" }, () => limit() != null, 1500);
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqCareerRaceStart + " -> ", start.Log);
                start.Drive(new[] { "m_labelConfirm OnClick" }, () => limit() == null, 600);
                AssertNoException(start);
            }
        }

        // A race left through the pause counts as retired: the stage keeps the stars won on it
        // before, and it earns nothing.
        [Fact]
        public void CareerRetiredRaceLeavesTheStagesStars()
        {
            using (Start start = EnterCareer("CareerFavor.json"))
            {
                Assert.Equal(3, ZpCareerManager.instance.GetCareerStageMyRank(101));
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                start.Drive(new[] { "StageBtn1 OnClick", "m_objStartBtn OnClick" }, () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 1500);
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerRaceEnd, new[] { "m_PauseBtn OnClick", "m_btnExit OnClick" },
                    () => ZpGlobals.SceneM.CareerMode != null && Application.loadedLevelName == "060_CarreerMode" && !ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation);
                Assert.Equal(3, ZpCareerManager.instance.GetCareerStageMyRank(101));
                // A retired race earns no reward.
                Assert.Equal(silver, ZpGlobals.PlayerM.GameMoneyGold);
            }
        }

        // Past the first episode's boss, the favour stage opens the favour dialog with the helper
        // who opened the next episode so far (Bo) and the price to pay instead (its info pop-up
        // tells it too); its friends' list asks the friend checked (Eve, the social platform's
        // friend), who then leaves the list; its pay opens the next episode for that price: the
        // token walks to its first stage.
        [Fact]
        public void CareerFavourStageAsksTheFriendChecked()
        {
            using (Start start = EnterCareer("CareerFavor.json"))
            {
                Func<ZpCareerMode_FavorDialog> dialog = () => (ZpCareerMode_FavorDialog)UnityEngine.Object.FindObjectOfType(typeof(ZpCareerMode_FavorDialog));
                Func<string[]> friends = () => dialog().GetComponentsInChildren<ZpCareerMode_FavorDialogContents>().Select(row => row.m_LabelNickName.text).ToArray();
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerFavorAcceptList, new[] { "StageBtn22 OnClick" }, () => dialog() != null && dialog().IsShowState());
                Assert.Equal("Bo", dialog().m_arrayLabelAcceptFavor[0].text);
                long price;
                Assert.True(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CareerNextEpisodeGoldOpenPrice", out price));
                Assert.Equal(price.ToString(), dialog().m_labelPayBtn.text);
                // Its info button tells the wait of the next episode's favours (episode 2, past the
                // last open one, whose row a missing one would read as 0 hours) and the price.
                ZpCareerMode_FavorInfoDialog info = dialog().m_favorInfoPopup;
                start.Drive(new[] { "FavorInfoBtn OnClick" }, () => info.gameObject.activeInHierarchy && info.IsClosePossible(), 300);
                int hours = ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.GetEpisodOpenCondition(2).nFavorWaitHour;
                Assert.NotEqual(0, hours);
                Assert.Equal(string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Next_Episode_Unlock_Text2"), hours), info.m_arrayLabelInfo[1].text);
                Assert.Equal(string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Next_Episode_Unlock_Text3"), price), info.m_arrayLabelInfo[2].text);
                start.Drive(new[] { "FavorInfoCloseBtn OnClick" }, () => !info.gameObject.activeInHierarchy, 300);
                // The next episode opens by itself that wait after the server's start: the countdown
                // shows the last hour of it.
                Assert.StartsWith((hours - 1).ToString("00") + ":", dialog().m_labelRemainTime.text);
                start.Drive(new[] { "m_labelShowFriendsListBtn OnClick" }, () => friends().SequenceEqual(new[] { "Eve" }), 600);
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerAskFavor, new[] { "FavorCheck OnClick", "m_labelRequestBtn OnClick" }, () => friends().Length == 0);
                // Its pay opens the next episode for the price it shows.
                int stars = ZpGlobals.PlayerM.CashStar;
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerForcedOpen, new[] { "m_labelShowPrevBtn OnClick", "m_labelPayBtn OnClick", "ZpMessageBox Press_Comfirm" }, () => ZpGlobals.PlayerM.CashStar == stars - price);
                // The next episode's first stage opens on the map, and the token walks there.
                ZpCareerMode_StageInfo next = null;
                start.Drive(new string[0], () => ZpGlobals.SceneM.CareerMode.m_WorldMng.GetStageInfoFromEpisodStageNumber(201, out next) && next.IsEnableStage()
                    && ZpGlobals.SceneM.CareerMode.m_Player.m_nCurrentEpisodStage == 201 && !ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation, 600);
                Assert.Equal(201, ZpCareerManager.instance.LastOpenEpisodStage);
            }
        }

        // The daily stage with no plays left today offers a play for gold at its start, at its
        // price; yes buys it for that price and the server's count of the day's plays gives the
        // stage its play, which the race then takes.
        [Fact]
        public void CareerDailyStageBuysAPlayWhenNoneIsLeft()
        {
            using (Start start = EnterCareer("CareerFavor.json"))
            {
                int stars = ZpGlobals.PlayerM.CashStar;
                int price = OfferDailyPlay(start);
                Job(start, C2SPacketEnum.CMD_PacketCSRqBuyDailyStage, new[] { "ZpMessageBox Press_Comfirm" },
                    () => ZpCareerManager.instance.IsPossiblePlayPlayCountLimitedStage(124) && ZpGlobals.PlayerM.CashStar == stars - price);
                Assert.Equal("060_CarreerMode", Application.loadedLevelName);
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerRaceStart, new[] { "m_objStartBtn OnClick" },
                    () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame());
                Assert.False(ZpCareerManager.instance.IsPossiblePlayPlayCountLimitedStage(124));
            }
        }

        // With less gold than the play's price, yes on the offer shows the not-enough box and buys
        // nothing.
        [Fact]
        public void CareerDailyStagePlayIsRefusedWithoutTheGold()
        {
            using (Start start = EnterCareer("CareerFavor.json", "LowGold.json"))
            {
                OfferDailyPlay(start);
                ZpMessageBox offer = (ZpMessageBox)UnityEngine.Object.FindObjectOfType(typeof(ZpMessageBox));
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => UnityEngine.Object.FindObjectsOfType(typeof(ZpMessageBox)).Any(box => box != offer), 600);
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqBuyDailyStage + " -> ", start.Log);
                Assert.False(ZpCareerManager.instance.IsPossiblePlayPlayCountLimitedStage(124));
            }
        }

        // The daily stage (no plays left) offers a play at its start; the offer tells the forced
        // open's price from the table, which is returned.
        private static int OfferDailyPlay(Start start)
        {
            Func<ZpMessageBox> box = () => (ZpMessageBox)UnityEngine.Object.FindObjectOfType(typeof(ZpMessageBox));
            start.Drive(new[] { "StageBtn24 OnClick", "m_objStartBtn OnClick" }, () => box() != null, 600);
            Assert.False(ZpCareerManager.instance.IsPossiblePlayPlayCountLimitedStage(124));
            long price;
            Assert.True(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CareerGoldOpenPrice", out price));
            Assert.Contains(" " + price + " ", box().MessageObject.text);
            return (int)price;
        }

        // The mode select's favour button lists the friends who asked for a favour (Ann, Bo); the
        // one checked is given it and leaves the list, also when it is opened again.
        [Fact]
        public void CareerFavourIsGivenToTheFriendChecked()
        {
            using (Start start = Enter("m_objSPlayBtn OnClick", () => UnityEngine.Object.FindObjectOfType<ZpGameModeSelect>() != null))
            {
                Func<string[]> askers = () => UnityEngine.Object.FindObjectsOfType(typeof(ZpCareerMode_FavorGiveDialogContents)).Cast<ZpCareerMode_FavorGiveDialogContents>()
                    .Where(row => row.gameObject.activeInHierarchy).Select(row => row.m_LabelNickName.text).ToArray();
                start.Drive(new[] { "m_objFavorGiveDialogBtn OnClick" }, () => askers().Length == 2, 600);
                Job(start, C2SPacketEnum.CMD_PacketCSRqCareerAcceptFavor, new[] { "FavorGiveCheck OnClick", "m_labelSendGiveBtn OnClick" }, () => askers().SequenceEqual(new[] { "Bo" }));
                // Opened again, the server's list has Ann's favour given.
                start.Drive(new[] { "m_labelCloseBtn OnClick" }, () => askers().Length == 0, 600);
                start.Drive(new[] { "m_objFavorGiveDialogBtn OnClick" }, () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqCareerFavorAskList + " -> ").Length == 3 && askers().SequenceEqual(new[] { "Bo" }), 600);
            }
        }

        // The career map from the start, the player data laid over by the data files named.
        private static Start EnterCareer(params string[] overlays)
        {
            return EnterCareer(new Start(false, overlays.Select(file => Path.Combine(EngineHost.ResourcesPath, "..", "..", "stubs", "GameServer", file)).ToArray()), OnlineLogin);
        }

        // The career map from a first login (FirstLogin.json: its nickname typed), whose new player
        // has every tutorial ahead, the career tutorial too.
        private static Start EnterCareerAsNewPlayer()
        {
            string[] login = OnlineLogin.Take(4).Concat(new[] { "NickNameInput OnInput Neo", "m_ButtonOK OnClick", "Press OnClick" }).ToArray();
            return EnterCareer(new Start(false, LobbyPopupsTests.Data("FirstLogin.json")), login);
        }

        // The career map from the start begun, after its login lines.
        private static Start EnterCareer(Start start, string[] login)
        {
            try
            {
                start.Drive(login.Concat(GachaTutorial), TutorialsDone, 4000);
                start.Drive(new[] { "m_objSPlayBtn OnClick", "CareerMode OnClick" },
                    () => ZpGlobals.SceneM.CareerMode != null && !ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation, 1000);
            }
            catch (Exception)
            {
                start.Dispose();
                throw;
            }
            return start;
        }

        // The missions shown in the open stage window.
        private static ZpCareerMode_StageMission[] Missions()
        {
            ZpCareerMode mode = ZpGlobals.SceneM.CareerMode;
            ZpCareerMode_StageWindow window = mode == null ? null : mode.m_CareerUI.StageWindow;
            return window == null ? new ZpCareerMode_StageMission[0] : window.GetComponentsInChildren<ZpCareerMode_StageMission>();
        }
    }
}
