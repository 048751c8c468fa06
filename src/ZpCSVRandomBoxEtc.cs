/*
 * Loads the cs_RandomBoxEtc CSV into a table from ID to distance and answers distance lookups by
 * ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one row: an ID and a distance, both read as integers.
/// </summary>
public class EtcList
{
    public int EtcID;
    public int Distance;
    public EtcList()
    {
        EtcID = 0;
        Distance = 0;

    }
}

public class ZpCSVRandomBoxEtc : ZpCSVLoadBase<Dictionary<int, EtcList>>
{
    public ZpCSVRandomBoxEtc()
    {
    }

    /// <summary>
    /// Logs an error and returns 0 for an unknown ID, so callers cannot tell a missing ID from a
    /// stored distance of 0.
    /// </summary>
    public int GetRandomBoxDistance(int InID)
    {
        if (app.ContainsKey(InID))
        {
            return app[InID].Distance;
        }

        Debug.LogError("Not Found Contain Key : " + InID);
        return 0;
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true) return;
        //local memory file load 
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_RandomBoxEtc");
        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_RandomBoxEtc", asset.text);
    }

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);
        if (null == refParserRowCol)
        {
            return false;
        }

        app = new Dictionary<int, EtcList>();


        //0번째 줄은 CSV Schema여서 무시
        for (int i = 1; i < Info_Row; i++)
        {
            EtcList refTemp = new EtcList();
            refTemp.EtcID = refParserRowCol.getInt();
            refTemp.Distance = refParserRowCol.getInt();
            // A repeated ID makes Add throw, ending the load without setting m_bIsLoad.
            app.Add(refTemp.EtcID, refTemp);
        }
        m_bIsLoad = true;
        return true;
    }
}
