/*
 * Loads the shop item table and the package table from local CSV assets and answers lookups over
 * them. Item rows go into app keyed by SN. They are also grouped: costumes by avatar class, and
 * vehicle or paint items by part type. Package rows then turn their item SNs into ItemIDs through
 * app, so the items must load first. The list getters return only rows whose isShow is 1, and the
 * setters replace whole lists after loading.
 */
using UnityEngine;
using System.Collections.Generic;

////////////////////////////////////////////////////////
// 가격대 아이템 데이터를 관리하는 클래스이다.
////////////////////////////////////////////////////////
public class ZpCSVShopItemInfo : ZpCSVLoadBase<Dictionary<int, tagShopItemInfo>>
{
    public enum VEHICLE_PARTS
    {
        /// <summary>
        /// RegisterData casts part type numbers from the item database straight to this enum, so
        /// BODY is 1 and DISNEY is 5.
        /// </summary>
        BODY = 1,
        SPOILER,
        WHEEL,
        PAINT,
        DISNEY,

        // The number of part types: categories run from 1 to MAX_COUNT.
        MAX_COUNT = DISNEY,
    }

    //! 패키지 데이터
    Dictionary<int, tagPackageItemInfo> m_PackageData = null;

    /// <summary>
    /// Null until RegisterData runs; a key exists only for the classes that appeared in the CSV,
    /// and the same holds for VehiclePartsItems.
    /// </summary>
    Dictionary<BMAvatarClass, List<tagShopItemInfo>> AvatarItems;
    Dictionary<VEHICLE_PARTS, List<tagShopItemInfo>> VehiclePartsItems; //_Parts, Item
    /// <summary>
    /// Package rows in file order, the same objects as those in m_PackageData.
    /// </summary>
    List<tagPackageItemInfo> PackageItems;

    /// <summary>
    /// Copies only the rows with isShow 1 into a new list. An unknown part type is logged and gives
    /// an empty list, not null.
    /// </summary>
    public List<tagShopItemInfo> GetVehiclePartsItemList(VEHICLE_PARTS parts)
    {
        List<tagShopItemInfo> _list = null;
        if (VehiclePartsItems.TryGetValue(parts, out _list) == false)
        {

            _list = new List<tagShopItemInfo>();
            ZpLog.Error(ZpLog.E_Category.None, "false == VehiclePartsItems.TryGetValue : " + parts.ToString());
        }

        List<tagShopItemInfo> _newlist = new List<tagShopItemInfo>();

        foreach (tagShopItemInfo VehicleParts in _list)
        {
            if (VehicleParts.isShow == 1)
                _newlist.Add(VehicleParts);
        }

        return _newlist;
    }

    /// <summary>
    /// Only a part type that already has a key is replaced; any other is dropped without a log. The
    /// caller's list object itself is stored.
    /// </summary>
    public void SetVehiclePartsItemList(VEHICLE_PARTS _partsType, List<tagShopItemInfo> _vehicleList)
    {
        if (VehiclePartsItems.ContainsKey(_partsType))
            VehiclePartsItems[_partsType] = _vehicleList;
    }

    /// <summary>
    /// Unlike the vehicle version, an unknown avatar class is logged and returns null, so callers
    /// must check for null.
    /// </summary>
    public List<tagShopItemInfo> GetAvatarItemList(BMAvatarClass type)
    {
        List<tagShopItemInfo> _list = null;
        if (AvatarItems.TryGetValue(type, out _list) == false)
        {

            ZpLog.Error(ZpLog.E_Category.None, "false == AvatarItems.TryGetValue : " + type.ToString());
        }

        if (_list == null)
            return null;

        List<tagShopItemInfo> _newlist = new List<tagShopItemInfo>();

        foreach (tagShopItemInfo Avatar in _list)
        {
            if (Avatar.isShow == 1)
                _newlist.Add(Avatar);
        }

        return _newlist;
    }

    public void SetAvatarItemList(BMAvatarClass _type, List<tagShopItemInfo> _avatarList)
    {
        if (AvatarItems.ContainsKey(_type))
            AvatarItems[_type] = _avatarList;
    }

    /// <summary>
    /// Returns the stored list itself, unfiltered, so changes made by the caller reach the stored
    /// data.
    /// </summary>
    public List<tagPackageItemInfo> GetPackageItemList()
    {
        return PackageItems;
    }

    public void SetPackageItemList(List<tagPackageItemInfo> _packageList)
    {
        PackageItems = _packageList;
    }

