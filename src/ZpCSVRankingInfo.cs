/*
 * Loads the ranking explanation table into per-mode lists and returns a random explanation for a
 * mode. LoadLocal reads the bundled CSV and passes it to RegisterData, which keeps only rows whose
 * mode is ITEM or SPEED. GetRandomExplanation needs that load to have run first, because m_data is
 * only built in RegisterData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable] 

public class tagRankingExplanationInfo
{
	public SolleNixMode	nRankingType;
	public string		strExplanation;
}

/// <summary>
/// 게임모드(랭킹) 설명 CSV..
/// </summary>
public class ZpCSVRankingInfo : ZpCSVLoadBase< Dictionary<SolleNixMode, List<tagRankingExplanationInfo>> >
{
	public string[] strInfo_Col;
	/// <summary>
	/// Set by RegisterData after a successful parse; LoadLocal checks this flag instead of isInit.
	/// </summary>
	public bool		isregister;		//등록 했는지 체크.

	Dictionary< SolleNixMode, List<tagRankingExplanationInfo> > m_data;

	public string GetRandomExplanation( SolleNixMode _eGameMode ) 
	{
		string strExplanation = string.Empty;

		List<tagRankingExplanationInfo> listrankInfo;
		if ( m_data.TryGetValue( _eGameMode, out listrankInfo ) )
		{
			if ( listrankInfo.Count > 0 )
			{
				// Both bounds are valid indices, 0 and Count - 1; with a single entry both bounds
				// are 0.
				int nRandom = NGUITools.RandomRange( 0, listrankInfo.Count - 1 );
				strExplanation = listrankInfo[ nRandom ].strExplanation;
			}
		}

		return strExplanation;
	}

	protected override void LoadLocal()
	{
		//등록 되었는지
		if ( isregister ) 
		{
			return;
		}

        TextAsset	csv = ZpLocalResource.GetCSVTextAsset("c_RankingExplanation");
		RegisterData("c_RankingExplanation", csv.text );
	}

	protected override bool RegisterData(string _strFileName, string _strData)
	{
		ZpCSVParser cParser = LoadFileRowCol( _strFileName, _strData );
		if (cParser == null)
			return false;

		m_data = new Dictionary<SolleNixMode, List<tagRankingExplanationInfo>>();

		//값을 삽입한다.
		List< tagRankingExplanationInfo > listData_Speed	= new List<tagRankingExplanationInfo>();
		List< tagRankingExplanationInfo > listData_Item		= new List<tagRankingExplanationInfo>();
		// Row 0 is not parsed as data.
		for(int nRow = 1; nRow < Info_Row; ++nRow)
		{
			tagRankingExplanationInfo tagInfo = new tagRankingExplanationInfo();

			// The first integer column of each row is read and dropped.
			cParser.getInt();
            tagInfo.nRankingType = (SolleNixMode)cParser.getInt();
			tagInfo.strExplanation = cParser.getString();

			// Rows of any other mode are read but not stored.
			if ( SolleNixMode.ITEM == tagInfo.nRankingType )
			{
				listData_Item.Add( tagInfo );
			}
			else if ( SolleNixMode.SPEED == tagInfo.nRankingType )
			{
				listData_Speed.Add( tagInfo );
			}

		}

		// Both keys are added even when their lists are empty, so lookups for these two modes
		// succeed and yield an empty string.
		m_data.Add( SolleNixMode.ITEM, listData_Item );
		m_data.Add( SolleNixMode.SPEED, listData_Speed );

		isregister = true;

		return true;
	}
}
