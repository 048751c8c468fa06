/*
 * Builds lookup tables at construction that map enum values to each value's ToString name, for
 * period category, period type, period increase method, money type and item delete cause. The
 * constructor runs one builder per table. Each builder adds a fixed list of members, then checks
 * that the table holds the expected number of entries and throws an Exception if it does not.
 */
using System;
using System.Collections.Generic;

namespace KMCSCommonLib
{
    public class EnumString
    {
        /// <summary>
        /// Each table is filled once by its builder in the constructor. Add throws
        /// ArgumentException if a key is already present, so two enum members sharing one
        /// underlying value would stop construction at that point.
        /// </summary>
        Dictionary<ePeriodCategory, String> m_dicPeriodCategory = new Dictionary<ePeriodCategory, String>();
        Dictionary<ePeriodType, String> m_dicPeriodType = new Dictionary<ePeriodType, String>();
        Dictionary<ePeriodIncreadMethod, String> m_dicPeriodIncreadMethod = new Dictionary<ePeriodIncreadMethod, String>();

        Dictionary<eMoneyType, String> m_dicMoney = new Dictionary<eMoneyType, String>();

        Dictionary<eItemDeleteCause, String> m_dicItemDeleteCause = new Dictionary<eItemDeleteCause, String>();

        public EnumString()
        {
            BuildPeriodCategoryString();
            BuildPeriodTypeString();
            BuildPeriodIncreadMethodString();

            BuildMoneyString();

            BuildItemDeleteCauseString();
        }

        void BuildPeriodCategoryString()
        {
            // ToString returns the member name for a value that matches a declared member, so each
            // entry maps a value such as E_NONE to the text "E_NONE".
            m_dicPeriodCategory.Add(ePeriodCategory.E_NONE, ePeriodCategory.E_NONE.ToString());
            m_dicPeriodCategory.Add(ePeriodCategory.E_UNLIMITED, ePeriodCategory.E_UNLIMITED.ToString());
            m_dicPeriodCategory.Add(ePeriodCategory.E_PERIOD, ePeriodCategory.E_PERIOD.ToString());
            m_dicPeriodCategory.Add(ePeriodCategory.E_ONCE, ePeriodCategory.E_ONCE.ToString());

            // The expected count must equal the number of Add calls above, here four; the builder
            // runs only from the constructor, on an empty table.
            if (m_dicPeriodCategory.Count != 4)
            {
                throw new Exception("BuildPeriodCategoryString Check Count Error");
            }
        }

        void BuildPeriodTypeString()
        {
            m_dicPeriodType.Add(ePeriodType.E_NONE, ePeriodType.E_NONE.ToString());
            m_dicPeriodType.Add(ePeriodType.E_3DAY, ePeriodType.E_3DAY.ToString());
            m_dicPeriodType.Add(ePeriodType.E_7DAY, ePeriodType.E_7DAY.ToString());
            m_dicPeriodType.Add(ePeriodType.E_30DAY, ePeriodType.E_30DAY.ToString());

            if (m_dicPeriodType.Count != 4)
            {
                throw new Exception("BuildPeriodTypeString Check Count Error");
            }

        }

        void BuildPeriodIncreadMethodString()
        {
            m_dicPeriodIncreadMethod.Add(ePeriodIncreadMethod.E_NONE, ePeriodIncreadMethod.E_NONE.ToString());
            m_dicPeriodIncreadMethod.Add(ePeriodIncreadMethod.E_BUY, ePeriodIncreadMethod.E_BUY.ToString());
            m_dicPeriodIncreadMethod.Add(ePeriodIncreadMethod.E_POST, ePeriodIncreadMethod.E_POST.ToString());

            if (m_dicPeriodIncreadMethod.Count != 3)
            {
                throw new Exception("BuildPeriodIncreadMethodString Check Count Error");
            }
        }

        void BuildMoneyString()
        {
            m_dicMoney.Add(eMoneyType.E_GAME_MONEY, eMoneyType.E_GAME_MONEY.ToString());
            m_dicMoney.Add(eMoneyType.E_CASH, eMoneyType.E_CASH.ToString());

            if (m_dicMoney.Count != 2)
            {
                throw new Exception("BuildMoneyString Check Count Error");
            }
        }

        /// <summary>
        /// A member added to this list also needs the expected count below raised, or the check
        /// throws on every construction.
        /// </summary>
        void BuildItemDeleteCauseString()
        {
            m_dicItemDeleteCause.Add(eItemDeleteCause.E_NORMAL, eItemDeleteCause.E_NORMAL.ToString());
            m_dicItemDeleteCause.Add(eItemDeleteCause.E_USE, eItemDeleteCause.E_USE.ToString());
            m_dicItemDeleteCause.Add(eItemDeleteCause.E_SELL, eItemDeleteCause.E_SELL.ToString());
            m_dicItemDeleteCause.Add(eItemDeleteCause.E_EXPIRATION, eItemDeleteCause.E_EXPIRATION.ToString());

            if (m_dicItemDeleteCause.Count != 4)
            {
                throw new Exception("BuildItemDeleteCauseString Check Count Error");
            }
        }
    }
}
