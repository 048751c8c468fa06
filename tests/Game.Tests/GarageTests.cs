using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The garage and the tuning shop, from the lobby of the online start (StartTests.cs).
    public partial class StartTests
    {
        [Fact]
        public void GarageShowsItsTabsAndLeavesForTheLobby()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick" }, () => GridItem(10399000) != null, 300);
                start.Drive(new[] { "m_checkBoxWheelTab OnClick" }, () => GridItem(20600000) != null, 300);
                start.Drive(new[] { "btn_golobby_ OnClick" }, () => IsInLobby() && ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu.IsShowState(), 600);
                AssertNoException(start);
            }
        }

        // A tap in the grid equips the body, then a spoiler; the character tab equips its character.
        [Fact]
        public void GarageEquipsThePartsAndTheCharacterTappedInItsGrid()
        {
            using (Start start = EnterGarage())
            {
                ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY) == 7, 300);
                start.Drive(new[] { "m_checkBoxSpoilerTab OnClick" }, () => GridItem(20300100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.SPOILER) == 8, 300);
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick" }, () => inventory.getSelectOriginalAvatarType == BMAvatarClass.TOTO && inventory.GetOriginalAvatarUID() == 11, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqEquipOneItem + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The online start, through the lobby's tutorial, to the garage showing its grid.
        private static Start EnterGarage()
        {
            Start start = new Start(false);
            try
            {
                start.Drive(OnlineLogin.Concat(GachaTutorial).Concat(new[] { "m_obtGarageBtn OnClick" }), () => IsInGarage() && GridItem(20000000) != null, 5000);
            }
            catch (Exception)
            {
                start.Dispose();
                throw;
            }
            return start;
        }

        private static bool IsInGarage()
        {
            ZpMainMenuScene scene = ZpGlobals.SceneM == null ? null : ZpGlobals.SceneM.MainMenuScene;
            return scene != null && scene.IsInGarage() && scene.MyRoom != null && scene.MyRoom.m_rightMenu.IsShowState();
        }

        // The garage grid's row of an item, or null.
        private static ZpGarage_Grid_Item_Element GridItem(int itemId)
        {
            ZpGarage garage = ZpGlobals.SceneM.MainMenuScene.MyRoom;
            return garage.m_bottomMenu.m_garageMng.m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_Element>().FirstOrDefault(row => row.getValue != null && row.getValue.itemId == itemId);
        }

        private static void AssertNoException(Start start)
        {
            Assert.DoesNotContain("Exception", start.Log);
        }
    }
}
