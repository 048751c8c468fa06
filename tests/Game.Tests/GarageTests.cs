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

        // The shown part's upgrade, confirmed in its box, raises its level when the reply comes.
        [Fact]
        public void GarageUpgradesTheShownPartsLevel()
        {
            using (Start start = EnterGarage())
            {
                ZpGarage_InfoVehicle_UpgradeInfo upgrade = ZpGlobals.SceneM.MainMenuScene.MyRoom.m_rightMenu.m_infoVehicle.m_upgradeInfo;
                start.Drive(new[] { "UpgradeGameMoneyBtn OnClick", "m_SelectItemBtn_2 OnClick" }, () => ItemLevel(1) == 2 && upgrade.IsEndUpgradeEffect && !ZpGlobals.GlobalGUI.m_Collider.enabled, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqUpgradeItem + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The shown part is enhanced with the material chosen in the enhance pop-up, which it takes.
        [Fact]
        public void GarageEnhancesTheShownPartWithTheChosenMaterial()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "m_btnUpgradePopup OnClick", "prefabEnhance_ConsumeItem OnClick", "mEnhanceButton OnClick", "ComfirmButton OnClick" },
                    () => ItemLevel(1) == 2 && ItemLevel(7) == -1 && !ZpGlobals.GlobalGUI.m_Collider.enabled, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqItemEnhance + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The wheel at its max level draws its hidden skill, then upgrades it with an element.
        [Fact]
        public void GarageOpensThePartsHiddenSkillAndUpgradesIt()
        {
            using (Start start = EnterGarage())
            {
                AldaRo.KMUserItem wheel;
                ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(12, out wheel);
                start.Drive(new[] { "m_checkBoxWheelTab OnClick" }, () => GridItem(20600100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick", "m_btnSkillGachaFree OnClick", "ComfirmButton OnClick" }, () => wheel.isOpenSkill && !ZpGlobals.GlobalGUI.m_Collider.enabled, 600);
                start.Drive(new[] { "m_btnSkillUpgradePopup OnClick", "PayGameMoneyBtn OnClick" }, () => wheel.SkillInfo.SkillLevel == 2, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill + " -> ", start.Log);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The character's locked property is unlocked for its price.
        [Fact]
        public void GarageUnlocksTheCharactersProperty()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick", "m_btnSkillUnlock OnClick", "m_SelectItemBtn_2 OnClick" }, () => !IsPropertyLocked(11) && ZpGlobals.GlobalGUI.IsExistPopup(), 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqUnLockProperty + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The part chosen in the sell pop-up is sold for its price.
        [Fact]
        public void GarageSellsThePartChosenInTheSellPopup()
        {
            using (Start start = EnterGarage())
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                start.Drive(new[] { "go_btn_partsItemSell OnClick", "PrefabPartsItemSell_GridItem OnClick", "m_btnPartsItemSell OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => ItemLevel(7) == -1 && ZpGlobals.PlayerM.GameMoneyGold == silver + 300, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqSellItems + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The part chosen in the disassemble pop-up is taken apart into elements.
        [Fact]
        public void GarageDisassemblesThePartChosenIntoElements()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "go_btn_disassemble OnClick", "PrefabDisassemble_GridItem OnClick", "m_btnDisassemble OnClick", "ComfirmButton OnClick" },
                    () => ItemLevel(13) == -1 && ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(71000001) == 22 && UnityEngine.Object.FindObjectOfType<ZpGarage_Disassemble_ResultPopup>() != null, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqDecomposeItem + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The two parts chosen in the alchemy pop-up make a new part.
        [Fact]
        public void GarageMakesANewPartOfTheTwoChosenInTheAlchemyPopup()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "go_btn_PartsAlchemy OnClick", "PrefabPartsAlchemy_GridItem OnClick", "PrefabPartsAlchemy_GridItem#2 OnClick", "m_btnPartsAlchemy OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => ItemLevel(13) == -1 && ItemLevel(14) == -1 && ItemLevel(15) == 1, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqItemCompose + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        private static bool IsPropertyLocked(long itemUid)
        {
            AldaRo.KMUserItem item;
            ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(itemUid, out item);
            return item.PropertyInfoArray[0].IsLock;
        }

        private static int ItemLevel(long itemUid)
        {
            AldaRo.KMUserItem item;
            return ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(itemUid, out item) ? item.upgradeLevel : -1;
        }

        // The tuning shop lists the shop's paints; the chosen one is bought for the equipped body.
        [Fact]
        public void TuningShopBuysTheChosenPaint()
        {
            using (Start start = new Start(false))
            {
                start.Drive(OnlineLogin.Concat(GachaTutorial).Concat(new[] { "TuningShopBtn OnClick", "ItemElementPare0 OnClick", "ButtonBuy OnClick", "ComfirmButton OnClick" }),
                    () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqBuyPaint + " -> ") && UnityEngine.Object.FindObjectOfType<ZpMessageBoxWithSlot>() != null, 5000);
                Assert.True(ZpGlobals.SceneM.MainMenuScene.InInTuning());
                AssertNoException(start);
            }
        }

        // The wheel at its max level evolves into the part its evolution tree names.
        [Fact]
        public void GarageEvolvesThePartAtItsMaxLevel()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "m_checkBoxWheelTab OnClick" }, () => GridItem(20600100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick", "mBtn_PartsEvolution OnClick", "prefabPartsEvolution/m_PartsEvolutionController/mBtn_PartsEvolution OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => ItemId(12) == 20600200 && UnityEngine.Object.FindObjectOfType<PartsEvolution_ResultPopup>() != null, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqItemEvolution + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        private static int ItemId(long itemUid)
        {
            AldaRo.KMUserItem item;
            return ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(itemUid, out item) ? item.itemId : 0;
        }

        // Elements chosen in the synthesis pop-up make an element of the next class.
        [Fact]
        public void GarageComposesElementsIntoTheOneChosen()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "m_checkBoxElementTab OnClick", "go_btn_Synthesis OnClick", "PrefabSynthesis_GridItem OnClick", "btnPlusCount OnClick", "btnCompose OnClick", "ComfirmButton OnClick" },
                    () => ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(71000002) == 1 && ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(71000001) == 5, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqElementCompose + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The route pop-up of a part that a recipe makes leads to the recipe tab.
        [Fact]
        public void GarageRoutePopupLeadsToTheRecipeThatMakesThePart()
        {
            using (Start start = EnterGarage())
            {
                ZpGarage_GarageManager_ItemTypeCategoryTab tabs = ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab;
                start.Drive(new[] { "m_checkBoxWheelTab OnClick" }, () => GridItem(20600100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick", "GetRouteBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpGarage_GetItemRoute>() != null && UnityEngine.Object.FindObjectOfType<ZpGarage_GetItemRoute>().IsClosePossible(), 300);
                start.Drive(new[] { "m_objBtnSet1 OnClick" },
                    () => tabs.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE && UnityEngine.Object.FindObjectOfType<ZpGarage_GetItemRoute>() == null, 300);
                AssertNoException(start);
            }
        }

        // The recipe of the garage's recipe tab makes its part of the ingredients.
        [Fact]
        public void GarageMakesThePartOfTheChosenRecipe()
        {
            using (Start start = EnterGarage())
            {
                start.Drive(new[] { "m_checkBoxRecipeTab OnClick", "m_checkBtn OnClick", "m_btnMakingGameMoney OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => ItemLevel(17) == 1 && ZpGlobals.s_ScriptInventoryM.GetRecipeList().Count == 0 && UnityEngine.Object.FindObjectOfType<ZpMessageBoxWithSlot>() != null, 600);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqMakeProduct + " -> ", start.Log);
                AssertNoException(start);
            }
        }

        // The recipe of the tuning shop's making tab makes its part of the ingredients.
        [Fact]
        public void TuningShopMakesThePartOfTheChosenRecipe()
        {
            using (Start start = new Start(false))
            {
                start.Drive(OnlineLogin.Concat(GachaTutorial).Concat(new[] { "TuningShopBtn OnClick", "MakeTabBtn OnClick", "prefabTuningShop_RecipeItem OnClick", "ButtonBuy OnClick", "ComfirmButton OnClick" }),
                    () => ItemLevel(17) == 1 && ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(71000001) == 8, 5000);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqMakeProduct + " -> ", start.Log);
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
