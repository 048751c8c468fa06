using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Start = Game.Tests.StartTests.Start;

namespace Game.Tests
{
    // Jobs whose requests the server stand-in answers from the client's tables, and whose results
    // it keeps for the run.
    public partial class RaceTests
    {
        // After a room's race won (the test drives the kart), the player's own profile shows what the
        // run holds: the exp the race added and the race among the item races, from the server's
        // answer as from the client's own count.
        [Fact]
        public void OnlineRaceWonShowsItsExpAndPlayInThePlayersProfile()
        {
            using (Start start = new Start(false))
            {
                start.Drive(StartTests.OnlineLogin.Concat(StartTests.GachaTutorial), StartTests.TutorialsDone, 4000);
                ZpGameMaster gm = EnterRace(start, null, new[] { "m_objMPlayBtn OnClick", "Premium OnClick", "DefaultJoin OnClick", "Personal_WithFriend OnClick" }, SolleNixMode.ITEM, "StartButton OnClick");
                int exp = ZpGlobals.PlayerM.Exp, itemRaces = ZpGlobals.PlayerM.SocialUser.m_RaceInfo.m_ItemRaceCount;
                ZpVehicleBase local = DriveToTheGoal(gm);
                Result(start, new string[0]);
                // The lobby, which keeps the player (the data's player has done the career
                // tutorial): the tutorials' completion message closed, the profile.
                ZpLobby_Profile profile = null;
                start.Drive(new[] { "btn_golobby_ OnClick", "ZpMessageBox Press_Comfirm", "ProfileBtn OnClick" },
                    () => (profile = UnityEngine.Object.FindObjectOfType<ZpLobby_Profile>()) != null && profile.m_LabelTotalItemRaceValue.text != string.Empty, 3000, 45);
                Assert.True(local.m_RewardExp > 0);
                Assert.Equal(exp + local.m_RewardExp, ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_Exp);
                Assert.Equal(exp + local.m_RewardExp, StartTests.Price(profile.m_LabelTotalExpValue));
                Assert.Equal(itemRaces + 1, StartTests.Price(profile.m_LabelTotalItemRaceValue));
                Assert.DoesNotContain("Exception:", start.Log);
            }
        }
    }

