/*
 * Loads the cs_PlayEvent CSV into rows of event type, action and description, keyed by row number,
 * and returns the description for a given type and action pair. Type and action text from the file
 * is matched against KMGuerrillaEvent enum names at load time. The lookup then compares those
 * enums' integer values with the caller's numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpCSVPlayEvent : ZpCSVLoadBase<Dictionary<int, tagPlayEventInfo>>
{
    public ZpCSVPlayEvent()
    {
    }

    /// <summary>
    /// Scans rows in dictionary order and returns the description of the first row whose action and
    /// type both match, or an empty string when none does. Cost grows with the table size.
    /// </summary>
    public string GetEevetInfoString(int iType, int iAction)
    {
        string refReturnString = string.Empty;
        foreach (KeyValuePair<int, tagPlayEventInfo> kvp in app)
        {
            if ((int)kvp.Value.Action == iAction)
            {
                if ((int)kvp.Value.Type == iType)
                {
                    refReturnString = kvp.Value.s_Desc;
                    break;
                }
            }
        }

        return refReturnString;
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true) return;

        //local memory file load cs_PlayEvent
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_PlayEvent");

        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_PlayEvent", asset.text);
    }
    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser refParserRowCol = LoadFileRowCol(_strFileName, _strData);

        if (null == refParserRowCol)
            return false;

        app = new Dictionary<int, tagPlayEventInfo>();

        //0번째 줄은 스키마니까 뺌.
        for (int i = 1; i < Info_Row; i++)
        {
            tagPlayEventInfo refTemp_PlayEvent;
            refTemp_PlayEvent = new tagPlayEventInfo();

            string myString = refParserRowCol.getString();

            // Both fields stay NONE when the text matches no enum name; matching is exact and
            // case-sensitive, so a column differing only in letter case stays NONE.
            refTemp_PlayEvent.Type = KMGuerrillaEvent.Type.NONE;
            refTemp_PlayEvent.Action = KMGuerrillaEvent.Action.NONE;

            // Event type 매칭
            foreach (KMGuerrillaEvent.Type eValue in Enum.GetValues(typeof(KMGuerrillaEvent.Type)))
            {
                string strEvent = eValue.ToString();
                if (strEvent.Equals(myString))
                {
                    refTemp_PlayEvent.Type = eValue;
                }
            }

            myString = refParserRowCol.getString();
            // 액션 타입 매칭			
            foreach (KMGuerrillaEvent.Action eValue in Enum.GetValues(typeof(KMGuerrillaEvent.Action)))
            {
                string strEvent = eValue.ToString();
                if (strEvent.Equals(myString))
                {
                    refTemp_PlayEvent.Action = eValue;
                }
            }

            refTemp_PlayEvent.s_Desc = refParserRowCol.getString();
            // The row number is the key, so keys run upward from 1 and never collide.
            app.Add(i, refTemp_PlayEvent);
        }

        m_bIsLoad = true;
        return true;
    }
}
