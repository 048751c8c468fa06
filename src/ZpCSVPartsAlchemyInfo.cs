/*
 * Builds a two-level lookup from the cs_Alchemy CSV: part type, then item class, then a row
 * holding a default price, a rare multiplier, a same-part multiplier and a limit class. Price and
 * limit queries are answered from that lookup. RegisterData fills the shared app table and sets
 * m_bIsLoad, so it must run before any query, and LoadLocal skips a second parse once the flag is
 * set. The array price overload first counts how many of the given items share each part type. It
 * then prices each item through the single-item overload, applying the same-part multiplier only
 * to types seen more than once, and adds the results.
 */
using System.Collections.Generic;
using UnityEngine;
using static ZpInventory;

/// <summary>
/// tagPartsAlchemyResultTable의 정보들
/// </summary>
public class ZpCSVPartsAlchemyInfo : ZpCSVLoadBase<Dictionary<VEHICLE_PARTS, Dictionary<ItemClass, tagPartsAlchemyInfo>>>
{
    /// <summary>
    /// Looks up the row for the item's part type and then its class, and returns null when either
    /// level is missing. The price is floor(default × rare rate if the item is rare × same-part
    /// rate if requested); e.g. default 333, rare rate 1.5, same-part off gives floor(499.5) = 499.
    /// </summary>
    public ZpPrice GetPartsAlchemyPrice(int _nItemID, bool _bSamePartsIncrease)
    {
        Dictionary<ItemClass, tagPartsAlchemyInfo> dicInfo;
        tagPartsAlchemyInfo info;

        if (TryGetPartsAlchemyInfo(ZpItemUtil.GetPartsType(_nItemID), out dicInfo)
            && dicInfo.TryGetValue(ZpItemUtil.GetItemClass(_nItemID), out info))
        {
            return new ZpPrice(KMGoodsType.GAMEMONEY, Mathf.FloorToInt(info.nDefaultPrice * ((ZpItemUtil.IsRareItem(_nItemID) == true) ? info.fRareRate : 1f) * ((_bSamePartsIncrease == true) ? info.fSamePartsRate : 1f)));
        }
        return null;
    }

    /// <summary>
    /// Returns null for a null or empty array. Example: items [body A, body B, wheel C] count body
    /// as 2 and wheel as 1, so A and B get the same-part rate and C does not.
    /// </summary>
    public ZpPrice GetPartsAlchemyPrice(int[] _arrayItemID)
    {
        if (_arrayItemID != null
            && _arrayItemID.Length > 0)
        {
            Dictionary<VEHICLE_PARTS, int> dicDuplicatedParts = new Dictionary<VEHICLE_PARTS, int>();

            // The counter table holds only the part types reached by stepping three at a time from
            // BODY up to END, so every item's part type must land on one of these keys.
            for (VEHICLE_PARTS parts = VEHICLE_PARTS.BODY; parts < VEHICLE_PARTS.END; parts += 3)
            {
                dicDuplicatedParts.Add(parts, 0);
            }

            //같은 파츠가 몇개나 있는지 계산
            for (int i = 0; i < _arrayItemID.Length; i++)
            {
                VEHICLE_PARTS refType = _arrayItemID[i].GetPartsType();

                dicDuplicatedParts[refType]++; 
            }

            ZpPrice sum = null;

            for (int i = 0; i < _arrayItemID.Length; i++)
            {
                int refItemID = _arrayItemID[i];

                VEHICLE_PARTS refType = _arrayItemID[i].GetPartsType();

                // The first price starts the total, and each later one is added through ZpPrice's
                // + operator.
                if (sum == null)
                {
                    sum = GetPartsAlchemyPrice(refItemID, dicDuplicatedParts[refType] > 1);
                }
                else
                {
                    sum += GetPartsAlchemyPrice(refItemID, dicDuplicatedParts[refType] > 1);
                }
            }

            return sum;
        }

        return null;
    }

