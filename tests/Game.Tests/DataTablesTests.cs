using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataTablesTests
    {
        // Tables that only the tests read: tests/Game.Tests/DataTables/CSV.
        static T LoadFromTestData<T>(System.Func<T> _create)
        {
            string saved = EngineHost.ResourcesPath;
            EngineHost.ResourcesPath = Path.Combine(saved, "..", "..", "tests", "Game.Tests", "DataTables");
            try
            {
                return _create();
            }
            finally
            {
                EngineHost.ResourcesPath = saved;
                EngineHost.Reset();
            }
        }

        [Fact]
        public void TheFiveStagesLoadEveryTableAndTheGameReadsLevelsConstantsAndStoreItemsBack()
        {
            EngineHost.Reset();
            ZpCSVDataPool pool = ZpCSVDataPool.Instance;
            pool.InitAllData();

            // A level starts at its row's exp: level 2 at 100, level 3 at 300.
            Assert.Equal(1, pool.IfLevelExpInfo.CalculateLevel(0));
            Assert.Equal(2, pool.IfLevelExpInfo.CalculateLevel(299));
            Assert.Equal(199, pool.IfLevelExpInfo.GetExpDelta(299));
            // The last level (13, from 7,800) keeps any exp past its start.
            Assert.Equal(13, pool.IfLevelExpInfo.CalculateLevel(9000));

            long value;
            Assert.True(pool.IfConstValueInfo.TryGetValue("flower_max", out value));
            Assert.Equal(99, value);
            Assert.False(pool.IfConstValueInfo.TryGetValue("no_such_key", out value));
            Assert.Equal(0.5f, pool.IfConstFloatInfo.GetValue("UiPopupInitTime"));

            // The store groups its rows by the part type that the item database gives each item.
            List<tagShopItemInfo> bodies = pool.IfShopItemInfo.GetVehiclePartsItemList(ZpCSVShopItemInfo.VEHICLE_PARTS.BODY);
            Assert.Single(bodies);
            Assert.Equal(20000100, bodies[0].ItemID);
        }

        [Fact]
        public void TheItemDatabaseJoinsAnItemsTablesAndReadsAMissingColumnAsTheEmptyValueOfItsType()
        {
            EngineHost.Reset();
            ZpItemDB db = ZpItemDB.Instance;
            Assert.True(db.IsEndLoad);
            Assert.Equal("Basic Kart", db.GetItemDB(20000000, KEY_ITEMDB.s_Name));

            // cs_DefaultVehicle adds the default parts to the body that cs_CarParts holds.
            Assert.Equal(20300000, (int)db.GetItemDB(20000000, DEFAULTVEHICLE.i_DefaultSpoiler.ToString()));
            Assert.Equal(10301003, ZpInventory.Instance.GetDefaultCostume(BMAvatarClass.TOTO));

            // Goods have no i_Index: it reads as 0, so they are not car parts.
            Assert.True(ZpItemUtil.IsCarPartitem(20000000));
            Assert.False(ZpItemUtil.IsCarPartitem(33000000));
            Assert.False(db.Contains(33000000, KEY_ITEMDB.i_Index.ToString()));
            Assert.Equal(string.Empty, db.GetItemDB(99999999, KEY_ITEMDB.s_Name));

            // The race's tables read the same way: a body with no row rises by 0.
            Assert.Equal(0f, (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_CameraForBigCar, 20000000, C_CAMERAFORBIGCAR.f_AdditionalHeight.ToString()));
            Assert.Equal(5000f, (float)ZpInGameDB.Instance.GetInGameDB(INGAME_DBTABLE.c_SlipSensitivity, 1, C_SLIPSENSITIVITY.f_SlipStiffness.ToString()));
        }

        [Fact]
        public void AGuideRowWithANegativeImageCountIsDroppedAndAQuotedCellKeepsItsComma()
        {
            EngineHost.Reset();
            ZpCSVSystemGuideInfo guide = LoadFromTestData(() => new ZpCSVSystemGuideInfo());

            List<tagSystemGuideInfo> rows = guide.GetSystemGuideList(eSystemGuideType.OUTGAME);
            Assert.Single(rows);
            Assert.Equal("Controls, basics", rows[0].strGuideTitle);
            Assert.Equal("Next", rows[0].strButtonDesc);
            Assert.False(guide.GetSystemGuideInfo(eSystemGuideMenuType.GAME_MODE).bValidValue);
        }

        [Fact]
        public void TheChatFilterCoversTheLongestSlangWordAtEachPlaceAndKeepsTheLength()
        {
            EngineHost.Reset();
            ZpCSVSlangInfo slang = LoadFromTestData(() => new ZpCSVSlangInfo());

            Assert.Equal("so ********* ba", slang.Filter("so badderbad ba"));
        }
    }
}
