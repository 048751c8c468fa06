/*
 * Loads special store entries from a local CSV into a dictionary keyed by row number. GetItemInfo
 * looks up one entry by that number. GetInfoList returns a new list of the entries whose
 * i_SCategory equals a tab category's numeric value.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ZpCSVSpecialStore : ZpCSVLoadBase<Dictionary<int, tagSpecialStoreInfo>>
{
    public ZpCSVSpecialStore()
    {
    }

    /// <summary>
    /// itemnum is the CSV data row number starting at 1, not the Index column or an item ID.
    /// </summary>
    public bool GetItemInfo(int itemnum, out tagSpecialStoreInfo infodata)
    {
        return app.TryGetValue(itemnum, out infodata);
    }

    public List<tagSpecialStoreInfo> GetInfoList( ItemTabCategory ItemCategory )
    {
        List<tagSpecialStoreInfo> _tag_SpecialStore_List = new List<tagSpecialStoreInfo>();
        // The list follows dictionary enumeration order and is empty when no category matches.
        foreach( KeyValuePair< int, tagSpecialStoreInfo> Pair in app )
        {
            if( (int)ItemCategory == Pair.Value.i_SCategory )
            {
                _tag_SpecialStore_List.Add( Pair.Value );
            }
        }

        return _tag_SpecialStore_List;
    }

    public void test()
    {
        List<AchievementInfo> aInfo = ZpAchievementDB.Instance.getAchivementList();
    }

    protected override void LoadLocal()
    {
        if (bLoaded == true)
        {
            return;
        }

        //SpecicalStore.csv(Local)
        TextAsset SpecialInfo = ZpLocalResource.GetCSVTextAsset("cs_SpecialStore");
        this.RegisterData("cs_SpecialStore", SpecialInfo.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser csvParser = this.LoadFileRowCol(_strFileName, _strData);

        if (null == csvParser)
        {
            return false;
        }

        app = new Dictionary<int, tagSpecialStoreInfo>();

        //SpecicalStore.csv(Local)
        for (int i = 1; i < Info_Row; i++)
        {
            tagSpecialStoreInfo info = new tagSpecialStoreInfo();

            // Eleven columns are read in order with getInt, with no discarded tokens between them.
            info.Index = csvParser.getInt();
            info.i_SerialNumber = csvParser.getInt();
            info.i_SItemType = csvParser.getInt();
            info.i_SItemID = csvParser.getInt();
            info.i_SCategory = csvParser.getInt();
            info.i_SachievementID = csvParser.getInt();
            info.i_SGoodsID01 = csvParser.getInt();
            info.i_SGoodsValue01 = csvParser.getInt();
            info.i_SGoodsID02 = csvParser.getInt();
            info.i_SGoodsValue02 = csvParser.getInt();
            info.i_QualificationType = csvParser.getInt();

            // Keys are loop counters, so they stay unique even if the Index column repeats.
            app.Add(i, info);
        }

        bLoaded = true;
        return true;
    }
}
