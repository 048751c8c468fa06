using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using AldaRo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game's own requests (ZpNetwork's SendTCP_ methods) to the game-server stand-in, which
    // answers from its player data file (stubs/GameServer/Player.json); the replies go through the
    // client's dispatcher to the stores and events that the screens read.
    public class StandInServerTests : LoopbackServerTests<StandInServerTests.NetEventRecorder>
    {
        // The screen side of the events: records each one it hears with its arguments.
        public class NetEventRecorder : MonoBehaviour
        {
            public readonly List<string> Heard = new List<string>();
            public PacketCSRsDecomposedItem Decomposed;
            void NET_RECEIVE_GAMEFRIENDSLIST() { Heard.Add("NET_RECEIVE_GAMEFRIENDSLIST"); }
            void NET_SEND_ENERGY_RESULT(long InUid, long InNext, bool IsSuccess) { Heard.Add("NET_SEND_ENERGY_RESULT " + InUid + " " + IsSuccess); }
            void NET_POST_DELETE(long InPostUid) { Heard.Add("NET_POST_DELETE " + InPostUid); }
            void NET_DISASSEMBLE_RESULT(PacketCSRsDecomposedItem InPacket) { Heard.Add("NET_DISASSEMBLE_RESULT"); Decomposed = InPacket; }
            void NET_LOGIN_USER_INVENTORY_RESULT(bool IsFirst) { Heard.Add("NET_LOGIN_USER_INVENTORY_RESULT"); }
            void NET_UPGRADE_ITEM_RESULT(ZpParameter InParam) { Heard.Add("NET_UPGRADE_ITEM_RESULT " + InParam[0]); }
            void NET_PARTS_EVOLUTION_RESULT(PacketCSRsItemEvolution InPacket) { Heard.Add("NET_PARTS_EVOLUTION_RESULT"); }
            void NET_ROOM_ENTER_TOGETHER() { Heard.Add("NET_ROOM_ENTER_TOGETHER"); }
            void NET_ROOM_START_ENABLE(bool IsEnable) { Heard.Add("NET_ROOM_START_ENABLE " + IsEnable); }
            void NET_ROOM_START_GAME(int InTrackID) { Heard.Add("NET_ROOM_START_GAME " + InTrackID); }
            void EnterSceneFromGame(ZpSceneManager.RMScene InScene) { Heard.Add("EnterSceneFromGame " + InScene); }
            void NET_CAREER_RECEIVE_REWARDINFO() { Heard.Add("NET_CAREER_RECEIVE_REWARDINFO"); }
            void NET_INAPP_VERIFY_RESULT(ZpParameter InParam) { Heard.Add("NET_INAPP_VERIFY_RESULT " + ((KMBillingData[])InParam[0]).Length); }
            void NET_INAPP_GIFT_VERIFY_RESULT(ZpParameter InParam) { Heard.Add("NET_INAPP_GIFT_VERIFY_RESULT " + ((KMBillingData[])InParam[0]).Length); }
        }

        public StandInServerTests() : base(true)
        {
        }

        // The section of the player data file that fills the packet class's replies.
        static JsonElement Data(string InPacketClass)
        {
            using (JsonDocument data = JsonDocument.Parse(File.ReadAllText(GameServer.PlayerData.DefaultPath)))
                return data.RootElement.GetProperty(InPacketClass).Clone();
        }

        static JsonElement UserInfo
        {
            get { return Data("PacketCSRsUserInfo").GetProperty("userInfo"); }
        }

        [Fact]
        public void FriendListBringsTheFriendsOfThePlayerFileAndEnergyGoesToEachOfThem()
        {
            m_Network.SendTCP_GetGameFriendsList(true);
            PumpUntil(() => m_Heard.Heard.Contains("NET_RECEIVE_GAMEFRIENDSLIST"));

            List<long> friends = new List<long>();
            foreach (JsonElement friend in Data("PacketCSRsFriendList").GetProperty("socialInfoList").EnumerateArray())
            {
                friends.Add(friend.GetProperty("UserUID").GetInt64());
                Assert.Equal(friend.GetProperty("name").GetString(), ZpGlobals.PlayerM.GetGameFriendName(friends[friends.Count - 1]));
            }
            Assert.NotEmpty(friends);

            // The energy reply has one result per friend asked for.
            m_Network.SendTCP_SendEnergy(friends.ToArray());
            PumpUntil(() => m_Heard.Heard.Count > friends.Count);
            foreach (long friend in friends)
                Assert.Contains("NET_SEND_ENERGY_RESULT " + friend + " True", m_Heard.Heard);
        }

        [Fact]
        public void PostBoxHoldsThePostsOfThePlayerFileAndAnItemPostsAttachmentJoinsTheInventory()
        {
            ZpPostDataManager.UpdatePost(E_PostType.ALL);
            int posts = Data("PacketCSRsLoadPostBox").GetProperty("posts").GetArrayLength();
            PumpUntil(() => ZpPostDataManager.GetEnergyPostList().Count + ZpPostDataManager.GetRestPostList().Count == posts);

            // An item post is one of no goods kind; its attachment comes in the item notice.
            KMPost item = ZpPostDataManager.GetRestPostList().Find(post => post.type != (byte)KMPostType.STAR && post.type != (byte)KMPostType.GOLD);
            m_Network.SendTCP_Post_Accept(item.postUid);
            PumpUntil(() => m_Heard.Heard.Contains("NET_POST_DELETE " + item.postUid));
            Assert.True(ZpGlobals.s_ScriptInventoryM.IsContainsItemID(item.itemID));
        }

        [Fact]
        public void InventoryComesFromThePlayerFileAndGarageRepliesNameTheItemAskedForWithTheFileBalance()
        {
            m_Network.SendTCP_REQ_UserInventory();
            PumpUntil(() => m_Heard.Heard.Contains("NET_LOGIN_USER_INVENTORY_RESULT"));
            foreach (JsonElement item in Data("PacketCSNtUserGeneralItem").GetProperty("items").EnumerateArray())
                Assert.True(ZpGlobals.s_ScriptInventoryM.IsContainsUserInventoryByUid(item.GetProperty("itemUid").GetInt64()));

            // The upgrade reply names the item as targetItemUid, the request as itemUid.
            long itemUid = Data("PacketCSNtUserGeneralItem").GetProperty("items")[0].GetProperty("itemUid").GetInt64();
            m_Network.SendTCP_REQ_UpgradeItemBySilver(itemUid, new KMProductItem());
            m_Network.SendTCP_DecomposeItem(new long[] { itemUid });
            m_Network.SendTCP_PartsEvolutionCompose(itemUid);
            PumpUntil(() => m_Heard.Heard.Count > 3);

            Assert.Equal(new[] { "NET_LOGIN_USER_INVENTORY_RESULT", "NET_UPGRADE_ITEM_RESULT " + itemUid, "NET_DISASSEMBLE_RESULT", "NET_PARTS_EVOLUTION_RESULT" }, m_Heard.Heard);
            Assert.Equal(UserInfo.GetProperty("silver").GetInt32(), ZpGlobals.PlayerM.GameMoneyGold);
            Assert.Equal(new[] { itemUid }, m_Heard.Decomposed.nItemUID);
            Assert.Equal(Data("PacketCSRsDecomposedItem").GetProperty("kResultElementItem")[0].GetProperty("ItemID").GetInt32(), m_Heard.Decomposed.kResultElementItem[0].ItemID);
        }

        [Fact]
        public void TimeAttackEndsOnTheLastLapWithTheLocalRecordAndGoesBackToTheWaitingRoom()
        {
            m_Network.SendTCP_Room_Practice(SolleNixMode.TIMEATTACK);
            m_Network.SendTCP_Room_StartGame(new int[0]);
            PumpUntil(() => m_Heard.Heard.Count > 1);

            int lastLap = Data("PacketCSRsGameRoomInfo").GetProperty("kTrackInfoArray")[0].GetProperty("MaxLapCount").GetInt32();
            m_Network.SendTCP_Game_LapTime(ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Slot, lastLap, 61.5f);
            m_Network.SendTCP_EXITRace();
            PumpUntil(() => m_Heard.Heard.Contains("EnterSceneFromGame " + ZpSceneManager.RMScene.WAITING_ROOM));

            float record, best;
            ZpGlobals.PlayerM.GetRoomData().GetMyTimeAttackRecordTime(out record, out best);
            Assert.Equal(61.5f, record);
        }

        [Fact]
        public void CareerRaceEndOpensThePlayedStageAndADailyStagePurchaseTellsItsPlays()
        {
            ZpCareerManager careerM = ZpSingleton<ZpCareerManager>.instance;
            careerM.StartCareerModeGame(102);
            m_Network.SendTCP_CareerModeRaceEndResult(102, new[] { true, true, false }, 1, 70f);
            PumpUntil(() => m_Heard.Heard.Contains("NET_CAREER_RECEIVE_REWARDINFO"));
            ZpCareerManager.cCareerStageResult result;
            Assert.True(careerM.GetCareerStageResult(102, out result));
            Assert.Equal(2, ZpCareerManager.GetStarRankCountByCompletedList(result.arrayCompleted));

            JsonElement daily = Data("PacketCSRsCareerEpisodeMap").GetProperty("DailyStageList")[0];
            int stage = daily.GetProperty("StageNumber").GetInt32();
            m_Network.SendTCP_CareerModePurchaseDailyLimitedStagePlayCount(stage);
            PumpUntil(() => careerM.IsPossiblePlayPlayCountLimitedStage(stage));
            Assert.Equal((daily.GetProperty("RemainCount").GetInt32() + 1).ToString(), careerM.GetPlayCountLimitedStagePlayCountString(stage));
        }

        [Fact]
        public void PurchaseAndGiftVerifiesAreRefused()
        {
            BillingPurchaseData[] purchase = { new BillingPurchaseData("t1", "", "", "", "") };
            m_Network.SendTCP_InApp_Verify(BuyType.NONE, 0, "", "", purchase);
            m_Network.SendTCP_InApp_Gift_Verify(2001, 1, 0, "", "", purchase);
            PumpUntil(() => m_Heard.Heard.Count > 1);

            Assert.Equal(new[] { "NET_INAPP_VERIFY_RESULT 0", "NET_INAPP_GIFT_VERIFY_RESULT 0" }, m_Heard.Heard);
        }
    }
}
