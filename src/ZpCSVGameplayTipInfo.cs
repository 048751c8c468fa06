/*
 * Loads gameplay tips and splits them by their type column into two lists, type 1 into app and
 * type 2 into m_ItemTip. TryGetValue then hands out a random tip from the list a mode asks for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpCSVGameplayTipInfo : ZpCSVLoadBase<List<tagGameplayTipInfo>>
{
    /// <summary>
    /// Holds the type 2 tips; app holds the type 1 tips.
    /// </summary>
    private List<tagGameplayTipInfo> m_ItemTip;  // 아이템 팁 리스트
    public ZpCSVGameplayTipInfo()
    {
    }

    /// <summary>
    /// Mode 1 picks from app and mode 2 from m_ItemTip. Random.Range with ints excludes its upper
    /// bound, so any index from 0 to Count-1 can come up. Any other mode returns false with a new,
    /// empty tip.
    /// </summary>
    public bool TryGetValue(int _modeType, out tagGameplayTipInfo _outInfo)
    {
        _outInfo = new tagGameplayTipInfo();

        int count = 0;
        int index = 0;

        if (_modeType == 1)
        {
            count = app.Count;
            index = UnityEngine.Random.Range(0, count);

            _outInfo = app[index];
        }
        else if (_modeType == 2)
        {
            count = m_ItemTip.Count;
            index = UnityEngine.Random.Range(0, count);

            _outInfo = m_ItemTip[index];
        }
        else
            return false;

        return true;
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("c_GameplayTip");
        RegisterData("c_GameplayTip", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new List<tagGameplayTipInfo>();
        m_ItemTip = new List<tagGameplayTipInfo>();

        for (int i = 1; i < Info_Row; ++i)
        {
            tagGameplayTipInfo tagGameplayTip = new tagGameplayTipInfo();
            // The three description columns fill slots 0 to 2, and a cell that reads exactly "0"
            // becomes an empty string.
            tagGameplayTip.descriptoin = new string[4];

            // Each token read is followed by a getTok call whose result is dropped.
            tagGameplayTip.type = int.Parse(parser.getTok(0));
            parser.getTok(0);
            
            tagGameplayTip.type_tip = int.Parse(parser.getTok(0));
            parser.getTok(0);


            tagGameplayTip.icon = parser.getTok(0);
            parser.getTok(0);

            tagGameplayTip.title = parser.getTok(0);
            parser.getTok(0);

            for (int j = 0; j < 3; ++j )
            {
                tagGameplayTip.descriptoin[j] = parser.getTok(0);
                parser.getTok(0);

                if (tagGameplayTip.descriptoin[j].CompareTo("0") == 0)
                    tagGameplayTip.descriptoin[j] = string.Empty;
            }


            // Rows with a type other than 1 or 2 are read but not kept.
            if (tagGameplayTip.type == 1)
                app.Add(tagGameplayTip);
            else if (tagGameplayTip.type == 2)
                m_ItemTip.Add(tagGameplayTip);
        }

        isLoaded = true;
        return true;
    }
}
