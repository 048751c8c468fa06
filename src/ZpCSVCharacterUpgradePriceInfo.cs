/*
 * Loads the character upgrade price table into app keyed by level, one row per level with four
 * prices, and looks up the prices for a level.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpCSVCharacterUpgradePriceInfo : ZpCSVLoadBase<Dictionary<int, tagCharacterUpgradePriceInfo>>
{
    /// <summary>
    /// Returns false when the level is missing, in which case the out value is the default.
    /// </summary>
    public bool GetCharacterUpgradePrice(int _level, out tagCharacterUpgradePriceInfo _outList)
    {
        return app.TryGetValue(_level, out _outList);
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_CharacterUpgradePrice");
        RegisterData("cs_CharacterUpgradePrice", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<int, tagCharacterUpgradePriceInfo>();

        for (int i = 1; i < Info_Row; ++i)
        {
            tagCharacterUpgradePriceInfo tagCharacterUpgradePriceInfo = new tagCharacterUpgradePriceInfo();
            tagCharacterUpgradePriceInfo.AvatarType = new ZpPrice[4];

            // Each int.Parse is followed by a getTok call whose result is dropped; int.Parse
            // throws on non-numeric text.
            tagCharacterUpgradePriceInfo.Level = int.Parse(parser.getTok(0));
            parser.getTok(0);

            // Fills exactly four AvatarType slots, one ZpPrice per price column.
            for (int j = 0; j < 4; ++j)
            {
                int value = int.Parse(parser.getTok(0));
                parser.getTok(0);
                ZpPrice price = new ZpPrice(value);
 
                tagCharacterUpgradePriceInfo.AvatarType[j] = price;

            }
            // A level repeated in the table makes Add throw.
            app.Add(tagCharacterUpgradePriceInfo.Level, tagCharacterUpgradePriceInfo);
        }

        isLoaded = true;
        return true;
    }
}
