/*
 * Checks ItemBuyHelper's period arithmetic in ticks, and its check against a six hundred day
 * maximum.
 */
using System;
using KMCSCommonLib;
using Xunit;

namespace Game.Tests
{
    public class ItemBuyHelperTests
    {
        [Fact]
        public void PeriodsGiveDaysOrTestSecondsAndTheMaxCheckIsSixHundredDays()
        {
            // A day is 864000000000 ticks. Test mode gives 200000000 ticks, that is 20 seconds,
            // instead.
            Assert.Equal(7 * 864000000000L, ItemBuyHelper.GetPeriodIncreaseTime(ePeriodType.E_7DAY, false));
            Assert.Equal(200000000L, ItemBuyHelper.GetPeriodIncreaseTime(ePeriodType.E_7DAY, true));
            Assert.Equal(0, ItemBuyHelper.GetPeriodDay(ePeriodType.E_NONE));

            // 590 days plus 3 is 593, under the maximum; plus 30 is 620, which is over it.
            long in590Days = DateTime.Now.AddDays(590).Ticks;
            Assert.False(ItemBuyHelper.CheckPeriodMaxOver(in590Days, ePeriodType.E_3DAY, false));
            Assert.True(ItemBuyHelper.CheckPeriodMaxOver(in590Days, ePeriodType.E_30DAY, false));
        }
    }
}
