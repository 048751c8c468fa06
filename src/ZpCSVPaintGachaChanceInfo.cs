/*
 * Loads paint gacha rows from cs_PaintGachaChance into a list. While loading, it also sorts item
 * IDs into a total list plus normal and lucky lists by goods type. GetRandomPaint draws one row
 * among those of a given price type.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class ZpCSVPaintGachaChanceInfo : ZpCSVLoadBase< List<tagPaintGachaChanceInfo> >
{
    /// <summary>
    /// Filled during RegisterData. Every item ID goes to m_ListTotal, goods type 2 also goes to
    /// m_ListNormal and type 3 to m_ListLucky, and other types reach only the total.
    /// </summary>
    List<int> m_ListNormal = new List<int>();
	List<int> m_ListLucky = new List<int>();
	List<int> m_ListTotal = new List<int>();

	public ZpCSVPaintGachaChanceInfo()   { }
    

	public List<int> GetListNormal()
	{
		return m_ListNormal;
	}

	public List<int> GetListLucky()
	{
		return m_ListLucky;
	}

	public List<int> GetListTotal()
	{
		return m_ListTotal;
	}

    public tagPaintGachaChanceInfo GetRandomPaint(KMGoodsType priceType)
    {
        List<tagPaintGachaChanceInfo> listRandom = new List<tagPaintGachaChanceInfo>();

        int type = (int)priceType;

        foreach (var item in app)
        {
            if (item.goodsType == type)
            {
                listRandom.Add(item);
            }
        }

        // Reseeds Unity's shared random state from the current tick count before a roll in
        // 0..9999.
        UnityEngine.Random.seed = (int)ZpRealTime.NowRealTime().Ticks;
        int random = UnityEngine.Random.Range(0, 10000);

        // Rolls past every chance fall back to the last matching row. A price type with no rows
        // fails on index −1.
        tagPaintGachaChanceInfo outpaint = listRandom[listRandom.Count - 1];

        // Chance values are compared to the roll directly, not subtracted, so they act as
        // cumulative bounds. With chances 6000, 9000, 10000, a roll of 7000 returns the second
        // row.
        foreach (var item in listRandom)
        {
            if (random < item.chance)
            {
                outpaint = item;
                break;
            }
        }

        return outpaint;
    }

	protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
		if( isLoad == true )            return;
		
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_PaintGachaChance");
		
		RegisterData( "cs_PaintGachaChance", asset.text );                
    }
    
	protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if(csvParserLocal == null)
        {
            return false;
        }

        app = new List<tagPaintGachaChanceInfo>();

        for (int i=1; i<Info_Row; ++i)
        {
			tagPaintGachaChanceInfo	info;
			info = new tagPaintGachaChanceInfo();
        
			// Column 1 is parsed but not kept, so it still has to be numeric.
			int.Parse(csvParserLocal.getTok(0));                  // column	1 
			csvParserLocal.getTok(0);                                       // column	2
			info.itemID = int.Parse(csvParserLocal.getTok(0));		// column	3
			csvParserLocal.getTok(0);                                       // column	4
			info.name = csvParserLocal.getTok(0);                 // column	5
			csvParserLocal.getTok(0);                                       // column	6
			info.goodsType = int.Parse(csvParserLocal.getTok(0));     // column	7
			csvParserLocal.getTok(0);                                       // column	8
			info.billType = int.Parse(csvParserLocal.getTok(0));    // column	9
			csvParserLocal.getTok(0);                                       // column	10
			info.chance = int.Parse(csvParserLocal.getTok(0));  // column	11
			csvParserLocal.getTok(0);                                       // column	12

			app.Add(info);
            m_ListTotal.Add(info.itemID);

            switch (info.goodsType)
            {
                case 2:
                    m_ListNormal.Add(info.itemID);
                    break;
                case 3:
                    m_ListLucky.Add(info.itemID);
                    break;
            }
        }

        isLoad = true;

        return true;
    }
}   //end of Class : ZpCSVPaintGachaChanceInfo
