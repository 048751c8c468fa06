using System.Collections.Generic;
using UnityEngine;

// 보석 맞추기 완성 시 얻어지는 아이템.
// key: 완성된 보석 세트의 index, value: 받게되는 아이템 
public class ZpCSVPuzzleRewardInfo : ZpCSVLoadBase< Dictionary<int, int> >
{
    public ZpCSVPuzzleRewardInfo()
	{
	}

    /// <summary>
    /// The order follows dictionary enumeration, not set ID.
    /// </summary>
    public List<int> GetList_PuzzleRewardID()
    {
        List<int> refList = new List<int>(app.Values);
        return refList;
    }

    // 해당하는 퍼즐 SetID에 맞는 보상 아이템ID
    public int GetItemID(int _nSetID)
    {
        // Returns 0 when the set ID has no row.
        int nId = 0;
        foreach (KeyValuePair<int, int> kvp in app)
        {
            if (_nSetID == kvp.Key)
            {
                nId = kvp.Value;
                break;
            }
        }
        return nId;
    }

    // 해당하는 아이템ID에 맞는 퍼즐 SetID
    public int GetSetID(int _nRewardID)
    {
        // Reverse lookup. When several sets share a reward, the first in enumeration wins. Returns
        // 0 when none matches.
        int nItemId = 0;
        foreach (KeyValuePair<int, int> kvp in app)
        {
            if (_nRewardID == kvp.Value)
            {
                nItemId = kvp.Key;
                break;
            }
        }
        return nItemId;
    }

    //local load for standalone
    protected override void LoadLocal()
	{
        if (m_bIsLoad == true) return;

		//local memory file load cs_PuzzleGetItem
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_PuzzleGetItem");

		//데이터가 잘못되거나 문제있으면 이 클래스는 null
		RegisterData("cs_PuzzleGetItem", asset.text);
	}

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);      // 컬럼 단위로 테이블화

        if (null == refParserRowCol)
        {
            return false;
        }

        app = new Dictionary<int, int>();

        //0번째 줄은 CSV Schema여서 무시
        for (int i = 1; i < Info_Row; i++)
        {
            int nSetID	= refParserRowCol.getInt();
            int nItemID = refParserRowCol.getInt();

            // The indexer is used instead of Add, so a repeated set ID overwrites the earlier row
            // without an error.
            app[nSetID] = nItemID;
        }
        m_bIsLoad = true;
        return m_bIsLoad;
    }
}
