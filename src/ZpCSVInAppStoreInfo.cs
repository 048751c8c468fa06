/*
 * Builds the in-app store catalogue from two CSV tables. First, group rows from cs_InAppGroupItems
 * are gathered into item bundles. Then each product row of the store table is read and joined to
 * its bundle by group ID. Products are kept in a dictionary keyed by SN. GetArrayByCategoryType
 * filters and sorts the products of one category, and GetAppStoreInfoBySN looks up a single
 * product.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public struct tagInAppStoreInfo
{
	public int SN;
	public int ItemID;

	public ZpInAppStore_TYPE Category;
	public int HotFlag;
    public string ProductId;
	public int PresentFlag;
	public float RealPriceDollar;
	public int RealPriceWon;
	public int StarPrice;
	public int ChargeType;
	public int RealCount;
	public int BonusCount;
	public int FriendshipCount;

    /// <summary>
    /// A bundle of items sold under one group ID, with itemList filled in file order.
    /// </summary>
    public struct tagInAppStoreGroupItemInfo
    {
        public int nGroupID;
        public List<tagInAppStoreItemInfo> itemList;

        public struct tagInAppStoreItemInfo
        {
            public int nItemID; //아이템 번호
            public int nItemCount;  //아이템 갯수

            public tagInAppStoreItemInfo(int _nID, int _nCount)
            {
                this.nItemID = _nID;
                this.nItemCount = _nCount;
            }
        }
    }

   public tagInAppStoreGroupItemInfo GroupItemInfo;
}


public class ZpCSVInAppStoreInfo : ZpCSVLoadBase<Dictionary<int, tagInAppStoreInfo>>
{
    public ZpCSVInAppStoreInfo() { }

    public List<tagInAppStoreInfo> GetArrayByCategoryType(ZpInAppStore_TYPE type)
    {
        List<tagInAppStoreInfo> retList = new List<tagInAppStoreInfo>();

		foreach ( KeyValuePair<int, tagInAppStoreInfo> pair in app )
		{
			ZpInAppStore_TYPE eType = pair.Value.Category;
			if( eType == type )
			{
				retList.Add (pair.Value);
			}
		}

        // ELEMENT products are ordered by bundle group ID and all others by RealCount, both
        // ascending. List.Sort is not stable, so ties may come out in any order.
        if (type == ZpInAppStore_TYPE.ELEMENT)
        {
            retList.Sort(delegate (tagInAppStoreInfo info1, tagInAppStoreInfo info2)
            {
                return info1.GroupItemInfo.nGroupID.CompareTo(info2.GroupItemInfo.nGroupID);
            });
        }
        else
        {
            retList.Sort(delegate (tagInAppStoreInfo info1, tagInAppStoreInfo info2)
            {
                return info1.RealCount.CompareTo(info2.RealCount);
            });
        }



		return retList;
    }

    public tagInAppStoreInfo GetAppStoreInfoBySN (int number)
    {
        // A missing SN returns a default struct with SN 0, null strings and a default
        // GroupItemInfo.
        tagInAppStoreInfo outInfo = new tagInAppStoreInfo();

        if(app.ContainsKey(number))
        {
            return app[number];
        }

        return outInfo;
    }

	protected override void LoadLocal( )                                        // 로컬의 데이터 초기화 수행
	{
		if( isLoad == true )            return;
			
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_InAppShop");

		RegisterData( "cs_InAppShop", asset.text );                
	}

    protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        // The group table comes from the local resource whatever data the caller passes for the
        // store table.
        TextAsset assetGroup = ZpLocalResource.GetCSVTextAsset("cs_InAppGroupItems");
        ZpCSVParser csvParserLocal = LoadFileRowCol("cs_InAppGroupItems", assetGroup.text);
        if (csvParserLocal == null)
        {
            return false;
        }
        Dictionary<int, tagInAppStoreInfo.tagInAppStoreGroupItemInfo> dictionaryGroupItemInfo = new Dictionary<int, tagInAppStoreInfo.tagInAppStoreGroupItemInfo>();
        tagInAppStoreInfo.tagInAppStoreGroupItemInfo groupItemInfoTemp = new tagInAppStoreInfo.tagInAppStoreGroupItemInfo();
        groupItemInfoTemp.itemList = new List<tagInAppStoreInfo.tagInAppStoreGroupItemInfo.tagInAppStoreItemInfo>();
        int nPreGroupID = -1;
        // Consecutive rows with the same group ID form one bundle, and a bundle is stored when the
        // ID changes. The extra pass at i == Info_Row stores the last one. Rows (10,a,1),
        // (10,b,2), (11,c,1) give group 10 with a and b, and group 11 with c. A group ID that
        // reappears after another group makes Add throw.
        for (int i = 1; i <= Info_Row; ++i)
        {
            if (i == Info_Row)//마지막줄일때
            {
                dictionaryGroupItemInfo.Add(groupItemInfoTemp.nGroupID, groupItemInfoTemp);
                continue;
            }
            int nGroupID = csvParserLocal.getInt();

            if (i > 1 && nPreGroupID != nGroupID)
            {
                dictionaryGroupItemInfo.Add(groupItemInfoTemp.nGroupID, groupItemInfoTemp);
                groupItemInfoTemp = new tagInAppStoreInfo.tagInAppStoreGroupItemInfo();
                groupItemInfoTemp.itemList = new List<tagInAppStoreInfo.tagInAppStoreGroupItemInfo.tagInAppStoreItemInfo>();
            }
            nPreGroupID = nGroupID;
            groupItemInfoTemp.nGroupID = nGroupID;
            groupItemInfoTemp.itemList.Add(new tagInAppStoreInfo.tagInAppStoreGroupItemInfo.tagInAppStoreItemInfo(csvParserLocal.getInt(), csvParserLocal.getInt()));
        }

        csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if (csvParserLocal == null)
        {
            return false;
        }

        app = new Dictionary<int, tagInAppStoreInfo>();

        for (int i = 1; i < Info_Row; i++)
        {
            tagInAppStoreInfo info = new tagInAppStoreInfo();
            info.SN = csvParserLocal.getInt();
            info.ItemID = csvParserLocal.getInt();

            info.Category = (ZpInAppStore_TYPE)csvParserLocal.getInt();
            info.HotFlag = csvParserLocal.getInt();
            info.PresentFlag = csvParserLocal.getInt();

            // Each field read with getTok is followed by a discarded token, unlike the getInt
            // reads. The dollar price is parsed with invariant culture, so its decimal point does
            // not depend on the locale.
            info.ProductId = csvParserLocal.getTok(0) as string;
            csvParserLocal.getTok(0);
            info.RealPriceDollar = float.Parse(csvParserLocal.getTok(0) as string, System.Globalization.CultureInfo.InvariantCulture);
            csvParserLocal.getTok(0);

            info.RealPriceWon = csvParserLocal.getInt();

            info.StarPrice = csvParserLocal.getInt();
            info.ChargeType = csvParserLocal.getInt();

            info.RealCount = csvParserLocal.getInt();
            info.BonusCount = csvParserLocal.getInt();
            info.FriendshipCount = csvParserLocal.getInt();

            int groupID = csvParserLocal.getInt();
            tagInAppStoreInfo.tagInAppStoreGroupItemInfo groupItem;
            // A product whose group ID has no bundle gets a default group with nGroupID 0 and a
            // null itemList, so callers must check itemList before use.
            if (dictionaryGroupItemInfo.TryGetValue(groupID, out groupItem))
            {
                info.GroupItemInfo = groupItem;
            }
            else
            {
                info.GroupItemInfo = new tagInAppStoreInfo.tagInAppStoreGroupItemInfo();
            }

            // A repeated SN makes Add throw.
            app.Add(info.SN, info);
        }

        isLoad = true;

        return true;
    }
}
