/*
 * Loads level thresholds from the cs_EXP_Table CSV into a dictionary keyed by level, and uses it
 * to work out a level, the exp gained within that level, and the progress through it from a total
 * exp. RegisterData fills the dictionary and sets isLoad, and every query reads that dictionary,
 * so loading must come first. GetExpDelta and GetPercentExp both start from CalculateLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


public class ZpCSVLevelExpInfo : ZpCSVLoadBase<Dictionary<int, tagLevelExp>>
{
	public ZpCSVLevelExpInfo()   { }

    
	public bool TryGetValue(int _Level, out tagLevelExp _outInfo )
	{
		return app.TryGetValue(_Level, out _outInfo);
    } 

	
	//경혐치 점수 보정시 사용
    public float GetScoreBonusRatio(int InLevel )
    {
        tagLevelExp outInfo;
        bool bValue = TryGetValue(InLevel, out outInfo);

        return bValue == true ? outInfo.scoreBonus : 0.0f;
    }

	//Exp를 전달받아 Level로 계산
    public int CalculateLevel(int InExp)
    { 
        // Walks entries in enumeration order, keeping the last level whose exp threshold InExp has
        // reached and stopping at the first it falls short of. With rows (level 1, exp 0), (2,
        // 100), (3, 250) and InExp 150 the result is 2. Past the last row it returns the last
        // level, and on an empty table it returns 0.
        int level = 0;
        foreach ( tagLevelExp item in app.Values )
        {
            if (InExp < item.exp)
            {
                level = item.level - 1;
                break;
            }
            level = item.level;
        }
        
        return level;
    }

    //해당 Level에서 현재 경험치.
    public int GetExpDelta(int InExp)
	{
		int expDelta = 0;
		int curLevelCalculate = CalculateLevel(InExp);
		
		// Level 0 means InExp is below the first threshold, so the delta stays 0. Otherwise it is
		// InExp minus that level's exp, for example 150 − 100 = 50 at level 2.
		if (curLevelCalculate > 0)
		{
			tagLevelExp info;
			bool bValue = TryGetValue(curLevelCalculate, out info);

            expDelta = InExp - info.exp;
		}
		
		return expDelta;
	}

    // 전달받은 Level에서 요구되는 경험치
    public int GetExpTotal(int InLevel)
    {
        tagLevelExp outInfo;
        bool bOk = TryGetValue(InLevel, out outInfo);

        return outInfo.expR;
    }


	// 해당 레벨에서 진행률을 퍼센테이지로 화산(%단위1%->0.01f)
    public float GetPercentExp(int InExp)
    {
        float outPercentage = 0.0f;

        int curLevelCalculate = CalculateLevel(InExp);

        if (curLevelCalculate > 0)
        {
            tagLevelExp outInfo;
            bool bValue = TryGetValue(curLevelCalculate, out outInfo);

            if (bValue == true)
            {
                int nCurExp = InExp - outInfo.exp;
                // Progress is divided by expR − 1. With exp 100, expR 151 and InExp 150 the result
                // is 50 / 150 ≈ 0.33.
                int nMaxExp = (outInfo.expR - 1);
                
				outPercentage = ((float)nCurExp / (float)nMaxExp);
            }
        }

        return outPercentage;
    }


	protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
		if( isLoad == true )            return;
		
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_EXP_Table");
		
		RegisterData( "cs_EXP_Table", asset.text );                
    }
    
	protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if(csvParserLocal == null)
        {
            return false;
        }

        app = new Dictionary<int, tagLevelExp>();

        // Reads Info_Row − 1 records. Each kept value is followed by a discarded token, and a
        // repeated level makes Add throw.
        for (int i=1; i<Info_Row; ++i)
        {
            tagLevelExp	info;
			info = new tagLevelExp();
			
            info.level = int.Parse( csvParserLocal.getTok(0) );                                      //  1    level
			csvParserLocal.getTok(0);
            info.exp = int.Parse(csvParserLocal.getTok(0));                                          //  3    expDiv
			csvParserLocal.getTok(0);
            info.expR = int.Parse(csvParserLocal.getTok(0));                                          //  5    expDivR
			csvParserLocal.getTok(0);

			// Invariant culture keeps the decimal point fixed whatever the device locale.
			info.scoreBonus = float.Parse(csvParserLocal.getTok(0), CultureInfo.InvariantCulture);
			csvParserLocal.getTok(0);

            app.Add(info.level, info);
        }

        isLoad = true;

        return true;
    }
}
