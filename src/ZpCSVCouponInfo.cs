/*
 * Loads coupon rows into app keyed by coupon ID, and answers lookups of a coupon and of its type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpCSVCouponInfo : ZpCSVLoadBase<Dictionary<int, tagCoupon>>
{


    public bool GetCouponInfo(int _nCouponID, out tagCoupon _couponInfo)
    {
        return app.TryGetValue(_nCouponID, out _couponInfo);
    }

    /// <summary>
    /// Returns KMCouponType.NONE when the coupon ID is unknown.
    /// </summary>
    public KMCouponType GetCouponType(int _nCouponID)
    {
        tagCoupon coupon;
        KMCouponType type = KMCouponType.NONE;
        if (GetCouponInfo(_nCouponID, out coupon))
        {
            type = coupon.eType;
        }

        return type;
    }

    protected override void LoadLocal()
    {
        if (isLoaded)
            return;

        TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_Coupon");
        RegisterData("cs_Coupon", csv.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

        if (parser == null)
            return false;

        app = new Dictionary<int, tagCoupon>();

        for (int i = 1; i < Info_Row; ++i)
        {
            tagCoupon coupontSn = new tagCoupon();

            coupontSn.nCouponID = parser.getInt();
            // The second column is read only to move past it.
            parser.getString();

            string strType = parser.getString();

            // A type text that fails to parse is logged and stored as NONE, and the row is still
            // added.
            try
            {
                coupontSn.eType = ZpUtility.ParsingStringToEnumType<KMCouponType>(strType);
            }
            catch (Exception e)
            {
                coupontSn.eType = KMCouponType.NONE;
                Debug.LogError(e.Message);
                Debug.LogError(e.StackTrace);
            }


            coupontSn.nItemID = parser.getInt();

            coupontSn.nValue = parser.getInt();

            coupontSn.strIcon = parser.getString();
            coupontSn.strName = parser.getString();

            // A repeated coupon ID makes Add throw and stops the load.
            app.Add(coupontSn.nCouponID, coupontSn);
        }

        isLoaded = true;
        return true;
    }
}
