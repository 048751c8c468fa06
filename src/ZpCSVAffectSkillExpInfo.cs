/*
 * Loads the affect skill experience table keyed by level. Each row gives the cumulative experience
 * at the start of the level, the experience span of that level, and an unlock price. A level
 * covers experience from TotalExpValue up to TotalExpValue plus LevelMaxExpValue, and
 * GetLevelFromExp, GetPercentExp and GetExpDelta all rely on that range. The file also defines
 * tagSkillUpgradeStats, which builds one skill's upgrade state from an upgrade data row and reads
 * affect values through the global data pool.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZpCSVAffectSkillExpInfo : ZpCSVLoadBase<Dictionary<int, tagAffectSkillExpInfo>>
{
	public bool TryGetValue( int type, out tagAffectSkillExpInfo info )
	{
		return app_.TryGetValue(type, out info);
	}
	
	public int GetMaxLevel()
	{
		// Assumes levels are keyed 1 to N with no gaps, so the count equals the highest key.
		// Otherwise the indexer throws KeyNotFoundException.
		return app_[this.app_.Count].level;
	}
	
	protected override void LoadLocal()
	{
		if( m_bComplate )
		{
			return;
		}
		
		TextAsset tpFile = ZpLocalResource.GetCSVTextAsset("cs_AffectPoint");
		RegisterData( "cs_AffectPoint", tpFile.text );
	}
	
	
	protected override bool RegisterData( string _strFileName, string _strData )
	{
		ZpCSVParser tmpCSV = LoadFileRowCol(_strFileName, _strData );
		if( null == tmpCSV )
			return false;
		
		app_ = new Dictionary<int, tagAffectSkillExpInfo>();
		
		for( int tpNum = 1; tpNum < Info_Row; ++tpNum )
		{
			tagAffectSkillExpInfo tpInfo = new tagAffectSkillExpInfo();
			
			tpInfo.level = tmpCSV.getInt();
			tpInfo.TotalExpValue = tmpCSV.getInt();
			tpInfo.LevelMaxExpValue = tmpCSV.getInt();
			
			// This column is read and skipped, so the next getInt lands on the goods type.
			tmpCSV.getInt();
			
			KMGoodsType tpMoneyType = KMGoodsType.NONE;
			int tpTempGoodsType = tmpCSV.getInt();
			
			// Goods code 2 maps to GAMEMONEY and 3 maps to CASH; any other code leaves the type
			// NONE.
			if( 2 == tpTempGoodsType )  // 2
			{
				tpMoneyType = KMGoodsType.GAMEMONEY;
			}
			else if( 3 == tpTempGoodsType ) // 3
			{
				tpMoneyType = KMGoodsType.CASH;
			}
			
			tpInfo.unlockPrice = new ZpPrice( tpMoneyType, tmpCSV.getInt() );
			
			app_.Add(tpInfo.level, tpInfo);
		}
				
		m_bComplate = true;
		
		return true;
	}
	
	
	public float GetPercentExp(int InExp, int InLevel)
	{
		float tpReturn = 0.0f;
		
		int tpTestLevl = InLevel;
	
		if( 0 < tpTestLevl )
		{
			tagAffectSkillExpInfo tpInfo;

			bool bSuccess = TryGetValue(tpTestLevl, out tpInfo );
			
			if( true == bSuccess )
			{
				// Gives progress inside the level as a fraction. At level 2, starting at 100 exp
				// with a span of 150, 130 exp gives 30/150 = 0.2. A level of 0 or below, or an
				// unknown level, gives 0.
				float tpTemp = InExp - tpInfo.TotalExpValue;
			
				tpReturn = tpTemp / tpInfo.LevelMaxExpValue;
			}
		}
		
		return tpReturn;
	}
	

	public int GetExpTotal(int InLevel)
	{
		tagAffectSkillExpInfo tpInfo;
		
		bool bSuccess = TryGetValue(InLevel, out tpInfo );
		
		return tpInfo.LevelMaxExpValue;
	}
	
	
	public int GetExpDelta(int InExp, int InLevel)
	{
		int tpReturnValue = 0;
		
		int tpTestLevl = InLevel;
	
		if( 0 < tpTestLevl )
		{
			tagAffectSkillExpInfo tpInfo;
			
			bool bSuccess = TryGetValue(tpTestLevl, out tpInfo );

			// Gives the experience earned since the start of InLevel, so 130 exp at level 2
			// starting at 100 gives 30. A level of 0 or below gives 0.
			tpReturnValue = InExp - tpInfo.TotalExpValue;
		}
		
		return tpReturnValue;
	}
	
	public int GetLevelFromExp(int InExp)
	{
		// Walks the entries in the dictionary's enumeration order and returns the first level
		// whose upper bound exceeds InExp. With level 1 at 0+100 and level 2 at 100+150, 120 exp
		// gives level 2. Experience beyond the last level returns 1.
		foreach(KeyValuePair<int,tagAffectSkillExpInfo> item in this.app_)
		{
			if( InExp < item.Value.TotalExpValue+item.Value.LevelMaxExpValue)
			{
				return item.Key;
			}
		}
		
		return 1;
	}

	public List<int> GetDataListKeys()
	{
		return new List<int>(app_.Keys);	
	}

}

public struct tagSkillUpgradeStats
{
    public int nLevel;
    public int nLimitLevel;
	public float fUpgradeAddValue;
    public float fUpgradeValue;
	public int nDeliveryMinutesTime;
    public int nExceptionElementLevel;

	public int nNecessaryElementID;
	public int nNecessaryElementCount;
    public ZpPrice deliveryPrice;

    public tagSkillUpgradeStats(int _nLimitLevel, int _nExceptionElementLevel, ZpCSVAffectSkillUpgradeInfo.tagSkillUpgradeData _data)
    {
        // Keeps the level within 0 and the limit.
        nLevel = Mathf.Clamp(_data.nLevel, 0, _nLimitLevel);
        nLimitLevel = _nLimitLevel;
		fUpgradeAddValue = _data.fAddValue;
		nDeliveryMinutesTime = _data.nDeliveryTime;
		nExceptionElementLevel = _nExceptionElementLevel;

		nNecessaryElementCount = _data.nNecessaryElementCount;
		nNecessaryElementID = _data.nNecessaryElementID;

		deliveryPrice = new ZpPrice(KMGoodsType.CASH, _data.nDeliveryPrice);
        // Stays 0 until SetSkillValue fills it from the affect table.
        fUpgradeValue = 0.0f;
    }


    public void SetSkillValue(int _nSkillID)
    {
		tagAffectValue tpInfo;
		
		if( ZpGlobals.s_ScriptCSVDataPool != null	
		&& ZpGlobals.s_ScriptCSVDataPool.IfAffect != null 
		&& ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffectValue(_nSkillID, out tpInfo) )
		{
			// Base value plus a per-level bonus from level 2 on. Value 5, UpgradePlusValue 0.5 and
			// level 3 give 5 + 0.5*2 = 6. The value is left unchanged if the pool or affect table
			// is missing or the ID is unknown.
			fUpgradeValue = tpInfo.Value + tpInfo.UpgradePlusValue*Mathf.Max(0, nLevel-1);
		}
    }

	public bool IsMaxUpgrade()
	{
		return IsMaxUpgrade(this.nLevel);
	}
	
	public bool IsMaxUpgrade(int _nLevel)
	{
		// True at or above the limit, so a level clamped to the limit counts as maxed.
		return _nLevel >= this.nLimitLevel;
	}
    
	public ZpPrice GetImmediatelyUpgradePrice( int _nRemainMinutes )
	{
		ZpPrice tpPrice = new ZpPrice(deliveryPrice);
		tpPrice.ChangePriceType(KMGoodsType.GAMEMONEY, false);

		ZpPrice tpMiniumDelivery = new ZpPrice(deliveryPrice);
		tpMiniumDelivery.ChangePriceType(KMGoodsType.GAMEMONEY, true);

		// The two game money conversions differ only in the flag passed to ChangePriceType. Their
		// difference, converted back to cash, is the amount that remaining time scales.
		ZpPrice tpRefundDivery = tpPrice - tpMiniumDelivery;
		
		tpRefundDivery.ChangePriceType(KMGoodsType.CASH, false);
		// Scales by remaining minutes over total delivery minutes, floors the result at 1, and
		// tags it with deliveryPrice's type. 100 with 30 of 60 minutes left gives 50.
		tpRefundDivery.SetPrice( deliveryPrice.GetPriceType(), Mathf.Max(1, (int)(tpRefundDivery.Value*((float)_nRemainMinutes/(float)nDeliveryMinutesTime)) ) );

		return tpRefundDivery;
	}
}
