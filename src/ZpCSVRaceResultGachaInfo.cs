using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 더보기 UI에서 보여주기 결정한 결과를 결산 화면 접속시, 그 결과에 따라 보여줄지 말지 판단하기 위한 클래스
/// </summary>
public class ZpCSVRaceResultGachaInfo : ZpCSVLoadBase<Dictionary<KMChannelType, bool>>
{
    public ZpCSVRaceResultGachaInfo()
    {
    }

    /// <summary>
    /// Every channel asked for needs a row. The dictionary indexer throws KeyNotFoundException
    /// otherwise.
    /// </summary>
    public bool IsShowGachaDialog(KMChannelType channel)
    {
        return app[channel];
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true) return;

        //local memory file load c_RaceResultGacha
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("c_RaceResultGacha");

        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("c_RaceResultGacha", asset.text);
    }

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);

        if (null == refParserRowCol)
        {
            return false;
        }

        app = new Dictionary<KMChannelType, bool>();

        //0번째 줄은 CSV Schema여서 무시
        for (int i = 1; i < Info_Row; i++)
        {
            //ID	
            int nChannelID = int.Parse(refParserRowCol.getTok(0));
            // Each read value is paired with a discarded getTok(0). Desc and Platform are read
            // once each and skipped, so keep this order when columns change.
            refParserRowCol.getTok(0);

            //Desc
            refParserRowCol.getTok(0);

            //Platform
            refParserRowCol.getTok(0);

            //Value
            int nValue = int.Parse(refParserRowCol.getTok(0));
            refParserRowCol.getTok(0);

            // The ID is cut to a byte before the enum cast, so only the low 8 bits count. For
            // example, 257 becomes channel 1.
            KMChannelType channel = (KMChannelType)((byte)nChannelID);
            bool isShow = false;

            // Any nonzero value shows the dialog.
            if (nValue == 0)
                isShow = false;
            else
                isShow = true;

            // A repeated channel makes Add throw ArgumentException.
            app.Add(channel, isShow);
        }

        m_bIsLoad = true;
        return true;
    }
}
