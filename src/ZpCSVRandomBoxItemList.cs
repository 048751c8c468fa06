/*
 * Loads the cs_RandomBoxList CSV into a table from game mode name to a list of item IDs, and
 * returns that list for a requested mode. Each row supplies a mode name followed by exactly
 * fourteen integers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one row: the game mode name and its item IDs in column order.
/// </summary>
public class ItemList
{
    public string GameMode;
    public List<int> ItemArr;
    public ItemList()
    {
        GameMode = string.Empty;
        ItemArr = new List<int>();
    }

}

public class ZpCSVRandomBoxItemList : ZpCSVLoadBase<Dictionary<string, ItemList>>
{
    public ZpCSVRandomBoxItemList()
    {
    }

    /// <summary>
    /// Returns the cached list itself, not a copy, so a caller that changes it changes the table
    /// for every later caller. Logs an error and returns null for an unknown mode; keys compare
    /// with ordinal, case-sensitive string equality.
    /// </summary>
    public List<int> GetRandomBoxItemList(string GameMode)
    {
        if (app.ContainsKey(GameMode))
        {
            return app[GameMode].ItemArr;
        }    
        
        Debug.LogError("Not Found Contain Key : " + GameMode);
        return null;
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true) return;
        //local memory file load 
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_RandomBoxList");
        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_RandomBoxList", asset.text);
    }

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);
        if (null == refParserRowCol)
        {
            return false;
        }

        app = new Dictionary<string, ItemList>();


        //0번째 줄은 CSV Schema여서 무시
        for (int i = 1; i < Info_Row; i++)
        {
            ItemList refTemp = new ItemList();
            refTemp.GameMode = refParserRowCol.getString();
            // The fourteen positional reads fix the column count, so each row must have exactly
            // fourteen item columns after the mode name for the reads to line up.
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            refTemp.ItemArr.Add(refParserRowCol.getInt());
            // A repeated mode name makes Add throw and leaves m_bIsLoad unset.
            app.Add(refTemp.GameMode, refTemp);
        }
        m_bIsLoad = true;
        return true;
    }
}
