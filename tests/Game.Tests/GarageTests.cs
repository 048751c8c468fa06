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
        // The README's lines: the queue's and the garage's, each manual's two touches sent as soon
        // as the start takes them (as lines typed a second apart are, after a line that waited):
        // each page takes its touch once its tips have shown, so both manuals are read to their
        // end and the garage's tabs answer. Tabs only looked at (the character tab shows TOTO,
        // whom the player wears) change no equipment: the garage is left with no equip request.
        [Fact]
        public void GarageShowsItsTabsAndLeavesForTheLobby()
        {
            using (Start start = new Start(false))
            {
                start.Drive(OnlineLogin.Concat(GachaTutorial), TutorialsDone, 4000);
                start.Drive(Queue.Concat(new[] { "m_obtGarageBtn OnClick", "ManualTouch OnClick", "ManualTouch OnClick" }),
                    () => IsInGarage() && ZpGlobals.TutorialSystem.IsClearManual(eTutorial_ManualType.MANUAL_GARAGE.ToString()) && !ZpGlobals.TutorialSystem.IsProgressingTutorialManual(), 3000);
                Assert.True(ZpGlobals.TutorialSystem.IsClearManual(eTutorial_ManualType.MANUAL_LOBBY_RANKING.ToString()));
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick" }, () => GridItem(10399000) != null, 300);
                start.Drive(new[] { "m_checkBoxWheelTab OnClick" }, () => GridItem(20600000) != null, 300);
                start.Drive(new[] { "btn_golobby_ OnClick" }, () => IsInLobby() && ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu.IsShowState(), 600);
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqEquipOneItem + " -> ", start.Log);
                Assert.Equal(BMAvatarClass.TOTO, ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType);
                Assert.Equal(11, ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarUID());
                AssertNoException(start);
            }
        }

        // Offline the garage is left after its character tab as after its other tabs.
        [Fact]
        public void OfflineGarageIsLeftAfterItsCharacterTab()
        {
            using (Start start = new Start(true))
            {
                start.Drive(new[] { "Press OnClick" }.Concat(GachaTutorial), TutorialsDone, 4000);
                start.Drive(new[] { "m_obtGarageBtn OnClick", "m_checkBoxCharacterTab OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.IsInGarage()
                    && ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.CHARACTER, 1000);
                start.Drive(new[] { "btn_golobby_ OnClick" }, IsInLobby, 600);
                AssertNoException(start);
            }
        }

        // After a look at the character tab, a tap in the grid equips the body (the first row's,
        // then the second row's), each a request that the server takes, and the grid's mark and
        // check move to its row (one row checked); then a spoiler; the character tab equips TOTO's
        // suit in the place of the TOTO worn. The first body is a part of a set
        // (cs_CarPartsSetItem), whose view shows the set's three parts, each marked held; the
        // second is of no set, and its info has no set button. The info's decompose button refuses
        // the basic kart (no decompose), and asks for the racing kart, whose yes sends nothing.
        [Fact]
        public void GarageEquipsThePartsAndTheCharacterTappedInItsGrid()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick", "m_checkBoxBodyTab OnClick" }, () => GridItem(20000000) != null, 300);
                start.Drive(new[] { "DecomposeBtn OnClick" }, () => start.Log.Contains("Impossible Decompose Item Is Not Decompose Item"), 60);
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => Item(inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY)).itemId == 20000100, 300);
                Assert.True(GridItem(20000100).SpriteEquippedItem.gameObject.activeSelf);
                Assert.False(GridItem(20000000).SpriteEquippedItem.gameObject.activeSelf);
                start.Drive(new[] { "m_btnSetItemInfoPopup OnClick" }, () => Shown<ZpSetItemView>() && UnityEngine.Object.FindObjectOfType<ZpSetItemView>().IsClosePossible(), 300);
                ZpSetItemView set = UnityEngine.Object.FindObjectOfType<ZpSetItemView>();
                Assert.Equal(new[] { 20000100, 20300100, 20600100 }.Select(id => (string)ZpItemDB.Instance.GetItemDB(id, KEY_ITEMDB.s_Name.ToString())), set.m_EquipItems.Where(slot => slot.activeSelf).Select(slot => slot.GetComponentInChildren<UILabel>().text));
                Assert.All(set.CheckingObj, mark => Assert.True(mark.activeSelf));
                start.Drive(new[] { "ItemViewCloseBtn OnClick" }, () => !Shown<ZpSetItemView>(), 300);
                start.Drive(new[] { "CheckBoxItem#2 OnClick" }, () => Item(inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY)).itemId == 20000200, 300);
                Assert.Equal(new[] { inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY) }, ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_draggablePanel.GetComponentsInChildren<ZpGarage_Grid_Item_Element>().Where(row => row.CheckBoxItem.isChecked).Select(row => row.getValue.itemUid));
                Assert.False(ZpGlobals.SceneM.MainMenuScene.MyRoom.m_rightMenu.m_infoVehicle.m_btnSetItemInfoPopup.gameObject.activeSelf);
                long kart = inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY);
                start.Drive(new[] { "DecomposeBtn OnClick", "ComfirmButton OnClick" }, () => start.Log.Contains("NET_DECOMPOSE_VEHICLE_ITEM SelectUID : " + kart), 300);
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqDecomposeItem.ToString(), start.Log);
                Assert.NotNull(Item(kart));
                start.Drive(new[] { "m_checkBoxSpoilerTab OnClick" }, () => GridItem(20300100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.SPOILER) == 8, 300);
                Job(start, C2SPacketEnum.CMD_PacketCSRqEquipOneItem, new[] { "m_checkBoxCharacterTab OnClick", "CheckBoxItem#2 OnClick" },
                    () => inventory.getSelectOriginalAvatarType == BMAvatarClass.TOTO && inventory.GetOriginalAvatarUID() == 23);
                Assert.True(GridItem(10301003).SpriteEquippedItem.gameObject.activeSelf);
                Assert.Equal(4, start.Log.Split(C2SPacketEnum.CMD_PacketCSRqEquipOneItem + " -> ").Length - 1);
                Assert.DoesNotContain("retCode " + (int)ClientErrorMessage.ITEM_EQUIP_FAIL, start.Log);
            }
        }

        // The shown part's upgrade (the spoiler tapped in its grid), confirmed in its box, raises
        // its level when the reply comes, for its level's price (cs_PartsUpgradePrice: 200); the
        // part's info and its grid row show the new level, and the right menu's enhance button
        // opens the enhance pop-up for it.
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
                // The right menu's enhance button opens the enhance pop-up for the part shown.
                start.Drive(new[] { "StatEnhanceBtn OnClick" }, () => Shown<ZpGarage_Stat_Enhance_Manager>() && Find<ZpGarage_Stat_Enhance_Manager>().CurremtItemInfo.itemUid == 8, 300);
                AssertNoException(start);
            }
        }

        // The shown part's upgrade for stars asks for the upgrade paid in stars, which takes the
        // star price that its box shows and no silver.
        [Fact]
        public void GarageUpgradesTheShownPartForTheStarsItsBoxShows()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                start.Drive(new[] { "m_checkBoxSpoilerTab OnClick" }, () => GridItem(20300100) != null, 300);
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => ZpGlobals.s_ScriptInventoryM.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.SPOILER) == 8, 300);
                start.Drive(new[] { "UpgradeCashBtn OnClick" }, () => Shown<ZpMessageBoxSelectItem>() && Find<ZpMessageBoxSelectItem>().IsClosePossible(), 300);
                int shown = Price(Find<ZpMessageBoxSelectItem>().m_LabelPrice_2);
                int stars = ZpGlobals.PlayerM.CashStar;
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqUpgradeItemByGold, new[] { "m_SelectItemBtn_2 OnClick" }, () => Item(8).upgradeLevel == 2 && !ZpGlobals.GlobalGUI.m_Collider.enabled);
                Assert.Equal(stars - shown, ZpGlobals.PlayerM.CashStar);
                Assert.Contains("(CASH " + stars + " -> " + (stars - shown) + ")", start.Log);
                Assert.Equal(silver, ZpGlobals.PlayerM.GameMoneyGold);
            }
        }

        // The shown part is enhanced with the material chosen in the enhance pop-up, which it takes:
        // the material's parts exp (200) covers the next level's need (cs_PartsUpgrade: 200), at
        // the level's gold param (10) a point of exp. The pop-up's tabs list the materials of their
        // part, its sort boxes turn their order, and a second material enhances it for the star
        // price that the pop-up shows.
        [Fact]
        public void GarageEnhancesTheShownPartWithTheChosenMaterial()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqItemEnhance, new[] { "m_btnUpgradePopup OnClick", "prefabEnhance_ConsumeItem OnClick", "mEnhanceButton OnClick", "ComfirmButton OnClick" },
                    () => Item(1).upgradeLevel == 2 && Item(7) == null && !ZpGlobals.GlobalGUI.m_Collider.enabled);
                start.Drive(new string[0], () => ZpGlobals.PlayerM.GameMoneyGold == silver - 2000, 60);

                ZpGarage_Stat_Enhance_Manager popup = UnityEngine.Object.FindObjectOfType<ZpGarage_Stat_Enhance_Manager>();
                Func<ZpInventory.VEHICLE_PARTS, bool> lists = parts => Materials(popup).Length > 0 && Materials(popup).All(item => ZpItemUtil.GetPartsType(item.itemId) == parts);
                start.Drive(new[] { "mArrCheckBtn_Tab1 OnClick" }, () => lists(ZpInventory.VEHICLE_PARTS.SPOILER), 60);
                Vector3[] orders = popup.mArrSpr_SortType.Select(sprite => sprite.transform.localEulerAngles).ToArray();
                start.Drive(new[] { "mArrCheckBtn_Tab0 OnClick", "mArrCheckBtn_Sort1 OnClick" }, () => lists(ZpInventory.VEHICLE_PARTS.BODY) && !orders.SequenceEqual(popup.mArrSpr_SortType.Select(sprite => sprite.transform.localEulerAngles)), 60);
                int stars = ZpGlobals.PlayerM.CashStar;
                start.Drive(new[] { "prefabEnhance_ConsumeItem OnClick" }, () => popup.mLabel_EnhanceStarPrice.text != "0", 60);
                int price = int.Parse(popup.mLabel_EnhanceStarPrice.text.Replace(",", ""));
                start.Drive(new[] { "mEnhanceStarButton OnClick", "ComfirmButton OnClick" }, () => ZpGlobals.PlayerM.CashStar == stars - price, 600);
                Assert.Equal(3, start.Log.Split(C2SPacketEnum.CMD_PacketCSRqItemEnhance + " -> ").Length);
                AssertNoException(start);
            }
        }

        // Once every other body is used up as a material, the enhance pop-up opens on the first tab
        // that has materials, the spoilers', and lists them.
        [Fact]
        public void GarageEnhancePopupOpensOnTheFirstTabWithMaterials()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                Job(start, C2SPacketEnum.CMD_PacketCSRqItemEnhance, new[] { "m_btnUpgradePopup OnClick", "prefabEnhance_ConsumeItem OnClick", "prefabEnhance_ConsumeItem#2 OnClick", "prefabEnhance_ConsumeItem#3 OnClick", "prefabEnhance_ConsumeItem#4 OnClick", "mEnhanceButton OnClick", "ComfirmButton OnClick" },
                    () => Item(7) == null && Item(13) == null && Item(14) == null && Held(20000100) == 0 && !ZpGlobals.GlobalGUI.m_Collider.enabled);
                ZpGarage_Stat_Enhance_Manager used = Find<ZpGarage_Stat_Enhance_Manager>();
                start.Drive(new[] { "EnhanceCloseBtn OnClick", "m_btnUpgradePopup OnClick" }, () => Shown<ZpGarage_Stat_Enhance_Manager>() && Find<ZpGarage_Stat_Enhance_Manager>() != used && Find<ZpGarage_Stat_Enhance_Manager>().IsClosePossible(), 300);
                Assert.NotEmpty(Materials(Find<ZpGarage_Stat_Enhance_Manager>()));
                Assert.All(Materials(Find<ZpGarage_Stat_Enhance_Manager>()), item => Assert.Equal(ZpInventory.VEHICLE_PARTS.SPOILER, ZpItemUtil.GetPartsType(item.itemId)));
            }
        }

        // The materials the enhance pop-up lists.
        private static KMUserItem[] Materials(ZpGarage_Stat_Enhance_Manager popup)
        {
            return popup.m_ConsumeGrid.GetComponentsInChildren<ZPGarage_Stat_Enhance_ConsumeGridListItem>().Select(row => row.ConsumeItemInfo).Where(item => item != null).ToArray();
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
                // A draw for stars, at the price its button shows (the first paid draw's), draws the
                // skill again, shown in the same result.
                int stars = ZpGlobals.PlayerM.CashStar;
                int price = Price(UnityEngine.Object.FindObjectOfType<ZpGarage_InfoVehicle>().m_labelSkillBtnCashPrice);
                Assert.Equal(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaprice"), price);
                start.Drive(new[] { "m_btnSkillGachaCash OnClick" }, () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill + " -> ").Length == 3 && Shown<ZpMessageBoxExpertSkillGacha>()
                    && ZpGlobals.PlayerM.CashStar == stars - price, 600);
                start.Drive(new[] { "SkillGachaOKBtn OnClick" }, () => !Shown<ZpMessageBoxExpertSkillGacha>() && !ZpGlobals.GlobalGUI.m_Collider.enabled, 300);
                Job(start, C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold, new[] { "m_btnSkillUpgradePopup OnClick", "PayGameMoneyBtn OnClick" }, () => wheel.SkillInfo.SkillLevel == 2);
                Assert.Equal(9, Elements(71000001));
            }
        }

        // The character's locked property is unlocked for the price the garage shows: its mastery
        // level's row of cs_AffectPoint, the next level's once the exp reaches the level's total
        // (1,000).
        [Fact]
        public void GarageUnlocksTheCharactersProperty()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick", "CheckBoxItem OnClick" }, () => GameObject.Find("m_btnSkillUnlock") != null, 300);
                int price = Price(UnityEngine.Object.FindObjectOfType<ZpGarage_InfoCharacter>().m_labelSkillBtnUnlockPrice);
                Assert.Equal(1000, price);
                Job(start, C2SPacketEnum.CMD_PacketCSRqUnLockProperty, new[] { "m_btnSkillUnlock OnClick", "m_SelectItemBtn_2 OnClick" },
                    () => !Item(11).PropertyInfoArray[0].IsLock && ZpGlobals.GlobalGUI.IsExistPopup() && ZpGlobals.PlayerM.GameMoneyGold == silver - price);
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
        // of its class (cs_Element), as many as its decompose count, once a first choice has been
        // deselected by the deselect-all: its slot is emptied and the action button takes no tap;
        // the result's Confirm closes it and empties the slot again, so the next disassembly sends
        // only the part then chosen.
        [Fact]
        public void GarageDisassemblesThePartChosenIntoElements()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                Func<ZpGarage_Disassemble_Controller> popup = Find<ZpGarage_Disassemble_Controller>;
                start.Drive(new[] { "go_btn_disassemble OnClick", "PrefabDisassemble_GridItem OnClick" }, () => popup() != null && popup().m_btnDisassemble.GetComponent<Collider>().enabled, 300);
                UILabel slot = popup().m_selectedList.m_arraySelectedItemInfoList[0].m_labelItemName;
                Assert.True(slot.gameObject.activeInHierarchy);
                start.Drive(new[] { "m_btnAllDeselct OnClick" }, () => !popup().m_btnDisassemble.GetComponent<Collider>().enabled, 60);
                Assert.False(slot.gameObject.activeInHierarchy);
                Job(start, C2SPacketEnum.CMD_PacketCSRqDecomposeItem, new[] { "PrefabDisassemble_GridItem OnClick", "m_btnDisassemble OnClick", "ComfirmButton OnClick" },
                    () => Item(13) == null && Elements(71000001) == 11 && Shown<ZpGarage_Disassemble_ResultPopup>());
                start.Drive(new[] { "DisassembleResultOKBtn OnClick" }, () => !Shown<ZpGarage_Disassemble_ResultPopup>(), 300);
                Assert.False(slot.gameObject.activeInHierarchy);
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
        // result's confirm closes it, and the garage's grid and info show the evolved wheel; the
        // right menu's synthesis button then opens the synthesis pop-up on its parts.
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
                // The right menu's synthesis button opens the synthesis pop-up on its parts window.
                start.Drive(new[] { "SynthesisPartsBtn OnClick" }, () => Shown<prefabAllSynthesisPopup>() && Find<prefabAllSynthesisPopup>().menuWindow[0].activeSelf && Find<prefabAllSynthesisPopup>().checkBtn[0].isChecked, 300);
                AssertNoException(start);
            }
        }

        // The alchemy's grade list: its tap shows the other grades, a row's tap lists the parts of
        // its grade (none of grade 2 at their max level), and the first grade again lists the
        // two karts.
        [Fact]
        public void GarageAlchemysGradeListFiltersItsParts()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                Func<int> rows = () => UnityEngine.Object.FindObjectsOfType(typeof(ZpGarage_PartsAlchemy_GridListItem)).Count(row => ((Component)row).gameObject.activeInHierarchy);
                start.Drive(new[] { "go_btn_PartsAlchemy OnClick" }, () => rows() == 2, 300);
                ZpPopupList grades = Find<ZpGarage_PartsAlchemy_Controller>().m_popupListClassSort;
                start.Drive(new[] { "m_popupListClassSort OnClick", "Prefab_IllustratedBook_SerchItem OnClick" }, () => grades.GetCondition() == 1, 300);
                Assert.Equal(0, rows());
                start.Drive(new[] { "m_popupListClassSort OnClick", "Prefab_IllustratedBook_SerchItem OnClick" }, () => grades.GetCondition() == 0, 300);
                Assert.Equal(2, rows());
                AssertNoException(start);
            }
        }

        // The part pop-ups close by their buttons: enhance, sell, disassemble (its manual first
        // shown), alchemy, synthesis and evolution.
        [Fact]
        public void GaragePartPopupsCloseByTheirButtons()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                start.Drive(new[] { "m_btnUpgradePopup OnClick", "EnhanceCloseBtn OnClick" }, () => !Shown<ZpGarage_Stat_Enhance_Manager>(), 300);
                start.Drive(new[] { "go_btn_partsItemSell OnClick", "SellCloseBtn OnClick" }, () => !Shown<ZpGarage_PartsItemSellPopup>(), 300);
                start.Drive(new[] { "go_btn_disassemble OnClick", "ManualTouch OnClick", "DisassembleCloseBtn OnClick" }, () => !Shown<ZpGarage_DisassemblePopup>(), 300, 30);
                start.Drive(new[] { "go_btn_PartsAlchemy OnClick", "AlchemyCloseBtn OnClick" }, () => !Shown<ZpGarage_PartsAlchemyPopup>(), 300);
                start.Drive(new[] { "SynthesisPartsBtn OnClick", "SynthesisCloseBtn OnClick" }, () => !Shown<prefabAllSynthesisPopup>(), 300);
                start.Drive(new[] { "m_checkBoxWheelTab OnClick", "CheckBoxItem OnClick", "mBtn_PartsEvolution OnClick", "EvolutionCloseBtn OnClick" }, () => Item(12).isEquip && !Shown<PartsEvolution_Manager>(), 300);
                AssertNoException(start);
            }
        }

        private static T Find<T>() where T : Component
        {
            return UnityEngine.Object.FindObjectOfType<T>();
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
        // count asked (one, of five elements, for 100 silver: cs_ElementCompose: two up, one down);
        // the result's Confirm closes it, and a second compose makes one more, its count entered
        // on the number pad (a digit past the count that the elements allow, deleted, then the
        // max).
        [Fact]
        public void GarageComposesElementsIntoTheOneChosenTwice()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                Job(start, C2SPacketEnum.CMD_PacketCSRqElementCompose, new[] { "m_checkBoxElementTab OnClick", "go_btn_Synthesis OnClick", "PrefabSynthesis_GridItem OnClick", "btnPlusCount OnClick", "btnPlusCount OnClick", "btnMinusCount OnClick", "btnCompose OnClick", "ComfirmButton OnClick" },
                    () => Elements(71000002) == 1 && Shown<ZpGarage_Composs_Element_Result>());
                Assert.Equal("1", UnityEngine.Object.FindObjectOfType<ZpGarage_Composs_Element_Result>().tex_item_cnt.text);
                ZpGarage_Compose_Numpad numpad = UnityEngine.Object.FindObjectOfType<ZpGarage_Compose_Element_Ingredient>().obj_Numpad;
                start.Drive(new[] { "ComposeResultOKBtn OnClick", "PrefabSynthesis_GridItem OnClick", "btnNumberPad OnClick", "2 OnClick" }, () => numpad.txt_number.text == "1", 300);
                start.Drive(new[] { "NumpadDelBtn OnClick" }, () => numpad.txt_number.text == "0", 60);
                start.Drive(new[] { "NumpadMaxBtn OnClick", "NumpadConfirmBtn OnClick" }, () => !numpad.gameObject.activeSelf, 60);
                start.Drive(new[] { "btnCompose OnClick", "ComfirmButton OnClick", "ComposeResultOKBtn OnClick" }, () => !Shown<ZpGarage_Composs_Element_Result>() && Elements(71000002) == 2, 900);
                Assert.Equal(0, Elements(71000001));
                Assert.Equal(silver - 200, ZpGlobals.PlayerM.GameMoneyGold);
                Assert.DoesNotContain("Coroutine couldn't be started", start.Log);
                AssertNoException(start);
            }
        }

        // The route pop-up of a part that a recipe makes leads to the recipe tab. The other
        // infos' route buttons lead where their item is got (C_ItemAcquisitionCourse): the recipe
        // to a race (single play: the mode select), its ingredient and an element to the
        // disassembly, the character to the gacha, an evolution kit to the channel select.
        [Fact]
        public void GarageRoutePopupLeadsToTheRecipeThatMakesThePart()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage, "m_checkBoxWheelTab OnClick"))
            {
                ZpMainMenuScene scene = ZpGlobals.SceneM.MainMenuScene;
                ZpGarage_GarageManager_ItemTypeCategoryTab tabs = scene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab;
                start.Drive(new[] { "CheckBoxItem OnClick", "GetRouteBtn OnClick" }, () => Shown<ZpGarage_GetItemRoute>() && UnityEngine.Object.FindObjectOfType<ZpGarage_GetItemRoute>().IsClosePossible(), 300);
                start.Drive(new[] { "m_objBtnSet1 OnClick" }, () => tabs.getCurrentItemType == ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE && !Shown<ZpGarage_GetItemRoute>(), 300);

                start.Drive(new[] { "m_checkBtn OnClick", "GetRecipeRouteBtn OnClick", "Set2B OnClick" }, () => scene.GameModeSelect != null && scene.GameModeSelect.gameObject.activeInHierarchy, 300);
                start.Drive(new[] { "btn_golobby_ OnClick", "m_arrayIngredientInfo0 OnClick", "m_objBtnSet1 OnClick" }, () => Shown<ZpGarage_DisassemblePopup>(), 600);
                start.Drive(new[] { "m_checkBoxElementTab OnClick", "m_checkBtn OnClick", "m_arrayObjGetRouteBtn0 OnClick" }, () => UnityEngine.Object.FindObjectsOfType(typeof(ZpGarage_DisassemblePopup)).Length == 2, 300);
                start.Drive(new[] { "m_checkBoxCharacterTab OnClick", "CheckBoxItem OnClick", "GetCharacterRouteBtn OnClick", "m_objBtnSet1 OnClick" }, () => ZpGlobals.GlobalGUI.ItemGachaInappStorePopup != null, 300);
                start.Drive(new[] { "InappStoreCloseBtn OnClick", "m_checkBoxEvolutionKitsTab OnClick", "m_checkBtn OnClick", "mArr_GetRouteBtn0 OnClick" }, () => scene.ChannelSelect != null && scene.ChannelSelect.gameObject.activeInHierarchy, 300);
                // The channel select's way back leads to the garage, whose own leaves it.
                start.Drive(new[] { "btn_golobby_ OnClick" }, () => scene.ChannelSelect == null && scene.IsInGarage(), 300);
                start.Drive(new[] { "btn_golobby_ OnClick" }, IsInLobby, 600);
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

        // The paint tab chosen while a recipe is shown hides the recipe's preview before the
        // making tab goes, so the preview's reset starts with no error.
        [Fact]
        public void TuningShopPaintTabHidesTheRecipeShown()
        {
            using (Start start = Enter("TuningShopBtn OnClick", IsInTuningShop))
            {
                ZpTuningShop_Making making = ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_TuningShopM.Category_PaintShop.MakingTab;
                start.Drive(new[] { "MakeTabBtn OnClick", "prefabTuningShop_RecipeItem OnClick", "PaintTabBtn OnClick" }, () => !making.gameObject.activeSelf, 300);
                Assert.DoesNotContain("couldn't be started", start.Log);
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

        // A body and TOTO's suit equipped in the garage are the ones that the player's slot of a room
        // made next has, with the suit's properties.
        [Fact]
        public void ARoomsSlotHasTheBodyAndTheSuitEquippedInTheGarage()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage))
            {
                ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
                Func<int> body = () => Item(inventory.getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS.BODY)).itemId;
                start.Drive(new[] { "CheckBoxItem OnClick" }, () => body() != 20000000, 300);
                Job(start, C2SPacketEnum.CMD_PacketCSRqEquipOneItem, new[] { "m_checkBoxCharacterTab OnClick", "CheckBoxItem#2 OnClick" }, () => inventory.GetOriginalAvatarUID() == 23);
                start.Drive(new[] { "btn_golobby_ OnClick" }.Concat(ItemWithFriends), () => ZpGlobals.SceneM.WaitingRoom != null && ZpGlobals.SceneM.WaitingRoom.IsShowComplete(), 1500);
                ZpRoomPlayer local = ZpGlobals.PlayerM.GetRoomPlayerLocal();
                Assert.Equal(body(), local.m_ArrayVehicleParts[(int)ZpInventory.VEHICLE_PARTS.BODY]);
                Assert.Equal(inventory.GetOriginalAvatarCostumeID(), local.m_CharacterTopID);
                Assert.Equal(Item(23).PropertyInfoArray.Select(property => property.PropertyID), local.m_PropertyInfoList.Select(property => property.PropertyID));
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
