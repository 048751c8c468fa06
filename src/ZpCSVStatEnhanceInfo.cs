/*
 * Loads per-class, per-level stat enhancement rows from the cs_PartsUpgrade CSV into a multimap
 * grouped by item class. It then answers queries for one level's bonus, the running total up to a
 * level, the sum over all rows, and the flagged maximum level. Every lookup enumerates one class's
 * rows in stored order, so each query is linear in that class's row count, and GetTotalStat
 * repeats that scan once per level. RegisterData must have filled app before any query.
 */
using System.Collections.Generic;
using UnityEngine;
using Zp.Util;

/// <summary>
/// 
/// 스텟 강화 정보.
/// 
/// </summary>

[SerializeField]
public class tagStatEnhanceInfo
{
    /// <summary>
    /// Holds one row: class, level, whether this is the class's top level, the three stat bonuses,
    /// required experience and a gold parameter.
    /// </summary>
    public ItemClass	ItemClass;
    public int			Level;
    public bool			MaxFlag;
    public float		EnhanceSpeed;
    public float		EnhanceAccel;
    public float		EnhanceTurbo;
    public int			NeedExp;
    public int			GoldParam;

    public tagStatEnhanceInfo()
    {
    }
}

public class ZpCSVStatEnhanceInfo : ZpCSVLoadBase< Multimap<ItemClass, tagStatEnhanceInfo> >
{
    public ZpCSVStatEnhanceInfo()
    {
    }

    /// <summary>
    /// Copies the class's rows into a new list; changing the list does not alter the table, though
    /// the row objects are shared.
    /// </summary>
    public List<tagStatEnhanceInfo> GetStatEnhanceList_ItemClass(ItemClass _ItemClass)
    {
        List<tagStatEnhanceInfo>	StatEnhanceInfoList = new List<tagStatEnhanceInfo>();
        
        foreach (tagStatEnhanceInfo refTemp_cur in app[_ItemClass])
        {
            StatEnhanceInfoList.Add(refTemp_cur);
        }

        return StatEnhanceInfoList;
    }

