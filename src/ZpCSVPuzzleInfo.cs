using System.Collections.Generic;
using UnityEngine;

// CSV 데이터들을 캐싱해두고 레퍼런스 함수로 제공함. FRONT 전용으로

// 보석 퍼즐 데이터의 구조체
public struct tagPuzzleInfo
{
    /// <summary>
    /// This is a struct, so items read from the list are copies. Changing one does not change the
    /// table.
    /// </summary>
    public int      SetRewardNum;
    public int[]    arrPuzzleIndex;

    public void InitPuzzleInfo()
    {
        SetRewardNum                = 0;
        arrPuzzleIndex              = null;
    }
}

public class ZpCSVPuzzleInfo : ZpCSVLoadBase<List<tagPuzzleInfo>>
{
    public ZpCSVPuzzleInfo()
    {
    }

    /// <summary>
    /// Returns 0 for an unknown set, since GetList_PuzzleIndex then returns an empty list.
    /// </summary>
    public int GetSetCount(int _nSetId)
    {
        List<int> refArrPuzzleIndex = GetList_PuzzleIndex(_nSetId);
        return refArrPuzzleIndex.Count;
    }

    // 해당 세트의 보상 인덱스값들을 반환(Object_Content의 나열)
    public List<int> GetList_PuzzleIndex(int _nSetId)
    {
        List<int> refList   = new List<int>();
        foreach (tagPuzzleInfo refTemp_cur in app)
        {
            if (_nSetId == refTemp_cur.SetRewardNum)
            {
                // Copies the array, so callers cannot alter the stored indexes. Only the first row
                // with the set number is used.
                refList = new List<int>(refTemp_cur.arrPuzzleIndex);
                break;
            }
        }
        return refList;
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        // Loads only once. A failed RegisterData leaves the flag false, so the next call tries
        // again.
        if (m_bIsLoad == true) return;

        //local memory file load cs_CharacterPuzzle
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_CharacterPuzzle");

        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_CharacterPuzzle", asset.text);
    }

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);      // 컬럼 단위로 테이블화

        if (null == refParserRowCol)
        {
            return false;
        }

        app = new List<tagPuzzleInfo>();

        // Every column after the set number is a puzzle index. For example, a 5-column file gives
        // 4 indexes per set.
        int nMaxCol = Info_Col - 1;

        //0번째 줄은 CSV Schema여서 무시
        for (int i = 1; i < Info_Row; i++)
        {
            tagPuzzleInfo refTemp = new tagPuzzleInfo();
            refTemp.InitPuzzleInfo();

            // 보석 셋별 보상 인덱스
            refTemp.SetRewardNum        = refParserRowCol.getInt();
            refTemp.arrPuzzleIndex      = new int[nMaxCol];
            for (int j = 0; j < nMaxCol; j++)
            {
                int nObject_Content = refParserRowCol.getInt();
                refTemp.arrPuzzleIndex[j] = nObject_Content;
            }
            app.Add(refTemp);
        }
        m_bIsLoad = true;
        return m_bIsLoad;
    }
}