    /// <summary>
    /// Returns the limit class of the first row that the part type's inner dictionary yields. Each
    /// row carries its own limit but only one is read, so the result is only meaningful when those
    /// rows agree.
    /// </summary>
    public ItemClass GetPartsAlchemyLimitClass(VEHICLE_PARTS _ePartsType)
    {
        Dictionary<ItemClass, tagPartsAlchemyInfo> dicInfo;

        if (TryGetPartsAlchemyInfo(_ePartsType, out dicInfo))
        {
            foreach (var info in dicInfo.Values)
            {
                return info.eLimitedClass;
            }
        }

        return ItemClass.S; //조건이 없으면 전부 합성해도 됌.
    }

    private bool TryGetPartsAlchemyInfo(VEHICLE_PARTS _ePartsType, out Dictionary<ItemClass, tagPartsAlchemyInfo> _infoList)
    {
        return app.TryGetValue(_ePartsType, out _infoList);
    }

    //local load for standalone
    protected override void LoadLocal()
    {
        if (m_bIsLoad == true)
        {
            return;
        }

        //local memory file load cs_Alchemy
        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_Alchemy");

        //데이터가 잘못되거나 문제있으면 이 클래스는 null
        RegisterData("cs_Alchemy", asset.text);
    }

    //string data 를 register
    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser parser_Row_Col = LoadFileRowCol(_strFileName, _strData);      // 컬럼 단위로 테이블화

        if (null == parser_Row_Col)
        {
            return false;
        }

        // A fresh table replaces any earlier one, so registering again discards old rows rather
        // than merging them.
        app = new Dictionary<VEHICLE_PARTS, Dictionary<ItemClass, tagPartsAlchemyInfo>>();

        Dictionary<ItemClass, tagPartsAlchemyInfo> dicTemp = null;

        //0번째 줄은 스키마니까 뺌.
        for (int i = 1; i < Info_Row; i++)
        {
            tagPartsAlchemyInfo info = new tagPartsAlchemyInfo();

            // Columns are consumed in order: item class, part code, limit class, five ignored text
            // columns, default price, rare rate, same-part rate. The parser reads sequentially, so
            // removing any read shifts every later field.
            ItemClass eItemClass = (ItemClass)parser_Row_Col.getInt();

            VEHICLE_PARTS ePartsType = VEHICLE_PARTS.END;
            // Part code 2 maps to SPOILER and 3 to WHEEL; any other value maps to BODY.
            switch (parser_Row_Col.getInt())
            {
                case 2:
                    ePartsType = VEHICLE_PARTS.SPOILER;
                    break;

                case 3:
                    ePartsType = VEHICLE_PARTS.WHEEL;
                    break;

                default:
                    ePartsType = VEHICLE_PARTS.BODY;
                    break;
            }

            info.eLimitedClass = (ItemClass)parser_Row_Col.getInt();
            parser_Row_Col.getString();
            parser_Row_Col.getString();
            parser_Row_Col.getString();
            parser_Row_Col.getString();
            parser_Row_Col.getString();

            info.nDefaultPrice = parser_Row_Col.getInt();

            // Invariant culture makes "1.5" parse the same whatever the device locale. A
            // non-numeric value throws and aborts the load before m_bIsLoad is set.
            info.fRareRate = float.Parse(parser_Row_Col.getString(), System.Globalization.CultureInfo.InvariantCulture);
            info.fSamePartsRate = float.Parse(parser_Row_Col.getString(), System.Globalization.CultureInfo.InvariantCulture);

            //새로운 타입 설정시
            if (app.TryGetValue(ePartsType, out dicTemp) == true)
            {
                // A second row for the same part type and class is ignored, so the first row in
                // the file wins.
                if (dicTemp.ContainsKey(eItemClass) == false)
                {
                    dicTemp.Add(eItemClass, info);
                }
            }
            else
            {
                dicTemp = new Dictionary<ItemClass, tagPartsAlchemyInfo>();

                dicTemp.Add(eItemClass, info);

                app.Add(ePartsType, dicTemp);
            }
        }

        // The flag is set only after every row has parsed, which is what lets LoadLocal skip a
        // second parse.
        m_bIsLoad = true;
        return true;
    }
}
