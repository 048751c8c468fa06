using System;
using System.Linq;
using AldaRo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game mode select and the waiting room, from the start (the lobby's tutorial first).
    public partial class StartTests
    {
        // The multiplayer modes through the channel select (the normal channel: the premium check
        // taken off), then an item race with friends or with anyone.
        internal static readonly string[] ItemWithFriends = { "m_objMPlayBtn OnClick", "Premium OnClick", "DefaultJoin OnClick", "Personal_WithFriend OnClick" };
        internal static readonly string[] TimeAttack = { "m_objSPlayBtn OnClick", "TimeAttack OnClick" };

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AModeChosenThroughTheChannelSelectOpensTheWaitingRoomWithItsSlots(bool offline)
        {
            using (Start start = EnterRoom(offline, ItemWithFriends))
            {
                ZpWaitingRoom_PlayerSlotManager slots = ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager;
                Assert.Equal(SolleNixMode.ITEM, ZpGlobals.SceneM.WaitingRoom.GameMode);
                Assert.Equal(offline ? "Player" : "Racer", slots.SelfSlot.LabelName.text);
                // Offline the room's other slots hold the AI players of the AI table.
                string[] others = slots.OtherSlot.Where(slot => slot.gameObject.activeSelf).Select(slot => slot.LabelName.text).ToArray();
                Assert.Equal(offline ? new[] { "Ace", "Bolt", "Comet" } : new string[0], others);
                Assert.Equal(!offline, start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqCreateGameRoom + " -> "));
            }
        }

        // The host turns the track list to the next track (a tap on a row changes nothing), sends
        // a chat line whose listed word shows as stars, buys the random consumable, and leaves: the
        // first leave goes on to the career map for a player who has the career tutorial ahead
        // (offline, where no server tells it), and online the lobby keeps the data's player, who
        // has done it.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheHostChoosesATrackChatsFilteredBuysAConsumableAndLeaves(bool offline)
        {
            using (Start start = EnterRoom(offline, ItemWithFriends))
            {
                ZpWaitingRoom room = ZpGlobals.SceneM.WaitingRoom;
                int track = offline ? 80500001 : 80400001;
                start.Drive(new[] { "TrackRight OnClick" }, () => ZpGlobals.PlayerM.GetRoomData().m_TrackID == track, 300);
                // A tap on the first track's row leaves its check box off and the track as centred.
                ZpWaitingRoom_GridTrackListItem row = GameObject.Find("m_checkBox").transform.parent.GetComponent<ZpWaitingRoom_GridTrackListItem>();
                Assert.False(row.IsSelect);
                start.Drive(new[] { "m_checkBox OnClick" }, () => start.Log.Contains("> m_checkBox OnClick"), 300);
                Assert.False(row.m_checkBox.isChecked);
                Assert.Equal(track, ZpGlobals.PlayerM.GetRoomData().m_TrackID);
                start.Drive(new[] { "ZpChattingSystem SetMacroText you idiot", "m_BtnSendMessage OnClick" }, () => room.PlayerSlotManager.SelfSlot.textballoon_.txt_label_.text == "you *****", 300);
                // The consumable: its dialog draws one of the table's consumables for the price of
                // the first buy (the task bar's silver counts down to it), shows the next buy's
                // price, and its OK button closes it.
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                ZpCSVMagicItemPriceInfo prices = ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo;
                start.Drive(new[] { "MagicItem OnClick" }, () => room.LeftMenuUI.m_ConsumableShop.MagicItemDialog != null && ZpGlobals.PlayerM.MagicItemCount == 1, 300);
                ZpWaitingRoom_ConsumableShoe_MagicItemDialog dialog = room.LeftMenuUI.m_ConsumableShop.MagicItemDialog;
                tagMagicItemPriceInfo first, next;
                Assert.True(prices.TryGetValue(0, out first));
                Assert.True(prices.TryGetValue(1, out next));
                start.Drive(new string[0], dialog.IsClosePossible, 300);
                Assert.Equal(ZpUIHelper.GetValueToCommaNumber(next.Price), dialog.MagicItemPrice.text);
                Assert.Equal(silver - first.Price, ZpGlobals.PlayerM.GameMoneyGold);
                start.Drive(new string[0], () => ZpTaskBar.TaskBar().LabelSilver.text == ZpUIHelper.GetValueToCommaNumber(silver - first.Price), 300);
                Assert.Contains(ZpGlobals.PlayerM.GetConsumeRandomIDFirst(), ZpGlobals.s_ScriptItemDB.GetConsumeItemList());
                start.Drive(new[] { "m_UseItemBtn OnClick" }, () => room.LeftMenuUI.m_ConsumableShop.MagicItemDialog == null, 300);
                foreach (C2SPacketEnum request in new[] { C2SPacketEnum.CMD_PacketCSRqChangeTrack, C2SPacketEnum.CMD_PacketCSRqRoomChatMessage, C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha })
                {
                    Assert.Equal(!offline, start.Log.Contains(request + " -> "));
                }

                // The first leave after the lobby's tutorials: offline the lobby gives the career
                // tutorial its turn on the career map; online it shows the tutorials' completion
                // message, and the player stays in the lobby once it is closed.
                if (offline)
                {
                    start.Drive(new[] { "btn_golobby_ OnClick" }, () => ZpGlobals.SceneM.CareerMode != null && ZpGlobals.TutorialSystem.IsProgressingTutorialInMainMenu(), 1500);
                }
                else
                {
                    start.Drive(new[] { "btn_golobby_ OnClick" }, () => IsInLobby() && GameObject.Find("prefabMessageBoxTutorial(Clone)") != null, 1500);
                    start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => GameObject.Find("prefabMessageBoxTutorial(Clone)") == null, 300);
                    for (int frame = 0; frame < 150; frame++)
                    {
                        EngineHost.Frame();
                    }
                    Assert.True(IsInLobby() && Application.loadedLevelName == "030_MainMenuScene" && !ZpGlobals.TutorialSystem.IsProgressingTutorialInMainMenu());
                }
                Assert.Equal(!offline, start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqLeaveGameRoom + " -> "));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The chat's macros, its panel opened: a default macro's button fills the input, which
        // sends it to the chat's lines; the add button's pop-up sets the player's own macro, which
        // its close keeps (listed first, saved for the next room's chat) and its delete removes;
        // once the lines fill the chat's page, its scroll buttons turn it.
        [Fact]
        public void TheChatsMacrosFillTheChatAndASetMacroIsKept()
        {
            using (Start start = EnterRoom(false, ItemWithFriends))
            {
                LobbyTests.ReadManual(start, eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM);
                LobbyTests.ClearManuals();
                ZpTextArea lines = UnityEngine.Object.FindObjectOfType<ZpChatting_TextAreaManager>().text_Area_;
                Func<ZpChatting_MacroSetting> setting = () => UnityEngine.Object.FindObjectOfType<ZpChatting_MacroSetting>();
                Func<string> firstMacro = () => UnityEngine.Object.FindObjectsOfType(typeof(ZpChatting_MacroGridButton)).Cast<ZpChatting_MacroGridButton>().First(button => button.gameObject.activeInHierarchy).txt_btn_desc.text;
                string luck = ZpGlobalText.Instance.GetString("MacroTextDefault1");
                start.Drive(new[] { "show_btn_collider_ OnClick", "prefabGridChattingMacroButton#2 OnClick", "m_BtnSendMessage OnClick" }, () => lines.mTotalLines == 1, 300);
                Assert.Equal("[00FF00]Racer : " + luck + "[-]", lines.textLabel.text);
                start.Drive(new[] { "txt_add_macro OnClick" }, () => setting() != null && setting().IsClosePossible(), 300);
                start.Drive(new[] { "input_ OnInput Go team", "MacroSettingCloseBtn OnClick" }, () => setting() == null && firstMacro() == "Go team", 300);
                start.Drive(new[] { "prefabGridChattingMacroButton OnClick", "m_BtnSendMessage OnClick", "prefabGridChattingMacroButton#3 OnClick", "m_BtnSendMessage OnClick", "prefabGridChattingMacroButton#4 OnClick", "m_BtnSendMessage OnClick" },
                    () => lines.mTotalLines == 4, 600, 15);
                // Three lines to the page: the first three show, down turns to the last three.
                Assert.StartsWith("[00FF00]Racer : " + luck + "[-]\n[00FF00]Racer : Go team[-]", lines.textLabel.text);
                start.Drive(new[] { "ScrollDownBtn OnClick" }, () => lines.textLabel.text.StartsWith("[00FF00]Racer : Go team[-]") && lines.textLabel.text.EndsWith(ZpGlobalText.Instance.GetString("MacroTextDefault2") + "[-]"), 300);
                start.Drive(new[] { "ScrollUpBtn OnClick" }, () => lines.textLabel.text.StartsWith("[00FF00]Racer : " + luck), 300);
                // The next room's chat lists the macro saved; its delete, and the close, remove it.
                ZpGlobals.GlobalGUI.DeactiveChatting();
                ZpGlobals.GlobalGUI.ActiveChatting();
                start.Drive(new string[0], () => UnityEngine.Object.FindObjectsOfType(typeof(ZpChattingSystem)).Length == 1 && firstMacro() == "Go team", 300);
                start.Drive(new[] { "txt_add_macro OnClick", "DeleteBtn OnClick", "MacroSettingCloseBtn OnClick" }, () => setting() == null && firstMacro() == ZpGlobalText.Instance.GetString("MacroTextDefault0"), 600);
                Assert.False(PlayerPrefs.HasKey("CUSTOM_MACRO_0"));
                Assert.DoesNotContain("Exception:", start.Log);
            }
        }

        // A quick join (the normal channel's, or the league's) puts the player in another's room,
        // where the player gets ready, and the room's owner starts the race.
        [Theory]
        [InlineData("DefaultJoin OnClick", "Personal_WithTogether OnClick", SolleNixMode.ITEM)]
        [InlineData("LeagueItemJoin OnClick", "LeagueQuick OnClick", SolleNixMode.LEAGUE_ITEM)]
        public void AGuestOfAQuickJoinedRoomGetsReadyAndTheOwnerStarts(string channel, string quickJoin, SolleNixMode mode)
        {
            using (Start start = EnterRoom(false, new[] { "m_objMPlayBtn OnClick", "Premium OnClick", channel, quickJoin }))
            {
                Assert.Equal(mode, ZpGlobals.SceneM.WaitingRoom.GameMode);
                Assert.Equal("Ann", ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager.OtherSlot[0].LabelName.text);
                Assert.False(ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager.m_ButtonTeamChange.activeInHierarchy);
                start.Drive(new[] { "ReadyButton OnClick" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSNtWaitCountdown + " -> "), 900);
                Assert.Equal("Track01", Application.loadedLevelName);
                Assert.Equal(mode, ZpGameGlobals.m_ScriptGM.GetGameMode());
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqStartGame + " -> ", start.Log);
                // The count shows the start booster, which the in-race tutorial's tooltip tells of.
                ZpGUITutorial_TOOLTIP tooltip = UnityEngine.Object.FindObjectOfType<ZpTutorial_INGAME>().m_ToolTips[(int)ZpTutorial_INGAME.E_Step.SPEED_START];
                start.Drive(new string[0], () => tooltip.m_SpeechBubble.activeSelf, 300);
                Assert.Equal(ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetText("INGAME_" + ZpTutorial_INGAME.E_Step.SPEED_START), tooltip.m_LabelText.text);
            }
        }

        // The host of a friends' room opens the friend list from an empty slot, takes the game
        // friends' tab and invites the first friend, Ann, who accepts and joins the room; the
        // list's close brings the left menu back. Once the host's track change has turned the
        // slots' buttons on, the kick of Ann's slot (yes) takes her out of the room.
        [Fact]
        public void TheHostOfAFriendsRoomInvitesAGameFriendWhoJoinsAndIsKicked()
        {
            using (Start start = EnterRoom(false, ItemWithFriends))
            {
                ZpWaitingRoom room = ZpGlobals.SceneM.WaitingRoom;
                ZpWaitingRoom_PlayerSlot ann = room.PlayerSlotManager.OtherSlot[0];
                // The room's first entry shows its manual (which closes the friend list), read first.
                LobbyTests.ReadManual(start, eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM);
                LobbyTests.ClearManuals();
                OpenGameFriends(start);
                start.Drive(new[] { "m_BtnInvite OnClick", "FriendListCloseBtn OnClick" }, () => ann.gameObject.activeInHierarchy && room.LeftMenuUI.IsShowState(), 600, 45);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSCnInviteFriendInGameRoom + " -> ", start.Log);
                Assert.Equal("Ann", ann.LabelName.text);
                Assert.Equal(0, room.FriendList.GetGameFriendInviteListCount());
                Assert.False(room.FriendList.IsShowState());
                start.Drive(new[] { "TrackRight OnClick", "OtherSlot0 OnClick", "ZpMessageBox Press_Comfirm" }, () => ZpGlobals.PlayerM.GetCountPlayer() == 1 && !ann.gameObject.activeInHierarchy, 900, 45);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqRoomBan + " -> ", start.Log);
                Assert.DoesNotContain("Exception:", start.Log);
            }
        }

        // The host of a friends' room sends an emoticon, which shows on the player's slot, asks for
        // the friend list again, and makes the room public.
        [Fact]
        public void TheHostSendsAnEmoticonRefreshesTheFriendListAndMakesTheRoomPublic()
        {
            using (Start start = EnterRoom(false, ItemWithFriends))
            {
                LobbyTests.ReadManual(start, eTutorial_ManualType.MANUAL_WAITINGROOM_ITEM);
                LobbyTests.ClearManuals();
                ZpWaitingRoom_PlayerSlot self = ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager.SelfSlot;
                start.Drive(new[] { "EmoticonBtn OnClick", "3 OnClick" }, () => self.Emoticon.spriteName == ZpGUIChatRoom.m_ArraySpriteNameWaitroom[3], 300);
                Func<int> friendLists = () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqFriendList + " -> ").Length;
                OpenGameFriends(start);
                int asked = friendLists();
                start.Drive(new[] { "RefreshBtn OnClick" }, () => friendLists() == asked + 1, 600);
                Assert.Equal(KMCreateMode.WITH_FRIEND, ZpGlobals.PlayerM.GetRoomData().m_CreateMode);
                start.Drive(new[] { "m_PublicRoomBtn OnClick" }, () => ZpGlobals.PlayerM.GetRoomData().m_CreateMode == KMCreateMode.WITH_TOGETHER, 300);
                Assert.DoesNotContain("Exception:", start.Log);
            }
        }

        // In the time attack's room, the server's records fill the empty slots: a record's button
        // shows its equipment and its close closes it, and the top ten button lists the records.
        [Fact]
        public void TheTimeAttackRoomShowsARecordsEquipmentAndTheTopTen()
        {
            using (Start start = EnterRoom(false, TimeAttack))
            {
                ZpWaitingRoom_PlayerEmptySlot ann = ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager.OtherSlot_Empty[0];
                start.Drive(new string[0], () => ann.LabelName.text == "Ann", 300);
                Func<ZpWaitingRoom_UserInfo> popup = () => UnityEngine.Object.FindObjectsOfType(typeof(ZpWaitingRoom_UserInfo)).Cast<ZpWaitingRoom_UserInfo>().FirstOrDefault(info => info.m_bPopup);
                start.Drive(new[] { "OtherSlot_TimeAttack_Record OnClick" }, () => popup() != null, 300);
                ZpWaitingRoom_UserInfo info = popup();
                // Ann's body (the record's), not the player's.
                Assert.EndsWith((string)ZpGlobals.s_ScriptItemDB.GetItemDB(20000100, KEY_ITEMDB.s_Icon.ToString()), info.m_EquipItems[(int)ZpLobby_ProfileEquipment.EquipmentType.BODY].m_TextureEquip.mainTexture.name);
                start.Drive(new[] { "m_CloseBtn OnClick" }, () => popup() == null, 300);
                start.Drive(new[] { "m_TimeAttackTop10Btn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpWaitingRoom_TimeAttackRecordRanking_ListItem>() != null, 600);
                Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(ZpWaitingRoom_TimeAttackRecordRanking_ListItem)).Cast<ZpWaitingRoom_TimeAttackRecordRanking_ListItem>(), row => row.m_LabelUserName.text == "Ann" && row.m_LabelRecordTime.text == ZpUtility.RecordTimeToString(95.5f));
                Assert.DoesNotContain("Exception:", start.Log);
            }
        }

        // Start loads the room's track: offline the random track is the fixed one (a speed room's
        // track list marks the tracks with a ranking reward, none offline; a team room's AI players
        // make two teams of two), online the server's start names it once it has told the host,
        // alone in the room, that the room can start.
        [Theory]
        [InlineData(true, null)]
        [InlineData(false, null)]
        [InlineData(true, "Speed_WithTogether OnClick")]
        [InlineData(true, "Team_WithFriend OnClick")]
        [InlineData(false, "Personal_WithFriend OnClick")]
        [InlineData(false, "Speed_WithFriend OnClick")]
        public void StartLoadsTheTrackScene(bool offline, string multiMode)
        {
            string[] mode = multiMode == null ? TimeAttack : ItemWithFriends.Take(3).Concat(new[] { multiMode }).ToArray();
            using (Start start = EnterRoom(offline, mode))
            {
                start.Drive(new[] { "StartButton OnClick" }, () => Application.loadedLevelName.StartsWith("Track"), 600);
                Assert.Equal(offline ? "Track04" : "Track01", Application.loadedLevelName);
                Assert.DoesNotContain("Exception:", start.Log);
                Assert.Equal(!offline, start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqStartGame + " -> "));
            }
        }

        // The start, through the lobby's tutorial and the mode's lines, into the waiting room once
        // its panels are shown.
        internal static Start EnterRoom(bool offline, string[] mode)
        {
            Start start = new Start(offline);
            start.Drive((offline ? new[] { "Press OnClick" } : OnlineLogin).Concat(GachaTutorial), TutorialsDone, 4000);
            start.Drive(mode, () => ZpGlobals.SceneM.WaitingRoom != null && ZpGlobals.SceneM.WaitingRoom.IsShowComplete(), 1200);
            return start;
        }

        // The friend list from an empty slot, on the game friends' tab once its list has come in
        // (Ann's row in place of the social friend Eve's, whose row has an invite button too).
        private static void OpenGameFriends(Start start)
        {
            start.Drive(new[] { "OtherSlot_Empty_InvBtn OnClick", "m_gameFriendsTabBtn OnClick" },
                () => UnityEngine.Object.FindObjectsOfType(typeof(ZpWaitingRoom_FriendListItem)).Cast<ZpWaitingRoom_FriendListItem>().Any(row => row.m_UserName.text == "Ann"), 600);
        }
    }
}