    //아이템 코드를 이용한 원하는 아이템의 정보를 얻는다.
    public tagShopItemInfo GetShopItemInfoWithItemID(int itemId)
    {
        // app is keyed by SN, so this scans every row and returns the first ItemID match in
        // enumeration order, or null if none matches.
        foreach (tagShopItemInfo info in app.Values)
        {
            if (info.ItemID == itemId)
            {
                return info;
            }
        }
        return null;
    }

    public bool TryGetValue(int key, out tagShopItemInfo outShopItemInfo)
    {
        return app.TryGetValue(key, out outShopItemInfo);
    }

    /// <summary>
    /// _Index is used as an SN key, and a missing key throws KeyNotFoundException.
    /// </summary>
    public int TryGetValueByIndex(int _Index)
    {
        return app[_Index].ItemID;
    }

    public bool TryGetPackgeValue(int key, out tagPackageItemInfo outPackageItemInfo)
    {
        return m_PackageData.TryGetValue(key, out outPackageItemInfo);
    }

    /// <summary>
    /// key is a shop SN whose PackageID picks the package; a missing SN throws, while a missing
    /// PackageID returns false.
    /// </summary>
    public bool TryGetPackgeValueFromShopItem(int key, out tagPackageItemInfo outPackageItemInfo)
    {
        return m_PackageData.TryGetValue(app[key].PackageID, out outPackageItemInfo);
    }

    /// <summary>
    /// bLoaded is set only after both tables register, so a failure leaves it false and the next
    /// call parses both tables again.
    /// </summary>
    protected override void	LoadLocal()
    {
        if (bLoaded == true)
        {
            return;
        }

        TextAsset taShopiteminfo = ZpLocalResource.GetCSVTextAsset("cs_Shopiteminfo");
        if (false == this.RegisterData("cs_Shopiteminfo", taShopiteminfo.text))
        {
            return;
        }
        TextAsset PackageInfo = ZpLocalResource.GetCSVTextAsset("cs_DefinePackage");
        if (false == this.registerPackage("cs_DefinePackage", PackageInfo.text))
        {
            return;
        }
        
        bLoaded = true;
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser csvParser = this.LoadFileRowCol(_strFileName, _strData);

        if (null == csvParser)
        {
            return false;
        }

        // Rebuilding drops the data from any earlier call.
        app = new Dictionary<int, tagShopItemInfo>();
        AvatarItems = new Dictionary<BMAvatarClass, List<tagShopItemInfo>>();
        VehiclePartsItems = new Dictionary<VEHICLE_PARTS, List<tagShopItemInfo>>();

        // Row 0 is the header. Each value read by getTok(0) is followed by a discarded getTok(0),
        // so the reads must follow the CSV column order. A non-numeric cell makes Parse throw and
        // aborts the load.
        for (int i = 1; i < Info_Row; i++)
        {
            tagShopItemInfo info = new tagShopItemInfo();

            info.SN = int.Parse(csvParser.getTok(0));        csvParser.getTok(0);
            info.ItemID = int.Parse(csvParser.getTok(0));		    csvParser.getTok(0);

            int PartsType_feild = int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);

            int BottomAccel_field = int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);

