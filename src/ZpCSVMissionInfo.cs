/*
 * Loads mission definitions from cs_Mission into a Multimap keyed by schedule type, checking each
 * row with IsValidValue first. Rows that fail the check are logged and left out, while the load
 * still counts as done. The two GetMissionInfo overloads search the map for a mission ID, either
 * across all schedules or within one.
 */
using System;
using UnityEngine;
using Zp.Util;

public struct tagMissionInfo
{
    public MISSION_SCHEDULE_TYPE eScheduleID;
    public int nRandomSetup;
    public string strDayOfWeek;
    
    public int nMissionStep;

    public int nMissionID;
    public int nGoalID;
    public int nCondition;
    public int nRewardID;

    public string strMissionName;
    public string strMissionDesc;

    /// <summary>
    /// Runs before parsing so that fields not yet read hold empty strings rather than null.
    /// </summary>
    public void InitMissionInfo()
    {
        this.eScheduleID = MISSION_SCHEDULE_TYPE.NONE;
        this.nRandomSetup = 0;
        this.strDayOfWeek = string.Empty;
        this.nMissionStep = 0;
        this.nMissionID = 0;
        this.nGoalID = 0;
        this.nCondition = 0;
        this.nRewardID = 0;
        this.strMissionName = string.Empty;
        this.strMissionDesc = string.Empty;
    }

    public bool IsValidValue()
    {
        // Rejects a schedule whose byte value is 0, an empty day of week, a mission ID of 0 or
        // below, a negative goal or condition, and an empty name or description.
        if(0 >= (byte)this.eScheduleID || true == (0 >= this.nRandomSetup && 3 <= this.nRandomSetup)
           || string.Empty == this.strDayOfWeek || (0 >= this.nMissionStep && 6 <= this.nMissionStep)
           || 0 >= this.nMissionID || -1 >= this.nGoalID || -1 >= this.nCondition
           || string.Empty == this.strMissionName || string.Empty == this.strMissionDesc)
        {
            return false;
        }

        return true;
    }
};	//end of Struct : tagMissionInfo

public class ZpCSVMissionInfo : ZpCSVLoadBase< Multimap<MISSION_SCHEDULE_TYPE, tagMissionInfo> >
{
	public ZpCSVMissionInfo() { }

    public tagMissionInfo GetMissionInfo(int _nMissionID)
    {
		tagMissionInfo missionInfo = new tagMissionInfo();

        // Scans every schedule type in Enum.GetValues order. The break only leaves the inner loop,
        // so if the ID appears under several schedules, the match from the last one wins. A miss
        // returns a default struct with nMissionID 0.
        foreach (MISSION_SCHEDULE_TYPE eScheduleID in System.Enum.GetValues(typeof(MISSION_SCHEDULE_TYPE)))
        {
			if (false == this.app.ContainsKey(eScheduleID))							continue;

			//쿠와~~뎁스 진짜 깊다아~~-_-;;;
			foreach (tagMissionInfo info in this.app[eScheduleID])
			{
				if (info.nMissionID != _nMissionID)									continue;
				
				missionInfo = info;
				break;
			}//endfor - foreach : 스케쥴ID별로 검색
		}//endfor - foreach : 스케쥴 검색

        return missionInfo;
    }

    public tagMissionInfo GetMissionInfo(MISSION_SCHEDULE_TYPE _eScheduleID, int _nMissionID)
    {
        tagMissionInfo missionInfo = new tagMissionInfo();

        // Returns the first mission with that ID in the schedule, or a default struct when none
        // matches.
        foreach (tagMissionInfo info in this.app[_eScheduleID])
        {
            if (info.nMissionID != _nMissionID)
                continue;

            missionInfo = info;
            break;
        }

        return missionInfo;
    }

    protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
        if( isLoad == true )            return;

        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_Mission");

        RegisterData( "cs_Mission", asset.text );                
    }
    
    protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if(csvParserLocal == null)
        {
            return false;
        }

        this.app = new Multimap<MISSION_SCHEDULE_TYPE, tagMissionInfo>();

        for (int i=1; i<Info_Row; ++i)
        {
            tagMissionInfo tagLocalData;
			tagLocalData = new tagMissionInfo();
			tagLocalData.InitMissionInfo();

			// A schedule value that fails to parse is logged and set to NONE instead of stopping
			// the load.
			try
			{
				tagLocalData.eScheduleID = ZpUtility.ParsingStringToEnumType<MISSION_SCHEDULE_TYPE>(csvParserLocal.getString());// Column1
			}
			catch (Exception e)
			{
				tagLocalData.eScheduleID = MISSION_SCHEDULE_TYPE.NONE;
				Debug.LogError(e.Message);
				Debug.LogError(e.StackTrace);
			}

            tagLocalData.nRandomSetup		    = csvParserLocal.getInt();	                    // Column2

            tagLocalData.strDayOfWeek           = csvParserLocal.getString();                   // Column3

            tagLocalData.nMissionStep           = csvParserLocal.getInt();                      // Column4

            tagLocalData.nMissionID             = csvParserLocal.getInt();                      // Column5

            tagLocalData.nGoalID                = csvParserLocal.getInt();                      // Column6

            tagLocalData.nCondition             = csvParserLocal.getInt();                      // Column7

            tagLocalData.nRewardID              = csvParserLocal.getInt();                      // Column8

            tagLocalData.strMissionName         = csvParserLocal.getString();                   // Column9
            tagLocalData.strMissionDesc         = csvParserLocal.getString();                   // Column10

            // Invalid rows are logged and skipped, so they never reach the map.
            if(false == tagLocalData.IsValidValue())
            {
                Debug.LogError("tagMissionInfo is Invalid Data : Col ("+Info_Col.ToString()+" )/Row ("+Info_Row.ToString()+" )" );
            }
            else
            {
                this.app.Add(tagLocalData.eScheduleID, tagLocalData);
            }
        }//endfor

        // Set even when rows were skipped, so LoadLocal will not load again.
        this.isLoad = true;

        return this.isLoad;
    }
} //end of Class : ZpCSVMissionInfo
