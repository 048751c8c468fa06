/*
 * Loads character event timer rows into app keyed by row number; each row holds an ID, a product
 * ID and start and end dates. Entries are found by date or by product ID by scanning every value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ZpCSVCharacterEventSetTimerInfo : ZpCSVLoadBase<Dictionary<int, tagCharacterEventSetTimerInfo>>
{
    /// <summary>
    /// Returns the product ID of the first entry, in the dictionary's enumeration order, whose
    /// window holds nowTime, with both ends inclusive; returns an empty string when none match.
    /// </summary>
    public string OnStartProductID(DateTime nowTime)
    {
        var temp = string.Empty;
        foreach (var a in app)
        {
            if (a.Value.Date_StartDay <= nowTime && a.Value.Date_EndDay >= nowTime)
            {
                temp = a.Value.s_ProductID;
                return temp;
            }
        }
        return temp;
    }
    /// <summary>
    /// Scans for the first entry whose product ID matches exactly; with no match it returns a newly
    /// constructed instance instead of null.
    /// </summary>
    public tagCharacterEventSetTimerInfo GetCharacterEventSetTimerInfo(string _ProductID)
    {
        var temp = new tagCharacterEventSetTimerInfo();
        
        foreach (var a in app)
        {
            if (a.Value.s_ProductID == _ProductID)
            {
                temp = a.Value;
                return temp;
            }
        }
        return temp;
    }

    #region PUBLIC_FUNC
    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_CharacterEventSetTimer");
        RegisterData("cs_CharacterEventSetTimer", csv.text);
    }
    #endregion

    #region PRIVATE_INTERNAL_FUNC
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<int, tagCharacterEventSetTimerInfo>();

        for (int i = 1; i < Info_Row; ++i)
        {
            string strDate = string.Empty;

            tagCharacterEventSetTimerInfo tagCharacterEventSetTimerInfo = new tagCharacterEventSetTimerInfo();

            tagCharacterEventSetTimerInfo.ID = parser.getInt();
            tagCharacterEventSetTimerInfo.s_ProductID = parser.getString();
            strDate = parser.getString();
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read, which aborts the whole load.
            tagCharacterEventSetTimerInfo.Date_StartDay = System.DateTime.Parse(strDate);
            strDate = parser.getString();
            tagCharacterEventSetTimerInfo.Date_EndDay = System.DateTime.Parse(strDate);
           
            // Keyed by the row counter, not by ID, so lookups by ID or product ID must scan.
            app.Add(i, tagCharacterEventSetTimerInfo);
        }

        isLoaded = true;
        return true;
    }
    #endregion
}