            int SpeedValue_field = int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);

            float fTopSpeaedIncreaseValue_field = float.Parse(csvParser.getTok(0), System.Globalization.CultureInfo.InvariantCulture); csvParser.getTok(0);

            info.SpecialType = int.Parse(csvParser.getTok(0));  csvParser.getTok(0);
            info.SpecialTypeDescription = csvParser.getTok(0);  csvParser.getTok(0);

            int goodsId_field = int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);
            int priceValue_field = int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);

            //! 아이템 가격
            info.Price.SetPrice((KMGoodsType)goodsId_field, priceValue_field);

            info.GetMagicPoint			= int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);
            info.UpgradedLv = int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);
            info.Count			= int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);
            info.PackageID = int.Parse(csvParser.getTok(0));	    csvParser.getTok(0);

            // Read with getInt and with no discarded token after it, unlike the fields around it.
            info.isShow                 = csvParser.getInt();

            // Only a cell of exactly 1 sets the flag.
            info.IsPeriodFlag = (int.Parse(csvParser.getTok(0)) == 1) ? true : false; csvParser.getTok(0);
            int PeriodPrice_Day1_field = int.Parse(csvParser.getTok(0)); csvParser.getTok(0);
            info.PeriodPrice_Day1.SetPrice(KMGoodsType.CASH, PeriodPrice_Day1_field);
            int PeriodPrice_Day2_field = int.Parse(csvParser.getTok(0)); csvParser.getTok(0);
            info.PeriodPrice_Day2.SetPrice(KMGoodsType.CASH, PeriodPrice_Day2_field);
            int PeriodPrice_Day3_field = int.Parse(csvParser.getTok(0)); csvParser.getTok(0);
            info.PeriodPrice_Day3.SetPrice(KMGoodsType.CASH, PeriodPrice_Day3_field);

            // A period item takes the Day1 price: flag 1 with Day1 500 makes Price CASH 500,
            // whatever the goods columns held.
            if (info.IsPeriodFlag == true)
                info.Price.SetPrice(info.PeriodPrice_Day1.GetPriceType(), info.PeriodPrice_Day1.Value);

            //! 아이템 정보를 저장한다.
            app.Add(info.SN, info);

            // Item types other than costume, vehicle and paint are not grouped and can be reached
            // only through app.
            ItemType type = ZpItemUtil.GetItemType(info.ItemID);
            // 아이템 종류별 목록을 준비하여 이곳에 저장한다.
            switch (type)
            {
                //! 코스튬
                case ItemType.COSTUME:
                    {
                        BMAvatarClass avatarType = ZpItemUtil.GetAvatarType(info.ItemID);
                        if (AvatarItems.ContainsKey(avatarType) == false)
                        {
                            AvatarItems.Add(avatarType, new List<tagShopItemInfo>());
                        }

                        AvatarItems[avatarType].Add(info);
                    }
                    break;
                //! 차량
                case ItemType.VEHICLE:
                case ItemType.PAINT:
                    {
                        // The part type comes from the item database, not from the CSV. 6 is filed
                        // under 1 and 7 under 5; any other number is cast unchanged, even one
                        // outside 1 to MAX_COUNT.
                        int partType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(info.ItemID, KEY_ITEMDB.i_PartsType.ToString()); //code attach for add DB parts type change 

                        // 에너지 쉴드는 레벨업 부품으로 여긴다.
                        if (partType == 6)
                        {
                            partType = 1; // Body
                        }
                        else if (partType == 7)
                        {
                            partType = 5; // Paint 
                        }

                        if (VehiclePartsItems.ContainsKey((VEHICLE_PARTS)partType) == false)
                        {
                            ZpLog.Normal(ZpLog.E_Category.None, "Add KEY :" + (VEHICLE_PARTS)partType);

                            VehiclePartsItems.Add((VEHICLE_PARTS)partType, new List<tagShopItemInfo>());
                        }

                        VehiclePartsItems[(VEHICLE_PARTS)partType].Add(info);
                    }
                    break;
            }
        }

        return true;
    }
    // 해당 csv파일의 아이템 항목은 SN으로 되어 있어 ItemCode로 변환한다.
    public bool registerPackage(string _strFileName, string _strData)
    {
        ZpCSVParser csvParser = this.LoadFileRowCol(_strFileName, _strData);

        if (null == csvParser)
        {
            return false;
        }

        // Both containers are rebuilt, and a repeated PackageID makes Add throw and aborts the
        // load.
        m_PackageData = new Dictionary<int, tagPackageItemInfo>();
        PackageItems = new List<tagPackageItemInfo>();
        // Each row has five item slots: ItemCount 2 reads SNs from slots 0 and 1, then skips two
        // tokens for each of slots 2 to 4.
        for (int i = 1; i < Info_Row; i++)
        {
            tagPackageItemInfo info = new tagPackageItemInfo();

            info.PackageID = int.Parse(csvParser.getTok(0));        csvParser.getTok(0);
            info.Name = csvParser.getTok(0);		                  csvParser.getTok(0);
            info.Description = csvParser.getTok(0);		              csvParser.getTok(0);

            info.Icon = csvParser.getTok(0);		                  csvParser.getTok(0);

            info.ItemCount = int.Parse(csvParser.getTok(0));	        csvParser.getTok(0);

            // When ItemCount is above five, the entries past index 4 stay 0.
            info.ItemID = new int[info.ItemCount];

            for (int j = 0; j < 5; j++)
            {
                if (j >= info.ItemCount)
                {
                    csvParser.getTok(0);
                    csvParser.getTok(0);
                    continue;
                }

                tagShopItemInfo ShopItemInfo;
                int SN = int.Parse(csvParser.getTok(0));
                // An SN missing from the item table leaves this slot at 0.
                if (TryGetValue(SN, out ShopItemInfo))
                {
                    info.ItemID[j] = ShopItemInfo.ItemID;
                }

                csvParser.getTok(0);
            }

            // A flag of 0 means game money (coin); any other value means CASH.
            int Priceflag = csvParser.getInt();
            int PriceValue = csvParser.getInt();

            info.Price.SetPrice((KMGoodsType)(Priceflag == 0 ? KMGoodsType.GAMEMONEY : KMGoodsType.CASH), PriceValue);


            //! 아이템 정보를 저장한다.
            m_PackageData.Add(info.PackageID, info);
            PackageItems.Add(info);
        }

        return true;
    }
}
