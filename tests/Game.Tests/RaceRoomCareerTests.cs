/*
 * Tests offline race setup, race ranking and career stage progress by building the game's
 * MonoBehaviours on new GameObjects. Private members are called through reflection with the
 * Private binding flags. Each test starts with EngineHost.Reset and then creates only the objects
 * it needs. The career test takes ZpCareerManager as a singleton, edits its stage conditions in
 * place, then plays races through the manager's own calls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AldaRo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RaceRoomCareerTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void OfflineRoomHasTheLocalPlayerInSlotZeroAndTheAIListInTheSlotsAfterIt()
        {
            EngineHost.Reset();
            ZpGlobals.s_ScriptCSVDataPool.InitAllData();
            ZpPlayerManager playerM = new GameObject("PlayerManager").AddComponent<ZpPlayerManager>();
            ZpGameModeSelect modeSelect = new GameObject("GameModeSelect").AddComponent<ZpGameModeSelect>();

            // The no-network branch of every game mode button.
            typeof(ZpGameModeSelect).GetMethod("changeRoomWithoutNetwork", Private).Invoke(modeSelect, new object[] { SolleNixMode.SPEED });

            ZpRoomData room = playerM.GetRoomData();
            // The cast uses the room's bool conversion: true while the room exists, false once it
            // is cleared.
            Assert.True((bool)room);
            Assert.Equal(SolleNixMode.SPEED, playerM.GetGameMode());
            Assert.True(room.IsLocalHost());
            // With no server to name them, the room lists the tracks that the track table shows.
            Assert.Equal(new[] { 89999999, 80500001, 80400001 }, room.m_TrackInfoArray.Select(track => track.TrackID));
            Assert.Equal(3, room.GetTrackMaxLapCount());

            ZpRoomPlayer local = playerM.GetRoomPlayerLocal();
            Assert.Equal(0, local.m_Slot);
            Assert.Equal(BMPlayerType.LOCAL, local.m_PlayerType);

            List<int> aiList = playerM.GetAIList();
            // The local player plus one per AI id: with three AI ids the count is 4, in slots 0 to
            // 3.
            Assert.Equal(aiList.Count + 1, playerM.GetCountPlayer());
            for (int i = 0; i < aiList.Count; ++i)
            {
                ZpRoomPlayer ai = playerM.GetRoomPlayerFromSlot(i + 1);
                Assert.Equal(BMPlayerType.AI, ai.m_PlayerType);
                Assert.Equal(PlayerState.READY, ai.m_State);
                // Each AI has one entry per vehicle part kind, up to VEHICLE_PARTS.END.
                Assert.Equal((int)ZpInventory.VEHICLE_PARTS.END, ai.m_ArrayVehicleParts.Length);
            }

            // Leaving the room clears it: the room tests false again.
            playerM.ClearRoom();
            Assert.False((bool)playerM.GetRoomData());
            Assert.Null(playerM.GetRoomPlayerLocal());
        }

        [Fact]
        public void RaceMasterBindsTheModesRoutinesByNameAndLeagueModesReuseThePlainOnes()
        {
            EngineHost.Reset();
            ZpGameMaster gm = NewGameMaster();
            MethodInfo initializeMode = typeof(ZpGameMaster).GetMethod("InitializeMode", Private);

            gm.m_GameMode = SolleNixMode.LEAGUE_SPEED;
            initializeMode.Invoke(gm, null);
            // LEAGUE_SPEED binds all three routines to methods whose names end in _SPEED, the
            // plain speed mode's routines.
            foreach (string field in new[] { "m_Delegate_START", "m_Delegate_FIXEDUPDATE", "m_Delegate_UPDATE" })
            {
                System.Delegate bound = (System.Delegate)typeof(ZpGameMaster).GetField(field, Private).GetValue(gm);
                Assert.EndsWith("_SPEED", bound.Method.Name);
            }

            // A mode with no routines cannot start.
            gm.m_GameMode = SolleNixMode.NONE;
            // Reflection wraps the thrown exception in TargetInvocationException, so the
            // ArgumentException is checked as its inner exception.
            Assert.IsType<System.ArgumentException>(Assert.Throws<TargetInvocationException>(() => initializeMode.Invoke(gm, null)).InnerException);
        }

        [Fact]
        public void RankListPutsFinishersFirstByFinishThenTheOthersByLapAndDistance()
        {
            EngineHost.Reset();
            ZpGameMaster gm = NewGameMaster();

            // A final rank of int.MaxValue sorts after every finisher; ranks 1 and 2 mark the
            // vehicles that finished.
            ZpVehicleBase onLap2Behind = Vehicle(int.MaxValue, 2, 900f);
            ZpVehicleBase onLap2Ahead = Vehicle(int.MaxValue, 2, 1100f);
            ZpVehicleBase finishedSecond = Vehicle(2, 3, 0f);
            ZpVehicleBase onLap3 = Vehicle(int.MaxValue, 3, 50f);
            ZpVehicleBase finishedFirst = Vehicle(1, 3, 0f);
            gm.m_dicVehicles = new Dictionary<int, ZpVehicleBase>();
            ZpVehicleBase[] entered = { onLap2Behind, onLap2Ahead, finishedSecond, onLap3, finishedFirst };
            for (int slot = 0; slot < entered.Length; ++slot)
                gm.m_dicVehicles.Add(slot, entered[slot]);

            // Before the race runs the list keeps the slot order.
            ArrayList ranks;
            gm.TakeCurrentRankList(out ranks);
            Assert.Same(onLap2Behind, ranks[0]);

            // The state field is private, so ON_GAME is set through reflection.
            typeof(ZpGameMaster).GetField("m_eState", Private).SetValue(gm, ZpGameMaster.GameState.ON_GAME);
            gm.TakeCurrentRankList(out ranks);
            // Finished ranks 1 and 2 come first. Of the rest, lap 3 beats lap 2, and on lap 2
            // distance 1100 beats 900.
            Assert.Equal(new object[] { finishedFirst, finishedSecond, onLap3, onLap2Ahead, onLap2Behind }, ranks.ToArray());
        }

        // The race scene's master, awake with a player manager but not started (no frame runs).
        static ZpGameMaster NewGameMaster()
        {
            // AddComponent on an active GameObject runs Awake at once, so the player manager is
            // awake before the master's Awake runs.
            new GameObject("PlayerManager").AddComponent<ZpPlayerManager>();
            return new GameObject("GameMaster").AddComponent<ZpGameMaster>();
        }

        // A vehicle that never wakes: only its race position is set.
        static ZpVehicleBase Vehicle(int finalRank, int lap, float distance)
        {
            GameObject go = new GameObject("Vehicle");
            // Deactivated before AddComponent so Unity does not call the controller's Awake.
            go.SetActive(false);
            // The remote controller supplies a concrete ZpVehicleBase.
            ZpVehicleBase vehicle = go.AddComponent<ZpVehicleRemoteController>();
            vehicle.m_FinalRank = finalRank;
            vehicle.m_CurrentLap = lap;
            vehicle.m_CurrentDistance = distance;
            return vehicle;
        }

        [Fact]
        public void ClearingAStageKeepsItsStarsAndLetsTheMapOpenTheNextStage()
        {
            EngineHost.Reset();
            ZpCareerManager career = ZpSingleton<ZpCareerManager>.instance;

            // Stage 101 asks for rank 3, 2 and 1; stage 102 for 1 and 3 item uses.
            CareerStageInfo stage101, stage102;
            Assert.True(career.GetCareerInfo.TryGetCareerInfo(101, out stage101));
            Assert.True(career.GetCareerInfo.TryGetCareerInfo(102, out stage102));
            // The table conditions are replaced, so each stage's completed list has one entry per
            // value added here.
            stage101.conditionList.Clear();
            stage101.getConditionFromType(ConditionType.RANK).conditionValue.AddRange(new[] { 3, 2, 1 });
            stage102.conditionList.Clear();
            stage102.getConditionFromType(ConditionType.ITEM_USE_COUNT).conditionValue.AddRange(new[] { 1, 3 });

            // The server's stage list (or the first stage) opens the map.
            career.AddNewOpenStage(career.GetCreateStageInfo(101));
            // Opening the first stage makes it the last opened stage and the stage the map may
            // move to.
            Assert.Equal(101, career.LastOpenEpisodStage);
            Assert.Equal(101, career.GetEnableMoveOpenNextEpisodStage(false));

            // The race on stage 101 ends second.
            career.StartCareerModeGame(101);
            career.ResetCareerCondition();
            // Finishing second meets the rank-3 and rank-2 values but not the rank-1 value.
            career.UpdateConditionData(ConditionType.RANK, 2, true);
            Assert.Equal(new[] { true, true, false }, career.GetCurrentCareerResultCompletedList(false));
            // Storing the result records rank 2 for stage 101 and allows stage 102 to open.
            career.UpdateCareerResult(75f);

            Assert.Equal(2, career.GetCareerStageMyRank(101));
            Assert.True(career.IsPrevPlayedCareerModeGame());
            Assert.True(career.IsPossibleOpenNewStage());
            Assert.Equal(102, career.GetEnableMoveOpenNextEpisodStage(false));

            // The map opens it, the last opened once the token has walked there; a replay that
            // clears less keeps the stars already won.
            career.AddNewOpenStage(career.GetCreateStageInfo(102));
            // AddNewOpenStage alone leaves the last opened stage at 101.
            Assert.Equal(101, career.LastOpenEpisodStage);
            career.LastOpenEpisodStage = 102;
            career.StartCareerModeGame(101);
            career.ResetCareerCondition();
            // Rank 4 meets none of 3, 2 or 1, so the stored rank stays 2 and no new stage becomes
            // openable.
            career.UpdateConditionData(ConditionType.RANK, 4, true);
            career.UpdateCareerResult(80f);
            Assert.Equal(2, career.GetCareerStageMyRank(101));
            Assert.False(career.IsPossibleOpenNewStage());

            // One item use clears stage 102's first value; a retired race clears nothing.
            career.StartCareerModeGame(102);
            career.ResetCareerCondition();
            // One call counts one item use, which meets the value 1 but not 3.
            career.UpdateConditionData(ConditionType.ITEM_USE_COUNT);
            Assert.Equal(new[] { true, false }, career.GetCurrentCareerResultCompletedList(false));
            // Failing every condition marks the race retired and clears the whole completed list.
            career.SetFailedAllCondition();
            Assert.True(career.IsRetired());
            Assert.DoesNotContain(true, career.GetCurrentCareerResultCompletedList(false));
        }
    }
}
