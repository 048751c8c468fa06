using System;

namespace KMCSCommonLib
{
    /// <summary>
    /// Result of one career stage race. Complete has no fixed length here.
    /// </summary>
    public class CareerPlayData
    {
        public Int16 stageNumber;
        public bool[] Complete;
        public byte RaceRanking;
        public int RaceTime;

        public bool FirstClear;

        public CareerPlayData()
        {
        }
    }

    public class CareerRecentlyStageInfo
    {
        public int RecentlyStageNum; //최근 도착한 스테이지 or 최근 클리어한 스테이지
        public bool RecentlyStageClear; //최근 도착한 스테이지 인지 클리어한
        public int ArriveStageNum; //한번이라도 도착한 스테이지 클리어는 안했을수 있음


        public CareerRecentlyStageInfo()
        {
        }

        /// <summary>
        /// Returns "Y" when the most recent stage was cleared and "N" when it was only reached.
        /// </summary>
        public string GetClearResultString()
        {
            if (RecentlyStageClear == true) return "Y";
            return "N";
        }
    }

}
