/*
 * Converts rental period types into day counts and tick durations. It also checks whether
 * extending an expiration by a period would place it 600 or more days past the current local time.
 * CheckPeriodMaxOver gets its extension from GetPeriodIncreaseTime, which uses GetPeriodDay unless
 * the test flag selects fixed tick counts.
 */
using System;

namespace KMCSCommonLib
{
    public class ItemBuyHelper
    {
        public static int GetPeriodDay(ePeriodType _ePeriodType)
        {
            switch (_ePeriodType)
            {
                case ePeriodType.E_3DAY: return 3;
                case ePeriodType.E_7DAY: return 7;
                case ePeriodType.E_30DAY: return 30;
                default:
                    break;
            }

            return 0;
        }

        public static long GetPeriodIncreaseTime(ePeriodType _ePeriodType, bool _bTestIncreaseTime)
        {
            if (_bTestIncreaseTime == true)
            {
                switch (_ePeriodType)
                {
                    case ePeriodType.E_3DAY: return 100000000L;
                    case ePeriodType.E_7DAY: return 200000000L;
                    case ePeriodType.E_30DAY: return 300000000L;

                    default:
                        break;
                }

                return 0L;
            }

            // One day is 864,000,000,000 ticks of 100 nanoseconds, so E_7DAY gives
            // 6,048,000,000,000 ticks; types without a day count give 0.
            return (GetPeriodDay(_ePeriodType) * 864000000000L);
        }

        public static DateTime DefalutPeriodDate()
        {
            return new DateTime(9999, 12, 31);
        }

        public static bool CheckPeriodMaxOver(long lExpirationDateTick, ePeriodType _ePeriodType, bool _bTestIncreaseTime)
        {
            long lTempExpirationDateTick = lExpirationDateTick + GetPeriodIncreaseTime(_ePeriodType, _bTestIncreaseTime);
            TimeSpan TSTemp = new TimeSpan(new DateTime(lTempExpirationDateTick).Ticks - DateTime.Now.Ticks);
            
            // With an expiration 595 days ahead and E_7DAY in normal mode, the gap becomes 602
            // days, which reaches 600 and returns true.
            if (TSTemp.TotalDays >= (int)ItemPeriod.MAX_TIME_DAY)
            {
                return true;
            }

            return false;
        }

        private enum ItemPeriod : int
        {
            MAX_TIME_DAY = 600,
        }
    }
}
