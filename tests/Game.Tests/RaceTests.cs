using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The race (ZpGameMaster and the race's prefabs in player/Scenes.Race.cs).
    public class RaceTests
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
