/*
 * Loads character package rows into app keyed by row number, and returns all rows matching a
 * package ID or a product ID by scanning every value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpCSVCharacterPackageInfo : ZpCSVLoadBase<Dictionary<int, tagCharacterPackageInfo>>
{
    /// <summary>
    /// Compares against each row's ID field, not the dictionary key, so several rows may match; an
    /// empty list means none did.
    /// </summary>
    public List<tagCharacterPackageInfo> GetValueList(int shopInfo)
    {

        List<tagCharacterPackageInfo> list = new List<tagCharacterPackageInfo>();

        foreach (KeyValuePair<int, tagCharacterPackageInfo> info in app)
        {
            if (shopInfo == info.Value.ID)
                list.Add(info.Value);
        }

        return list;
    }
    /// <summary>
    /// Matches the product ID by exact, case-sensitive string equality.
    /// </summary>
    public List<tagCharacterPackageInfo> GetValueList(string ProductID)
    {

        List<tagCharacterPackageInfo> list = new List<tagCharacterPackageInfo>();

        foreach (KeyValuePair<int, tagCharacterPackageInfo> info in app)
        {
            if (ProductID == info.Value.s_ProductID)
                list.Add(info.Value);
        }

        return list;
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_CharacterPackage");
        RegisterData("cs_CharacterPackage", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<int, tagCharacterPackageInfo>();

        for (int i = 1; i < Info_Row; ++i)
        {

            tagCharacterPackageInfo tagCharacterPackageInfo = new tagCharacterPackageInfo();
            // Columns are read in file order with no index, so the order of these reads must match
            // the column order.
            tagCharacterPackageInfo.ID = parser.getInt();
            tagCharacterPackageInfo.s_ProductID = parser.getString();

            tagCharacterPackageInfo.i_LRewardID01 = parser.getInt();
            tagCharacterPackageInfo.i_LMainProduct = parser.getInt();
            tagCharacterPackageInfo.i_LpurchaseLimite = parser.getInt();
          

            // The key is the row counter, so rows with repeated IDs or product IDs are all kept.
            app.Add(i, tagCharacterPackageInfo);
        }

        isLoaded = true;
        return true;
    }
}
