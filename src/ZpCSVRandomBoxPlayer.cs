/*
 * Loads the cs_RandomBoxPlayer CSV into a table from an ID to a list of eight integers, and
 * returns that list for a given ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one row: the ID and its eight values in column order.
/// </summary>
public class ChanceLevel
{
    public int PlayNumID;
    public List<int> PlayArr;
    public ChanceLevel()
    {
        PlayNumID = 0;
        PlayArr = new List<int>();
    }

}

public class ZpCSVRandomBoxPlayer : ZpCSVLoadBase<Dictionary<int, ChanceLevel>>
{
    public ZpCSVRandomBoxPlayer()
    {
    }

    /// <summary>
    /// Returns the stored list itself, so edits by the caller persist in the table. An unknown ID
    /// logs an error and returns null.
    /// </summary>
    public List<int> GetRandomBoxPlayer(int PlayNumID)
    {
        if (app.ContainsKey(PlayNumID))
        {
            return app[PlayNumID].PlayArr;
        }

        Debug.LogError("Not Found Contain Key : " + PlayNumID);
        return null;
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true) return;
        //local memory file load 
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_RandomBoxPlayer");
        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_RandomBoxPlayer", asset.text);
    }

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);
        if (null == refParserRowCol)
        {
            return false;
        }

        app = new Dictionary<int, ChanceLevel>();


        //0번째 줄은 CSV Schema여서 무시
        for (int i = 1; i < Info_Row; i++)
        {
            ChanceLevel refTemp = new ChanceLevel();
            refTemp.PlayNumID = refParserRowCol.getInt();
            // Exactly eight value columns must follow the ID, because the reads are positional.
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            refTemp.PlayArr.Add(refParserRowCol.getInt());
            // A repeated ID makes Add throw and leaves m_bIsLoad unset.
            app.Add(refTemp.PlayNumID, refTemp);
        }
        m_bIsLoad = true;
        return true;
    }
}
