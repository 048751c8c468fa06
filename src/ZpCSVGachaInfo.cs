/*
 * Loads gacha price rows into app keyed by gacha type, lists the ones on sale sorted by
 * OrderNumber, and works out discounted prices. Each tagGachaPriceInfo holds a table of three
 * fixed prices and a percentage rule; GetFinalPrice prefers the table and falls back to the rule.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public struct tagGachaPriceInfo
{
    public eGachaTypeInfo gacha_type;              // Y 가챠 타입
    public int start_discount;                      // 할인 시작 인덱스
    public int max_discount;                        // 최대 할인 횟수
    public int discount_rate;                       // 할인율
    public ZpPrice default_price;          // 기본 가격
    public int[] arr_price;                         // 최대 할인 횟수 별 가격
    public bool bSellOn;                            // 판매 여부
    public string str_Title;                        // UI타이틀 출력용 TEXT
    public string str_class;                        // metal or wood or earth
    public int    OrderNumber;                      // UI OrderNumber Sort용

    /// <summary>
    /// Uses arr_price[discount_count] when the count is within max_discount and within the array,
    /// and that price is above 0. Otherwise it takes default_price.Value minus discount_rate
    /// percent per count, with the count clamped to 0..max_discount, and the int cast drops any
    /// fraction. Example: price 100, rate 50, max 1, count 1 and arr_price[1] of 0 give 100 - 100 *
    /// 0.5 = 50.
    /// </summary>
    public int GetFinalPrice(int discount_count)
    {
        if ((discount_count <= max_discount) && discount_count < arr_price.Length && arr_price[discount_count] > 0)
        {
            return arr_price[discount_count];
        }
        return (int)(default_price.Value - default_price.Value * (discount_rate * (0.01f * Mathf.Clamp(discount_count, 0, max_discount))));
    }

    /// <summary>
    /// Resets the entry to a price of ZpPrice(1) with no discount and three zero table prices.
    /// GetFinalPrice then falls through to the formula, and with max_discount 0 it returns
    /// default_price.Value unchanged.
    /// </summary>
    public void SetCouponType(eGachaTypeInfo _eType)
    {
        gacha_type = _eType;
        max_discount = 0;
        start_discount = 0;
        discount_rate = 0;
        default_price = new ZpPrice(1);
        arr_price = new int[3];
    }
}

public class ZpCSVGachaInfo : ZpCSVLoadBase<Dictionary<eGachaTypeInfo, tagGachaPriceInfo>>
{
    #region PUBLIC_FUNC
    /// <summary>
    /// Keeps only entries on sale and sorts them by ascending OrderNumber; List.Sort is not stable,
    /// so entries with equal OrderNumber have no fixed order.
    /// </summary>
    public List<tagGachaPriceInfo> GetListData()
    {
        List<tagGachaPriceInfo> list = new List<tagGachaPriceInfo>();

        list.Clear();

        foreach (var info in app)
        {
            if (info.Value.bSellOn)
                list.Add(info.Value);
        }
        list.Sort((a, b) => {
            if (a.OrderNumber > b.OrderNumber)return 1;
            if (a.OrderNumber < b.OrderNumber)return -1;
            return 0;
        });

        return list;
    }

    public bool TryGetValue(eGachaTypeInfo type, out tagGachaPriceInfo info)
    {
        return app.TryGetValue(type, out info);
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_Gacha_info");
        RegisterData("cs_Gacha_info", csv.text);
    }
    #endregion

    #region PRIVATE_INTERNAL_FUNC
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<eGachaTypeInfo, tagGachaPriceInfo>();

        for (int i = 1; i < Info_Row; ++i)
        {
            tagGachaPriceInfo info = new tagGachaPriceInfo();

            // The first column is read only to move past it.
            parser.getString();
            info.gacha_type     = (eGachaTypeInfo)parser.getInt();      // 가챠 타입
            info.max_discount   = parser.getInt();                      // 최대 할인 횟수
            info.start_discount = parser.getInt();                      // 할인 판정 시작 시점
            info.discount_rate  = parser.getInt();                      // 할인율
            KMGoodsType type    = (KMGoodsType)parser.getInt();         // 소모아이템 종류
            int default_price   = parser.getInt();                      // 할인 전 가격
            info.default_price  = new ZpPrice(type, default_price);     // 할인 전 가격
            // arr_price[0] is the undiscounted price itself, so a count of 0 normally returns it
            // from the table; slots 1 and 2 come from the next two columns.
            info.arr_price      = new int[3];                           // 3회 할인 중 최종 가격
            info.arr_price[0]   = default_price;                        // 1회 할인 
            info.arr_price[1]   = parser.getInt();                      // 2회 할인 
            info.arr_price[2]   = parser.getInt();
            int recharge_cond   = parser.getInt();                      // 판매 여부
            // Only a value of exactly 1 marks the entry as on sale.
            if (recharge_cond == 1)
                info.bSellOn = true;
            else
                info.bSellOn = false;
            info.str_Title = parser.getString();
            info.str_class = parser.getString();
            info.OrderNumber = parser.getInt();
            
            // A repeated gacha type makes Add throw.
            app.Add(info.gacha_type, info);
        }

        isLoaded = true;
        return true;
    }
    #endregion
}
