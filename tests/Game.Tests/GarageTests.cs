using System;
using System.Linq;
using AldaRo;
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
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick" }, () => GridItem(10399000) != null, 300);
                start.Drive(new[] { "m_checkBoxWheelTab OnClick" }, () => GridItem(20600000) != null, 300);
                start.Drive(new[] { "btn_golobby_ OnClick" }, () => IsInLobby() && ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu.IsShowState(), 600);
                AssertNoException(start);
            }
        }

        // A tap in the grid equips the body (the first row's, then the second row's), then a
        // spoiler; the character tab equips its character. The first body is a part of a set
        // (cs_CarPartsSetItem), whose view shows the set's three parts, each marked held; the
        // second is of no set, and its info has no set button.
        [Fact]
        public void GarageEquipsThePartsAndTheCharacterTappedInItsGrid()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => Item(inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY)).itemId == 20000100, 300);
                start.Drive(new[] { "m_btnSetItemInfoPopup OnClick" }, () => Shown<ZpSetItemView>() && UnityEngine.Object.FindObjectOfType<ZpSetItemView>().IsClosePossible(), 300);
                ZpSetItemView set = UnityEngine.Object.FindObjectOfType<ZpSetItemView>();
                Assert.Equal(new[] { 20000100, 20300100, 20600100 }.Select(id => (string)ZpItemDB.Instance.GetItemDB(id, KEY_ITEMDB.s_Name.ToString())), set.m_EquipItems.Where(slot => slot.activeSelf).Select(slot => slot.GetComponentInChildren<UILabel>().text));
                Assert.All(set.CheckingObj, mark => Assert.True(mark.activeSelf));
                start.Drive(new[] { "ItemViewCloseBtn OnClick" }, () => !Shown<ZpSetItemView>(), 300);
                start.Drive(new[] { "CheckBoxItem#2 OnClick" }, () => Item(inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY)).itemId == 20000200, 300);
                Assert.False(ZpGlobals.SceneM.MainMenuScene.MyRoom.m_rightMenu.m_infoVehicle.m_btnSetItemInfoPopup.gameObject.activeSelf);
                start.Drive(new[] { "m_checkBoxSpoilerTab OnClick" }, () => GridItem(20300100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.SPOILER) == 8, 300);
                Job(start, C2SPacketEnum.CMD_PacketCSRqEquipOneItem, new[] { "m_checkBoxCharacterTab OnClick" },
                    () => inventory.getSelectOriginalAvatarType == BMAvatarClass.TOTO && inventory.GetOriginalAvatarUID() == 11);
            }
        }

        // The shown part's upgrade (the spoiler tapped in its grid), confirmed in its box, raises
        // its level when the reply comes, for its level's price (cs_PartsUpgradePrice: 200); the
        // part's info and its grid row show the new level.
        [Fact]
        public void GarageUpgradesTheShownPartsLevel()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                ZpGarage_InfoVehicle info = ZpGlobals.SceneM.MainMenuScene.MyRoom.m_rightMenu.m_infoVehicle;
                start.Drive(new[] { "m_checkBoxSpoilerTab OnClick" }, () => GridItem(20300100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => ZpGlobals.s_ScriptInventoryM.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.SPOILER) == 8, 300);
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqUpgradeItem, new[] { "UpgradeGameMoneyBtn OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => Item(8).upgradeLevel == 2 && info.m_upgradeInfo.IsEndUpgradeEffect && !ZpGlobals.GlobalGUI.m_Collider.enabled);
                Assert.Equal(20300100, Item(8).itemId);
                Assert.Equal(silver - 200, ZpGlobals.PlayerM.GameMoneyGold);
                string level = ZpGlobalText.Instance.GetString("InfoLabelLevel") + 2;
                Assert.Equal(level, info.m_upgradeLevel.text);
                Assert.Equal(level, GridItem(20300100).txt_upgradeLV.text);
            }
        }

        // The shown part is enhanced with the material chosen in the enhance pop-up, which it takes:
        // the material's parts exp (200) covers the next level's need (cs_PartsUpgrade: 200), at
        // the level's gold param (10) a point of exp.
        [Fact]
        public void GarageEnhancesTheShownPartWithTheChosenMaterial()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqItemEnhance, new[] { "m_btnUpgradePopup OnClick", "prefabEnhance_ConsumeItem OnClick", "mEnhanceButton OnClick", "ComfirmButton OnClick" },
                    () => Item(1).upgradeLevel == 2 && Item(7) == null && !ZpGlobals.GlobalGUI.m_Collider.enabled);
                start.Drive(new string[0], () => ZpGlobals.PlayerM.GameMoneyGold == silver - 2000, 60);
            }
        }

        // The wheel at its max level draws its hidden skill (the result shows it), draws it again
        // for stars, then upgrades it with an element. The skill's icon in the preview opens its
        // detail (the skill, c_AffectInfo, and the part that gives it), whose guide lists the
        // parts' skills.
        [Fact]
        public void GarageOpensThePartsHiddenSkillAndUpgradesIt()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage, "m_checkBoxWheelTab OnClick"))
            {
                KMUserItem wheel = Item(12);
                Job(start, C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill, new[] { "CheckBoxItem OnClick", "m_btnSkillGachaFree OnClick" },
                    () => wheel.isOpenSkill && Shown<ZpMessageBoxExpertSkillGacha>());
                start.Drive(new[] { "SkillGachaOKBtn OnClick" }, () => !Shown<ZpMessageBoxExpertSkillGacha>() && !ZpGlobals.GlobalGUI.m_Collider.enabled, 300);
                start.Drive(new[] { "IconController OnClick", "SkillGuideBtn OnClick" }, () => Shown<ZpExpertSkillGuide>() && Shown<ZpContentsExpertSkillGuide>(), 300);
                ZpExpertSkillDetail detail = UnityEngine.Object.FindObjectOfType<ZpExpertSkillDetail>();
                tagAffectInfo skill;
                ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(1, out skill);
                Assert.Equal(skill.Name, detail.LabelSkillName.text);
                Assert.Equal(ZpItemDB.Instance.GetItemDB(20600100, KEY_ITEMDB.s_Name.ToString()), detail.LabelPartsName_S.text);
                Assert.Equal(skill.Name, UnityEngine.Object.FindObjectOfType<ZpContentsExpertSkillGuide>().LabelName.text);
                start.Drive(new[] { "SkillGuideCloseBtn OnClick", "SkillDetailCloseBtn OnClick" }, () => !Shown<ZpExpertSkillDetail>() && !Shown<ZpExpertSkillGuide>(), 300);
                // A draw for stars draws the skill again, shown in the same result.
                start.Drive(new[] { "m_btnSkillGachaCash OnClick" }, () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill + " -> ").Length == 3 && Shown<ZpMessageBoxExpertSkillGacha>(), 600);
                start.Drive(new[] { "SkillGachaOKBtn OnClick" }, () => !Shown<ZpMessageBoxExpertSkillGacha>() && !ZpGlobals.GlobalGUI.m_Collider.enabled, 300);
                Job(start, C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold, new[] { "m_btnSkillUpgradePopup OnClick", "PayGameMoneyBtn OnClick" }, () => wheel.SkillInfo.SkillLevel == 2);
                Assert.Equal(9, Elements(71000001));
            }
        }

        // The character's locked property is unlocked for its mastery level's price (cs_AffectPoint).
        [Fact]
        public void GarageUnlocksTheCharactersProperty()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqUnLockProperty, new[] { "m_checkBoxCharacterTab OnClick", "m_btnSkillUnlock OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => !Item(11).PropertyInfoArray[0].IsLock && ZpGlobals.GlobalGUI.IsExistPopup() && ZpGlobals.PlayerM.GameMoneyGold == silver - 500);
            }
        }

        // The two parts chosen in the sell pop-up (the class-2 bodies: the file's and the gacha
        // tutorial's) are sold for the sum of their prices (cs_SellPrice: 300 each).
        [Fact]
        public void GarageSellsThePartsChosenInTheSellPopup()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqSellItems, new[] { "go_btn_partsItemSell OnClick", "PrefabPartsItemSell_GridItem OnClick", "PrefabPartsItemSell_GridItem#2 OnClick", "m_btnPartsItemSell OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => Item(7) == null && Held(20000100) == 0 && ZpGlobals.PlayerM.GameMoneyGold == silver + 600);
            }
        }

        // The part chosen in the disassemble pop-up (a class-1 kart) is taken apart into the element
        // of its class (cs_Element), as many as its decompose count.
        [Fact]
        public void GarageDisassemblesThePartChosenIntoElements()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                Job(start, C2SPacketEnum.CMD_PacketCSRqDecomposeItem, new[] { "go_btn_disassemble OnClick", "PrefabDisassemble_GridItem OnClick", "m_btnDisassemble OnClick", "ComfirmButton OnClick" },
                    () => Item(13) == null && Elements(71000001) == 11 && Shown<ZpGarage_Disassemble_ResultPopup>());
            }
        }

        // The two karts chosen in the alchemy pop-up, for their prices (cs_Alchemy: 100 each), make
        // the part of the class and type that the table names (a class-2 body); the result's
        // animation hides its skip button and shows its confirm, which closes it, and the pop-up's
        // body list is empty; a second alchemy, paid in stars, makes a part of the two spoilers at
        // their max level.
        [Fact]
        public void GarageMakesANewPartOfTheTwoChosenInTheAlchemyPopupTwice()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold, bodies = Held(20000100);
                Job(start, C2SPacketEnum.CMD_PacketCSRqItemCompose, new[] { "go_btn_PartsAlchemy OnClick", "PrefabPartsAlchemy_GridItem OnClick", "PrefabPartsAlchemy_GridItem#2 OnClick", "m_btnPartsAlchemy OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => Item(13) == null && Item(14) == null && Held(20000100) == bodies + 1 && ZpGlobals.PlayerM.GameMoneyGold == silver - 200 && Shown<ZpGarage_PartsAlchemy_ResultPopup>());
                CloseResult<ZpGarage_PartsAlchemy_ResultPopup>(start);
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(ZpGarage_PartsAlchemy_GridListItem)), row => ((Component)row).gameObject.activeInHierarchy);

                start.Drive(new[] { "prefabPartsAlchemy/m_objTabBtnRoot/m_checkBoxSpoilerTab OnClick", "PrefabPartsAlchemy_GridItem OnClick", "PrefabPartsAlchemy_GridItem#2 OnClick", "m_btnPartsAlchemyStar OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => Item(21) == null && Item(22) == null && Shown<ZpGarage_PartsAlchemy_ResultPopup>(), 600);
                CloseResult<ZpGarage_PartsAlchemy_ResultPopup>(start);
            }
        }

        // The wheel at its max level, equipped by its tap, evolves into the part its evolution tree
        // names, for the tree's price and one of the player's two kits, and stays equipped; the
        // result's confirm closes it, and the garage's grid and info show the evolved wheel.
        [Fact]
        public void GarageEvolvesThePartAtItsMaxLevel()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage, "m_checkBoxWheelTab OnClick"))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqItemEvolution, new[] { "CheckBoxItem OnClick", "mBtn_PartsEvolution OnClick", "prefabPartsEvolution/m_PartsEvolutionController/mBtn_PartsEvolution OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => Item(12).itemId == 20600200 && Shown<PartsEvolution_ResultPopup>() && ZpGlobals.PlayerM.GameMoneyGold == silver - 500);
                Assert.True(Item(12).isEquip);
                Assert.Equal(1, ZpGlobals.s_ScriptInventoryM.GetEvolutionKitsByItemID(73000001).Quantity);
                CloseResult<PartsEvolution_ResultPopup>(start);
                Assert.NotNull(GridItem(20600200));
                Assert.Null(GridItem(20600100));
                Assert.Equal(ZpItemDB.Instance.GetItemDB(20600200, KEY_ITEMDB.s_Name.ToString()), ZpGlobals.SceneM.MainMenuScene.MyRoom.m_rightMenu.m_infoVehicle.m_itemName.text);
            }
        }

        // A result whose animation plays its falling stars and then its confirm button, tapped:
        // the result is gone.
        private static void CloseResult<T>(Start start) where T : ZpPopupDialogBase
        {
            int stars = start.Log.Split("ZpEffectFallingStar::DestroyEffect()").Length;
            start.Drive(new string[0], () => UnityEngine.Object.FindObjectOfType<T>().IsShowState(), 300);
            start.Drive(new[] { "m_btnOK OnClick" }, () => !Shown<T>() && start.Log.Split("ZpEffectFallingStar::DestroyEffect()").Length == stars + 1, 300);
            AssertNoException(start);
        }

        // Elements chosen in the synthesis pop-up make elements of the next class, as many as the
        // count asked (one, of five elements, for 100 silver: cs_ElementCompose); the result's
        // Confirm closes it, and a second compose makes one more.
        [Fact]
        public void GarageComposesElementsIntoTheOneChosenTwice()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                string[] compose = { "PrefabSynthesis_GridItem OnClick", "btnPlusCount OnClick", "btnCompose OnClick", "ComfirmButton OnClick" };
                Job(start, C2SPacketEnum.CMD_PacketCSRqElementCompose, new[] { "m_checkBoxElementTab OnClick", "go_btn_Synthesis OnClick" }.Concat(compose).ToArray(),
                    () => Elements(71000002) == 1 && Shown<ZpGarage_Composs_Element_Result>());
                Assert.Equal("1", UnityEngine.Object.FindObjectOfType<ZpGarage_Composs_Element_Result>().tex_item_cnt.text);
                start.Drive(new[] { "ComposeResultOKBtn OnClick" }.Concat(compose).Concat(new[] { "ComposeResultOKBtn OnClick" }), () => !Shown<ZpGarage_Composs_Element_Result>() && Elements(71000002) == 2, 900);
                Assert.Equal(0, Elements(71000001));
                Assert.Equal(silver - 200, ZpGlobals.PlayerM.GameMoneyGold);
                Assert.DoesNotContain("Coroutine couldn't be started", start.Log);
                AssertNoException(start);
            }
        }

        // The route pop-up of a part that a recipe makes leads to the recipe tab.
        [Fact]
        public void GarageRoutePopupLeadsToTheRecipeThatMakesThePart()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage, "m_checkBoxWheelTab OnClick"))
            {
                ZpGarage_GarageManager_ItemTypeCategoryTab tabs = ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab;
                start.Drive(new[] { "CheckBoxItem OnClick", "GetRouteBtn OnClick" }, () => Shown<ZpGarage_GetItemRoute>() && UnityEngine.Object.FindObjectOfType<ZpGarage_GetItemRoute>().IsClosePossible(), 300);
                start.Drive(new[] { "m_objBtnSet1 OnClick" }, () => tabs.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE && !Shown<ZpGarage_GetItemRoute>(), 300);
                AssertNoException(start);
            }
        }

        // The recipe of the garage's recipe tab makes its part of the ingredients.
        [Fact]
        public void GarageMakesThePartOfTheChosenRecipe()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int wheels = Held(20600100);
                Job(start, C2SPacketEnum.CMD_PacketCSRqMakeProduct, new[] { "m_checkBoxRecipeTab OnClick", "m_checkBtn OnClick", "m_btnMakingGameMoney OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => Held(20600100) == wheels + 1 && ZpGlobals.s_ScriptInventoryM.GetRecipeList().Count == 0 && Shown<ZpMessageBoxWithSlot>());
            }
        }

        // The tuning shop lists the shop's paints; the chosen one is bought for the equipped body,
        // for its shop price (200).
        [Fact]
        public void TuningShopBuysTheChosenPaint()
        {
            using (Start start = Enter("TuningShopBtn OnClick", IsInTuningShop))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqBuyPaint, new[] { "ItemElementPare0 OnClick", "ButtonBuy OnClick", "ComfirmButton OnClick" },
                    () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqBuyPaint + " -> ") && Shown<ZpMessageBoxWithSlot>() && ZpGlobals.PlayerM.GameMoneyGold == silver - 200);
            }
        }

        // The recipe of the tuning shop's making tab makes its part of the ingredients; the recipe
        // used up, its info's button makes no more, and the ingredient tab lists what is left.
        [Fact]
        public void TuningShopMakesThePartOfTheChosenRecipe()
        {
            using (Start start = Enter("TuningShopBtn OnClick", IsInTuningShop))
            {
                int wheels = Held(20600100);
                Job(start, C2SPacketEnum.CMD_PacketCSRqMakeProduct, new[] { "MakeTabBtn OnClick", "prefabTuningShop_RecipeItem OnClick", "ButtonBuy OnClick", "ComfirmButton OnClick" },
                    () => Held(20600100) == wheels + 1 && Elements(71000001) == 8);
                Assert.False(ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_PaintItemInfo.ButtonBuy.isEnabled);
                start.Drive(new[] { "IngredientTabBtn OnClick" }, () => Shown<ZpTuningShop_Making_Grid_IngredientItem_Element>(), 300);
                Assert.Equal("8", UnityEngine.Object.FindObjectOfType<ZpTuningShop_Making_Grid_IngredientItem_Element>().txt_count.text);
            }
        }

        // The shortcuts between the store, the garage and the tuning shop: each lands on its
        // screen, whose next line goes through (the store's leave clears the screen it darkened).
        [Fact]
        public void ShortcutsLeadBetweenTheStoreTheGarageAndTheTuningShop()
        {
            using (Start start = Enter("StoreBtn OnClick", () => ZpGlobals.SceneM.MainMenuScene.Store != null && ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.IsShowState()))
            {
                ZpMainMenuScene scene = ZpGlobals.SceneM.MainMenuScene;
                start.Drive(new[] { "GoGarageBtn OnClick", "m_checkBoxWheelTab OnClick" }, () => scene.IsInGarage() && GridItem(20600100) != null, 600);
                start.Drive(new[] { "GoTuningShopBtn OnClick", "MakeTabBtn OnClick" }, () => IsInTuningShop() && Shown<ZpTuningShop_Making_Grid_RecipeItem>(), 600);
                start.Drive(new[] { "GoStoreBtn OnClick", "AvatarTabBtn OnClick" }, () => scene.menuState == ZpMainMenuScene.MENU.STORE_VEHICLE && scene.Store.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.AVATAR, 600);
                start.Drive(new[] { "GoTuningShopBtn OnClick", "MakeTabBtn OnClick" }, () => IsInTuningShop() && Shown<ZpTuningShop_Making_Grid_RecipeItem>(), 600);
                start.Drive(new[] { "GoGarageBtn OnClick", "m_checkBoxSpoilerTab OnClick" }, () => scene.IsInGarage() && GridItem(20300100) != null, 600);
                Assert.False(ZpGlobals.GlobalGUI.m_Collider.enabled);
                AssertNoException(start);
            }
        }

        // The online start, through the lobby's tutorial, to the screen that the lobby's button
        // opens, shown (then on the wheel tab, when the lines open it).
        private static Start Enter(string button, Func<bool> shown, params string[] lines)
        {
            Start start = new Start(false);
            try
            {
                start.Drive(OnlineLogin.Concat(GachaTutorial), TutorialsDone, 4000);
                start.Drive(new[] { button }, shown, 1000);
                start.Drive(lines, () => lines.Length == 0 || GridItem(20600100) != null, 300);
            }
            catch (Exception)
            {
                start.Dispose();
                throw;
            }
            return start;
        }

        // A job's lines, until done holds: the server logs the job's request, the client no exception.
        private static void Job(Start start, C2SPacketEnum request, string[] lines, Func<bool> done)
        {
            start.Drive(lines, done, 600);
            Assert.Contains(request + " -> ", start.Log);
            AssertNoException(start);
        }

        private static bool IsInGarage()
        {
            ZpMainMenuScene scene = ZpGlobals.SceneM == null ? null : ZpGlobals.SceneM.MainMenuScene;
            return scene != null && scene.IsInGarage() && scene.MyRoom != null && scene.MyRoom.m_rightMenu.IsShowState() && GridItem(20000000) != null;
        }

        private static bool IsInTuningShop()
        {
            ZpMainMenuScene scene = ZpGlobals.SceneM == null ? null : ZpGlobals.SceneM.MainMenuScene;
            return scene != null && scene.InInTuning() && Shown<ZpTuningShop_PaintItemElement>();
        }

        // The garage grid's row of an item, or null.
        private static ZpGarage_Grid_Item_Element GridItem(int itemId)
        {
            ZpMainMenuScene scene = ZpGlobals.SceneM.MainMenuScene;
            return scene.MyRoom == null ? null : scene.MyRoom.m_bottomMenu.m_garageMng.m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_Element>().FirstOrDefault(row => row.getValue != null && row.getValue.itemId == itemId);
        }

        private static KMUserItem Item(long itemUid)
        {
            KMUserItem item;
            ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(itemUid, out item);
            return item;
        }

        // How many items of the id the inventory holds.
        internal static int Held(int itemId)
        {
            return Enumerable.Range(1, 200).Count(itemUid => Item(itemUid) != null && Item(itemUid).itemId == itemId);
        }

        private static int Elements(int itemId)
        {
            return ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(itemId);
        }

        private static bool Shown<T>() where T : Component
        {
            return UnityEngine.Object.FindObjectOfType<T>() != null;
        }

        private static void AssertNoException(Start start)
        {
            Assert.DoesNotContain("Exception", start.Log);
        }
    }
}
