/*
 * Loads limited-sale in-app package rows into app keyed by shop serial number, and looks up a
 * package by that number.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One package row; InitInfo sets every field to zero or empty.
/// </summary>
public struct tagInAppShopPackageItem
{
    public int ShopSN;              // 고유 번호
    public string ProductID;        // 상품 아이디
    public int RewardID;            // 보상 아이디
    public int PurchaseCount;       // 최대 구입 횟수
    public int BonusPer;            // 보너스 퍼센티지
    public int SpecialEffect;       // 특수 구조   (0: 노멀, 1 : Bonus Picker)

    public void InitInfo()
    {
        ShopSN              = 0;
        ProductID           = string.Empty;
        RewardID            = 0;
        PurchaseCount       = 0;
        BonusPer            = 0;
        SpecialEffect       = 0;
    }
}


public class ZpCSVInAppShop_PackageItem : ZpCSVLoadBase<Dictionary<int, tagInAppShopPackageItem>>            //In-App Shop 한정판매 패키지
{

    #region PUBLIC_FUNC
    /// <summary>
    /// Returns false for an unknown serial number, with the out value left at its default.
    /// </summary>
    public bool TryGetPackageItem(int _nShopSN, out tagInAppShopPackageItem _InAppShopPackageItem)
    {
        return app.TryGetValue( _nShopSN, out _InAppShopPackageItem );
    }
    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_InAppShopLimitedSale");
        RegisterData("cs_InAppShopLimitedSale", csv.text);
    }

    #endregion



    #region PRIVATE_INTERNAL_FUNC


    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<int, tagInAppShopPackageItem>();

        for (int i = 1; i < Info_Row; ++i)
        {
            tagInAppShopPackageItem InAppShopPackageItem = new tagInAppShopPackageItem();

            // InitInfo gives every field a value before the columns overwrite them; all six
            // columns are then read in file order.
            InAppShopPackageItem.InitInfo();

            InAppShopPackageItem.ShopSN             = parser.getInt();
            InAppShopPackageItem.ProductID          = parser.getString();
            InAppShopPackageItem.RewardID           = parser.getInt();
            InAppShopPackageItem.PurchaseCount      = parser.getInt();
            InAppShopPackageItem.BonusPer           = parser.getInt();
            InAppShopPackageItem.SpecialEffect      = parser.getInt();

            // Unlike Add, the indexer lets a repeated ShopSN replace the earlier row without an
            // error, so the last row with a given number wins.
            app[InAppShopPackageItem.ShopSN]  = InAppShopPackageItem;
        }

        isLoaded = true;
        return true;
    }
    #endregion
}