    public partial class StoreTests
    {
        // The in-app store's ten draw (the card after the single draws and the body gacha) takes the
        // price its button shows and draws ten parts, which join the inventory: the result, once
        // the lever's time has run, opens its ten balls, each naming its part. Its points reach the
        // gauge's second mark (20), whose bonus (a spoiler) the level-2 button then draws.
        [Fact]
        public void InAppGachaTabsTenDrawDrawsTenPartsForItsPrice()
        {
            using (Start start = Lobby(false))
            {
                Func<int> parts = () => StartTests.Held(20600100) + StartTests.Held(20000100);
                int silver = ZpGlobals.PlayerM.GameMoneyGold, held = parts(), gauge = ZpGlobals.PlayerM.BonusGachaGagePoint;
                Func<ZpGachaResult> result = () => Open("prefabGachaResult") ? GameObject.Find("prefabGachaResult").GetComponent<ZpGachaResult>() : null;
                start.Drive(StartTests.Queue.Concat(new[] { "m_objItemGachaBtn OnClick", "PrefabContentsItemGacha_GridItem#5 OnClick", "ZpMessageBox Press_Comfirm" }),
                    () => result() != null && result()._OKBtn.gameObject.activeInHierarchy, 2000, 30);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRqTotalGachaTenPull + " -> ", start.Log);
                Assert.Equal(silver - StartTests.Price(ZpGlobals.GlobalGUI.ItemGachaContents.m_labelPurchaseBtnPrice), ZpGlobals.PlayerM.GameMoneyGold);
                Assert.Equal(10, result().m_ListGachaResultItem.Count(ball => ball._Close && ball.txt_name.text != string.Empty));
                Assert.Equal(held + 10, parts());
                Assert.Equal(gauge + 10, ZpGlobals.PlayerM.BonusGachaGagePoint);
                Assert.Equal(1, ZpGlobals.PlayerM.BonusGachaPoint2LvCount);
                int spoilers = StartTests.Held(20300100);
                start.Drive(new[] { "_OKBtn OnClick", "m_BonusButton1 OnClick" }, () => result() != null && StartTests.Held(20300100) == spoilers + 1, 900);
                Assert.Equal(0, ZpGlobals.PlayerM.BonusGachaPoint2LvCount);
                Assert.DoesNotContain("Exception", start.Log);
            }
        }
    }

    public partial class StartTests
    {
        // The wheel's hidden skill opened, its upgrade pop-up offers the next level for stars and for
        // silver (cs_AffectUpgrade's delivery price, held in stars): each pay takes the price its
        // button shows, with the level's element, and raises the skill a level.
        [Fact]
        public void GarageUpgradesThePartsSkillForStarsAndForSilver()
        {
            using (Start start = Enter("m_obtGarageBtn OnClick", IsInGarage, "m_checkBoxWheelTab OnClick"))
            {
                AldaRo.KMUserItem wheel = Item(12);
                Job(start, C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill, new[] { "CheckBoxItem OnClick", "m_btnSkillGachaFree OnClick" }, () => wheel.isOpenSkill && Shown<ZpMessageBoxExpertSkillGacha>());
                start.Drive(new[] { "SkillGachaOKBtn OnClick" }, () => !Shown<ZpMessageBoxExpertSkillGacha>() && !ZpGlobals.GlobalGUI.m_Collider.enabled, 300);
                ZpUpgradePopUp popup = null;
                Func<bool> offered = () => (popup = UnityEngine.Object.FindObjectOfType<ZpUpgradePopUp>()) != null && popup.IsClosePossible();
                start.Drive(new[] { "m_btnSkillUpgradePopup OnClick" }, offered, 300);
                int stars = ZpGlobals.PlayerM.CashStar, elements = Elements(71000001), price = Price(popup.m_labelCashPrice);
                Job(start, C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByStar, new[] { "PayCashBtn OnClick" }, () => wheel.SkillInfo.SkillLevel == 2 && ZpGlobals.PlayerM.CashStar == stars - price);
                Assert.Equal(elements - 1, Elements(71000001));
                start.Drive(new[] { "m_btnSkillUpgradePopup OnClick" }, offered, 300);
                int silver = ZpGlobals.PlayerM.GameMoneyGold;
                price = Price(popup.m_labelGameMoneyPrice);
                Job(start, C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold, new[] { "PayGameMoneyBtn OnClick" }, () => wheel.SkillInfo.SkillLevel == 3 && ZpGlobals.PlayerM.GameMoneyGold == silver - price);
                Assert.Equal(elements - 2, Elements(71000001));
            }
        }

        // The option not to take friend requests, switched, stays as the run keeps it: the player's
        // own profile, whose answer gives the client the player's social info again, leaves it so,
        // and the request tab opened again shows it.
        [Fact]
        public void TheOptionNotToTakeRequestsStaysAfterThePlayersProfile()
        {
            using (Start start = new Start(false))
            {
                start.Drive(OnlineLogin.Concat(GachaTutorial), TutorialsDone, 4000);
                ZpPlayerManager.ZpSocialUser user = ZpGlobals.PlayerM.SocialUser;
                bool taking = user.m_UserInfo.m_IsAcceptFriendRequest;
                start.Drive(new[] { "FriendsBtn OnClick", "RequestFriendsTab OnClick", "m_QuiesceCheckBtn OnClick" }, () => user.m_UserInfo.m_IsAcceptFriendRequest != taking, 900, 45);
                start.Drive(new[] { "ProfileBtn OnClick" }, () => ZpGlobals.PlayerM.SocialUser != user && Shown<ZpLobby_Profile>(), 600, 30);
                ZpFriendTabMenu_RequestGameFriend requests = ZpGlobals.SceneM.MainMenuScene.FriendsDialog.m_requestGameFriend;
                start.Drive(new[] { "prefabProfile/CloseBtn OnClick", "GameFriendsTab OnClick", "RequestFriendsTab OnClick" }, () => !Shown<ZpLobby_Profile>() && requests.gameObject.activeInHierarchy, 900, 45);
                Assert.Equal(!taking, ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_IsAcceptFriendRequest);
                Assert.Equal(taking, requests.m_QuiesceCheckBtn.isChecked);
                Assert.Equal(1, start.Log.Split(C2SPacketEnum.CMD_PacketCSRqSetFriendRequest + " -> ").Length - 1);
            }
        }
    }

    public partial class FriendsTests
    {
        // A player that the search finds who already asked the player (Cy) is not asked: the server
        // refuses it as already so, and the player's sent requests stay empty.
        [Fact]
        public void APlayerFoundBySearchWhoAskedIsNotAsked()
        {
            using (StartTests.Start start = OpenFriends())
            {
                ZpFriendTabMenu_RequestGameFriend requests = Dialog().m_requestGameFriend;
                start.Drive(new[] { "RequestFriendsTab OnClick", "SentRequestsTab OnClick" }, () => Names(requests, 2).Length == 1 && Shown(requests)[1], 300);
                start.Drive(new[] { "m_inputName OnInput Cy", "SearchBtn OnClick" }, () => Names(requests, 2).SequenceEqual(new[] { "Cy" }), 300);
                start.Drive(new[] { "RequestBtn OnClick", Confirm }, () => Requests(start, C2SPacketEnum.CMD_PacketCSRqAddFriend) == 1 && UnityEngine.Object.FindObjectOfType<ZpTweetBox>() != null, 300);
                Assert.Contains(C2SPacketEnum.CMD_PacketCSRsAddFriend + " retCode " + (int)ClientErrorMessage.ERROR_FRIEND_ALREADY_FRIEND, start.Log);
                Assert.Empty(Names(requests, 1));
                Assert.DoesNotContain("Exception", start.Log);
            }
        }
    }
}
