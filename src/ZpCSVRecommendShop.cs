/*
 * Loads the recommended-shop CSV into a list of tagRecommendInfo rows kept in file order, and
 * exposes the first and second rows. LoadLocal fetches the bundled text and RegisterData parses it
 * token by token, so the getters find nothing until loading has run. The read sequence fixes which
 * token lands in which field, so the column layout and this code have to change together.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 상점에서 추천상품에 사용될 아이템 id 를 가져옵니다
/// 첫번째는 메인 두번쨰는 다음 추천 상품
/// </summary>
public class ZpCSVRecommendShop : ZpCSVLoadBase<List<tagRecommendInfo>> {
        /// <summary>
        /// Copies row 0 into the caller's variable and returns true; with no rows it returns false
        /// and leaves the argument as it was.
        /// </summary>
        public bool getFirstItemInfo(ref tagRecommendInfo recommendInfo)
        {
            if (Data.Count > 0)
            {
                recommendInfo = Data[0];
                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs at least two rows; with exactly one row this returns false even though
        /// getFirstItemInfo succeeds.
        /// </summary>
        public bool getSecondItemInfo(ref tagRecommendInfo recommendInfo)
        {
            if (Data.Count > 1)
            {
                recommendInfo = Data[1];
                return true;
            }
            return false;
        }
        protected override void LoadLocal()
            {
                if(isInit == true) {
                    return;
                }
                TextAsset   csv     = ZpLocalResource.GetCSVTextAsset("cs_RecommendShop");
                RegisterData("cs_RecommendShop", csv.text );
            }

            protected override bool RegisterData(string _strFileName, string _strData)
            {
                ZpCSVParser cParser = LoadFileRowCol(_strFileName, _strData);
                if (cParser == null)
                    return false;
                Data = new List<tagRecommendInfo>();
                // Row 0 is not parsed as data.
                for(int nRow = 1; nRow < Info_Row; ++nRow)
                {

                    tagRecommendInfo kRecommendItemInfo = new tagRecommendInfo();
                    // Every kept value is followed by one getTok(0) call whose result is thrown
                    // away. int.Parse throws FormatException if a kept token is not an integer,
                    // which aborts the whole load.
                    kRecommendItemInfo.productID = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.priceType = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.priceValue = int.Parse(cParser.getTok(0));
                    // This run of discarded reads passes over tokens that are not stored; adding
                    // or removing a call shifts every field after it.
                    cParser.getTok(0);
                    cParser.getTok(0);
                    cParser.getTok(0);
                    cParser.getTok(0);
                    cParser.getTok(0);
                    cParser.getTok(0);
                    cParser.getTok(0);
                    // Five item slots follow, each read as item ID, change type and change count
                    // in that order.
                    kRecommendItemInfo.itemNo1_ItemId = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo1_ChangeType = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo1_ChangeCount = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo2_ItemId = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo2_ChangeType = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo2_ChangeCount = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo3_ItemId = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo3_ChangeType = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo3_ChangeCount = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo4_ItemId = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo4_ChangeType = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo4_ChangeCount = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo5_ItemId = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo5_ChangeType = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    kRecommendItemInfo.itemNo5_ChangeCount = int.Parse(cParser.getTok(0));
                    cParser.getTok(0);
                    // Rows keep their file order, which is what the first and second getters index
                    // by.
                    Data.Add(kRecommendItemInfo);
                }
                isInit = true;
                return true;
            }
}
