using System.Collections.Generic;
using UnityEngine;
using static ZpInventory;

/// <summary>
/// 에볼루션 트리의 piece ID와 코스트 정보
/// </summary>

[SerializeField]
public class tagPartsEvolutionInfo
{    	
    public int EvolutionID;				//에볼루션트리 번호
    public int BaseItemID;				//원본 아이템 ID
    public int EvolutionItemID;			//진화 아이템 ID
    public int CostType;				//필요한 코스트의 종류(재화)
    public int Cost;					//필요한 금액
    public int ElementID;				//필요한 element ID
    public int ElementQuantity;			//필요한 elements 퀴완티티

    public tagPartsEvolutionInfo()
	{
	}
}

/// <summary>
/// Rows stay in file order in a list. Every lookup is a linear scan that returns the first match.
/// </summary>
public class ZpCSVPartsEvolution : ZpCSVLoadBase< List<tagPartsEvolutionInfo> >
{
    public ZpCSVPartsEvolution()
    {
    }

    /// <summary>
    /// 주어진 파츠ID에 연결된 에볼루션 정보를 가져옵니다
    /// </summary>
    /// <returns>파츠에볼루션 정보</returns>
	public tagPartsEvolutionInfo GetPartsEvolutionInfo_PartsID(int _nPartsID)
	{
        //모든 에볼루션 정보를 루프
        foreach (tagPartsEvolutionInfo refTemp_cur in app)
		{
            //매치되는 BASE Parts ID를 발견했는지
			if( _nPartsID == refTemp_cur.BaseItemID)
			{
                //리턴하고 종료
				return refTemp_cur;
			}	
		}

        //없으면 null로 날림
        return null;
	}

    /// <summary>
    /// 주어진 트리ID에 연결된 에볼루션 정보를 가져옵니다
    /// </summary>
	public tagPartsEvolutionInfo GetPartsEvolutionInfo_TreeID(int _nTreeID)
    {
        //모든 에볼루션 정보를 루프
        foreach (tagPartsEvolutionInfo refTemp_cur in app)
        {
			// A tree ID that has several rows yields only its first row in file order. Returns
			// null when no row matches.
			if (_nTreeID == refTemp_cur.EvolutionID) 
			{
				return refTemp_cur;
			}
        }

        //없으면 null로 날림
        return null;
    }
    

	//local load for standalone
    protected override void LoadLocal()
	{
        // Loads only once. A failed RegisterData leaves the flag false, so the next call tries
        // again.
        if (m_bIsLoad == true) return;

		//local memory file load cs_EvolutionTree
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_EvolutionTree");

		//데이터가 잘못되거나 문제있으면 이 클래스는 null
		RegisterData("cs_EvolutionTree",asset.text);
    }

	//string data 를 register
    protected override bool RegisterData(string _strFileName,string _strData)
	{
		ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName,_strData);		// 컬럼 단위로 테이블화

        if( null == refParserRowCol )
			return false;

        // The list is replaced on every successful register, not appended to.
        app = new List<tagPartsEvolutionInfo>();

        //0번째 줄은 스키마니까 뺌.
        for (int i = 1; i < Info_Row; i++)
        {
            tagPartsEvolutionInfo refTemp = new tagPartsEvolutionInfo();

            // The seven columns are read in field order. The file's column order must match
            // exactly.
            refTemp.EvolutionID = refParserRowCol.getInt();
            refTemp.BaseItemID = refParserRowCol.getInt();
            refTemp.EvolutionItemID = refParserRowCol.getInt();
            refTemp.CostType = refParserRowCol.getInt();
            refTemp.Cost = refParserRowCol.getInt();
            refTemp.ElementID = refParserRowCol.getInt();
            refTemp.ElementQuantity = refParserRowCol.getInt();

            app.Add( refTemp );
        }

        m_bIsLoad = true;
        return true;
	}
}
