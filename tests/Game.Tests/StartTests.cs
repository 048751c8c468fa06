using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start (player/): the game's own scenes and scripts, from the logo to the main menu.
    public partial class StartTests
    {
        // What a person types online: the agreements, a guest login, Yes on its warning, the title.
        internal static readonly string[] OnlineLogin = { "AgreementLeft OnClick", "AgreementRight OnClick", "GuestLogin OnClick", "ZpMessageBox Press_Comfirm", "Press OnClick" };
        // The gacha-store tutorial's taps: its touch prompt, the highlighted item gacha button, the
        // highlighted body gacha card that draws, the touch prompt under the drawn part, and the
        // close of the store that the tutorial leaves open.
        internal static readonly string[] GachaTutorial = { "Touch OnClick", "m_objItemGachaBtn(Clone) OnClick", "PrefabContentsItemGacha_GridItem(Clone) OnClick", "Touch OnClick", "InappStoreCloseBtn OnClick" };
        // The lobby's pop-up queue as a person closes it in a new run (README): the recommended
        // items, the attendance, the day's invite offer, the friends' ranking's manual (two pages,
        // a person's second apart: Drive's pace 30) and the friends' ranking.
        internal static readonly string[] Queue = { "RecommendCloseBtn OnClick", "CloseBtn OnClick", "InviteCloseBtn OnClick", "ManualTouch OnClick", "ManualTouch OnClick", "CloseBtn OnClick" };

        [Fact]
        public void OfflineStartGoesThroughTheTitleToTheMainMenuLobby()
        {
            using (Start start = new Start(true))
            {
                start.Drive(new[] { "Press OnClick" }, IsInLobby, 1200);

                Assert.Equal("030_MainMenuScene", Application.loadedLevelName);
                Assert.False(ZpGlobals.UsingNetwork);
                // The engine's log reaches the game's log history.
                ZpLog.FilterLevel();
                Assert.Contains(ZpLog.GetLogList(0, ZpLog.GetLogCount), message => message.Message == "=== ZpSceneManager::ChangeScene => LOAD_MAIN");
            }
        }

        [Fact]
        public void OnlineStartLogsInAsAGuestToTheServerStandInAndReachesTheMainMenuLobby()
        {
            using (Start start = new Start(false))
            {
                start.Drive(OnlineLogin, IsInLobby, 3000);

                Assert.True(ZpGlobals.UsingNetwork);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqLoginKakaoGuest + " -> ", start.Log);
            }
        }

        // The lobby shows its menus and the task bar's counters, the main menu's tutorials run to
        // their end (online the server logs each completion, offline they complete on the spot),
        // and the garage button leaves the lobby, closing its pop-ups.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LobbyRunsTheGachaStoreTutorialToItsEndAndItsGarageButtonLeavesIt(bool offline)
        {
            using (Start start = new Start(offline))
            {
                start.Drive((offline ? new[] { "Press OnClick" } : OnlineLogin).Concat(GachaTutorial), TutorialsDone, 4000);

                ZpLobby lobby = ZpGlobals.SceneM.MainMenuScene.Lobby;
                Assert.True(lobby.m_rightMenu.IsShowState() && lobby.m_bottomMenu.IsShowState() && lobby.m_leftMenu.IsShowState());
                Assert.Equal(ZpUIHelper.GetValueToCommaNumber(ZpGlobals.PlayerM.GameMoneyGold), ZpTaskBar.TaskBar().LabelSilver.text);
                Assert.Equal(offline ? 0 : 4, start.Log.Split(C2SPacketEnum.CMD_PacketCSRqCompleteTutorial + " -> ").Length - 1);

                // The menu switch closes the open pop-ups, each when its tween ends.
                ZpPopupDialogBase[] popups =
                {
                    ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, "message", "title").GetComponent<ZpPopupDialogBase>(),
                    ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, "question", "title").GetComponent<ZpPopupDialogBase>(),
                };
                start.Drive(new string[0], () => popups.All(popup => popup.IsClosePossible()), 60);
                start.Drive(new[] { "m_obtGarageBtn OnClick" }, () => !lobby.gameObject.activeSelf, 300);
                Assert.Equal(ZpMainMenuScene.MENU.MYROOM, ZpGlobals.SceneM.MainMenuScene.menuState);
                Assert.False(ZpGlobals.GlobalGUI.IsExistPopup());
                foreach (string script in new[] { "ZpLobby", "ZpTaskBar", "ZpTutorial", "ZpGUITutorial", "ZpFactory", "ZpGlobalGUI" })
                {
                    Assert.DoesNotContain(" at " + script, start.Log);
                }
            }
        }

        // The price that a label shows.
        internal static int Price(UILabel label)
        {
            return int.Parse(label.text, System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static bool IsInLobby()
        {
            return ZpGlobals.SceneM != null && ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.IsInLobby();
        }

        internal static bool TutorialsDone()
        {
            return IsInLobby() && ZpGlobals.TutorialSystem != null && ZpGlobals.PlayerM.IsCompleteTutorialInMainMenu
                && !ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.PLAY_TUTORIAL) && !ZpGlobals.TutorialSystem.IsProgressingTutorialInMainMenu();
        }

        // The start with its log captured; online, with the server stand-in in-process on a free
        // port, named by a copy of its patch files, its player data laid over by the data files named.
        internal sealed class Start : IDisposable
        {
            private readonly TextWriter m_console = Console.Out;
            private readonly StringWriter m_log = new StringWriter();
            // The log's writer for every thread: it writes under its own lock, which the reads take.
            private readonly TextWriter m_synchronized;
            private readonly GameServer.Server m_server;
            private readonly string m_patch;
            private readonly bool m_offline;

            public Start(bool offline, params string[] overlays)
            {
                m_offline = offline;
                m_synchronized = TextWriter.Synchronized(m_log);
                Console.SetOut(m_synchronized);
                EngineHost.Reset();
                // The channel select's premium check is on, as in a new run (a static of its own).
                typeof(ZpChannelSelect).GetField("IsPremium", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
                // The league dialog's lists and request lock, kept in statics, are as in a new run.
                ZpLeagueDialog.SetClearDicLeagueHUNDRED();
                ZpLeagueDialog.IsNetLock = false;
                // The constants are read again at the first race, and the player prefs hold only
                // what was saved, as in a new run.
                ZpConst.IS_INIT = false;
                typeof(ZpPlayerPrefs).GetField("m_Values", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                // The help manuals are not yet seen, as a new player has them (kept in the process's
                // player prefs, whatever an earlier test read).
                LobbyTests.ClearManuals();
                // The day's invite offer is not yet seen either, as in a new run.
                PlayerPrefs.DeleteKey(PropertyString._INDUCE_FRIEND_INVITE_DAY_);
                // The in-race tutorial's steps are not yet done either (kept in the device's prefs).
                PlayerPrefs.DeleteKey("COMPLETE_INGAME");
                foreach (ZpTutorial_INGAME.E_Step step in Enum.GetValues(typeof(ZpTutorial_INGAME.E_Step)))
                {
                    PlayerPrefs.DeleteKey("_" + step + "_");
                }
                if (offline)
                {
                    Player.Start(true);
                    return;
                }
                // A port free both for the server's TCP and for its relay's UDP.
                int port;
                while (true)
                {
                    using (UdpClient relay = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                    {
                        port = ((IPEndPoint)relay.Client.LocalEndPoint).Port;
                        TcpListener probe = new TcpListener(IPAddress.Loopback, port);
                        try
                        {
                            probe.Start();
                            probe.Stop();
                            break;
                        }
                        catch (SocketException)
                        {
                        }
                    }
                }
                m_patch = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));
                string source = Path.Combine(EngineHost.ResourcesPath, "..", "..", "stubs", "GameServer", "Patch");
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(m_patch, Path.GetRelativePath(source, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.WriteAllText(copy, Regex.Replace(File.ReadAllText(file), "\"port\": *\\d+", "\"port\": " + port));
                }
                m_server = new GameServer.Server(port, overlays);
                m_server.Start();
                Player.Start(false);
                ZpAssetManager assetM = UnityEngine.Object.FindObjectOfType<ZpAssetManager>();
                string[] urls = (string[])typeof(ZpAssetManager).GetField("m_ArrayAssetURL", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(assetM);
                urls[(int)assetM.m_AssetURL] = new Uri(m_patch + Path.DirectorySeparatorChar).AbsoluteUri;
            }

            public string Log
            {
                get
                {
                    lock (m_synchronized)
                    {
                        return m_log.ToString();
                    }
                }
            }

            // Sends the lines as a person types them, each once it can be tapped and at least pace
            // frames after the one before, and runs frames until done holds; online the frames
            // keep a pace at which the server's replies come in.
            public void Drive(IEnumerable<string> lines, Func<bool> done, int frames, int pace = 0)
            {
                Queue<string> queue = new Queue<string>(lines);
                int wait = 0;
                for (int frame = 0; frame < frames && !(queue.Count == 0 && done()); frame++)
                {
                    if (queue.Count > 0 && --wait < 0 && Player.Send(queue.Peek()))
                    {
                        queue.Dequeue();
                        wait = pace;
                    }
                    EngineHost.Frame();
                    if (!m_offline)
                    {
                        Thread.Sleep(2);
                    }
                }
                Assert.Empty(queue);
                Assert.True(done());
            }

            public void Dispose()
            {
                Console.SetOut(m_console);
                if (m_server != null)
                {
                    m_server.Stop();
                    Directory.Delete(m_patch, true);
                }
            }
        }
    }
}
