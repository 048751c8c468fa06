using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game mode select and the waiting room, from the start (the lobby's tutorial first).
    public partial class StartTests
    {
        // The multiplayer modes through the channel select (the normal channel: the premium check
        // taken off), then an item race with friends or with anyone.
        private static readonly string[] ItemWithFriends = { "m_objMPlayBtn OnClick", "Premium OnClick", "DefaultJoin OnClick", "Personal_WithFriend OnClick" };
        private static readonly string[] ItemWithAnyone = { "m_objMPlayBtn OnClick", "Premium OnClick", "DefaultJoin OnClick", "Personal_WithTogether OnClick" };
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

        // The host turns the track list to the next track, sends a chat line whose listed word
        // shows as stars, buys the random consumable, and leaves for the lobby.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheHostChoosesATrackChatsFilteredBuysAConsumableAndLeaves(bool offline)
        {
            using (Start start = EnterRoom(offline, ItemWithFriends))
            {
                ZpWaitingRoom room = ZpGlobals.SceneM.WaitingRoom;
                start.Drive(new[] { "TrackRight OnClick" }, () => ZpGlobals.PlayerM.GetRoomData().m_TrackID == (offline ? 80500001 : 80400001), 300);
                start.Drive(new[] { "ZpChattingSystem SetMacroText you idiot", "m_BtnSendMessage OnClick" }, () => room.PlayerSlotManager.SelfSlot.textballoon_.txt_label_.text == "you *****", 300);
                start.Drive(new[] { "MagicItem OnClick" }, () => room.LeftMenuUI.m_ConsumableShop.MagicItemDialog != null, 300);
                foreach (C2SPacketEnum request in new[] { C2SPacketEnum.CMD_PacketCSRqChangeTrack, C2SPacketEnum.CMD_PacketCSRqRoomChatMessage, C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha })
                {
                    Assert.Equal(!offline, start.Log.Contains(request + " -> "));
                }

                start.Drive(new[] { "btn_golobby_ OnClick" }, IsInLobby, 900);
                Assert.Equal(!offline, start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqLeaveGameRoom + " -> "));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // A quick join puts the player in another's room, where the player gets ready and changes
        // team.
        [Fact]
        public void AGuestOfAQuickJoinedRoomGetsReadyAndChangesTeam()
        {
            using (Start start = EnterRoom(false, ItemWithAnyone))
            {
                ZpWaitingRoom_PlayerSlot self = ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager.SelfSlot;
                Assert.Equal("Ann", ZpGlobals.SceneM.WaitingRoom.PlayerSlotManager.OtherSlot[0].LabelName.text);
                start.Drive(new[] { "ReadyButton OnClick" }, () => self.SpriteSlotState.spriteName == ZpWaitingRoom_PlayerSlot.SlotState.Multi_Slot_Ready_Font.ToString(), 300);
                // The reply ends the request's wait.
                start.Drive(new[] { "ZpWaitingRoom PressButton_TeamChange" }, () => ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Team == BMTeamColor.RED, 300);
                start.Drive(new string[0], () => !ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket(C2SPacketEnum.CMD_PacketCSRqTeamChange), 30);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqReadyGameRoom + " -> ", start.Log);
            }
        }

        // The host of a friends' room opens the friend list from an empty slot, takes the game
        // friends' tab and invites the first friend, whose invite then counts down.
        [Fact]
        public void TheHostOfAFriendsRoomInvitesAGameFriend()
        {
            using (Start start = EnterRoom(false, ItemWithFriends))
            {
                ZpWaitingRoom_FriendList friends = ZpGlobals.SceneM.WaitingRoom.FriendList;
                start.Drive(new[] { "OtherSlot_Empty_InvBtn OnClick", "m_gameFriendsTabBtn OnClick", "m_BtnInvite OnClick" }, () => friends.GetGameFriendInviteListCount() == 1, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSCnInviteFriendInGameRoom + " -> ", start.Log);
            }
        }

        // Start loads the room's track: offline the random track is the fixed one, online the
        // server's start names it.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void StartLoadsTheTrackScene(bool offline)
        {
            using (Start start = EnterRoom(offline, TimeAttack))
            {
                start.Drive(new[] { "StartButton OnClick" }, () => Application.loadedLevelName.StartsWith("Track"), 600);
                Assert.Equal(offline ? "Track04" : "Track01", Application.loadedLevelName);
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
    }
}
