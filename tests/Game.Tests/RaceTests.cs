using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The race (ZpGameMaster and the race's prefabs in player/Scenes.Race.cs).
    public partial class RaceTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        // Each mode binds its start and update routines by name and finds a routine for each state
        // that NextState runs; the career binds the routines of its track's mode.
        [Fact]
        public void EveryModeBindsItsRoutinesAndStates()
        {
            EngineHost.Reset();
            GameObject go = new GameObject("@GM");
            go.SetActive(false);
            ZpGameMaster gm = go.AddComponent<ZpGameMaster>();
            foreach (SolleNixMode mode in Enum.GetValues(typeof(SolleNixMode)))
            {
                if (mode == SolleNixMode.NONE || mode == SolleNixMode.MAX)
                {
                    continue;
                }
                gm.m_GameMode = mode;
                if (mode != SolleNixMode.CAREER)
                {
                    AssertBinds(gm, "InitializeMode");
                    continue;
                }
                foreach (CareerGameMode track in Enum.GetValues(typeof(CareerGameMode)))
                {
                    if (track == CareerGameMode.END)
                    {
                        continue;
                    }
                    CareerStageInfo stage = new CareerStageInfo();
                    stage.track = new CareerTrack();
                    stage.track.trackID = new[] { 80500001 };
                    stage.track.gameMode = new[] { track };
                    stage.track.ResetTrackIndex();
                    ZpSingleton<ZpCareerManager>.instance.CurrentPlayCareerInfo = stage;
                    AssertBinds(gm, "InitializeCareerMode");
                    Assert.Equal("CAREER_" + track, typeof(ZpGameMaster).GetField("m_ModePostfix", Private).GetValue(gm));
                }
            }
        }

        // Offline any mode's room starts the standalone race: the track loads, the race master
        // and the HUD start, the count ends and the racing state runs; leaving it through the
        // pause pop-up finishes the racers still driving and the result screen shows the player's
        // time and rank, then goes back to the lobby.
        [Fact]
        public void OfflineRaceRunsThroughItsCountAndLeavingShowsTheResultThenTheLobby()
        {
            using (StartTests.Start start = new StartTests.Start(true))
            {
                ZpGUIRaceResult result = Race(start, new[] { "Press OnClick" }, new[] { "m_objSPlayBtn OnClick", "ZpGameModeSelect PressButton_Personal_WithTogether" }, SolleNixMode.STANDALONE);

                ZpVehicleBase local = ZpGameGlobals.GetVehicleLOCAL();
                ZpGUIRaceResultRankSlot row = result.Slot[local.m_FinalRank - 1];
                Assert.Equal(local.m_NickName, row.Name.text);
                Assert.Equal(ZpUtility.RecordTimeToString(local.m_FinalRecord), row.Point.text);
                Assert.True(local.m_FinalRecord >= 3f);
                Assert.Equal(ZpGameGlobals.m_ScriptGM.CountVehicles(), result.Slot.Count(slot => slot.Name.text != string.Empty));
                start.Drive(new string[0], StartTests.IsInLobby, 1200);
            }
        }

        // Online the practice room's time attack waits for the server's load and count, records
        // the player's run as the ghost while it races (until the result closes the run), and,
        // driven to its goal, its result is the time attack's; its quit button leaves the race for
        // the waiting room.
        [Fact]
        public void OnlineTimeAttackRacesAfterTheServersCountAndQuitsToTheWaitingRoom()
        {
            using (StartTests.Start start = new StartTests.Start(false))
            {
                ZpGameMaster gm = EnterRace(start, StartTests.OnlineLogin, new[] { "m_objSPlayBtn OnClick", "ZpGameModeSelect PressButton_TimeAttack" }, SolleNixMode.TIMEATTACK);
                Assert.True(ZpGhost.getInstance().isRecording());
                DriveToTheGoal(gm);

                ZpGUIRaceResult result = Result(start, new string[0]);
                Assert.True(result.m_TimeAttack.gameObject.activeSelf);
                Assert.Equal("Track 01", result.m_TimeAttack.m_LabelTrackName.text);
                Assert.False(ZpGhost.getInstance().isRecording());
                foreach (C2SPacketEnum request in new[] { C2SPacketEnum.CMD_PacketCSRqCreatePracticeGameRoom, C2SPacketEnum.CMD_PacketCSRqStartGame, C2SPacketEnum.CMD_PacketCSNtLoadDone, C2SPacketEnum.CMD_PacketCSNtWaitCountdown })
                {
                    Assert.Contains(request + " -> ", start.Log);
                }
                // The run's record is new and beats the track's first (Ann's): the reveal swaps it in
                // as the best, moves it into the first rank with the player's name, Ann's below it,
                // and shows the rank's highlight, then the buttons.
                ZpGUIRaceResultTimeAttack timeAttack = result.m_TimeAttack;
                start.Drive(new string[0], () => timeAttack.m_QuitBtn.activeSelf && !timeAttack.m_ArrayRankRecord[0].activeSelf, 600);
                float record, best;
                ZpGlobals.PlayerM.GetRoomData().GetMyTimeAttackRecordTime(out record, out best);
                string time = ZpUtility.RecordTimeToString(record);
                Assert.True(record > 0 && record == best);
                Assert.Equal(ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName, timeAttack.m_ArrayRankLabelName[0].text);
                Assert.Equal(new[] { time, time, time, time }, new[] { timeAttack.m_LebelCurrentRecordTime.text, timeAttack.m_LebelBestRecordTime.text, timeAttack.m_ArrayRankLabelRecordTime[0].text, timeAttack.m_LabelRenwalObjTime.text });
                Assert.Equal("Ann", timeAttack.m_ArrayRankLabelName[1].text);
                start.Drive(new[] { "m_QuitBtn OnClick" }, () => Application.loadedLevelName == "031_WaitingRoom" && ZpGlobals.SceneM.WaitingRoom != null && ZpGlobals.SceneM.WaitingRoom.IsShowComplete(), 900);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSNtExitRace + " -> ", start.Log);
                // The run keeps the time: the waiting room's top ten lists it beside Ann's.
                Func<ZpWaitingRoom_TimeAttackRecordRanking_ListItem[]> rows = () => UnityEngine.Object.FindObjectsOfType(typeof(ZpWaitingRoom_TimeAttackRecordRanking_ListItem)).Cast<ZpWaitingRoom_TimeAttackRecordRanking_ListItem>().ToArray();
                start.Drive(new[] { "m_TimeAttackTop10Btn OnClick" }, () => rows().Length > 0, 600);
                Assert.Contains(rows(), row => row.m_LabelUserName.text == "Racer" && row.m_LabelRecordTime.text == time);
                Assert.Contains(rows(), row => row.m_LabelUserName.text == "Ann");
                Assert.DoesNotContain("Exception:", start.Log);
            }
        }

        // The pause pop-up's control options: manual handling at the highest sensitivity, confirmed,
        // is saved and handed to the player's kart.
        [Fact]
        public void PausedRaceControlOptionsSwitchToManualHandling()
        {
            using (StartTests.Start start = new StartTests.Start(true))
            {
                EnterRace(start, new[] { "Press OnClick" }, new[] { "m_objSPlayBtn OnClick", "ZpGameModeSelect PressButton_Personal_WithTogether" }, SolleNixMode.STANDALONE);
                start.Drive(new[] { "m_PauseBtn OnClick", "ControlOptionBtn OnClick", "ControlType1 OnClick", "Sensitivity4 OnClick", "ConfirmBtn OnClick" }, () => PlayerPrefs.GetInt("_INGAME_CONTROL_TYPE_", 0) == 1, 600);
                Assert.Equal(4, PlayerPrefs.GetInt("_INGAME_CONTROL_SENSITIVITY_", 2));
                Assert.True((bool)typeof(ZpVehicleBase).GetField("m_bUseDynamicPhysicsForDrift", Private).GetValue(ZpGameGlobals.GetVehicleLOCAL()));
            }
        }

        // A kart braked in a track's slow-down zone (its trigger entered, as the engine would; a
        // computer driver moved ahead, as the leader's top-speed bonus reads a prefab field that the
        // start leaves unset), paused for three seconds and resumed, brakes by its steps' time, not
        // by the pause's: it keeps going forward.
        [Fact]
        public void PausedRaceInASlowDownZoneBrakesTheKartByItsStepsNotThePause()
        {
            using (StartTests.Start start = new StartTests.Start(true))
            {
                ZpGameMaster gm = EnterRace(start, new[] { "Press OnClick" }, new[] { "m_objSPlayBtn OnClick", "ZpGameModeSelect PressButton_Personal_WithTogether" }, SolleNixMode.STANDALONE);
                ZpVehicleBase local = ZpGameGlobals.GetVehicleLOCAL();
                ZpVehicleBase computer = gm.m_dicVehicles.Values.First(vehicle => !vehicle.IsVehicleLocal());
                Vector3 normal;
                computer.transform.position = ZpGameGlobals.m_ScriptTrackM.GetForwardPositionRaw(computer.gameObject, 25f, out normal) + normal * 0.5f;
                new GameObject("SlowDownZone").AddComponent<ZpTriggerSlowDown>().OnTriggerEnter(local.m_ColliderBody);
                int frames = 0;
                start.Drive(new[] { "m_PauseBtn OnClick" }, () => gm.IsPause() && ++frames > 90, 300);
                local.rigidbody.velocity = local.transform.forward * 40f;
                start.Drive(new[] { "ContinueBtn OnClick" }, () => !gm.IsPause() && ++frames > 95, 300);
                Assert.InRange(Vector3.Dot(local.rigidbody.velocity, local.transform.forward), 30f, 39.5f);
            }
        }

        // Driven along the road (the physics stand-in moves no kart, so the test moves it), the
        // player's laps count at the line and the last one is the goal: the player finishes first,
        // the computer drivers after it in their order, and the result shows the player's record
        // at the top and each driver's in its row (the fourth's too: a fourth place is no retire).
        [Fact]
        public void OfflineRaceDrivenToTheGoalRanksThePlayerFirstWithItsRecord()
        {
            using (StartTests.Start start = new StartTests.Start(true))
            {
                ZpGameMaster gm = EnterRace(start, new[] { "Press OnClick" }, new[] { "m_objSPlayBtn OnClick", "ZpGameModeSelect PressButton_Personal_WithTogether" }, SolleNixMode.STANDALONE);
                ZpVehicleBase local = DriveToTheGoal(gm);

                ZpGUIRaceResult result = Result(start, new string[0]);
                Assert.Equal(1, local.m_FinalRank);
                Assert.Equal(local.m_NickName, result.Slot[0].Name.text);
                Assert.Equal(ZpUtility.RecordTimeToString(local.m_FinalRecord), result.Slot[0].Point.text);
                Assert.Equal(new[] { 2, 3, 4 }, gm.m_dicVehicles.Values.Where(vehicle => !vehicle.IsVehicleLocal()).Select(vehicle => vehicle.m_FinalRank).OrderBy(rank => rank));
                ZpVehicleBase fourth = gm.m_dicVehicles.Values.Single(vehicle => vehicle.m_FinalRank == 4);
                Assert.Equal(ZpUtility.RecordTimeToString(fourth.m_FinalRecord), result.Slot[3].Point.text);
            }
        }

        // Online the room's race is the server's: the laps are the room's track's (3, not the
        // default 2), and the player's last lap has the server end the race (its ranks, the
        // others retired), so the result follows, and the race's reward is the player's. In the
        // premium channel (its gold tickets bought) the reward pick follows, whose card taken is the
        // player's too, and the waiting room after it; the win's streak stays into the next room.
        [Fact]
        public void OnlineItemRaceDrivenToTheGoalGetsTheServersEnd()
        {
            using (StartTests.Start start = new StartTests.Start(false))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
                start.Drive(new[] { "m_objMPlayBtn OnClick", "DefaultJoin OnClick", "m_SelectItemBtn_2 OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.ChannelSelect.m_LabelTicket.text == "10", 600);
                ZpGameMaster gm = EnterRace(start, null, new[] { "DefaultJoin OnClick", "Personal_WithFriend OnClick" }, SolleNixMode.ITEM, "StartButton OnClick");
                Assert.Equal(ZpGlobals.PlayerM.GetRoomData().GetTrackMaxLapCount(), gm.m_TotalLaps);
                int silver = ZpGlobals.PlayerM.GameMoneyGold, exp = ZpGlobals.PlayerM.Exp, plays = ZpGlobals.PlayerM.PlayCount;
                ZpVehicleBase local = DriveToTheGoal(gm);

                ZpGUIRaceResult result = Result(start, new string[0]);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqMultiLapTime + " -> ", start.Log);
                Assert.Equal(1, local.m_FinalRank);
                Assert.Equal(local.m_NickName, result.Slot[0].Name.text);

                // The cards wait for the pick: the race's ping while it is open gives none.
                start.Drive(new string[0], () => StartTests.PickedCards() != null, 600);
                int[] held = StartTests.PickedCards().Select(offered => StartTests.Held(offered.ItemID)).ToArray();
                Func<int> pings = () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqPing + " -> ").Length;
                int pinged = pings();
                int after = 0;
                start.Drive(new string[0], () => pings() > pinged && ++after > 10, 300);
                Assert.Equal(silver + local.m_RewardGold, ZpGlobals.PlayerM.GameMoneyGold);
                Assert.Equal(held, StartTests.PickedCards().Select(offered => StartTests.Held(offered.ItemID)));
                start.Drive(new[] { "RewardCardArray1 OnClick" }, () => StartTests.PickedCards() != null, 600);
                AldaRo.KMProductItem card = StartTests.PickedCards()[0];
                start.Drive(new[] { "obj_OK_button OnClick" }, () => Application.loadedLevelName == "031_WaitingRoom", 1500);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardChoice + " -> ", start.Log);
                Assert.True(local.m_RewardGold > 0);
                Assert.Equal(silver + local.m_RewardGold + (card.ItemType == 3 ? card.Quantity : 0), ZpGlobals.PlayerM.GameMoneyGold);
                Assert.True(card.ItemType == 3 || StartTests.Held(card.ItemID) > 0);
                Assert.Equal(exp + local.m_RewardExp, ZpGlobals.PlayerM.Exp);
                Assert.Equal(plays + 1, ZpGlobals.PlayerM.PlayCount);

                // The win's streak goes with the player into the next room, whose slot shows it.
                Assert.Equal(1, ZpGlobals.PlayerM.GetRoomPlayerLocal().m_WinStrait);
                start.Drive(new[] { "btn_golobby_ OnClick", "m_objMPlayBtn OnClick", "DefaultJoin OnClick", "Personal_WithFriend OnClick" },
                    () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqCreateGameRoom + " -> ").Length == 3 && ZpGlobals.SceneM.WaitingRoom != null && ZpGlobals.SceneM.WaitingRoom.IsShowComplete(), 3000, 45);
                Assert.Equal(1, ZpGlobals.PlayerM.GetRoomPlayerLocal().m_WinStrait);
                Assert.True(ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager.SelfSlot.StraitWinText.enabled);
            }
        }

        // The host's race on the track list's second track (Track 04): back in the waiting room the
        // list turns back to the first.
        [Fact]
        public void AfterARaceOnTheSecondTrackTheHostsListTurnsBack()
        {
            using (StartTests.Start start = new StartTests.Start(false))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
                start.Drive(StartTests.ItemWithFriends.Concat(new[] { "TrackRight OnClick" }), () => ZpGlobals.PlayerM.GetRoomData().m_TrackID == 80400001, 1200);
                DriveToTheGoal(EnterRace(start, null, new string[0], SolleNixMode.ITEM, "StartButton OnClick"));
                start.Drive(new string[0], () => ZpGlobals.SceneM.WaitingRoom != null && ZpGlobals.SceneM.WaitingRoom.IsShowComplete(), 3000);
                start.Drive(new[] { "TrackLeft OnClick" }, () => ZpGlobals.PlayerM.GetRoomData().m_TrackID == 80500001, 300);
            }
        }

        // A winning streak broken (WinStreak.json: three wins, and a computer driver in Ann's room
        // that the test drives home first, as the physics stand-in moves no kart): back in the
        // waiting room the guard offers the streak for three wins at the const table's price a win,
        // and its yes has the server take the stars and give the streak back.
        [Fact]
        public void BrokenWinningStreakIsGuardedForStarsInTheWaitingRoom()
        {
            using (StartTests.Start start = new StartTests.Start(false, System.IO.Path.Combine(EngineHost.ResourcesPath, "..", "..", "stubs", "GameServer", "WinStreak.json")))
            {
                ZpGameMaster gm = EnterRace(start, StartTests.OnlineLogin, new[] { "m_objMPlayBtn OnClick", "Premium OnClick", "DefaultJoin OnClick", "Personal_WithTogether OnClick" }, SolleNixMode.ITEM, "ReadyButton OnClick");
                ZpVehicleBase computer = gm.m_dicVehicles.Values.Single(vehicle => vehicle.m_NickName == "Ace");
                DriveToTheGoal(gm, computer, () => ZpGameGlobals.m_ScriptTrackM.GetLapCount(computer.gameObject) < gm.m_TotalLaps);
                DriveToTheGoal(gm, ZpGameGlobals.GetVehicleLOCAL(), gm.IsOnGame);
                long stars = ZpGlobals.PlayerM.CashStar;

                start.Drive(new string[0], () => UnityEngine.Object.FindObjectOfType<ZpMessageBoxStraitWin>() != null, 1500);
                Assert.NotNull(ZpGlobals.SceneM.WaitingRoom);
                Assert.Equal("9", UnityEngine.Object.FindObjectOfType<ZpMessageBoxStraitWin>().m_Price.text);
                start.Drive(new[] { "ComfirmButton OnClick" }, () => ZpGlobals.PlayerM.WinStrait == 3 && ZpGlobals.PlayerM.CashStar == stars - 9, 600);
                Assert.Equal(3, ZpGlobals.PlayerM.GetRoomPlayerLocal().m_WinStrait);
                Assert.DoesNotContain("Exception:", start.Log);
            }
        }

        // A race ended last (the computer's karts moved ahead of the player's, as the physics
        // stand-in moves none) counts as given up: back in the lobby, once its pop-ups are closed
        // (the channel select it reopens, closed by the task bar's back button), the advice to
        // upgrade shows, the silver covering the cheapest part's next level; cancel closes it.
        // The lobby gives the career tutorial its turn until a career race's result completes it,
        // which offline cannot end (no server answers its reward): the player is one who has done
        // it, as a login tells, so the lobby shows the tutorials' completion message instead.
        [Fact]
        public void RaceEndedLastAdvisesAnUpgradeInTheLobby()
        {
            using (StartTests.Start start = new StartTests.Start(true))
            {
                start.Drive(new[] { "Press OnClick" }.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
                ZpGlobals.PlayerM.SetTutorialState(KMTutorialType.CAREER_MODE_TUTORIAL, false);
                start.Drive(new[] { "m_objSPlayBtn OnClick", "ZpGameModeSelect PressButton_Personal_WithTogether", "ZpWaitingRoom PressButtonStartGame" },
                    () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 3000);
                foreach (ZpVehicleBase other in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values.Where(vehicle => !vehicle.IsVehicleLocal()))
                {
                    Vector3 normal;
                    other.transform.position = ZpGameGlobals.m_ScriptTrackM.GetForwardPositionRaw(other.gameObject, 25f, out normal) + normal * 0.5f;
                }
                start.Drive(new[] { "m_PauseBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpPauseGamePopup>().IsClosePossible(), 300);
                Result(start, new[] { "m_btnExit OnClick" });
                Assert.Equal(4, ZpGameGlobals.GetVehicleLOCAL().m_FinalRank);

                start.Drive(new[] { "ZpMessageBox Press_Comfirm", "btn_golobby_ OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpAdviseUpgradePopupDialog>() != null, 1500);
                Assert.True(StartTests.IsInLobby());
                start.Drive(new[] { "AdviseCancelBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpAdviseUpgradePopupDialog>() == null, 300);
                Assert.Equal(0, ZpGlobals.PlayerM.LastRank);
            }
        }

        // Driven along the road (steps longer than the road is wide leave each segment at its
        // corner) until the race master leaves the race: the player's last lap is its goal.
        private static ZpVehicleBase DriveToTheGoal(ZpGameMaster gm)
        {
            ZpVehicleBase local = ZpGameGlobals.GetVehicleLOCAL();
            DriveToTheGoal(gm, local, gm.IsOnGame);
            Assert.Equal(ZpGameMaster.GameState.GOAL_IN, gm.GetGameState());
            Assert.Equal(gm.m_TotalLaps, ZpGameGlobals.m_ScriptTrackM.GetLapCount(local.gameObject));
            return local;
        }

        // A kart driven along the road while the race lasts for it.
        private static void DriveToTheGoal(ZpGameMaster gm, ZpVehicleBase kart, Func<bool> racing)
        {
            for (int frame = 0; frame < 900 && racing(); frame++)
            {
                Vector3 normal;
                kart.transform.position = ZpGameGlobals.m_ScriptTrackM.GetForwardPositionRaw(kart.gameObject, 25f, out normal) + normal * 0.5f;
                EngineHost.Frame();
            }
        }

        // From the lobby through the mode select and the room's start to the race, which races
        // for three seconds (a time attack recording its ghost), then is left through the pause
        // pop-up up to its result screen.
        private static ZpGUIRaceResult Race(StartTests.Start start, string[] login, string[] modeSelect, SolleNixMode raceMode)
        {
            ZpGameMaster gm = EnterRace(start, login, modeSelect, raceMode);
            start.Drive(new string[0], () => gm.GetRaceTime() >= 3f, 300);
            Assert.True(gm.IsOnGame());
            Assert.Equal(raceMode == SolleNixMode.TIMEATTACK, ZpGhost.getInstance().isRecording());

            start.Drive(new[] { "m_PauseBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpPauseGamePopup>().IsClosePossible(), 300);
            return Result(start, new[] { "m_btnExit OnClick" });
        }

        // The race master with the player's kart and the HUD, in the racing state (from the lobby
        // when no login lines are given).
        private static ZpGameMaster EnterRace(StartTests.Start start, string[] login, string[] modeSelect, SolleNixMode raceMode, string startLine = "ZpWaitingRoom PressButtonStartGame")
        {
            if (login != null)
            {
                start.Drive(login.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
            }
            start.Drive(modeSelect.Concat(new[] { startLine }), () => ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.IsOnGame(), 3000);
            ZpGameMaster gm = ZpGameGlobals.m_ScriptGM;
            Assert.Equal(raceMode, gm.GetGameMode());
            Assert.Equal(raceMode == SolleNixMode.TUTORIAL, gm.IsEnableAutoFullSteer());
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<ZpGUI_RacingItem>());
            Assert.Contains(gm.m_dicVehicles.Values, vehicle => vehicle.IsVehicleLocal());
            return gm;
        }

        // The race's end up to its result screen, which shows one of its panels (the time
        // attack's or the other modes'), with no fault in the race's scripts.
        private static ZpGUIRaceResult Result(StartTests.Start start, string[] lines)
        {
            ZpGUI_RacingItem hud = UnityEngine.Object.FindObjectOfType<ZpGUI_RacingItem>();
            Func<ZpGUIRaceResult> result = () => hud.m_RaceResult != null ? hud.m_RaceResult.GetComponent<ZpGUIRaceResult>() : null;
            start.Drive(lines, () => result() != null && result().gameObject.activeSelf && result().m_MultiMode.activeSelf != result().m_TimeAttack.gameObject.activeSelf, 900);
            foreach (string script in new[] { "ZpGameMaster", "ZpVehicle", "ZpGUI", "TouchManager", "ZpTrackSystem", "ZpRoadPlane" })
            {
                Assert.DoesNotContain(" at " + script, start.Log);
            }
            return result();
        }

        private static void AssertBinds(ZpGameMaster gm, string initialize)
        {
            typeof(ZpGameMaster).GetMethod(initialize, Private).Invoke(gm, null);
            foreach (string routine in new[] { "m_Delegate_START", "m_Delegate_UPDATE", "m_Delegate_FIXEDUPDATE" })
            {
                Assert.NotNull(typeof(ZpGameMaster).GetField(routine, Private).GetValue(gm));
            }
            string postfix = (string)typeof(ZpGameMaster).GetField("m_ModePostfix", Private).GetValue(gm);
            for (ZpGameMaster.GameState state = ZpGameMaster.GameState.CAMERA_TIME; state <= ZpGameMaster.GameState.RECORD_TIME; state++)
            {
                if (Enum.IsDefined(typeof(ZpGameMaster.GameState), state))
                {
                    Assert.True(typeof(ZpGameMaster).GetMethod(state + "_" + postfix + "_STATE", Private) != null, gm.m_GameMode + ": " + state + "_" + postfix + "_STATE");
                }
            }
        }
    }
}