    /// <summary>
    /// None and END return null before any lookup; otherwise the first row with the requested level
    /// wins.
    /// </summary>
    public tagStatEnhanceInfo GetStatEnhanceInfo(ItemClass _ItemClass, int _Level)
    {
        if (ItemClass.None == _ItemClass || ItemClass.END == _ItemClass )
        {
            return null;
        }

        foreach (tagStatEnhanceInfo refTemp_cur in app[_ItemClass])
        {
            if (_Level == refTemp_cur.Level)
            {
                return refTemp_cur;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the single-level bonus for speed, accel or turbo. Any other stat, or a missing row,
    /// yields 0.
    /// </summary>
    public float GetEnhanceValue(ItemClass _ItemClass, ItemStats _ItemStat, int _Level)
    {
        float EnhanceVal = 0;

        tagStatEnhanceInfo refStatEnhanceInfo = GetStatEnhanceInfo(_ItemClass, _Level);

        if (refStatEnhanceInfo == null )
        {
            return EnhanceVal;
        }

        switch (_ItemStat)
        {
            case ItemStats.Speed:
                EnhanceVal = refStatEnhanceInfo.EnhanceSpeed;
                break;

            case ItemStats.Accel:
                EnhanceVal = refStatEnhanceInfo.EnhanceAccel;
                break;

            case ItemStats.Turbo:
                EnhanceVal = refStatEnhanceInfo.EnhanceTurbo;
                break;
        }

        return EnhanceVal;
    }

	/// <summary>
	/// Sums the bonus for every level from 0 through _Level inclusive, skipping levels with no row;
	/// e.g. speed bonuses 0.5, 1.0 and 1.5 at levels 0, 1 and 2 give 3.0 for level 2. A negative
	/// level returns 0.
	/// </summary>
	public float GetTotalStat(ItemClass _ItemClass, ItemStats _ItemStat, int _Level)
	{
		float EnhanceVal = 0;

		for(int i = 0; i <= _Level; ++i)
		{
			tagStatEnhanceInfo refStatEnhanceInfo = GetStatEnhanceInfo(_ItemClass, i);
			if(null == refStatEnhanceInfo)
			{
				continue;
			}

			switch (_ItemStat)
			{
			case ItemStats.Speed:
				EnhanceVal += refStatEnhanceInfo.EnhanceSpeed;
				break;
			
			case ItemStats.Accel:
				EnhanceVal += refStatEnhanceInfo.EnhanceAccel;
				break;
			
			case ItemStats.Turbo:
				EnhanceVal += refStatEnhanceInfo.EnhanceTurbo;
				break;
			}
		}
		
		return EnhanceVal;
	}
        
    /// <summary>
    /// Returns the level of the first row whose max flag is set, or 0 when no row of the class is
    /// flagged.
    /// </summary>
    public int GetMaxLevel(ItemClass _ItemClass)
    {
        int nMaxLevel = 0;
        foreach (tagStatEnhanceInfo refTemp_cur in app[_ItemClass])
        {
            if (refTemp_cur.MaxFlag)
            {
                nMaxLevel = refTemp_cur.Level;
                break;
            }
        }

        return nMaxLevel;
    }

    /// <summary>
    /// Adds the chosen stat across every row stored for the class, whatever its level or max flag.
    /// </summary>
    public float GetMaxEnhanceStat_ItemClass(ItemClass _ItemClass, ItemStats _StatType)
    {
        float fRet = 0.0f;

        List<tagStatEnhanceInfo> list = GetStatEnhanceList_ItemClass(_ItemClass);

        foreach (tagStatEnhanceInfo refTemp_cur in list)
         {
            if (null == refTemp_cur)
            {
                continue;
            }

            switch (_StatType)
            {
                case ItemStats.Speed:
                    fRet += refTemp_cur.EnhanceSpeed;
                    break;

                case ItemStats.Accel:
                    fRet += refTemp_cur.EnhanceAccel;
                    break;

                case ItemStats.Turbo:
                    fRet += refTemp_cur.EnhanceTurbo;
                    break;
            }
        }

        return fRet;
    }

	//local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true) return;

		//local memory file load cs_PartsUpgrade
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_PartsUpgrade");

		//데이터가 잘못되거나 문제있으면 이 클래스는 null
		RegisterData("cs_PartsUpgrade",asset.text);
    }

	//string data 를 register
    protected override bool RegisterData(string _strFileName,string _strData)
	{
		ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName,_strData);		// 컬럼 단위로 테이블화

        if( null == refParserRowCol )
			return false;

        app = new Multimap<ItemClass, tagStatEnhanceInfo>();

        //0번째 줄은 스키마니까 뺌.
        for (int i = 1; i < Info_Row; i++)
        {
            tagStatEnhanceInfo refTemp = new tagStatEnhanceInfo();

            refTemp.ItemClass = (ItemClass)refParserRowCol.getInt();
            refTemp.Level = refParserRowCol.getInt();

            int nTemp = refParserRowCol.getInt();

            // Any nonzero value in the max column sets the flag.
            if (nTemp == 0)
            {
                refTemp.MaxFlag = false;
            }
            else
            {
                refTemp.MaxFlag = true;
            }

            // Column order is class, level, max flag, speed, accel, turbo, need exp, gold param.
            // Reads are sequential, so this order must match the file.
            refTemp.EnhanceSpeed = refParserRowCol.getFloat();
            refTemp.EnhanceAccel = refParserRowCol.getFloat();
            refTemp.EnhanceTurbo = refParserRowCol.getFloat();
            refTemp.NeedExp = refParserRowCol.getInt();
            refTemp.GoldParam = refParserRowCol.getInt();

            // Rows are grouped under their class in file order, which is the order every lookup
            // scans.
            app.Add(refTemp.ItemClass, refTemp);
        }

        m_bIsLoad = true;
        return true;
	}
}
