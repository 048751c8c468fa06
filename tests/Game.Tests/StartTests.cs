using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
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

        [Fact]
        public void OnlineStartLogsInAsAGuestToTheServerStandInAndReachesTheMainMenuLobby()
        {
            // The server stand-in in-process on a free port, named by a copy of its patch files.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string patch = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(EngineHost.ResourcesPath, "..", "..", "stubs", "GameServer", "Patch");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(patch, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.WriteAllText(copy, File.ReadAllText(file).Replace("\"port\": 9000", "\"port\": " + port));
            }
            GameServer.Server server = new GameServer.Server(port);
            server.Start();
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(log));
            Queue<string> lines = new Queue<string>(new[] { "AgreementLeft OnClick", "AgreementRight OnClick", "GuestLogin OnClick", "ZpMessageBox Press_Comfirm", "Press OnClick" });
            try
            {
                EngineHost.Reset();
                Player.Start(false);
                ZpAssetManager assetM = UnityEngine.Object.FindObjectOfType<ZpAssetManager>();
                string[] urls = (string[])typeof(ZpAssetManager).GetField("m_ArrayAssetURL", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(assetM);
                urls[(int)assetM.m_AssetURL] = new Uri(patch + Path.DirectorySeparatorChar).AbsoluteUri;

                // What a person types; the frames keep a pace at which the server's replies come in.
                for (int frame = 0; frame < 3000 && !IsInLobby(); frame++)
                {
                    if (lines.Count > 0 && Player.Send(lines.Peek()))
                    {
                        lines.Dequeue();
                    }
                    EngineHost.Frame();
                    Thread.Sleep(2);
                }
            }
            finally
            {
                Console.SetOut(console);
                server.Stop();
                Directory.Delete(patch, true);
            }

            Assert.Empty(lines);
            Assert.True(IsInLobby());
            Assert.True(ZpGlobals.UsingNetwork);
            Assert.Contains(C2SPacketEnum.CMD_PacketCSRqLoginKakaoGuest + " -> ", log.ToString());
        }

        private static bool IsInLobby()
        {
            return ZpGlobals.SceneM != null && ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsInLobby();
        }
    }
}
