/*
 * Loads the return-event reward bands and finds the reward type for a number of days away. Each
 * row gives an inclusive day range, a type and three reward values, and GetRewardType scans the
 * rows in file order.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class tagReturnEventRewardInfo
{
    public int m_nMinDay;
	public int m_nMaxDay;
	public int type;
	public int[] m_Rewards;

    public tagReturnEventRewardInfo()
	{
        m_nMinDay = 0;
        m_nMaxDay = 0;
        // Always three slots, filled from the last three columns of each row.
        m_Rewards = new int[3];
    }
}

public class ZpCSVReturnEventRewardInfo : ZpCSVLoadBase< List<tagReturnEventRewardInfo> >
{
	/// <summary>
	/// The first row whose range holds sleepDay wins, so with overlapping ranges the earlier row
	/// decides. For a row spanning 7 to 14, a sleepDay of 14 matches. Returns -1 when no row
	/// matches.
	/// </summary>
	public int GetRewardType( int sleepDay )
	{
		foreach( tagReturnEventRewardInfo rewardinfo in Data )
		{
			if( rewardinfo.m_nMinDay <= sleepDay && sleepDay <= rewardinfo.m_nMaxDay )
			{
				//보상 가능하다.
				return rewardinfo.type;
			}
		}

		return -1;
	}

	protected override void LoadLocal()
    {
        if(isInit == true) {
            return;
        }
        TextAsset   csv     = ZpLocalResource.GetCSVTextAsset("cs_ReturnEventReward");
        RegisterData("cs_ReturnEventReward", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser cParser = LoadFileRowCol(_strFileName, _strData);
        if (cParser == null)
            return false;

        Data = new List<tagReturnEventRewardInfo>();

    //값을 삽입한다.
        for(int nRow = 1; nRow < Info_Row; ++nRow)
        {
            tagReturnEventRewardInfo tagInfo = new tagReturnEventRewardInfo();

            // Each parsed value is followed by one discarded getTok(0) call before the next read.
            tagInfo.m_nMinDay = int.Parse(cParser.getTok(0));
            cParser.getTok(0);

            tagInfo.m_nMaxDay = int.Parse(cParser.getTok(0));

            cParser.getTok(0);

			tagInfo.type = int.Parse( cParser.getTok(0) );
			cParser.getTok(0);

			//첫출석 보상 3가지 후보 중 1개를 랜덤으로.
			for( int i = 0; i < 3; ++i )
			{
				tagInfo.m_Rewards[i] = cParser.getInt();
			}
            Data.Add(tagInfo);
        }

        isInit = true;
        return true;
    }
}
