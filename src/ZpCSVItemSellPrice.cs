/*
 * Loads sell prices from the cs_SellPrice CSV and merges them per item class. The normal and rare
 * prices of a class come from separate rows and end up in one record. GetItemSellPrice then picks
 * one of the two prices by the rare flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpCSVItemSellPrice : ZpCSVLoadBase<Dictionary<ItemClass, tagItemSellPrice>>
{
    public ZpCSVItemSellPrice()
    {
    }

    public int GetItemSellPrice(ItemClass _eItemClass, bool _bRare)
    {
        int nSellPrice = 0;

        tagItemSellPrice SellPrice;
        // Returns 0 when the class was never loaded.
        if (app.TryGetValue(_eItemClass, out SellPrice))
        {
            nSellPrice = (_bRare == true) ? SellPrice.nRareItemSellPrice : SellPrice.nNormalItemSellPrice;
        }

        return nSellPrice;
    }

    protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
        if (isLoad == true)
            return;

        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_SellPrice");

        RegisterData("cs_SellPrice", asset.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if (csvParserLocal == null)
        {
            return false;
        }

        app = new Dictionary<ItemClass, tagItemSellPrice>();

        for (int i = 1; i < Info_Row; ++i)
        {
            int _nSn = csvParserLocal.getInt();                                                                                  // Column 1 "sn 번호"

            // 등급값
            ItemClass _eItemClass = ZpUtility.ParsingStringToEnumType<ItemClass>(Convert.ToString(csvParserLocal.getInt()));     // Column 2 "물품 분류 번호"

            int _bIsRare = csvParserLocal.getInt();                                                                             // Column 3

            int _nSellPrice = csvParserLocal.getInt();                                                                          // Column 4

            tagItemSellPrice tagItemSellPrice;
            // Rare flag 1 sets the rare price, and 0 or any other value sets the normal price. A
            // later row with the same class and flag overwrites the earlier price. Rows (3,0,100)
            // and (3,1,250) give class 3 a normal price of 100 and a rare price of 250.
            if (app.TryGetValue(_eItemClass, out tagItemSellPrice))
            {
                switch (_bIsRare)
                {
                    case 0:
                    default:
                        tagItemSellPrice.nNormalItemSellPrice = _nSellPrice;
                        break;
                    case 1:
                        tagItemSellPrice.nRareItemSellPrice = _nSellPrice;
                        break;
                }
            }
            else
            {
                tagItemSellPrice = new tagItemSellPrice();

                switch (_bIsRare)
                {
                    case 0:
                    default:
                        tagItemSellPrice.nNormalItemSellPrice = _nSellPrice;
                        break;
                    case 1:
                        tagItemSellPrice.nRareItemSellPrice = _nSellPrice;
                        break;
                }
            }

            // The indexer both inserts a new class and writes back an updated one.
            app[_eItemClass] = tagItemSellPrice;
        }

        isLoad = true;

        return isLoad;
    }
} //end of Class : ZpCSVItemSellPrice
