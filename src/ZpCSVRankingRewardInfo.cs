/*
 * Parses the racing ranking reward CSV into a flat list of rows. Each row holds a ranking type, a
 * rank group and a reward ID, read in that column order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 레이싱 랭킹전 보상 타입 정보
/// </summary>
[SerializeField]
public class RankingRewardInfo {
	//랭킹타입
	public int Type;

	//보상받기 위한 그룹.
	public int RankGroup;

	//보상ID
	public int RewardID;

	public RankingRewardInfo()
	{
		Type = 0;
		RankGroup = 0;
		RewardID= 0;
	}
}

/// <summary>
/// 레이싱 랭킹전 보상 CSV.
/// </summary>
public class ZpCSVRankingReward : ZpCSVLoadBase< List<RankingRewardInfo> >
{
	/// <summary>
	/// Returns the loaded list itself, so changes a caller makes show up in every later read.
	/// </summary>
	public List<RankingRewardInfo> getRewardList { get{ return Data; } }

	protected override void LoadLocal()
		{
			if(isInit == true) {
				return;
			}

			TextAsset	csv		= ZpLocalResource.GetCSVTextAsset("c_RankReward"); 	/* 파일이름 */
			RegisterData("c_RankReward", csv.text);
		}

		protected override bool RegisterData(string _strFileName, string _strData)
		{
			ZpCSVParser cParser = LoadFileRowCol(_strFileName, _strData);
			if(cParser == null)
			{
				return false;
			}


		// Each call builds a new list, replacing any earlier one.
		Data = new List<RankingRewardInfo>();

			//값을 삽입한다.
			for(int nRow = 1; nRow < Info_Row; ++nRow)
			{
				RankingRewardInfo RewardInfo = new RankingRewardInfo();

				RewardInfo.Type		 = cParser.getInt();
				RewardInfo.RankGroup = cParser.getInt();
				RewardInfo.RewardID  = cParser.getInt();

				Data.Add(RewardInfo);
			}

			isInit = true;
			return true;
		}	
}
