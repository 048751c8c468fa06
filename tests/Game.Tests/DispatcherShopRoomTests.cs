/*
 * Drives the game's reply handling for rooms, parts sales, shop buys, in-app transactions and the
 * career map, end to end through ZpNetwork. Each test queues one or more replies with Reply. It
 * then calls PumpUntil with a condition on what the recorder has heard or on game state, and
 * asserts on the globals the handlers wrote: ZpGlobals.PlayerM, the inventory and the career
 * manager. NetEventRecorder's private methods are named after the events and add the name plus
 * chosen arguments to Heard. Asserts on the whole list therefore check both which events came and
 * that no other one came.
 */
using System.Collections.Generic;
using System.Reflection;
using AldaRo;
using NorlaNix;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Replies of the garage, store, room and career areas sent by a loopback server to the game's
    // ZpNetwork, which reads them in its Update and hands them to the screens' events.
    public class DispatcherShopRoomTests : LoopbackServerTests<DispatcherShopRoomTests.NetEventRecorder>
    {
        const short Ok = (short)ClientErrorMessage.ERROR_NORMAL;
        /// <summary>
        /// Any non-normal code serves as a refusal; this room code is reused for the sale, in-app
        /// and career replies too.
        /// </summary>
        const short Refused = (short)ClientErrorMessage.GAME_ROOM_NOT_ALL_READY;

        // The screen side of the events: records each one it hears with its arguments.
        public class NetEventRecorder : MonoBehaviour
        {
            /// <summary>
            /// Filled in arrival order; the asserts compare the whole list, so an unexpected extra
            /// event fails a test.
            /// </summary>
            public readonly List<string> Heard = new List<string>();
            void NET_ROOM_ENTER_TOGETHER() { Heard.Add("NET_ROOM_ENTER_TOGETHER"); }
            void NET_ROOM_READY_FAILD() { Heard.Add("NET_ROOM_READY_FAILD"); }
            void NET_PARTSITEM_SELL_RESULT(int InGain) { Heard.Add("NET_PARTSITEM_SELL_RESULT " + InGain); }
            void NET_INAPP_TRANSACTION_RESULT(bool IsSuccess, int InSaleID, string InTransactionID, string InApplicationID)
            {
                // Only the success flag and the sale id go into the record; the transaction and
                // application ids are dropped.
                Heard.Add("NET_INAPP_TRANSACTION_RESULT " + IsSuccess + " " + InSaleID);
            }
            void NET_CAREER_ENTER_WORLDMAP() { Heard.Add("NET_CAREER_ENTER_WORLDMAP"); }
            void NET_ROOM_START_GAME(bool IsStart) { Heard.Add("NET_ROOM_START_GAME " + IsStart); }
        }

        /// <summary>
        /// The strings and the property array are empty rather than null; only the slot and the
        /// name differ between players.
        /// </summary>
        static KMPlayerInfo Player(byte InSlot, string InName)
        {
            return new KMPlayerInfo { slotId = InSlot, Name = InName, platformID = "", ImageURL = "", PropertyInfoArray = new KMPropertyInfo[0] };
        }

        [Fact]
        public void RoomInfoBuildsTheRoomAndTheRelayInfoStartsUdpAndEntersIt()
        {
            Reply(C2SPacketEnum.CMD_PacketCSRsGameRoomInfo, new PacketCSRsGameRoomInfo
            {
                ulGameRoomUID = 42, byMySlotID = 1, byOwnerSlotID = 0, nTrackID = 80400001,
                byGameMode = (byte)SolleNixMode.SPEED, byCreateMode = (byte)KMCreateMode.WITH_TOGETHER,
                arrPlayerInfo = new[] { Player(0, "host"), Player(1, "me") }, kTrackInfoArray = new KMTrackInfo[0]
            });
            Reply(C2SPacketEnum.CMD_PacketCSNtRelayServerInfo, new PacketCSNtRelayServerInfo("127.0.0.1", 40123));
            PumpUntil(() => m_Heard.Heard.Contains("NET_ROOM_ENTER_TOGETHER"));

            ZpRoomData room = ZpGlobals.PlayerM.GetRoomData();
            Assert.Equal(42UL, room.m_RoomID);
            Assert.Equal(SolleNixMode.SPEED, room.m_GameMode);
            // byMySlotID 1 against byOwnerSlotID 0 makes the local player a guest: slot 1 ("me")
            // is local and slot 0 ("host") is REMOTE.
            Assert.False(room.IsLocalHost());
            Assert.Equal("me", ZpGlobals.PlayerM.GetRoomPlayerLocal().m_Nick);
            Assert.Equal(BMPlayerType.REMOTE, ZpGlobals.PlayerM.GetRoomPlayerFromSlot(0).m_PlayerType);
            Assert.True(m_Network.IsNetState(NET_STATE.ROOM_TOGEHTER));
            // m_ConnectionUDP and its m_Started are read by reflection, so renaming either shows
            // up only as a NullReferenceException when the test runs.
            object udp = typeof(ZpNetwork).GetField("m_ConnectionUDP", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_Network);
            Assert.True((bool)udp.GetType().GetField("m_Started").GetValue(udp));

            // A refused ready takes the room's failure branch.
            Reply(C2SPacketEnum.CMD_PacketCSRsReadyGameRoom, new PacketCSRsReadyGameRoom(Refused));
            PumpUntil(() => m_Heard.Heard.Contains("NET_ROOM_READY_FAILD"));
        }

        [Fact]
        public void SoldPartsLeaveTheInventoryAndPayOutButARefusedSaleKeepsThem()
        {
            ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
            inventory.RES_AddInventoryItem(new KMUserItem { itemUid = 501, itemId = ZpFactory.m_ConstDefaultBodyID_VEHICLE });
            inventory.RES_AddInventoryItem(new KMUserItem { itemUid = 502, itemId = ZpFactory.m_ConstDefaultBodyID_VEHICLE });
            ZpGlobals.PlayerM.GameMoneyGold = 1000;

            Reply(C2SPacketEnum.CMD_PacketCSRsSellItems, new PacketCSRsSellItems { retCode = Refused, SellItems = new long[] { 502 }, TotalSellPrice = 70 });
            Reply(C2SPacketEnum.CMD_PacketCSRsSellItems, new PacketCSRsSellItems { retCode = Ok, SellItems = new long[] { 501 }, TotalSellPrice = 150 });
            // The refused sale is sent first, so both replies have been handled by the time the
            // accepted one raises its event. That gives 1000 + 150 = 1150 gold and 501 gone, while
            // 502 and its 70 are left untouched.
            PumpUntil(() => m_Heard.Heard.Count > 0);

            Assert.Equal(new[] { "NET_PARTSITEM_SELL_RESULT 150" }, m_Heard.Heard);
            Assert.False(inventory.IsContainsUserInventoryByUid(501));
            Assert.True(inventory.IsContainsUserInventoryByUid(502));
            Assert.Equal(1150, ZpGlobals.PlayerM.GameMoneyGold);
        }

        [Fact]
        public void BoughtItemJoinsTheInventoryWithTheNewBalanceAndARefusedInAppTransactionFails()
        {
            Reply(C2SPacketEnum.CMD_PacketCSRsBuyItemSilver, new PacketCSRsBuyItemSilver
            {
                retCode = Ok, buyItemID = ZpFactory.m_ConstDefaultBodyID_VEHICLE, remainSilver = 320, EquipItemUids = new long[0],
                items = new[] { new KMBuyItemInfo { itemUID = 777, itemID = ZpFactory.m_ConstDefaultBodyID_VEHICLE, PropertyInfoArray = new KMPropertyInfo[0] } }
            });
            Reply(C2SPacketEnum.CMD_PacketCSRsInAppPurchaseTransactionID, new PacketCSRsInAppPurchaseTransactionID
            {
                retCode = Refused, saleId = 9, transactionId = "", applicationId = ""
            });
            // The buy reply raises no recorded event, so one entry in Heard shows that the refused
            // in-app reply, sent second, has been handled too.
            PumpUntil(() => m_Heard.Heard.Count > 0);

            Assert.True(ZpGlobals.s_ScriptInventoryM.IsContainsUserInventoryByUid(777));
            Assert.Equal(320, ZpGlobals.PlayerM.GameMoneyGold);
            Assert.Equal(new[] { "NET_INAPP_TRANSACTION_RESULT False 9" }, m_Heard.Heard);
        }

        [Fact]
        public void EpisodeMapOpensItsStagesAndDailyPlaysAndARefusedRaceStartClosesTheStageWindow()
        {
            // The career's tables read the reward tables, loaded as the start loads them.
            ZpCSVDataPool.Instance.InitAllData();
            Reply(C2SPacketEnum.CMD_PacketCSRsCareerEpisodeMap, new PacketCSRsCareerEpisodeMap
            {
                retCode = Ok, stageInfo = new[] { new KMCareerStageInfo(101, new[] { true, false }) }, DailyStageList = new[] { new KMDailyStageInfo(124, 2) }
            });
            Reply(C2SPacketEnum.CMD_PacketCSRsCareerRaceStart, new PacketCSRsCareerRaceStart(Refused));
            // Count > 1 waits for both the map's event and the refused start's event, which must
            // arrive in that order.
            PumpUntil(() => m_Heard.Heard.Count > 1);

            Assert.Equal(new[] { "NET_CAREER_ENTER_WORLDMAP", "NET_ROOM_START_GAME False" }, m_Heard.Heard);
            ZpCareerManager careerM = ZpSingleton<ZpCareerManager>.instance;
            ZpCareerManager.cCareerStageResult result;
            Assert.True(careerM.GetCareerStageResult(101, out result));
            // The stage's completed list {true, false} has one true entry, hence one star; daily
            // stage 124 was sent with 2 plays, shown as "2".
            Assert.Equal(1, ZpCareerManager.GetStarRankCountByCompletedList(result.arrayCompleted));
            Assert.Equal("2", careerM.GetPlayCountLimitedStagePlayCountString(124));

            // The notice after the plays are used up closes the stage until more are bought.
            Reply(C2SPacketEnum.CMD_PacketCSNtDailyStageInfo, new PacketCSNtDailyStageInfo(Ok, new[] { new KMDailyStageInfo(124, 0) }));
            // The wait itself is the check: 0 plays left for stage 124 must make it unplayable,
            // and no assert follows.
            PumpUntil(() => !careerM.IsPossiblePlayPlayCountLimitedStage(124));
        }
    }
}
