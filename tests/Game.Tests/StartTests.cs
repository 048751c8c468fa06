using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start (player/): the game's own scenes and scripts, from the logo to the main menu.
    public class StartTests
    {
        [Fact]
        public void OfflineStartGoesThroughTheTitleToTheMainMenuLobby()
        {
            EngineHost.Reset();
            Player.Start(true);

            // What a person types: the title waits for a tap on its press area.
            Queue<string> lines = new Queue<string>(new[] { "Press OnClick" });
            for (int frame = 0; frame < 1200 && !IsInLobby(); frame++)
            {
                if (lines.Count > 0 && Player.Send(lines.Peek()))
                {
                    lines.Dequeue();
                }
                EngineHost.Frame();
            }

            Assert.Empty(lines);
            Assert.Equal("030_MainMenuScene", Application.loadedLevelName);
            Assert.True(IsInLobby());
            Assert.False(ZpGlobals.UsingNetwork);
        }

        private static bool IsInLobby()
        {
            return ZpGlobals.SceneM != null && ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsInLobby();
        }
    }
}
