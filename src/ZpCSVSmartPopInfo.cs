/*
 * Loads smart popup product definitions from a local CSV into a dictionary keyed by popup type,
 * which TryGetValue reads. Each row is read field by field with getInt and getString, with no
 * discarded tokens between them. Each row carries up to four goods entries in a fixed array.
 */
using UnityEngine;
using System.Collections.Generic;

////////////////////////////////////////////////////////
// 스마트팝업 리소스 정보를 관리하는 클래스이다.
////////////////////////////////////////////////////////
public class ZpCSVSmartPopInfo : ZpCSVLoadBase<Dictionary<eSmartPopUpInfo, tagSmartPopInfo>>
{
    public ZpCSVSmartPopInfo()
    {
    }

    public bool TryGetValue(eSmartPopUpInfo type, out tagSmartPopInfo info)
    {
        return app.TryGetValue(type, out info);
    }

    protected override void LoadLocal()
    {
        if (bLoaded == true)
        {
            return;
        }

        //SmartPop.csv(Local)
        TextAsset taSmartPop = ZpLocalResource.GetCSVTextAsset("cs_SmartPopup");
        this.RegisterData("cs_SmartPopup", taSmartPop.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser csvParser = this.LoadFileRowCol(_strFileName, _strData);

        if (null == csvParser)
        {
            return false;
        }

        // Rebuilding app drops the entries from any earlier load.
        app = new Dictionary<eSmartPopUpInfo, tagSmartPopInfo>();

        //SmartPop.csv(Local)
        for (int i = 1; i < Info_Row; i++)
        {
            tagSmartPopInfo info = new tagSmartPopInfo();
            
            // The array always has four entries, and all twelve goods columns are read whatever
            // the product holds.
            info.sArrayGoodItem = new SGoodItem[4];

            // The first column is cast straight to eSmartPopUpInfo, so a number outside the enum
            // still becomes a key.
            info.smartpop_type = (eSmartPopUpInfo)csvParser.getInt();
            info.lGroup = csvParser.getInt();
            info.sGroup = csvParser.getInt();
            info.PriceType = csvParser.getInt();
            // ProductId and RealPrice are kept as text, not parsed as numbers.
            info.ProductId = csvParser.getString();
            info.RealPrice = csvParser.getString();
            info.PriceValue = csvParser.getInt();
            info.Pur_Chase = csvParser.getInt();
            info.Unpur_Chase = csvParser.getInt();
            info.lGoodsID = csvParser.getInt();     // 스마트팝업 1개 상품에 대한 아이템ID
            csvParser.getInt();                     // 스마트팝업 1개 상품에 대한 구성 정보(서버에 요청한 정보이므로 사용하지 않음)
            info.lGoodsCount = csvParser.getInt(); // 스마트팝업 1개 상품에 대한 수
            info.lGoodsBouse = csvParser.getInt(); // 스마트팝업 1개 상품에 대한 보너스

            // 스마트팝업 최대 4개에 대한 Goods ID 와 수에 대한 배열 데이터
            info.sArrayGoodItem[0].SGoodsID = csvParser.getInt();
            info.sArrayGoodItem[0].SGoodsType = csvParser.getInt();
            info.sArrayGoodItem[0].SGoodsCount = csvParser.getInt();
            info.sArrayGoodItem[1].SGoodsID = csvParser.getInt();
            info.sArrayGoodItem[1].SGoodsType = csvParser.getInt();
            info.sArrayGoodItem[1].SGoodsCount = csvParser.getInt();
            info.sArrayGoodItem[2].SGoodsID = csvParser.getInt();
            info.sArrayGoodItem[2].SGoodsType = csvParser.getInt();
            info.sArrayGoodItem[2].SGoodsCount = csvParser.getInt();
            info.sArrayGoodItem[3].SGoodsID = csvParser.getInt();
            info.sArrayGoodItem[3].SGoodsType = csvParser.getInt();
            info.sArrayGoodItem[3].SGoodsCount = csvParser.getInt();

            // A repeated popup type makes Add throw and stops the load with bLoaded still false.
            app.Add(info.smartpop_type, info);
        }

        bLoaded = true;
        return true;
    }
}
