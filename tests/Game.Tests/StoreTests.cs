using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Start = Game.Tests.StartTests.Start;

namespace Game.Tests
{
    // The store's jobs from the start (player/): the item gacha and in-app store pop-up, the
    // store menu, the magic box.
    public partial class StoreTests
    {
        private static readonly string[] OfflineLobby = new[] { "Press OnClick" }.Concat(StartTests.GachaTutorial).ToArray();
        private static readonly string[] OnlineLobby = StartTests.OnlineLogin.Concat(StartTests.GachaTutorial).ToArray();

        // The tutorial's pick draws from the body gacha card: the server sends a body of the parts
        // gacha table (the class-2 body), which joins the inventory, beside the one the player had.
        [Fact]
        public void GachaStoreTutorialPickDrawsAPartThatJoinsTheInventory()
        {
            using (Start start = Lobby(false))
            {
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqCompleteGachaTutorial + " -> ", start.Log);
                Assert.Equal(2, StartTests.Held(20000100));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // Online the body is bought twice: each buy takes its shop price (1,000) from the silver
        // that the server keeps, and each body joins the inventory.
        [Fact]
        public void StoreBuysTheBodyTwiceOnlineEachForItsShopPrice()
        {
            using (Start start = Lobby(false))
            {
                tagShopItemInfo body;
                Assert.True(ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(1, out body));
                int silver = ZpGlobals.PlayerM.GameMoneyGold, bodies = StartTests.Held(body.ItemID);
                start.Drive(new[] { "StoreBtn OnClick" }, () => Store() != null && ShownItems().Length > 0, 300);
                for (int buy = 1; buy <= 2; buy++)
                {
                    start.Drive(new[] { "ItemElementPare1 OnClick", "VehicleBuyBtn OnClick" }, () => Open("prefabYesorNoMessageBox_WithSlot"), 300);
                    start.Drive(new[] { "ComfirmButton OnClick" }, () => Open("prefabMessageBoxWithSlot") && ZpGlobals.PlayerM.GameMoneyGold == silver - buy * body.Price.Value, 300);
                    start.Drive(new[] { "ComfirmButton OnClick" }, () => GameObject.Find("prefabMessageBoxWithSlot") == null, 300);
                }
                Assert.Equal(bodies + 2, StartTests.Held(body.ItemID));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // Each goods counter of the task bar opens the in-app store on its tab, with that tab's
        // goods as rows (the stars': a pack and the monthly fixed-price stars).
        [Fact]
        public void TaskBarCountersOpenTheInAppStoreOnTheirTabs()
        {
            using (Start start = Lobby(true))
            {
                foreach (string counter in new[] { "Energy", "Silver", "Gold" })
                {
                    start.Drive(new[] { counter + " OnClick" }, () => Popup() != null && Popup().IsShowState(), 120);
                    ZpItemGachaInappStoreTabMenu_Base tab = counter == "Energy" ? Popup().m_tabMenuEnergy
                        : counter == "Silver" ? (ZpItemGachaInappStoreTabMenu_Base)Popup().m_tabMenuGameMoney : Popup().m_tabMenuCash;
                    Assert.True(tab.m_checkBtn.isChecked);
                    Assert.Equal(counter == "Gold" ? 2 : 1, tab.GetComponentsInChildren<ZpItemGachaInappStore_InappContents>().Count(row => row.gameObject.activeInHierarchy));
                }
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // A real-money row asks the server for a transaction, the app store's stand-in leaves it
        // unpaid, and the fail dialog says so; offline, with no store to pay, it ends the same way.
        // Online the monthly fixed-price stars' row does the same from its own box (whose detail
        // button tells of the withdrawal). The stars stay as they were.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RealMoneyPurchaseFromTheInAppStoreEndsUnpaid(bool offline)
        {
            using (Start start = Lobby(offline))
            {
                string stars = ZpTaskBar.TaskBar().LabelGold.text;
                start.Drive(new[] { "Gold OnClick", "PrefabContentsInappStore_GridItemType2 OnClick", "ComfirmButton OnClick" }, () => FailShown(start), 600);
                Func<int> transactions = () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID + " -> ").Length - 1;
                if (!offline)
                {
                    start.Drive(new[] { "ZpMessageBox Press_Comfirm", "CashFixedBuyBtn OnClick", "DetailViewBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpMessageBox>() != null && UnityEngine.Object.FindObjectOfType<ZpMessageBox>().name.StartsWith("prefabMessageBoxOfferWithdrawn"), 600);
                    start.Drive(new[] { "ZpMessageBox Press_Comfirm", "ComfirmButton OnClick" }, () => transactions() == 2 && FailShown(start), 600);
                }

                Assert.Equal(offline ? 0 : 2, transactions());
                Assert.Equal(stars, ZpTaskBar.TaskBar().LabelGold.text);
                Assert.Equal(ZpUIHelper.GetValueToCommaNumber(ZpGlobals.PlayerM.CashStar), stars);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The lobby's character package button (a package on sale, cs_CharacterEventSetTimer)
        // opens it: its main character (its reward's item) and two goods beside it, its price;
        // its close closes it; its real-money buy asks the server for a transaction, which the
        // app store's stand-in leaves unpaid, and the fail dialog's OK closes the package.
        [Fact]
        public void CharacterPackageOpensFromTheLobbyAndItsPurchaseEndsUnpaid()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "CharacterPackageBtn OnClick" }, () => Open("prefabCharacterssales"), 600);
                ZpCharacterPackagePopup package = GameObject.Find("prefabCharacterssales").GetComponent<ZpCharacterPackagePopup>();
                Assert.Equal(ZpItemDB.Instance.GetItemDB(10299000, KEY_ITEMDB.s_Name.ToString()), package.lbl_CharacterName.text);
                Assert.Equal(new[] { 33000000, 32000100 }.Select(id => ZpItemDB.Instance.GetItemDB(id, KEY_ITEMDB.s_Name.ToString())), package.SubItemInfo.Select(item => item.lbl_text.text));
                Assert.Equal("11,000", package.str_buyPay.text);
                // The character's skill (its first affect's type, c_AffectInfo): its icon's tap shows
                // the skill's pop-up, its close hides it.
                tagAffectInfo skill;
                ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue((int)ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID((int)ZpItemDB.Instance.GetItemDB(10299000, KEY_ITEMDB.i_AffectID1)), out skill);
                Assert.Equal(skill.Name, package.lbl_CharacterSkillName.text);
                start.Drive(new[] { "tex_CharacterSkillIcon OnClick" }, () => package.PopMene.gameObject.activeInHierarchy && package.PopMene.SkillName.text == skill.Name, 300);
                start.Drive(new[] { "CharacterSkillCloseBtn OnClick" }, () => !package.PopMene.gameObject.activeInHierarchy, 300);
                Assert.DoesNotContain("Not Found Contain Key", start.Log);
                start.Drive(new[] { "CharacterPackageCloseBtn OnClick" }, () => GameObject.Find("prefabCharacterssales") == null, 300);
                start.Drive(new[] { "CharacterPackageBtn OnClick", "CharacterPackageBuyBtn OnClick", "ComfirmButton OnClick" }, () => FailShown(start), 600);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => GameObject.Find("prefabCharacterssales") == null, 300);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqEventCharacterPackagePurchaseCount + " -> ", start.Log);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqInAppPurchaseTransactionID + " -> ", start.Log);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The gift store, which the task bar opens on ShowInAppStoreGift for a friend (raised here:
        // the profile's gift button says it is coming soon), sells stars for the friend; a purchase
        // asks the server for a gift transaction, the app store's stand-in leaves it unpaid and the
        // gift's fail dialog says so.
        [Fact]
        public void GiftStoreForAFriendEndsUnpaid()
        {
            using (Start start = Lobby(false))
            {
                ZpEventListener.Broadcast("ShowInAppStoreGift", new AldaRo.KMAppFriendInfo { userUID = 2001 });
                start.Drive(new[] { "ButtonElement0 OnClick", "ZpMessageBox Press_Comfirm" }, () => FailShown(start, "Send_Present_Star_Send_Failed"), 900);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqInAppGiftPurchaseTransactionID + " -> ", start.Log);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The store opens on its vehicle tab with the body on sale, and its avatar and etc tabs
        // switch the list.
        [Fact]
        public void StoreOpensOnItsVehicleTabAndSwitchesToItsAvatarAndEtcTabs()
        {
            using (Start start = Lobby(true))
            {
                start.Drive(new[] { "StoreBtn OnClick" }, () => Store() != null && ShownItems().Length > 0, 300);
                Assert.Equal(ZpMainMenuScene.MENU.STORE, ZpGlobals.SceneM.MainMenuScene.menuState);
                Assert.Equal(new[] { 20000100 }, ShownItems().Select(item => item.getValue.ItemID));

                start.Drive(new[] { "AvatarTabBtn OnClick" }, () => ShownItems().Any(item => item.getValue.ItemID == 10101004), 60);
                Assert.Equal(ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.AVATAR, Store().StoreManager.ItemTypeCategoryTab.getCurrentItemType);
                start.Drive(new[] { "EtcTabBtn OnClick" }, () => Store().StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.ETC, 60);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // Offline a body is bought with silver (it joins the inventory) and a coat with stars:
        // each lowers its own counter by its price.
        [Fact]
        public void StoreBuysABodyWithSilverAndACostumeWithStars()
        {
            using (Start start = Lobby(true))
            {
                int silver = ZpGlobals.PlayerM.GameMoneyGold, stars = ZpGlobals.PlayerM.CashStar;
                start.Drive(new[] { "StoreBtn OnClick", "ItemElementPare1 OnClick", "VehicleBuyBtn OnClick" }, () => Open("prefabYesorNoMessageBox_WithSlot"), 300);
                start.Drive(new[] { "ComfirmButton OnClick" }, () => Open("prefabMessageBoxWithSlot") && GameObject.Find("prefabYesorNoMessageBox_WithSlot") == null, 300);
                Assert.Equal(silver - 1000, ZpGlobals.PlayerM.GameMoneyGold);
                Assert.Equal(stars, ZpGlobals.PlayerM.CashStar);
                Assert.True(ZpGlobals.s_ScriptInventoryM.IsContainsItemID(20000100));
                start.Drive(new[] { "ComfirmButton OnClick" }, () => GameObject.Find("prefabMessageBoxWithSlot") == null, 300);
                start.Drive(new[] { "AvatarTabBtn OnClick" }, () => ShownItems().Any(item => item.getValue.ItemID == 10101005), 60);
                start.Drive(new[] { "ItemElementPare1 OnClick", "AvatarBuyBtn OnClick" }, () => Open("prefabYesorNoMessageBox_WithSlot"), 300);
                start.Drive(new[] { "ComfirmButton OnClick" }, () => ZpGlobals.PlayerM.CashStar != stars, 300);
                Assert.Equal(stars - 10, ZpGlobals.PlayerM.CashStar);
                Assert.Equal(silver - 1000, ZpGlobals.PlayerM.GameMoneyGold);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // A package (a spoiler and a wheel, for 20 stars), whose arrows turn the item shown and
        // whose magnifier views its items, is bought from the etc tab's package list, whose
        // confirm box names it: the server takes its price, its items join the inventory and the
        // completion box shows.
        [Fact]
        public void StoreBuysAPackageWhoseItemsJoinTheInventory()
        {
            using (Start start = Lobby(false))
            {
                int stars = ZpGlobals.PlayerM.CashStar, spoilers = StartTests.Held(20300100), wheels = StartTests.Held(20600100);
                start.Drive(new[] { "StoreBtn OnClick", "EtcTabBtn OnClick" }, () => ShownItems().Any(item => item.getValue.PackageID == 90000001), 300);
                tagPackageItemInfo package;
                ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue(90000001, out package);

                // The arrows turn the vehicle's info to the package's other item and back.
                UILabel shown = Store().m_ItemInfo.VehicleItemInfo.LabelName;
                string[] names = package.ItemID.Select(id => (string)ZpItemDB.Instance.GetItemDB(id, KEY_ITEMDB.s_Name.ToString())).ToArray();
                start.Drive(new[] { "ItemElementPare0 OnClick" }, () => names.Contains(shown.text), 300);
                string first = shown.text;
                start.Drive(new[] { "PackageItemRightBtn OnClick" }, () => shown.text != first, 30);
                Assert.Equal(names[(Array.IndexOf(names, first) + 1) % names.Length], shown.text);
                start.Drive(new[] { "PackageItemLeftBtn OnClick" }, () => shown.text == first, 30);

                // The chosen row's magnifier views the package's items.
                start.Drive(new[] { "ButtonMagnifier OnClick" }, () => Open("prefabItemPackageView"), 300);
                ZpItemPackageView view = GameObject.Find("prefabItemPackageView").GetComponent<ZpItemPackageView>();
                Assert.Equal(package.ItemID.Select(id => (string)ZpItemDB.Instance.GetItemDB(id, KEY_ITEMDB.s_Name.ToString())), view.m_EquipItems.Where(slot => slot.activeSelf).Select(slot => slot.GetComponentInChildren<UILabel>().text));
                start.Drive(new[] { "ItemViewCloseBtn OnClick" }, () => GameObject.Find("prefabItemPackageView") == null, 300);

                start.Drive(new[] { "VehicleBuyBtn OnClick" }, () => Open("prefabYesorNoMessageBox_WithSlot"), 300);
                Assert.Equal(package.Name, GameObject.Find("prefabYesorNoMessageBox_WithSlot").GetComponent<ZpMessageBoxWithSlot>().m_SlotItemName.text);
                start.Drive(new[] { "ComfirmButton OnClick" }, () => Open("prefabMessageBoxWithSlot"), 600);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqBuyPackageItem + " -> ", start.Log);
                Assert.Equal(new[] { spoilers + 1, wheels + 1 }, new[] { StartTests.Held(20300100), StartTests.Held(20600100) });
                Assert.Equal(stars - 20, ZpGlobals.PlayerM.CashStar);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The store's gacha cell opens its gacha; a draw for silver asks the server, whose part (the
        // parts gacha table's silver row: the class-2 wheel) joins the inventory and shows in the
        // result once the draw's animation has played; the result's close lets the gacha draw again.
        [Fact]
        public void StoreGachaDrawsForSilverTwiceAndShowsThePartDrawn()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "StoreBtn OnClick" }, () => Store() != null && ShownItems().Length > 0 && !Store().StoreManager.GetComponent<TweenPosition>().enabled, 300);
                start.Drive(new[] { "m_BtnGachapon OnClick" }, () => Store().StoreManager.GachaDialog.btn_silver.gameObject.activeInHierarchy, 300);
                int wheels = StartTests.Held(20600100), silver = ZpGlobals.PlayerM.GameMoneyGold;
                // The draw's price is its gacha row's, which the dialog shows.
                int price = StartTests.Price(Store().StoreManager.GachaDialog.txt_silver_price);
                Assert.True(price > 0);
                start.Drive(new[] { "SilverGachaBtn OnClick" }, () => Open("prefabMessageBoxGachaResult") && ZpGlobals.PlayerM.GameMoneyGold == silver - price, 600);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqTotalGacha + " -> ", start.Log);
                Assert.Equal(wheels + 1, StartTests.Held(20600100));
                Assert.Equal(ZpItemDB.Instance.GetItemDB(20600100, KEY_ITEMDB.s_Name.ToString()), GameObject.Find("prefabMessageBoxGachaResult").GetComponent<ZpMessageBoxGachaResultPop>().txt_item_name.text);

                // The result's close ends the draw: its buttons draw again.
                start.Drive(new[] { "GachaResultOKBtn OnClick" }, () => GameObject.Find("prefabMessageBoxGachaResult") == null, 300);
                start.Drive(new[] { "SilverGachaBtn OnClick" }, () => Open("prefabMessageBoxGachaResult"), 600);
                Assert.Equal(wheels + 2, StartTests.Held(20600100));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // With less silver than the draw's price, the store gacha's own check refuses it: the
        // not-enough box, and no request.
        [Fact]
        public void StoreGachaRefusesADrawTheSilverDoesNotCover()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "StoreBtn OnClick" }, () => Store() != null && ShownItems().Length > 0 && !Store().StoreManager.GetComponent<TweenPosition>().enabled, 300);
                start.Drive(new[] { "m_BtnGachapon OnClick" }, () => Store().StoreManager.GachaDialog.btn_silver.gameObject.activeInHierarchy, 300);
                ZpGlobals.PlayerM.GameMoneyGold = StartTests.Price(Store().StoreManager.GachaDialog.txt_silver_price) - 1;
                start.Drive(new[] { "SilverGachaBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpMessageBox>() != null, 300);
                Assert.DoesNotContain(C2SPacketEnum.CMD_PacketCSRqTotalGacha + " -> ", start.Log);
            }
        }

        // The in-app store's item gacha tab: a card's draw (the normal item gacha, 1,000 silver)
        // asks the server, whose reply fills the gauge by a point, and shows the part drawn, whose
        // redraw draws again; the gauge's level-1 bonus (a wheel), held since the login, draws a
        // wheel that joins the inventory and shows in the result.
        [Fact]
        public void InAppGachaTabDrawsACardAndTheGaugeBonus()
        {
            using (Start start = Lobby(false))
            {
                string wheel = (string)ZpItemDB.Instance.GetItemDB(20600100, KEY_ITEMDB.s_Name.ToString());
                int silver = ZpGlobals.PlayerM.GameMoneyGold, wheels = StartTests.Held(20600100);
                start.Drive(StartTests.Queue.Concat(new[] { "m_objItemGachaBtn OnClick", "PrefabContentsItemGacha_GridItem#2 OnClick", "ZpMessageBox Press_Comfirm" }), () => Open("prefabGachaResult"), 1200, 30);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqTotalGacha + " -> ", start.Log);
                Assert.Equal(11, ZpGlobals.PlayerM.BonusGachaGagePoint);
                Assert.Equal(silver - 1000, ZpGlobals.PlayerM.GameMoneyGold);

                // The result's redraw for silver draws the card again; its OK closes it, and the
                // card's next tap, once the result is gone, draws a third time.
                start.Drive(new[] { "GachaResultItem OnClick", "_AgainGoldBtn OnClick" }, () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqTotalGacha + " -> ").Length == 3 && Open("prefabGachaResult"), 900);
                start.Drive(new[] { "GachaResultItem OnClick", "_OKBtn OnClick", "PrefabContentsItemGacha_GridItem#2 OnClick", "ZpMessageBox Press_Comfirm" }, () => start.Log.Split(C2SPacketEnum.CMD_PacketCSRqTotalGacha + " -> ").Length == 4 && Open("prefabGachaResult"), 900);
                wheels = StartTests.Held(20600100);
                start.Drive(new[] { "_OKBtn OnClick", "m_BonusButton0 OnClick" }, () => Open("prefabGachaResult") && GameObject.Find("prefabGachaResult").GetComponent<ZpGachaResult>().GachaResultItem.txt_name.text == wheel && StartTests.Held(20600100) == wheels + 1, 900);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqGachaGuageBonus + " -> ", start.Log);
                Assert.Equal(0, ZpGlobals.PlayerM.BonusGachaPoint1LvCount);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // A period item (a spoiler by the day) is bought for the period picked, in stars: the
        // server logs the request, and the period box closes.
        [Fact]
        public void StoreBuysAPeriodItemForThePeriodPicked()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "StoreBtn OnClick" }, () => Store() != null && ShownItems().Length > 0, 300);
                start.Drive(new[] { "SpoilerTabBtn OnClick" }, () => ShownItems().Any(item => item.getValue.IsPeriodFlag), 60);
                start.Drive(new[] { "ItemElementPare0 OnClick", "VehicleBuyBtn OnClick" }, () => Open("prefabBuyConfirmPeriodItem"), 300);
                int stars = ZpGlobals.PlayerM.CashStar;
                start.Drive(new[] { "m_arrayPriceSlot1 OnClick", "ConfirmBtn OnClick" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqBuyPeriodItem + " -> ") && GameObject.Find("prefabBuyConfirmPeriodItem") == null, 300);
                start.Drive(new string[0], () => ZpGlobals.PlayerM.CashStar == stars - 10, 60);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The task bar's premium point counter (shown in the league mode select) opens the special
        // store on its premium tab; a row with no goal to meet (a wheel) is unlocked, shows its
        // second pair's price (premium points) and is bought for its 100 premium points.
        [Fact]
        public void SpecialStoreBuysARowForPremiumPoints()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "ZpTaskBar PressButtonPremiumPoint" }, () => GameObject.Find("SpecialStoreBuyBtn") != null, 300);
                ZpSpecialStore_LeaguePoint row = UnityEngine.Object.FindObjectOfType<ZpSpecialStore_LeaguePoint>();
                Assert.False(row.spr_rock.gameObject.activeSelf);
                Assert.Equal("icon_point_up", row.spr_priceMark[0].spriteName);
                int points = ZpGlobals.PlayerM.PremiumPoint, wheels = StartTests.Held(20600100);
                start.Drive(new[] { "SpecialStoreBuyBtn OnClick", "ZpMessageBox Press_Comfirm" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqBuySpecialItem + " -> ") && ZpGlobals.PlayerM.PremiumPoint == points - 100, 300);
                Assert.Equal(wheels + 1, StartTests.Held(20600100));
                // Two more buys spend the points; a fourth is refused by the check of the row's own
                // goods (premium points, not stars) and asks nothing.
                start.Drive(new[] { "SpecialStoreBuyBtn OnClick", "ZpMessageBox Press_Comfirm", "SpecialStoreBuyBtn OnClick", "ZpMessageBox Press_Comfirm" }, () => ZpGlobals.PlayerM.PremiumPoint == 0, 600);
                start.Drive(new[] { "SpecialStoreBuyBtn OnClick" }, () => BoxShown("Goods_NotEnough_PREMIUM_Message"), 300);
                Assert.Equal(3, start.Log.Split(C2SPacketEnum.CMD_PacketCSRqBuySpecialItem + " -> ").Length - 1);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The VIP tab asks the server for the VIP shop's sale list and shows its items; its row is
        // bought at its shop row's price; before the list's refresh time the refresh button offers
        // a new list for the const table's stars, and yes buys it.
        [Fact]
        public void VipTabShowsTheServersSaleListAndRefreshesIt()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "StoreBtn OnClick" }, () => Store() != null && ShownItems().Length > 0, 300);
                start.Drive(new[] { "VIPTabBtn OnClick" }, () => VipItems().Contains(20300100), 300);
                Assert.Equal(ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VIP, Store().StoreManager.ItemTypeCategoryTab.getCurrentItemType);
                tagShopItemInfo row = Store().StoreManager.Grid_VIP.GetComponentsInChildren<ZpStore_StoreManager_Grid_Item_Element>().First(item => item.gameObject.activeInHierarchy).getValue;
                int silver = ZpGlobals.PlayerM.GameMoneyGold, spoilers = StartTests.Held(20300100);
                start.Drive(new[] { "ItemElementPare0 OnClick", "VehicleBuyBtn OnClick", "ComfirmButton OnClick" }, () => StartTests.Held(20300100) == spoilers + 1 && ZpGlobals.PlayerM.GameMoneyGold == silver - row.Price.Value, 600);
                int stars = ZpGlobals.PlayerM.CashStar;
                start.Drive(new[] { "ComfirmButton OnClick", "m_BtnVIPRefresh OnClick", "ZpMessageBox Press_Comfirm" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqRefreshTime + " -> ")
                    && ZpGlobals.PlayerM.CashStar == stars - ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("Vip_Refresh_Gold"), 600);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqUserVIPShopInfo + " -> ", start.Log);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The items the VIP list shows.
        private static int[] VipItems()
        {
            return Store().StoreManager.Grid_VIP.GetComponentsInChildren<ZpStore_StoreManager_Grid_Item_Element>().Where(item => item.gameObject.activeInHierarchy).Select(item => item.getValue.ItemID).ToArray();
        }

        // The magic box (once the lobby's queue is closed by its lines, StartTests.Queue) opens one
        // box for its 100 magic points: the server sends the reward (the box's table: a spoiler),
        // which joins the inventory and the result of one shows once
        // the box's opening has played, and the task bar's counter drops; the ten boxes' button opens as many as the points pay for.
        [Fact]
        public void MagicBoxOpensABoxForMagicPointsAndShowsItsReward()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(StartTests.Queue.Concat(new[] { "m_MagicBoxBtn OnClick", "MagicBoxOnePointBtn OnClick" }), () => MagicBox() != null && MagicBox().popup_result_one.gameObject.activeSelf && MagicBox().GetIsOpenMagicBoxComplete(), 900, 30);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqBuyMagicBox + " -> ", start.Log);
                Assert.Equal(ZpItemDB.Instance.GetItemDB(20300100, KEY_ITEMDB.s_Name.ToString()), MagicBox().popup_result_one.result_item_list[0].txt_name.text);
                Assert.Equal(900, ZpGlobals.PlayerM.MagicPoint);
                // The task bar's box counter tells the boxes the points left pay for.
                Assert.Equal("9", ZpTaskBar.TaskBar().MagicBoxManager.m_LabelBoxMagicPoint.text);
                Assert.Equal(2, StartTests.Held(20300100));

                // The ten boxes' button opens as many as the points pay for (nine), each a reward.
                start.Drive(new[] { "popup_result_one_OK OnClick", "MagicBoxTenPointBtn OnClick" }, () => ZpGlobals.PlayerM.MagicPoint == 0 && MagicBox().GetIsOpenMagicBoxComplete(), 900);
                Assert.Equal(11, StartTests.Held(20300100));
                // The result of ten lists the nine, its last slot empty.
                Assert.Equal(Enumerable.Repeat((string)ZpItemDB.Instance.GetItemDB(20300100, KEY_ITEMDB.s_Name.ToString()), 9).Append(""), MagicBox().popup_result_ten.result_item_list.Select(item => item.txt_name.text));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The lobby's pop-up queue starts with the recommended items; the left one (a spoiler) is
        // bought for its 1,000 silver once the question is answered: the server tells the silver
        // left and the spoiler joins the inventory.
        [Fact]
        public void RecommendedItemsShowFirstInTheLobbysQueueAndBuyTheLeftItem()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "RecommendBuyLeftBtn OnClick", "ZpMessageBox Press_Comfirm" }, () => start.Log.Contains(C2SPacketEnum.CMD_PacketCSRqBuyRecommandItem + " -> ") && ZpGlobals.PlayerM.GameMoneyGold == 49000, 600);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm", "RecommendCloseBtn OnClick" }, () => UnityEngine.Object.FindObjectOfType<ZpDailyRewardDialog>() != null, 600);

                Assert.Null(UnityEngine.Object.FindObjectOfType<ZpRecommended>());
                Assert.Equal(2, StartTests.Held(20300100));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The premium channel without a gold ticket offers one for silver: the server logs the buy,
        // and the channel select shows the tickets got and the task bar the silver left.
        [Fact]
        public void PremiumChannelBuysGoldTicketsForSilver()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "m_objMPlayBtn OnClick", "DefaultJoin OnClick" }, () => Open("prefabMessageBox_SelectItem"), 600);
                start.Drive(new[] { "m_SelectItemBtn_2 OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.ChannelSelect.m_LabelTicket.text == "10", 300);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqBuyEnterTicket + " -> ", start.Log);
                Assert.Equal(10, ZpGlobals.PlayerM.GetCouponCount(KMCouponType.ENTER_GOLD_CHANNEL));
                Assert.Equal(49000, ZpGlobals.PlayerM.GameMoneyGold);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // A friend's invitation to a room of the PK channel, accepted without a PK ticket, offers
        // the channel's tickets for the const table's silver (PKTicket_Price): the server logs the
        // buy, and the player holds ten PK tickets and the silver left.
        [Fact]
        public void PKChannelInvitationBuysPKTicketsForSilver()
        {
            using (Start start = new Start(false, LobbyPopupsTests.Data("PKInvitation.json")))
            {
                start.Drive(OnlineLobby, StartTests.TutorialsDone, 4000);
                start.Drive(new[] { "ZpMessageBox Press_Comfirm" }, () => Open("prefabMessageBox_SelectItem"), 600);
                long price, silver = ZpGlobals.PlayerM.GameMoneyGold;
                Assert.True(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("PKTicket_Price", out price));
                start.Drive(new[] { "m_SelectItemBtn_2 OnClick" }, () => ZpGlobals.PlayerM.GetCouponCount(KMCouponType.ENTER_PK_CHANNEL) == 10 && ZpGlobals.PlayerM.GameMoneyGold == silver - price, 300);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqBuyEnterTicket + " -> ", start.Log);
                Assert.Equal(0, ZpGlobals.PlayerM.GetCouponCount(KMCouponType.ENTER_GOLD_CHANNEL));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The magic box's info buttons list the magic points (cs_MagicPoint) and the goods a box
        // may give (c_magicboxGoodsList); the box opens right after the tutorial's store closes,
        // over the lobby's pop-up queue.
        [Fact]
        public void MagicBoxListsItsMagicPointsAndTheGoodsItGives()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(StartTests.Queue.Concat(new[] { "m_MagicBoxBtn OnClick", "btn_point_info OnClick", "btn_result_info OnClick" }), () => MagicBox() != null && MagicBox().result_info.gameObject.activeSelf, 900, 30);

                Assert.Equal("100", MagicBox().point_info.m_magicPointInfoContents.m_labelMagicPoint.text);
                Assert.Equal(ZpItemDB.Instance.GetItemDB(20300100, KEY_ITEMDB.s_Name.ToString()), MagicBox().result_info.SlotLabel[0].text);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The tuning shop's paint gacha draws a paint for silver, at the price it shows (its gacha
        // row's): the server logs the draw, and after the draw's animation the result shows the
        // paint; the high-grade gacha draws for its own price.
        [Fact]
        public void TuningShopPaintGachaDrawsAPaintForSilver()
        {
            using (Start start = Lobby(false))
            {
                start.Drive(new[] { "TuningShopBtn OnClick", "PaintGachaBtn OnClick" }, () => ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_TuningShopM.GachaDialog.btn_silver.gameObject.activeInHierarchy, 300);
                ZpGachaSystem gacha = ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_TuningShopM.GachaDialog;
                int silver = ZpGlobals.PlayerM.GameMoneyGold, price = StartTests.Price(gacha.txt_silver_price);
                Assert.True(price > 0);
                start.Drive(new[] { "SilverGachaBtn OnClick" }, () => Open("prefabMessageBoxGachaResult") && ZpGlobals.PlayerM.GameMoneyGold == silver - price, 600);

                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqGachaPaint + " -> ", start.Log);
                Assert.Equal(ZpItemDB.Instance.GetItemDB(20900100, KEY_ITEMDB.s_Name.ToString()), GameObject.Find("prefabMessageBoxGachaResult").GetComponent<ZpMessageBoxGachaResultPop>().txt_item_name.text);

                // Closed, the gacha goes back to the paints, whose high-grade button opens the
                // high-grade paint gacha, whose draw takes its price.
                FieldInfo type = typeof(ZpGachaSystem).GetField("gacha_type", BindingFlags.Instance | BindingFlags.NonPublic);
                start.Drive(new[] { "GachaResultOKBtn OnClick", "CancelGachaBtn OnClick", "PaintGachaHighBtn OnClick" }, () => (eGachaType)type.GetValue(gacha) == eGachaType.PAINT_HIGH_GACHA && gacha.btn_silver_high.gameObject.activeInHierarchy, 600);
                silver = ZpGlobals.PlayerM.GameMoneyGold;
                price = StartTests.Price(gacha.txt_silver_high_price);
                Assert.True(price > 0);
                start.Drive(new[] { "SilverHighGachaBtn OnClick" }, () => Open("prefabMessageBoxGachaResult") && ZpGlobals.PlayerM.GameMoneyGold == silver - price, 600);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        // The store's bike tab, the tuning shop's Mix tab and the garage's bike tab each open the
        // coming-soon box.
        [Fact]
        public void BikeAndMixTabsOpenTheComingSoonBox()
        {
            using (Start start = Lobby(true))
            {
                foreach (string[] lines in new[] { new[] { "StoreBtn OnClick", "BikeTabBtn OnClick" }, new[] { "TuningShopBtn OnClick", "MixTabBtn OnClick" }, new[] { "m_obtGarageBtn OnClick", "m_checkBoxBikeTab OnClick" } })
                {
                    start.Drive(lines, () => Open("prefabMessageBox_AfterUpdateNotice"), 600);
                    start.Drive(new[] { "ZpMessageBox Press_Comfirm", "btn_golobby_ OnClick" }, () => StartTests.IsInLobby() && GameObject.Find("prefabMessageBox_AfterUpdateNotice") == null, 600);
                }
                Assert.DoesNotContain("Exception", start.Log);
            }
        }

        private static ZpMagicBoxNew MagicBox()
        {
            return ZpGlobals.SceneM.MainMenuScene.Lobby.MagicBox;
        }

        // The items the store's list shows.
        private static ZpStore_StoreManager_Grid_Item_Element[] ShownItems()
        {
            return Store().StoreManager.Grid.GetComponentsInChildren<ZpStore_StoreManager_Grid_Item_Element>().Where(item => item.gameObject.activeInHierarchy).ToArray();
        }

        // The start through the lobby's tutorials, online or offline.
        private static Start Lobby(bool offline)
        {
            Start start = new Start(offline);
            start.Drive(offline ? OfflineLobby : OnlineLobby, StartTests.TutorialsDone, 4000);
            return start;
        }

        private static ZpStore Store()
        {
            return ZpGlobals.SceneM.MainMenuScene.Store;
        }

        private static ZpItemGachaInappStorePopup Popup()
        {
            return ZpGlobals.GlobalGUI.ItemGachaInappStorePopup;
        }

        // Whether the pop-up of the prefab is open (its opening has ended).
        private static bool Open(string prefab)
        {
            GameObject popup = GameObject.Find(prefab);
            return popup != null && popup.GetComponent<ZpPopupDialogBase>().IsClosePossible();
        }

        // Whether a purchase's fail dialog is shown: the in-app failure's message box (the gift's
        // its own), online once the app store's stand-in has answered the purchase unpaid (offline
        // no store is asked).
        internal static bool FailShown(Start start, string message = "InApp_Fail_Message")
        {
            return BoxShown(message) && (!ZpGlobals.UsingNetwork || start.Log.Contains("IAPManager.Purchase : "));
        }

        // Whether a message box shows the text of the key.
        private static bool BoxShown(string key)
        {
            return UnityEngine.Object.FindObjectsOfType(typeof(ZpMessageBox)).Cast<ZpMessageBox>().Any(box => box.gameObject.activeInHierarchy && box.MessageObject.text == ZpGlobalText.Instance.GetString(key));
        }
    }
}
