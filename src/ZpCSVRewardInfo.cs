/*
 * Loads reward definitions in which one reward ID can span several consecutive rows, and groups
 * those rows into a list per ID. RegisterData builds the dictionary once, and the lookup methods
 * read it afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 보상 정보.
/// </summary>
public class tagRewardInfo
{
	public int				m_nId;
	public RewardType		m_eType;
	public int				m_nTargetID;

    public tagRewardInfo()
	{
		m_nId			= 0;
		m_eType			= RewardType.REWARD_NONE;
		m_nTargetID		= 0;
    }
}

/// <summary>
/// 보상 정보 CSV
/// </summary>
public class ZpCSVRewardInfo : ZpCSVLoadBase< Dictionary< int, List< tagRewardInfo > > >
{
	public bool TryGetValue( int key, out List< tagRewardInfo > info )
	{
		return Data.TryGetValue( key, out info );
	}

    /// <summary>
    /// Uses the indexer, so an unknown ID throws KeyNotFoundException. Only the first row of the
    /// group is consulted, and every call writes that type name through Debug.LogError.
    /// </summary>
    public RewardType GetRewardTypeForRewardID(int RewardID)
    {
        Debug.LogError(Data[RewardID][0].m_eType.ToString());
        return Data[RewardID][0].m_eType;
    }

	protected override void LoadLocal()
    {
        if(isInit == true) {
            return;
        }
        TextAsset   csv     = ZpLocalResource.GetCSVTextAsset("cs_Reward");
        RegisterData("cs_Reward", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
		ZpCSVParser cParser = LoadFileRowCol( _strFileName, _strData );
        if(cParser == null)
        {
            return false;
        }

        Data = new Dictionary< int, List< tagRewardInfo > >();

		// Starting at int.MinValue makes the first row always open a new group.
		int						nLastRewardID		= int.MinValue;
		List< tagRewardInfo >	listCurrentReward	= null;

        for(int nRow = 1; nRow < Info_Row; ++nRow)
        {
			tagRewardInfo tagInfo = new tagRewardInfo();

			//Reward ID
			tagInfo.m_nId = cParser.getInt();

			//타입
			int nRewardTypeIntValue = cParser.getInt();
			// A zero column maps to REWARD_NONE; any other value is cast without a range check.
			if( 0 != nRewardTypeIntValue )
			{
				tagInfo.m_eType	= (RewardType)nRewardTypeIntValue;
			}
			else
			{
				tagInfo.m_eType	= RewardType.REWARD_NONE;
			}

			//타입에 대한 아이템의 대기열.
			tagInfo.m_nTargetID = cParser.getInt();

			//여러줄에 걸쳐서 하나의 보상 ID가 구성될 수 있으므로 .
			if( nLastRewardID != tagInfo.m_nId )
			{
				nLastRewardID		= tagInfo.m_nId;
				listCurrentReward	= new List<tagRewardInfo>();

				listCurrentReward.Add( tagInfo );
				Data.Add( tagInfo.m_nId, listCurrentReward );
			}
			else
			{
				listCurrentReward.Add( tagInfo );
			}

        }

        isInit = true;
        return true;
    }
}
