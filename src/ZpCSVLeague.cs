/*
 * Loads three league CSV tables and answers lookups against them. LoadLocal reads the daily reward
 * table into the base class's m_Data, the class/tier table into m_ListLeagueSystem and the
 * per-class constants into m_ListLeagueRequire, in that order. It sets m_bInit only when all three
 * parse, so a failed load is retried from the start on the next call. The lookup methods scan
 * these lists linearly by class and tier. Several also depend on row order, reading the next row
 * as the next rank or treating thresholds as ascending. Most misses are logged and answered with a
 * fixed fallback value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// CSV data Loader class
/// </summary>
public class ZpCSVLeague : ZpCSVLoadBase<List<tagLeagueRewardText>> {
    //////////////////////////////////////////////////////////////////////////
    //
    // structure
    //
    //////////////////////////////////////////////////////////////////////////

    #region System structure
    public class tagLeagueSystem
    {
        /// <summary>
        /// icon
        /// </summary>
        public string Ticon;
        /// <summary>
        /// Å¬·¡½º
        /// </summary>
        public int Tclass;
        /// <summary>
        /// Æ¼¾î
        /// </summary>
        public int Ttier;
        /// <summary>
        /// °æÇèÄ¡ ÃÖ´ë
        /// </summary>
        public int TPointMax;

        /// <summary>
        /// Profile index tied to this class and tier; GetSystemProfileIndex reads it from a class
        /// and tier, and GetSystemClassTier searches by it in the other direction.
        /// </summary>
        public int Tprofile;
    }
    #endregion

    #region Reward structure
    /// <summary>
    /// One row of cs_LeagueConstValue, filled field by field in the exact column order
    /// RegisterRequireEnergy reads.
    /// </summary>
    public class tagLeagueRequireEnergy
    {
        public int Tclass;
        public int Ttier;

        /// <summary>
        /// Returned by GetLeagueRequire; for class 0 the first row's value is used whatever class
        /// that row holds.
        /// </summary>
        public int TEnergy;
        public int TBonusMoney1;
        public int TBonusMoney2;
        public int TBonusMoney3;
        public int TBonusMoney4;
        /// <summary>
        /// Both weekly reward IDs are handed out together as a two-element array by
        /// GetLeagueWeekReward.
        /// </summary>
        public int TWeeklyRewardOne;
        public int TWeeklyRewardTwo;
        /// <summary>
        /// GetLeagueClassActive turns a stored value of 1 into false and any other value into true.
        /// </summary>
        public int TClassObjActive;
    }
    #endregion

    private const float CONST_DEF_TYPING_SPEED = 0.1f;
    /// <summary>
    /// Rows stay in file order. CalculateLevel, GetPercentExp, GetExpNextClassTier and
    /// GetNextClassTier work by list position, so reordering the CSV changes their results.
    /// </summary>
    private List<tagLeagueSystem> m_ListLeagueSystem; //¸®±× ½Ã½ºÅÛ ¸®½ºÆ®
    private List<tagLeagueRequireEnergy> m_ListLeagueRequire; //¸®±× ¿ä±¸ µ¥ÀÌÅÍ ¸®½ºÆ®
    /// <summary>
    /// Filled lazily by GetTextIndexDataClass and GetTextIndexDataWeek, then kept and returned as
    /// the same list for the life of this object.
    /// </summary>
    private List<string> m_ListClassText;
    private List<string> m_ListWeekText;

    //////////////////////////////////////////////////////////////////////////
    //
    // variable
    //
    //////////////////////////////////////////////////////////////////////////
    #region Get var helper

    /// <summary>
    ///  ÇöÀç ÀÌº¥Æ® È°¼ºÈ­ÁßÀÎ ½ÃÁî ¸®ºêº¸»ó
    /// </summary>
    public List<tagLeagueRewardText> ListRewardData
    {
        // Replacing m_Data here changes what GetNowRewardID and GetRewardIndexData read, without
        // going through RegisterRewardData.
        set { m_Data = value; }
        get { return m_Data; }
    }
    #endregion

    /// <summary>
    /// Indexes the system table by position, not by class or tier; a level outside 0 to Count - 1
    /// makes the List indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public int GetExpTotal(int InLevel)
    {
        return m_ListLeagueSystem[InLevel].TPointMax;
    }
    /// <summary>
    /// ÇöÀç Ä«¿îÆ® Å¬·¡½Ã ´ÜÀ§ÀÇ °æÇèÄ¡ ¹ÝÈ¯
    /// </summary>
    /// <param name="InClass"></param>
    /// <param name="InTier"></param>
    /// <returns></returns>
    public int GetExpNowClassTier(int InClass, int InTier)
    {
        // ÇÏÀÌ½ºÄð
        if( InClass == 0 )
        {
            // Class 0 ignores the tier and answers with the first row's threshold.
            return m_ListLeagueSystem[0].TPointMax;
        }
        else if( InClass >= 6 )
        {
            // For class 6 and above the tier is ignored and the first row of class 6 is used; 0
            // comes back, with an error log, when no such row exists or its threshold is 0.
            int tpoint = 0;
            for( int i = 0; i < m_ListLeagueSystem.Count; ++i )
            {
                if(m_ListLeagueSystem[i].Tclass == 6)
                {
                    tpoint = m_ListLeagueSystem[i].TPointMax;
                    break;
                }
            }
            if( tpoint == 0 )
            {
                Debug.LogError("tpoint == 0 ERROR!!");
            }
            return tpoint;
        }
        else
        {
            // Every other class needs an exact class and tier match; a miss falls through to the
            // error log and the 1000000 fallback.
            for (int i = 0; i < m_ListLeagueSystem.Count; ++i)
            {
                tagLeagueSystem sys = m_ListLeagueSystem[i];
                if (sys.Tclass == InClass && sys.Ttier == InTier)
                {
                    return m_ListLeagueSystem[i].TPointMax;
                }
            }
        }
        Debug.LogError("Get LeagueTierExp ERROR~!~~");
        return 1000000;
    }
    /// <summary>
    /// ¿¡´õÇÏ°í ÀÖ´Â Å¬·¡½Ã-Æ¼¾î ´ÜÀ§ÀÇ Æ÷ÀÎÆ®
    /// </summary>
    public int GetExpNextClassTier(int InClass, int InTier)
    {
        // ÇÏÀÌ½ºÄð
        if( InClass == 0 )
        {
            // Class 0 answers with the second row's threshold, so the table must hold at least two
            // rows.
            return m_ListLeagueSystem[1].TPointMax;
        }
        else if( InClass >= 6 )
        {
            // Class 6 and above look one class ahead, at the first row of class 7, in the same way
            // GetExpNowClassTier looks at class 6.
            int tpoint = 0;
            for (int i = 0; i < m_ListLeagueSystem.Count; ++i)
            {
                if (m_ListLeagueSystem[i].Tclass == 7)
                {
                    tpoint = m_ListLeagueSystem[i].TPointMax;
                    break;
                }
            }
            if (tpoint == 0)
            {
                Debug.LogError("tpoint == 0 ERROR!!");
            }
            return tpoint;
        }
        else
        {
            for (int i = 0; i < m_ListLeagueSystem.Count; ++i)
            {
                tagLeagueSystem sys = m_ListLeagueSystem[i];
                if (sys.Tclass == InClass && sys.Ttier == InTier)
                {
                    // The row after the match gives the next threshold; a match on the last row
                    // returns 100000 instead. Example: rows (class 1, tier 1, 100) and (class 1,
                    // tier 2, 300) give 300 for tier 1 and 100000 for tier 2.
                    if( i+1 < m_ListLeagueSystem.Count )
                    {
                        return m_ListLeagueSystem[i+1].TPointMax;
                    }
                    else
                    {
                        return 100000;
                    }
                }
            }
        }
        Debug.LogError("Get LeagueTierExp ERROR~!~~");
        return 100000;
    }
    /// <summary>
    /// °æÇèÄ¡ ¹Ù
    /// </summary>
    /// <param name="InClass"></param>
    /// <param name="InTier"></param>
    /// <returns></returns>
    public int GetExpClassTier(int InClass, int InTier)
    {
        // Exact class and tier lookup with no special cases for class 0 or high classes; a miss is
        // logged and returns 0.
        for (int i = 0; i < m_ListLeagueSystem.Count; ++i)
        {
            tagLeagueSystem sys = m_ListLeagueSystem[i];
            if (sys.Tclass == InClass && sys.Ttier == InTier)
            {
                return m_ListLeagueSystem[i].TPointMax;
            }
        }

        Debug.LogError("Get LeagueTierExp ERROR~!~~");
        return 0;
    }

    public int GetExpPointMax()
    {
        // The last row's threshold is taken as the overall maximum; an empty table makes the
        // indexer throw.
        return m_ListLeagueSystem[ m_ListLeagueSystem.Count-1 ].TPointMax;
    }


    /// <summary>
    /// InClass / InTier °¡ ÀÚµ¿À¸·Î ¿Ã¶ó°¥ ´ÙÀ½ ÀÌ¸§À» ¹ÝÈ¯
    /// </summary>
    /// <param name="InClass"></param>
    /// <param name="InTier"></param>
    public ZpGameModeLeague.LeagueInfo GetNextClassTier(int InClass, int InTier )
    {
        // Æ¯Á¤ Å¬·¡½ºÀÇ Tier »óÅÂÀÇ ÀÎµ¦½º¸¦ Ã£´Â´Ù
        int index = -1;
        // The first match wins if a class and tier pair appears more than once.
        for( int i = 0; i < m_ListLeagueSystem.Count; ++i )
        {
            tagLeagueSystem sys = m_ListLeagueSystem[i];
            if( sys.Tclass == InClass && sys.Ttier == InTier )
            {
                index = i;
                break;
            }
        }

        // Returns null when the pair is unknown or already on the last row, so callers must check
        // for null.
        if( index != -1 && index + 1 < m_ListLeagueSystem.Count )
        {
            tagLeagueSystem sys = m_ListLeagueSystem[index + 1];

            ZpGameModeLeague.LeagueInfo linfo = new ZpGameModeLeague.LeagueInfo(sys.Tclass, sys.Ttier);
            return linfo;
        }
        return null;
    }

    /// <summary>
    /// ÇöÀç ·¹º§ ¹ÝÈ¯ ÇÔ¼ö
    /// </summary>
    /// <returns>·¡µåÅ³ ·¹º§(int)</returns>
    public int CalculateLevel(int InExp)
    {
        // Returns the index of the first row whose threshold is above InExp, so thresholds are
        // read as ascending. Example: thresholds 100, 300, 600 with InExp 250 give 1. Exp at or
        // above the last threshold returns the last row's index.
        int currentLevel = 0;
        for (int i = 0; i < m_ListLeagueSystem.Count; ++i)
        {
            tagLeagueSystem sys = m_ListLeagueSystem[i];
            if (InExp < sys.TPointMax)
            {
                currentLevel = i;
                break;
            }
            currentLevel = i;
        }

        return currentLevel;
    }
    //¹Ù Ç¥½Ã¸¦ À§ÇÑ ¼öÄ¡ ¸®³âÇü À¸·Î Æ¯Á¤ º¯È¯ÇÏ´Â ÇÔ¼ö
    public float GetPercentExp(int InExp)
    {
        float levelPercent = 0;
        // Progress is measured between the previous row's threshold and this row's. Example:
        // thresholds 100, 300, 600 with exp 250 give index 1, so (250 - 100) / (300 - 100) = 0.75.
        int levelIndex = CalculateLevel(InExp);
        // Index 0, which covers every exp below the first threshold, has no previous row and
        // reports 0.
        if (levelIndex > 0)
        {
            int toExp = InExp - m_ListLeagueSystem[levelIndex - 1].TPointMax;
            int oriExp = m_ListLeagueSystem[levelIndex].TPointMax - m_ListLeagueSystem[levelIndex - 1].TPointMax;
            levelPercent = (float)toExp / (float)oriExp;
        }
        return levelPercent;
    }

    /// <summary>
    /// Class¿¡ ÇÊ¿äÇÑ Energy¸¦ ¹ÝÈ¯ÇÔ
    /// </summary>
    /// <param name="_class"></param>
    /// <returns></returns>
    public int GetLeagueRequire(int _class)
    {
        // Class 0 takes the first row's energy; other classes take the first row with that class,
        // whatever its tier. A miss logs and returns 9999999.
        if (_class == 0)
            return m_ListLeagueRequire[0].TEnergy;

        foreach (tagLeagueRequireEnergy _LeagueRequire in m_ListLeagueRequire)
        {
            if (_LeagueRequire.Tclass == _class)
            {
                return _LeagueRequire.TEnergy;
            }
        }
        Debug.LogError("CSVLeague GetLeagueRequire ERROR!!!");
        return 9999999;
    }
    /// <summary>
    /// ClassÀÇ ¿À´ÑÅÛ È°¼ºÈ­¸¦ ¹ÝÈ¯ÇÔ
    /// </summary>
    /// <param name="_class"></param>
    /// <param name="_tier"></param>
    /// <returns></returns>
    public bool GetLeagueClassActive(int _class, int _tier)
    {
        // Needs an exact class and tier match; a miss logs and returns false.
        foreach (tagLeagueRequireEnergy _LeagueRequire in m_ListLeagueRequire)
        {
            if (_LeagueRequire.Tclass == _class && _LeagueRequire.Ttier == _tier)
            {
                return _LeagueRequire.TClassObjActive == 1 ? false : true;
            }
        }
        Debug.LogError("CSVLeague GetLeagueRequire ERROR!!!");
        return false;
    }
    public int[] GetLeagueWeekReward(int _class, int _tier)
    {
        foreach (tagLeagueRequireEnergy _LeagueRequire in m_ListLeagueRequire)
        {
            if (_LeagueRequire.Tclass == _class && _LeagueRequire.Ttier == _tier)
            {
                // The two weekly reward IDs in column order; null is returned when no row matches.
                int[] _id = { _LeagueRequire.TWeeklyRewardOne, _LeagueRequire.TWeeklyRewardTwo };
                return _id;
            }
        }
        Debug.LogError("CSVLeague GetLeagueRequire ERROR!!!");
        return null;
    }
    public int GetSystemProfileIndex(int _class, int _tier)
    {
        // Searches m_ListLeagueSystem for the first exact class and tier match; a miss logs and
        // returns 99999999.
        foreach (tagLeagueSystem _LeagueRequire in m_ListLeagueSystem)
        {
            if (_LeagueRequire.Tclass == _class && _LeagueRequire.Ttier == _tier)
            {
                return _LeagueRequire.Tprofile;
            }
        }
        Debug.LogError("CSVLeague GetSystemProfileIndex ERROR!!!");
        return 99999999;
    }
    public tagLeagueSystem GetSystemClassTier(int index)
    {
        // On a match, a new object holding only Tclass and Ttier is returned, with icon, threshold
        // and profile left at defaults. Without a match, the last row itself is returned rather
        // than a copy. Null comes back only for an empty table.
        tagLeagueSystem Before = null;
        foreach (tagLeagueSystem _LeagueRequire in m_ListLeagueSystem)
        {
            if (_LeagueRequire.Tprofile == index)
            {
                Before = new tagLeagueSystem();
                Before.Tclass = _LeagueRequire.Tclass;
                Before.Ttier = _LeagueRequire.Ttier;
                return Before;
            }
            Before = _LeagueRequire;
        }
        return Before;
    }
    public string GetSystemIconName(int _class, int _tier)
    {
        // A miss logs and returns the literal ERROR, which the popups in this code then append to
        // an icon path.
        foreach (tagLeagueSystem _LeagueRequire in m_ListLeagueSystem)
        {
            if (_LeagueRequire.Tclass == _class && _LeagueRequire.Ttier == _tier)
            {
                return _LeagueRequire.Ticon;
            }
        }
        Debug.LogError("CSVLeague GetSystemIconName ERROR!!!");
        return "ERROR";
    }
    /// <summary>
    /// ÇöÀç ÀÏÀÚ ÇØ´çÇÏ´Â °ÇÀ» ¹ÝÈ¯ÇÔ
    /// </summary>
    /// <param name="Lclass"></param>
    /// <param name="LTier"></param>
    /// <returns></returns>
    public int GetNowRewardID(int Lclass, int LTier)
    {
        // Class 0 is looked up as class 1.
        if (Lclass == 0)
            Lclass = 1;

        // The day comes from ZpRealTime, and DayOfWeek casts to 0 for Sunday through 6 for
        // Saturday, matching the seven values RegisterRewardData stores per row.
        System.DateTime time = ZpRealTime.NowRealTime();
        System.DayOfWeek isToday = time.DayOfWeek;

        List<int> DayReWardList = null;
        //------·ÎÄÃ¿¡¼­ °¡Á®¿À±â
        for (int i = 0; i < m_Data.Count; ++i)
        {
            // Both sides are narrowed to byte before comparing the class, and the first matching
            // row wins.
            if ((byte)(m_Data[i].Class) == (byte)Lclass && m_Data[i].Tier == LTier)
            {
                DayReWardList = m_Data[i].DayReWard;
                break;
            }
        }

        // When no row exists for this class and tier, the reward ID is 0.
        if (DayReWardList == null)
        {
            return 0;
        }
        return DayReWardList[(int)isToday];
    }
    public tagLeagueRewardText GetRewardIndexData(int key)
    {
        // The key is a position in m_Data, that is CSV row order, not a class or tier.
        return m_Data[key];
    }
    public string GetTextIndexData(string key)
    {
        return Ifglobaltext.GetString(key);
    }
    /// <summary>
    /// Every text lookup in this class goes through ZpGlobals.s_ScriptCSVGlobalText at call time.
    /// </summary>
    ZpGlobalText Ifglobaltext { get { return ZpGlobals.s_ScriptCSVGlobalText; } }

    public List<string> GetTextIndexDataClass()
    {
        if (m_ListClassText == null)
        {
            // Index 0 holds an empty string, so the list index equals the class number 1 to 7.
            // Each entry is the global text whose key is the KMLeagueClass name for that number.
            m_ListClassText = new List<string>();
            m_ListClassText.Add(string.Empty);
            for( byte i = 1; i < 8; ++i )
            {
                string classText = Ifglobaltext.GetString(((KMLeagueClass)i).ToString());
                m_ListClassText.Add(classText);
            }
        }
        return m_ListClassText;
    }
    public List<string> GetTextIndexDataWeek()
    {
        if (m_ListWeekText == null)
        {
            // Same layout as the class list: an empty placeholder at 0, then entries 1 to 7 keyed
            // by the eLeagueWeek names.
            m_ListWeekText = new List<string>();
            m_ListWeekText.Add(string.Empty);
            for( byte i = 1; i < 8; ++i )
            {
                string weekText = Ifglobaltext.GetString(((ZpLeagueHelper.eLeagueWeek)i).ToString());
                m_ListWeekText.Add(weekText);
            }
        }
        return m_ListWeekText;
    }

    #region system

    /// <summary>
    /// loading Function
    /// </summary>
    protected override void LoadLocal()
    {
        // Once all three tables have parsed, later calls do nothing.
        if (m_bInit == true)
            return;

        TextAsset menuText = ZpLocalResource.GetCSVTextAsset("cs_LeagueDailyReward");
        // A failed table stops the load here, so the tables after it are not read and m_bInit
        // stays false.
        if (false == RegisterRewardData("cs_LeagueDailyReward", menuText.text))
        {
            return;
        }

        menuText = ZpLocalResource.GetCSVTextAsset("cs_League");
        if (false == RegisterSystemData("cs_League", menuText.text))
        {
            return;
        }

        menuText = ZpLocalResource.GetCSVTextAsset("cs_LeagueConstValue");
        if (false == RegisterRequireEnergy("cs_LeagueConstValue", menuText.text))
        {
            return;
        }

        m_bInit = true;
    }

    /// <summary>
    /// loading Function
    /// </summary>
    protected bool RegisterRequireEnergy(string _strFileName, string _strData)
    {
        // A null parser aborts the load. Otherwise one record is built per loop for rows 1 to
        // Info_Row - 1.
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);
        if (parser == null)
        {
            return false;
        }

        // The list is rebuilt, not appended to, on every successful call.
        m_ListLeagueRequire = new List<tagLeagueRequireEnergy>();
        for (int i = 1; i < Info_Row; ++i)
        {
            tagLeagueRequireEnergy leaguerequire = new tagLeagueRequireEnergy();
            // Every value token is followed by a second getTok(0) whose result is thrown away, so
            // columns must be read in pairs and in this exact order. int.Parse throws
            // FormatException on a non-numeric cell.
            leaguerequire.Tclass = int.Parse(parser.getTok(0)); parser.getTok(0);  // ID´Â ¿©±â¼­ µÚÀÌ¾ú½À´Ï´Ù
            leaguerequire.Ttier = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TEnergy = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TBonusMoney1 = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TBonusMoney2 = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TBonusMoney3 = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TBonusMoney4 = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TWeeklyRewardOne = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TWeeklyRewardTwo = int.Parse(parser.getTok(0)); parser.getTok(0);
            leaguerequire.TClassObjActive = int.Parse(parser.getTok(0)); parser.getTok(0);
            m_ListLeagueRequire.Add(leaguerequire);
        }

        return true;
    }


    /// <summary>
    /// loading Function
    /// </summary>
    protected bool RegisterSystemData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);
        if (parser == null)
        {
            return false;
        }
        m_ListLeagueSystem = new List<tagLeagueSystem>();
        for (int i = 1; i < Info_Row; ++i)
        {
            tagLeagueSystem leagueRule = new tagLeagueSystem();
            // The first value and its paired token are skipped; icon, class and tier follow.
            parser.getTok(0); parser.getTok(0);   // ID´Â ¿©±â¼­ µÚÀÌ¾ú½À´Ï´Ù
            leagueRule.Ticon = parser.getTok(0); parser.getTok(0);
            leagueRule.Tclass = int.Parse(parser.getTok(0)); parser.getTok(0);
            leagueRule.Ttier = int.Parse(parser.getTok(0)); parser.getTok(0);
            // One more value pair between tier and threshold is read and dropped.
            parser.getTok(0); parser.getTok(0);
            leagueRule.TPointMax = int.Parse(parser.getTok(0)); parser.getTok(0);
            leagueRule.Tprofile = int.Parse(parser.getTok(0)); parser.getTok(0);
            m_ListLeagueSystem.Add(leagueRule);
        }

        return true;
    }
    /// <summary>
    /// loading Function
    /// </summary>
    protected bool RegisterRewardData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);
        if (parser == null)
        {
            return false;
        }

        m_Data = new List<tagLeagueRewardText>();
        for (int i = 1; i < Info_Row; ++i)
        {
            tagLeagueRewardText save = new tagLeagueRewardText();
            // The class is parsed as int and narrowed to byte before the enum cast.
            save.Class = (KMLeagueClass)(byte)(int.Parse(parser.getTok(0))); parser.getTok(0);
            save.Tier = int.Parse(parser.getTok(0)); parser.getTok(0);

            // Exactly seven day values are read per row; GetNowRewardID later indexes them by
            // DayOfWeek.
            for (int j = 0; j < 7; ++j)
            {
                save.DayReWard.Add(int.Parse(parser.getTok(0)));
                parser.getTok(0);
            }
            m_Data.Add(save);
        }

        return true;
    }
    #endregion
}
