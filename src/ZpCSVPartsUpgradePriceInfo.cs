/*
 * Loads the cs_PartsUpgradePrice CSV into a table from row index to an array of level-up prices,
 * one per level up to MAX_PARTS_LEVEL.MAX, and exposes it through TryGetValue. RegisterData must
 * have filled app before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 파츠 강화 정보
/// </summary>

public class ZpCSVPartsUpgradePriceInfo : ZpCSVLoadBase<Dictionary<int, tagPartsUpgradePriceInfo>>
{
    public ZpCSVPartsUpgradePriceInfo()
    {
    }
    
    /// <summary>
    /// Returns false with a null info when the index has no row.
    /// </summary>
    public bool TryGetValue(int _itemId, out tagPartsUpgradePriceInfo _outList)
    {
        return app.TryGetValue(_itemId, out _outList);
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true) return;

        //local memory file load cs_PartsUpgradePrice
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_PartsUpgradePrice");

        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_PartsUpgradePrice", asset.text);
    }

	//string data 를 register
    protected override bool RegisterData(string _strFileName,string _strData)
	{
		ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName,_strData);		// 컬럼 단위로 테이블화

        if( null == refParserRowCol )
			return false;

        app = new Dictionary<int, tagPartsUpgradePriceInfo>();

        //0번째 줄은 스키마니까 뺌.
        for (int i = 1; i < Info_Row; i++)
        {
            tagPartsUpgradePriceInfo refTemp = new tagPartsUpgradePriceInfo();

            // Each field is read as a getTok call whose value is kept, followed by a second getTok
            // call whose result is dropped; both calls are needed to stay in step with the
            // columns.
            refTemp.Index = int.Parse(refParserRowCol.getTok(0));
            refParserRowCol.getTok(0);

            // Every row must supply exactly MAX_PARTS_LEVEL.MAX prices after its index, and slot j
            // holds the price for level j.
            refTemp.LevelUpPrice = new ZpPrice[(int)MAX_PARTS_LEVEL.MAX];
            for (int j = 0; j < (int)MAX_PARTS_LEVEL.MAX; j++)
            {
                int Price = int.Parse(refParserRowCol.getTok(0));
                refParserRowCol.getTok(0);

                ZpPrice refZpPrice = new ZpPrice(Price);

                refTemp.LevelUpPrice[j] = refZpPrice;
            }

            // A repeated index makes Dictionary.Add throw, stopping the load before m_bIsLoad is
            // set.
            app.Add(refTemp.Index, refTemp);
        }

        m_bIsLoad = true;
        return true;
	}
}
