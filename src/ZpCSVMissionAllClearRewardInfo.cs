/*
 * Loads schedule and reward ID pairs from cs_MissionAllClearReward into a Multimap, and answers
 * whether a given pair was loaded.
 */
using UnityEngine;
using Zp.Util;

public class ZpCSVMissionAllClearRewardInfo : ZpCSVLoadBase< Multimap<int, int> >
{
    public ZpCSVMissionAllClearRewardInfo() { }

    protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
        if( isLoad == true )            return;

        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_MissionAllClearReward");

        RegisterData( "cs_MissionAllClearReward", asset.text );                
    }

    protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if(csvParserLocal == null)
        {
            return false;
        }

        app = new Multimap<int, int>();

        // Each row adds one schedule ID with one reward ID, so one schedule may appear on several
        // rows.
        for (int i=1; i<Info_Row; ++i)
        {
            int nSchuleID = csvParserLocal.getInt();
            int nRewardID = csvParserLocal.getInt();

            app.Add(nSchuleID, nRewardID);
        }

        isLoad = true;

        return isLoad;
    }

    public bool IsContainRewardInfo(int nScheduleID, int nRewardID)
	{
		// Checks the exact schedule and reward pair, not just the schedule ID.
		return app.ContainsValue(nScheduleID, nRewardID);
	}
} //end of Class : ZpCSVMissionAllClearRewardInfo
