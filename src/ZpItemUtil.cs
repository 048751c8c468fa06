/*
 * Static helpers that classify item IDs by their decimal digits, read item table columns, build
 * Resources.Load folder paths and NGUI sprite names, total vehicle part stats, and gate purchases
 * and channel entry on the player's balances. Type tests divide an ID, or its i_Index table value,
 * by powers of ten, and GetItemType adds paint and coupon overrides on top of the leading digit;
 * several other helpers build on it. Stat helpers take equipped parts from the inventory manager,
 * add base values and enhancement-table bonuses for each part's level into one
 * tagVehicleStatusForUI, and floor the totals at zero. Money checks pass from the per-currency
 * wrappers through CheckEnoughMoney, which picks the player balance, compares it with the price,
 * and on a shortfall plays a sound and can open a dialog. The class has no fields and reads
 * everything from the ZpGlobals managers and the CSV data pools.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ZpItemUtil
{
    /// <summary>
    /// Slots of a set item's parts list, in body, spoiler, wheel order.
    /// </summary>
    public enum ItemPackagePartsID
    {
        BODY,
        SPOILER,
        WHEEL,
        /// <summary>
        /// COUNT takes the value 3, the number of slots listed before it, so it can serve as the
        /// length of a per-part array.
        /// </summary>
        COUNT
    }

    /// <summary>
    /// Classifies by the item's i_Index table value, not by the ID itself. An index whose
    /// ten-millions digit is 2 counts as a vehicle part, and GetItemType then runs its paint test
    /// against that index as well.
    /// </summary>
    public static bool IsCarParts(int itemID)
    {
        int Index = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Index);
        return GetItemType(Index) == ItemType.VEHICLE;
    }
    /// <summary>
    /// Vehicle by index, and the ten-thousands digit of the index must be 2. Example: index
    /// 20020000 / 10000 = 2002, and 2002 % 10 = 2, so true; index 20010000 gives 1, so false.
    /// IsBikeParts repeats the same test.
    /// </summary>
    public static bool IsBike(int itemID)
    {
        int Index = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Index);

        if (GetItemType(Index) == ItemType.VEHICLE)
        {
            if ((Index / 10000) % 10 == 2)
            {
                return true;
            }
            else return false;
        }
        else return false;
    }
    /// <summary>
    /// Unlike IsCarParts, this classifies the raw item ID with no index lookup. It is true only
    /// when the leading digit is 1 and neither the paint override nor the coupon override applies.
    /// </summary>
    public static bool IsAvatar(int itemID)
    {
        return GetItemType(itemID) == ItemType.COSTUME;
    }
    /// <summary>
    /// Tests the two index digits above the hundred-thousands place, the same digits GetPartsID
    /// returns. Example: index 20900000 / 100000 = 209, and 209 % 100 = 9, so it is paint.
    /// GetItemType calls this for every ID, so each type lookup costs one table read.
    /// </summary>
    public static bool IsPaint(int itemID)
    {
        int Index = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Index);

        if ((Index / 100000) % 100 == 9) return true;
        return false;
    }
    /// <summary>
    /// Pure arithmetic on the ID: integer division by 1000000 must give exactly 38, e.g. 38004512 /
    /// 1000000 = 38. Such IDs first land in GetItemType's case 3 as GOODS and are then overridden
    /// to COUPON.
    /// </summary>
    public static bool IsCoupon(int itemID)
    {
        if (itemID / 1000000 == 38)
            return true;
        else
            return false;
    }
    /// <summary>
    /// For a non-negative index this returns a number from 0 to 99 taken from the digits above the
    /// hundred-thousands place. Example: 20300000 / 100000 = 203, and 203 % 100 = 3. GetPartsType
    /// casts this number to ZpInventory.VEHICLE_PARTS, so the two numberings must line up.
    /// </summary>
    public static int GetPartsID(int itemID)
    {
        int Index = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Index);

        return (Index / 100000) % 100;
    }

    /// <summary>
    /// IsRecipe, IsElement, IsPuzzle and IsEvolutionKits share one scheme. The ID must be a PRODUCT
    /// (leading digit 7), and the millions digit picks the kind: 0, 1, 2 or 3 in that order.
    /// Example: 72001234 / 1000000 = 72, and 72 % 10 = 2, so only IsPuzzle is true.
    /// </summary>
    public static bool IsRecipe(int itemID)
    {
        if (GetItemType(itemID) == ItemType.PRODUCT)
        {
            return ((itemID / 1000000) % 10) == 0;
        }
        else return false;
    }

    public static bool IsElement(int itemID)
    {
        if (GetItemType(itemID) == ItemType.PRODUCT)
        {
            return ((itemID / 1000000) % 10) == 1;
        }
        else return false;
    }

    public static bool IsPuzzle(int itemID)
    {
        if (GetItemType(itemID) == ItemType.PRODUCT)
        {
            return ((itemID / 1000000) % 10) == 2;
        }
        else return false;
    }

    public static bool IsEvolutionKits(int itemID)
    {
        if (GetItemType(itemID) == ItemType.PRODUCT)
        {
            return ((itemID / 1000000) % 10) == 3;
        }
        else return false;
    }

    /// <summary>
    /// Reads the same i_Index column as IsCarParts but only checks that it is positive. Any item
    /// with a positive index passes, whatever its type.
    /// </summary>
    public static bool IsCarPartitem(int itemID)
    {
        int isCarParts = (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_Index.ToString());

        if (isCarParts <= 0)
        {
            return false;
        }
        return true;
    }

    //! 아이템 타입을 얻는다
    public static ItemType GetItemType(int itemID)
    {
        ItemType retType = ItemType.NONE;

        // The ten-millions digit picks the base type. Digits 4 and 8, and IDs below 10000000,
        // match no case and stay NONE. Example: 23051234 / 10000000 = 2, so VEHICLE.
        switch (itemID / 10000000)
        {
            case 1: retType = ItemType.COSTUME; break;// 코스튬
            case 2: retType = ItemType.VEHICLE; break;// 차량, 파츠
            case 3: retType = ItemType.GOODS; break;// 재화
            case 5: retType = ItemType.ACTIVE; break;// 활성화 상품
            case 6: retType = ItemType.GOODS; break;// 템플릿 차량
            case 7: retType = ItemType.PRODUCT; break;// 조합 상품
            case 9: retType = ItemType.SPECIAL; break;// 그냥 아이템 
        }

        // These overrides run after the switch and in this order, so an ID that passes both tests
        // ends up as COUPON. IsPaint reads the table even for IDs whose leading digit has already
        // decided the type.
        if (IsPaint(itemID))    retType = ItemType.PAINT;	// 차량 도색
        if (IsCoupon(itemID))   retType = ItemType.COUPON;	// 쿠폰

        return retType;
    }

    // 상품아이템의 SN 을 얻는다
    public static int GetItemSN(int itemId)
    {
        // Stays 0 when the shop table has no entry for this item ID; otherwise it takes that
        // entry's SN.
        int nItemSN = 0;

        tagShopItemInfo itemInfo = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetShopItemInfoWithItemID(itemId);
        if (itemInfo != null)
        {
            nItemSN = itemInfo.SN;
        }

        return nItemSN;
    }

    /// <summary>
    /// 아바타의 타입을 구한다.
    /// </summary>
    /// <param name="_nItemID">아바타의 아이템아이디</param>
    /// <returns>BMAvatarClass</returns>
    public static BMAvatarClass GetAvatarType(int _nItemID)
    {
        // The i_AvartarType column value is cast straight to BMAvatarClass. A number with no
        // matching member comes back unchanged as that number.
        int itemID = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.i_AvartarType.ToString());

        return ((BMAvatarClass)itemID);
    }
    //! 아이템 타입에 맞는 아이템 리소스 패스를 가져온다 ( resources.load에서 사용 )
    public static string GetItemResourcePath(ItemType itemType)
    {
        // Maps a type to a folder prefix ending in a slash, and callers append an icon name. NONE
        // and any unlisted type fall back to the vehicle folder, so even an unclassified ID yields
        // a path.
        switch (itemType)
        {
            case ItemType.COSTUME: return "Icon/Costume/";
            case ItemType.VEHICLE: return "Icon/Vehicle/";
            case ItemType.GOODS: return "Icon/Goods/";
            case ItemType.PAINT: return "Icon/Paint/Icon/";
            case ItemType.COUPON: return "Icon/Coupon/";
            case ItemType.SPECIAL: return "Icon/Special/";
            case ItemType.ACTIVE: return "Icon/ActiveItems/";
            case ItemType.PRODUCT: return "Icon/Ingredient/";
            case ItemType.PARTS_SKILL: return "Icon/ExpertSkill/";
            default: return "Icon/Vehicle/";
        }
    }

    public static string GetPaintIcon(int _nItemID)
    {
        return string.Empty;
    }

    // 굿즈아이템 타입별 패스 가져오기 (리소스 로드 용도로만 사용)
    public static string GetIconPathWithType(KMGoodsType type)
    {
        // Every result starts with the GOODS folder. An unlisted goods type returns an empty
        // string, not the bare folder.
        string path = GetItemResourcePath(ItemType.GOODS);
        switch (type)
        {
            case KMGoodsType.GAMEMONEY: return path + "GOODS_GOLD";
            case KMGoodsType.CASH: return path + "GOODS_STAR";
            case KMGoodsType.ENERGY: return path + "GOODS_FLOWER";
            case KMGoodsType.MAGICPOINT: return path + "GOODS_MAGICPOINT";
            case KMGoodsType.PREMIUMPOINT: return path + "GOODS_POINT";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// TexturePath으로 리소스 패스를 구한다.    
    /// </summary>
    /// <param name="_type">TexturePath</param>
    /// <returns>Resources.Load 와 연결할 수 있는 String</returns>
    public static string GetTexturePath(TexturePath _type)
    {
        // Unlisted TexturePath values return an empty string.
        switch (_type)
        {
            case TexturePath.PROFILE: return "Icon/Picture/";
            case TexturePath.CAREERMODE_CUTSCENE: return "Icon/CareerModeCutScene/";
            default: return string.Empty;
        }
    }


    /// <summary>
    /// League 이미지의 리소스 패스를 구한다.
    /// </summary>
    /// <returns></returns>
    public static string GetLeagueTexturePath()
    {
        return "Icon/League/";
    }

    //! 아이템 타입에 맞는 아이템 리소스 패스를 가져온다 ( resources.load에서 사용 )
    public static string GetItemResourcePath(int itemID)
    {
        // Example: an ID with leading digit 1 resolves to COSTUME and gives Icon/Costume/.
        return GetItemResourcePath(GetItemType(itemID));
    }

    // 나라별 리소스 패스까지 가져오기
    public static string GetItemResourceLocalPath(int itemID)
    {
        string outPath = GetItemResourcePath(GetItemType(itemID));
        // Adds a country subfolder. Example: a costume item with m_Country KR gives
        // Icon/Costume/KR/. Countries other than the five listed add nothing and get the shared
        // folder.
        switch (ZpGlobals.SceneM.m_Country)
        {
            case ZpSceneManager.RMCountry.CN: outPath += "CN/"; break;
            case ZpSceneManager.RMCountry.KR: outPath += "KR/"; break;
            case ZpSceneManager.RMCountry.EN: outPath += "EN/"; break;
            case ZpSceneManager.RMCountry.TW: outPath += "TW/"; break;
            case ZpSceneManager.RMCountry.JP: outPath += "JP/"; break;
        }
        return outPath;
    }


    public static GoodsType GetGoodsType(int goodsType)
    {
        // Plain cast: any int, including one with no matching member, comes back as a GoodsType.
        return (GoodsType)(goodsType);
    }

    public static string GetGoodsIconName(int goodsType)
    {
        return GetGoodsIconName(GetGoodsType(goodsType));
    }
    public static string GetGoodsIconName(GoodsType goodsType)
    {
        // ENERGY, GAMEMONEY, CASH and MAGIC_POINT have their own icons. Every other value, NONE
        // included, falls back to icon_silver.
        switch (goodsType)
        {
            case GoodsType.ENERGY: return "icon_energy";
            case GoodsType.GAMEMONEY: return "icon_silver";
            case GoodsType.CASH: return "icon_gold";
            case GoodsType.MAGIC_POINT: return "icon_magicbox";
            default: return "icon_silver";
        }
    }
    // 굿즈 시리얼 ID 를 굿즈 타입으로 전환하여 반환
    public static GoodsType GetGoodsTypeFromID(int _nGoodsID)
    {
        GoodsType type = GoodsType.NONE;
        // Only IDs that GetItemType reports as GOODS are decoded: leading digit 3 or 6, and not
        // overridden to paint or coupon. All other IDs return NONE.
        if (GetItemType(_nGoodsID) == ItemType.GOODS)
        {
            // Takes the millions digit. The modulo removes the leading type digit and the division
            // drops the lower six digits. Example: 32000005 % 10000000 = 2000005, and 2000005 /
            // 1000000 = 2, so GAMEMONEY.
            int nGoodsRange = _nGoodsID % 10000000 / 1000000;
            switch (nGoodsRange)
            {
                case 1: type = GoodsType.ENERGY; break;
                case 2: type = GoodsType.GAMEMONEY; break;
                case 3: type = GoodsType.CASH; break;
                case 4: type = GoodsType.MAGIC_POINT; break;
                case 5: type = GoodsType.PREMIEMPOINT; break;
                default: type = GoodsType.NONE; break;
            }
        }

        return type;
    }


    // VIP 아이콘 아이템 리소스 패스를 가져온다 ( resources.load에서 사용 )
    public static string GetVIPIconResourcePath()
    {
        return ("Icon/VipIcon/");
    }

    // VIP 아이콘 아이템 로컬화 리소스 패스를 가져온다 ( resources.load에서 사용 )    
    static private string GetVIPIconReourcePathToLocal()
    {
        // Concatenating the enum inserts its member name, e.g. Icon/VipIcon/KR/ when m_Country is
        // KR.
        string path = GetVIPIconResourcePath() + ZpGlobals.SceneM.m_Country + '/';
        return (path);
    }

    // VIP 아이콘 아이템 이름을 가져온다
    public static string GetVIPIconName(VIP_GRADE _eGrade)
    {
        // Only grades above VIP_Brass read the VIP table. VIP_Brass and lower always get "Vip_Icon".
        if (_eGrade > VIP_GRADE.VIP_Brass)
        {
            tagVIPInfo _sVIP = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPInfo(_eGrade);
            return (_sVIP.strIcon);

        }

        return "Vip_Icon";
    }



    // 파츠 타입을 파츠 모듈 타입으로 바꾸어주는 역할
    public static ZpInventory.VEHICLE_PARTS GetPartsType(this int itemID)
    {
        // This is an extension method, so it can be called as itemID.GetPartsType(). It casts the
        // parts digits that GetPartsID reads from the item's index to the inventory's parts enum.
        return ((ZpInventory.VEHICLE_PARTS)(GetPartsID(itemID)));
    }

    // 아이템 클래스를 얻는다
    public static ItemClass GetItemClass(int _nItemID)
    {
        int nItemClass = _nItemID;
        // nItemClass is only a copy of the ID. When the item DB global is null this returns
        // ItemClass.None instead of reading the i_Class column.
        return (ZpGlobals.s_ScriptItemDB != null ? (ItemClass)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemClass, KEY_ITEMDB.i_Class) : ItemClass.None);
    }

    /// <summary>
    /// 레어 아이템인지 체크한다
    /// </summary>
    /// <param name="_nItemID">레어 여부를 얻으려는 아이템</param>
    /// <returns>true : 레어아이템, false : 레어아이템 아님</returns>
    public static bool IsRareItem(int _nItemID)
    {
        // 레시피일 경우, 결과 아이템 ID를 기준으로 체크한다.
        int nItemID = _nItemID;
        // For a recipe, the rarity of the item it produces is used, taken from the inventory
        // manager's recipe info.
        if (ZpItemUtil.IsRecipe(nItemID))
        {
            tagRecipeItemInfo matTool = ZpGlobals.s_ScriptInventoryM.GetRecipeInfoForItemID(_nItemID);
            nItemID = matTool.ResultItemID;

        }
        // Any nonzero i_RareFlag counts as rare.
        return ((int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.i_RareFlag) == 0 ? false : true);
    }

    /// <summary>
    /// 프로필 이미지 인덱스를 캐릭터 클래스를 기준으로 가져온다. 
    /// </summary>
    /// <param name="_avatarClass">캐릭터 클래스</param>
    /// <returns></returns>
    public static int GetProfileImageIndex(BMAvatarClass _avatarClass)
    {
        // Only the three listed classes have profile image indices; any other class maps to index
        // 0.
        switch (_avatarClass)
        {
            case BMAvatarClass.TOTO: return 1;
            case BMAvatarClass.RIO: return 2;
            case BMAvatarClass.VANILLA: return 3;

            default: return 0;
        }
    }


    /// <summary>
    /// 프로필 이미지 파일 경로를 가져온다.
    /// </summary>
    public static string GetProfileImageURL(int _costumeID)
    {
        // Returns the costume's s_Icon column, cast to string, as the profile image path.
        return ((string)ZpGlobals.s_ScriptItemDB.GetItemDB(_costumeID, KEY_ITEMDB.s_Icon.ToString()));
    }

    /// <summary>
    /// 셋트아이템여부체크, 세트아이템일경우 SetID, 아닐경우 0을 return
    /// </summary>
    /// <param name="_ItemIDs"></param>
    /// <returns></returns>
    public static int IsSetItems(int[] _ItemIDs)
    {
        // Compares the i_SetID of each neighbouring pair in order; the first mismatch resets the
        // result to 0 and stops the loop. Arrays shorter than 3 skip the loop and return 0, and a
        // null array throws on Length. Example: set IDs 5, 5, 5 leave nSetID at 5 after the last
        // pair; 5, 5, 7 returns 0.
        int nSetID = 0;

        // 세트 아이템은 3개씩
        if (_ItemIDs.Length >= 3)
        {
            for (int i = 1; i < _ItemIDs.Length; ++i)
            {
                nSetID = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_ItemIDs[i - 1], KEY_ITEMDB.i_SetID);

                // 비교하려는 아이템의 셋트 아이디와 일치하지 않으면 루프를 탈출
                if (nSetID != (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_ItemIDs[i], KEY_ITEMDB.i_SetID))
                {
                    nSetID = 0;
                    break;
                }
                else if (i == _ItemIDs.Length) // 현재 인덱스가 세트 아이템의 길이와 동일하면 (같은 아이템끼리 세트 아이템인지 비교했으면) 리턴
                    return nSetID;
            }
        }

        return nSetID;
    }

    // 세트 아이템의 정보를 얻는다
    public static bool GetSetItemInfo(int itemID, out tagSetItemInfo setItem, bool bSetID = false)
    {
        int nSetID = (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_SetID.ToString());

        // When bSetID is true the argument is already a set ID and is used as the key directly;
        // otherwise the item's i_SetID column is the key. The result is the TryGetValue result,
        // and setItem is filled only when an entry exists.
        return ZpGlobals.s_ScriptCSVDataPool.IfSetItemInfo.TryGetValue(!bSetID ? (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_SetID.ToString()) : itemID, out setItem);
    }

    // 세트아이템 여부를 체크한다.
    public static bool IsSetitem(int itemID)
    {
        // Any positive i_SetID marks a set piece; zero or a negative value means none.
        int nSetID = (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_SetID.ToString());

        if (nSetID <= 0)
        {
            return false;
        }

        return true;
    }

    // 세트 아이템이 올인원 타입의 파츠 인지 얻는다
    public static bool IsAllInOneParts(int itemID)
    {
        tagSetItemInfo setItem;
        // SetType 1 marks the all-in-one kind. Items with no set entry are never all-in-one.
        if (GetSetItemInfo(itemID, out setItem, false))
        {
            return setItem.SetType == 1;
        }
        return false;
    }

    /// <summary>
    /// Same test as IsBike: vehicle by index, and the index's ten-thousands digit must be 2.
    /// </summary>
    public static bool IsBikeParts(int itemID)
    {
        int Index = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Index);

        if (GetItemType(Index) == ItemType.VEHICLE)
        {
            if ((Index / 10000) % 10 == 2)
            {
                return true;
            }
            else return false;
        }
        else return false;
    }

    /// <summary>
    /// Same test as IsAllInOneParts, but it also hands back the set entry. setItem is filled
    /// whenever the entry exists, even when this returns false because SetType is not 1.
    /// </summary>
    public static bool GetAllInOneInfo(int itemId, out tagSetItemInfo setItem)
    {
        if (GetSetItemInfo(itemId, out setItem))
        {
            return setItem.SetType == 1;
        }

        return false;
    }


    /// <summary>
    /// 업그레이드 되었을때 되기 전 수치에서 얼마가 업그레이드 되었는지와, 문구를 세팅한다. 
    /// </summary>
    /// <param name="item"></param>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public static ItemUpgradeInfo GetItemUpgradeInfo(AldaRo.KMUserItem item, ItemStats type, float value)
    {
        // value is the part's base stat. GetUpgradeValueArray returns it plus the enhancement at
        // the current level in slot 0, and plus the enhancement at the next level in slot 1.
        ItemUpgradeInfo result = new ItemUpgradeInfo();
        result.type = type;
        result.value = value;

        float[] upgradeValueArray = GetUpgradeValueArray(item, type, value);

        result.currentStatusValue = upgradeValueArray[0];
        result.nextStatusValue = upgradeValueArray[1];

        return result;
    }


    /// <summary>
    /// Builds up to three entries, Speed, Accel and Turbo in that order, from the UI car-parts
    /// stats table. An unknown UID, or an item with no UI stats row, gives an empty list, never
    /// null.
    /// </summary>
    public static List<ItemUpgradeInfo> GetItemUpgradeList(long itemUID)
    {
        List<ItemUpgradeInfo> list = new List<ItemUpgradeInfo>();

        AldaRo.KMUserItem userItem;
        if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(itemUID, out userItem))
        {
            return list;
        }

        tagVehicleStatusForUI value;
        if (ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(userItem.itemId, out value))
        {
            ItemUpgradeInfo f = GetItemUpgradeInfo(userItem, ItemStats.Speed, value.maxSpeed);
            list.Add(f);

            f = GetItemUpgradeInfo(userItem, ItemStats.Accel, value.accel);
            list.Add(f);

            f = GetItemUpgradeInfo(userItem, ItemStats.Turbo, value.turbo);
            list.Add(f);
        }

        return list;
    }

    /// <summary>
    /// Rebuilds the whole list on each call and searches it in order. When the stat is absent, as
    /// with Handling, which the list never holds, a freshly constructed ItemUpgradeInfo is
    /// returned.
    /// </summary>
    public static ItemUpgradeInfo GetItemUpgradeInfo(long itemUID, ItemStats itemstat)
    {
        ItemUpgradeInfo result = new ItemUpgradeInfo();

        List<ItemUpgradeInfo> list = GetItemUpgradeList(itemUID);
        foreach (ItemUpgradeInfo info in list)
        {
            if (info.type == itemstat)
            {
                result = info;
                break;
            }
        }

        return result;
    }


    /// <summary>
    /// current, nextvalue
    /// </summary>
    /// <param name="item"></param>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static float[] GetUpgradeValueArray(AldaRo.KMUserItem item, ItemStats type, float value)
    {
        float[] result = new float[2];
        for (int i = 0; i < 2; i++) result[i] = 0;
        // Both slots start as the base value, so any early return reports no change between the
        // current and the next value.
        result[0] = value;
        result[1] = value;

        // 맥스 레벨을 구한다.
        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)item.itemClass);
        // 레벨업 시 주어질 캐릭터의 레벨
        int NextLevel = item.upgradeLevel + 1;

        // 최대 레벨 제한, 
        if (NextLevel >= nMaxLevel)
            NextLevel = nMaxLevel;

        // 이전 상태
        tagStatEnhanceInfo beforeInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)item.itemClass, NextLevel);

        // 레벨이 없으면 NULL으로 옴
        if (beforeInfo == null)
            return result;

        //이전 능력치
        float actualValue = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetEnhanceValue((ItemClass)item.itemClass, type, item.upgradeLevel);
        //다음 능력치
        float extraValue = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetEnhanceValue((ItemClass)item.itemClass, type, NextLevel);

        // 능력치를 보태준다.
        result[0] += actualValue;


        // 맥스 레벨이 아니라면 
        if (item.upgradeLevel < nMaxLevel)
        {
            // 다음 능력치를 보태준다.
            result[1] += extraValue;
        }

        // Example with max level 5: upgradeLevel 3 gives [value + bonus at 3, value + bonus at 4].
        // upgradeLevel 5 clamps the next level to 5; because 5 is not below the max, slot 1 stays
        // at the base value while slot 0 still gains the level-5 bonus. A missing enhancement row
        // for the next level returns both slots at the base value.
        return result;
    }

    /// <summary>
    /// _itemUID에 해당하는 userItem의 Level, status 정보를 UI에 보여줄 값으로 저장하여 _stats에 더한다.
    /// </summary>
    /// <param name="_itemUID"></param>
    /// <param name="_stats"></param>
    /// <returns></returns>
    public static bool GetPartsStatsForUI(long _itemUID, ref tagVehicleStatusForUI _stats)
    {
        // Adds each stat's current-level value, base plus enhancement, into the caller's struct
        // without resetting it, so repeated calls build a total. GetItemUpgradeList returns an
        // empty list rather than null, so an unknown UID adds nothing and this still returns true.
        List<ItemUpgradeInfo> list = GetItemUpgradeList(_itemUID);

        if (list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                ItemUpgradeInfo info = list[i];
                switch (info.type)
                {
                    case ItemStats.Speed: _stats.maxSpeed += info.currentStatusValue; break;
                    case ItemStats.Accel: _stats.accel += info.currentStatusValue; break;
                    case ItemStats.Turbo: _stats.turbo += info.currentStatusValue; break;
                }
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 현재 장착한 차량 부품의 수치를 가져온다.
    /// 만약 _Parts가 VEHICLE_PARTS.BODY면 BODY와 WHEEL, VEHICLE_PARTS.SPOILER면 SPOILER, VEHICLE_PARTS.WHEEL이면 WHEEL 수치만 리턴
    /// 기본값은 Vehicle_Parts.End로 모두 합친 리턴을 해줌
    /// </summary>
    /// <returns></returns>
    public static tagVehicleStatusForUI GetCurrPartsStatus(ZpInventory.VEHICLE_PARTS _Parts = ZpInventory.VEHICLE_PARTS.END)
    {
        tagVehicleStatusForUI result = new tagVehicleStatusForUI();
        result.maxSpeed = 0;
        result.turbo = 0;
        result.accel = 0;

        // BODY 영역
        if (_Parts == ZpInventory.VEHICLE_PARTS.BODY || _Parts == ZpInventory.VEHICLE_PARTS.END)
        {
            // BODY adds only the body part here; END also passes this test and every one below.
            GetPartsStatsForUI(ZpGlobals.s_ScriptInventoryM.getCurrentBodyItemUID(), ref result);
        }


        // SPOILER 영역
        if (_Parts == ZpInventory.VEHICLE_PARTS.SPOILER || _Parts == ZpInventory.VEHICLE_PARTS.END)
        {
            GetPartsStatsForUI(ZpGlobals.s_ScriptInventoryM.getCurrentSpoilerItemUID(), ref result);
        }


        // WHEEL 영역
        if (_Parts == ZpInventory.VEHICLE_PARTS.WHEEL || _Parts == ZpInventory.VEHICLE_PARTS.END)
        {
            long wheelItemUID = ZpGlobals.s_ScriptInventoryM.getCurrentWheelItemUID();
            GetPartsStatsForUI(wheelItemUID, ref result);

        }

        // 0 이하의 수치를 방지한다.
        result.maxSpeed = Math.Max( 0f, result.maxSpeed );
        // Clamping happens only after all parts are summed, so a negative part still lowers the
        // total before the floor at 0. Example: body speed 10 plus wheel speed -15 gives -5, which
        // is clamped to 0.
        result.turbo    = Math.Max( 0f, result.turbo );
        result.accel    = Math.Max( 0f, result.accel );

        return result;
    }

    // 현재 내 차량에 부품들의 합계 수치를 얻는다
    public static tagVehicleStatusForUI GetMyVehicleStatus()
    {
        // Same accumulation as GetCurrPartsStatus with END, but it reads the inventory's original
        // body, spoiler and wheel UIDs instead of the current ones.
        tagVehicleStatusForUI result = new tagVehicleStatusForUI();
        result.maxSpeed = 0;
        result.turbo = 0;
        result.accel = 0;

        GetPartsStatsForUI(ZpGlobals.s_ScriptInventoryM.getOriginalBodyItemUID(   ), ref result );
        GetPartsStatsForUI(ZpGlobals.s_ScriptInventoryM.getOriginalSpoilerItemUID(), ref result );
        GetPartsStatsForUI(ZpGlobals.s_ScriptInventoryM.getOriginalWheelItemUID(  ), ref result );

        // 0보다 작아지지 않도록 제한한다.
        result.maxSpeed = Math.Max( 0f, result.maxSpeed );
        result.turbo = Math.Max( 0f, result.turbo );
        result.accel = Math.Max( 0f, result.accel );

        return result;
    }

    // 현재 게임 플레이 할 내 차량에 부품들의 합계 수치를 얻는다
    public static tagVehicleStatusForUI GetMyVehiclePlayStatus()
    {
        // These play totals use the item DB's base columns plus the enhancement row for each
        // part's own upgrade level, not the UI stats table behind the UI totals. A slot the
        // inventory does not report is skipped.
        tagVehicleStatusForUI result = new tagVehicleStatusForUI();
        result.maxSpeed = 0;
        result.turbo = 0;
        result.accel = 0;

        AldaRo.KMUserItem bodyItem;
        if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.BODY, out bodyItem))
        {
            // A null row for this class and level is allowed; addedPartsPlayStatus then adds only
            // the base columns.
            tagStatEnhanceInfo info = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)bodyItem.itemClass, bodyItem.upgradeLevel);
            addedPartsPlayStatus(info, bodyItem.itemId, bodyItem.upgradeLevel, ref result);
        }

        AldaRo.KMUserItem spoilerItem;
        if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.SPOILER, out spoilerItem))
        {
            tagStatEnhanceInfo info = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)spoilerItem.itemClass, spoilerItem.upgradeLevel);
            addedPartsPlayStatus(info, spoilerItem.itemId, spoilerItem.upgradeLevel, ref result);
        }

        AldaRo.KMUserItem wheelItem;
        if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.WHEEL, out wheelItem))
        {
            tagStatEnhanceInfo info = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)wheelItem.itemClass, wheelItem.upgradeLevel);
            addedPartsPlayStatus(info, wheelItem.itemId, wheelItem.upgradeLevel, ref result);
        }

        // 0보다 작아지지 않도록 제한한다.
        result.maxSpeed = Math.Max( 0f, result.maxSpeed);
        result.turbo = Math.Max( 0f, result.turbo);
        result.accel = Math.Max( 0f, result.accel);
        
        return result;
    }

    /// <summary>
    /// Forwards to the itemID overload, casting the upgrade level to int.
    /// </summary>
    private static void addedPartsStatus(tagStatEnhanceInfo info, AldaRo.KMUserItem item, ref tagVehicleStatusForUI ret)
    {
        addedPartsStatus(info, item.itemId, (int)item.upgradeLevel, ref ret);
    }
    /// <summary>
    /// UI-side accumulation: base numbers come from the UI car-parts stats table when the item has
    /// a row there, then the flat Enhance fields of the given row are added. Either source may be
    /// missing and is then skipped. Example: a UI row speed of 100 and EnhanceSpeed 6 add 106 to
    /// ret.maxSpeed.
    /// </summary>
    private static void addedPartsStatus(tagStatEnhanceInfo info, int itemID, int upgradeLevel, ref tagVehicleStatusForUI ret)
    {
        tagVehicleStatusForUI paramStatus;
        // 아이템 리스트에서 받아와 차랑 변경에 적용하기위한 기본수치를 아이템 별로 따로 만들어둔 리스트에서 가져옴
        if (ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(itemID, out paramStatus))
        {
            ret.maxSpeed += paramStatus.maxSpeed;
            ret.turbo += paramStatus.turbo;
            ret.accel += paramStatus.accel;
        }

        // 강화에 따라 받아와지는 수치 table에서 불러옴
        if (info != null)
        {
            ret.maxSpeed += info.EnhanceSpeed;
            ret.turbo += info.EnhanceTurbo;
            ret.accel += info.EnhanceAccel;
        }
    }
    /// <summary>
    /// Play-side counterpart of addedPartsStatus. The base values come from the item DB's
    /// i_MaxSpeed, i_Turbo and i_Acceleration columns cast to int and are added without any
    /// condition; the enhancement row is added only when it is present.
    /// </summary>
    private static void addedPartsPlayStatus(tagStatEnhanceInfo info, int itemID, int upgradeLevel, ref tagVehicleStatusForUI ret)
    {
        // 필드명만 가지고 오면 강제로 cs파일 데이터를 스크립트에 바인딩했기 때문에 상관없게된다. 
        ret.maxSpeed += (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_MaxSpeed.ToString());
        ret.turbo += (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_Turbo.ToString());
        ret.accel += (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_Acceleration.ToString());

        // 강화에 따라 받아와지는 수치 table에서 불러옴
        if (info != null)
        {
            ret.maxSpeed += info.EnhanceSpeed;
            ret.turbo += info.EnhanceTurbo;
            ret.accel += info.EnhanceAccel;
        }
    }

    // 실제 자동차에 적용될 수치를 가져옴
    public static float GetVehicleStat(int itemID, int level, ItemStats statType)
    {
        // 실제 적용되는 차량 정보를 액세스함
        string strGameModeKey = KEY_ITEMDB.i_MaxSpeed.ToString();
        float returnValue = 0.0f;

        // i_MaxSpeed is set as the key before the switch, so any stat type other than the four
        // listed reads the speed column.
        switch (statType)
        {
            case ItemStats.Accel: strGameModeKey = KEY_ITEMDB.i_Acceleration.ToString(); break;
            case ItemStats.Speed: strGameModeKey = KEY_ITEMDB.i_MaxSpeed.ToString(); break;
            case ItemStats.Turbo: strGameModeKey = KEY_ITEMDB.i_Turbo.ToString(); break;
            case ItemStats.Handling: strGameModeKey = KEY_ITEMDB.i_Handling.ToString(); break;
        }

        // 아이템 스탯 기본값을 가져와서
        int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Class.ToString());
        int itemValue = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, strGameModeKey);

        returnValue = (float)itemValue;

        // 강화에 따라 받아와지는 테이블에서 불러옴
        tagStatEnhanceInfo info = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)itemClass, level);

        if (info == null)
            return returnValue;

        float enhanceValue = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetEnhanceValue((ItemClass)itemClass, statType, level);
        // Example: a base of 120 with an enhancement value of 8 at this level returns 128. Without
        // an enhancement row, the early return above gives just 120.
        returnValue += enhanceValue;

        return returnValue;
    }

    // StatEnhanceTable.csv 파일에서 불러오는 값을 임시 리스트에 추가해줌.
    // 차량의 처리하는 방식에 따라서 max 100 만이 최고치
    public static void GetVehicleStatForUI(int itemID, int level, ref tagVehicleStatusForUI tagStat)
    {
        // Adds into tagStat rather than overwriting it, using the UI table for the base; the level
        // selects the enhancement row.
        int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Class.ToString());

        // 강화에 따라 받아와지는 수치 table에서 그 수치를 읽어온다.
        tagStatEnhanceInfo paramStat = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)itemClass, level);

        // UI에 적용할 수치입니다.
        addedPartsStatus(paramStat, itemID, level, ref tagStat);
    }

    // StatEnhanceTable.csv 파일에서 불러오는 값을 임시 리스트에 추가해줌.
    // 차량에 실제 적용되는 수치를 가져옴
    public static void GetVehicleStatForPlay(int itemID, int level, ref tagVehicleStatusForUI tagStat)
    {
        // Same as GetVehicleStatForUI, but it adds the item DB base columns through
        // addedPartsPlayStatus, matching what GetMyVehiclePlayStatus sums.
        int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Class.ToString());

        // 강화에 따라 받아와지는 수치 table에서 그 수치를 읽어온다.
        tagStatEnhanceInfo paramStat = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)itemClass, level);

        // 플레이에 적용할 수치입니다.
        addedPartsPlayStatus(paramStat, itemID, level, ref tagStat);
    }

    // 더미 아이템 UID를 반환한다 ( 상점아이템 정보 만들때 사용하려 만듬 )
    public static long GetDummyItemUID()
    {
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0);
        // Whole seconds since the Unix epoch, measured from UtcNow. DateTime subtraction ignores
        // Kind, so the unspecified epoch acts as UTC. Two calls within the same second return the
        // same value.
        return (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;
    }

    /// 틱을 기기의 시스템 틱과 붙여준다.
    public static long SyncServerTimeTick(long tick, string _strTickDiff)
    {
        // Reads the stored difference from ZpPlayerPrefs under the caller's key and subtracts it.
        // With nothing stored, the default 0 leaves the tick unchanged. Example: tick 1000 with a
        // stored difference of 150 gives 850.
        long diff = ZpPlayerPrefs.GetInt64(_strTickDiff, 0);
        return (tick - diff);
    }

    // 현재 시간을 넘겼는지에 대한 bool값
    public static bool IsItemUpgradeEnd(long _upgradeEndTicks)
    {
        // Equal ticks count as finished. For any end tick this returns the opposite of
        // IsUpgrading, since a value of 0 or below counts as finished here and as not upgrading
        // there.
        long nowTicks = ZpRealTime.NowRealTime().Ticks;
        if (nowTicks >= _upgradeEndTicks)
        {
            return true;
        }
        return false;
    }

    // 현재 시간을 넘겼지만 서버에서 아직 응답이 오지 않다고 가정한 bool값
    public static bool IsUpgrading(long _upgradeEndTicks)
    {
        // A non-positive end tick means no upgrade is pending.
        if (_upgradeEndTicks <= 0)
        {
            return false;
        }
        long nowTicks = ZpRealTime.NowRealTime().Ticks;
        if (nowTicks < _upgradeEndTicks)
            return true;

        return false;
    }

    /// <summary>
    /// The CheckEnoughGameMoney, CheckEnoughCash and CheckEnoughPremiumPoint overloads only wrap
    /// the amount in a ZpPrice of their currency and forward to the matching CheckEnoughMoney
    /// overload. Variants without a possession amount use the player's balance, and the _brocastYes
    /// variants pass that string on to the shortfall dialog.
    /// </summary>
    public static bool CheckEnoughGameMoney(int _nSilver, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.GAMEMONEY, _nSilver);		// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _CheckPopup));
    }

    public static bool CheckEnoughGameMoney(int _nSilver, string _brocastYes, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.GAMEMONEY, _nSilver);		// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _brocastYes, _CheckPopup));
    }

    /// <summary>
    /// Compares with the amount the caller supplies instead of the player's balance, so this path
    /// does not check the player manager.
    /// </summary>
    public static bool CheckEnoughGameMoney(int _nSilver, int _nPossessionSilver, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.GAMEMONEY, _nSilver);		// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _nPossessionSilver, _CheckPopup));
    }

    public static bool CheckEnoughGameMoney(int _nSilver, int _nPossessionSilver, string _brocastYes, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.GAMEMONEY, _nSilver);		// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _nPossessionSilver, _brocastYes, _CheckPopup));
    }


    public static bool CheckEnoughCash(int _nGold, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.CASH, _nGold);				// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _CheckPopup));
    }

    public static bool CheckEnoughCash(int _nGold, string _brocastYes, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.CASH, _nGold);				// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _brocastYes, _CheckPopup));
    }

    public static bool CheckEnoughCash(int _nGold, int _nPossessionGold, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.CASH, _nGold);				// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _nPossessionGold, _CheckPopup));
    }

    public static bool CheckEnoughCash(int _nGold, int _nPossessionGold, string _brocastYes, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.CASH, _nGold);				// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _nPossessionGold, _brocastYes, _CheckPopup));
    }

    /// <summary>
    /// Premium point shortfalls reuse the silver sound clip inside CheckEnoughMoney.
    /// </summary>
    public static bool CheckEnoughPremiumPoint(int _nGold, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.PREMIUMPOINT, _nGold);				// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _CheckPopup));
    }

    public static bool CheckEnoughPremiumPoint(int _nGold, string _brocastYes, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.PREMIUMPOINT, _nGold);		// 가격 클래스에 억어치를 세팅해줌
        return (CheckEnoughMoney(_Price, _brocastYes, _CheckPopup));
    }

    public static bool CheckEnoughPremiumPoint(int _nGold, int _nPossessionGold, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.PREMIUMPOINT, _nGold);
        return (CheckEnoughMoney(_Price, _nPossessionGold, _CheckPopup));
    }

    public static bool CheckEnoughPremiumPoint(int _nGold, int _nPossessionGold, string _brocastYes, bool _CheckPopup = true)
    {
        ZpPrice _Price = new ZpPrice(KMGoodsType.PREMIUMPOINT, _nGold);
        return (CheckEnoughMoney(_Price, _nPossessionGold, _brocastYes, _CheckPopup));
    }


    /// <summary>
    /// Dispatches on price type to the player's matching balance: CASH to CashStar, GAMEMONEY to
    /// GameMoneyGold, PREMIUMPOINT to PremiumPoint. A null price, a missing player manager or any
    /// other price type returns false without sound or dialog.
    /// </summary>
    public static bool CheckEnoughMoney(ZpPrice _Price, bool _CheckPopup = true)
    {
        if (_Price == null || ZpGlobals.PlayerManagerIsNull())
            return false;

        if (_Price.GetPriceType() == KMGoodsType.CASH)
        {
            return CheckEnoughMoney(_Price, ZpGlobals.PlayerM.CashStar, _CheckPopup);
        }
        else if (_Price.GetPriceType() == KMGoodsType.GAMEMONEY)
        {
            return CheckEnoughMoney(_Price, ZpGlobals.PlayerM.GameMoneyGold, _CheckPopup);
        }
        else if (_Price.GetPriceType() == KMGoodsType.PREMIUMPOINT)
        {
            return CheckEnoughMoney(_Price, ZpGlobals.PlayerM.PremiumPoint, _CheckPopup);
        }

        return false;
    }

    /// <summary>
    /// Same dispatch as the overload above, carrying _brocastYes through to the dialog.
    /// </summary>
    public static bool CheckEnoughMoney(ZpPrice _Price, string _brocastYes, bool _CheckPopup = true)
    {

        if (_Price == null || ZpGlobals.PlayerManagerIsNull())
            return false;

        if (_Price.GetPriceType() == KMGoodsType.CASH)
        {
            return CheckEnoughMoney(_Price, ZpGlobals.PlayerM.CashStar, _brocastYes, _CheckPopup);
        }
        else if (_Price.GetPriceType() == KMGoodsType.GAMEMONEY)
        {
            return CheckEnoughMoney(_Price, ZpGlobals.PlayerM.GameMoneyGold, _brocastYes, _CheckPopup);
        }
        else if (_Price.GetPriceType() == KMGoodsType.PREMIUMPOINT)
        {
            return CheckEnoughMoney(_Price, ZpGlobals.PlayerM.PremiumPoint, _brocastYes, _CheckPopup);
        }

        return false;
    }

    /// <summary>
    /// Holding exactly the price is enough. On a shortfall the sound sequence runs whatever
    /// _CheckPopup says: the clip is registered on first use, the current sound stops, the one-shot
    /// plays, and the current sound resumes. _CheckPopup only adds the effect sound and the dialog.
    /// Every shortfall returns false, as does any price type other than the three handled.
    /// </summary>
    public static bool CheckEnoughMoney(ZpPrice _Price, int _nPossessionCash, bool _CheckPopup = true)
    {

        if (_Price == null)
            return false;
        if (_Price.GetPriceType() == KMGoodsType.CASH)
        {
            if (_nPossessionCash >= _Price.Value)
                return true;

            string strKey = "RequireGold";
            // 호출 시 AddSoundClip으로 사운드를 등록해줌
            if (!ZpSoundControlManager.IsContainsSound(strKey))
                ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_OUTGAME, strKey);
            // 배경음이 있을시 반드시 StopCurrentSound() 함수로 중지
            ZpSoundControlManager.StopCurrentSound();
            // PlaySoundOnShot() 함수는 플레이할 음악을 등록해주는 역할
            ZpSoundControlManager.PlaySoundOnShot(strKey);
            // StopCurrentSound() 함수로 중지시킨 배경음을 재생하는 역할
            ZpSoundControlManager.SetCurrentPlaySound();
            if (_CheckPopup)
            {
                ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_RequireGold);
                // The argument after the dialog type is fixed for each currency here,
                // ShowInAppStore_Star for cash; the _brocastYes overloads put the caller's string
                // in that position.
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                    "ShowInAppStore_Star",
                    null,
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Gold_Message"),
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Gold_Title"));
            }
        }
        else if (_Price.GetPriceType() == KMGoodsType.GAMEMONEY)
        {
            if (_nPossessionCash >= _Price.Value)
                return true;

            string strKey = "RequireSilver";
            // 호출 시 AddSoundClip으로 사운드를 등록해줌
            if (!ZpSoundControlManager.IsContainsSound(strKey))
                ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_OUTGAME, strKey);
            // 배경음이 있을시 반드시 StopCurrentSound() 함수로 중지
            ZpSoundControlManager.StopCurrentSound();
            // PlaySoundOnShot() 함수는 플레이할 음악을 등록해주는 역할
            ZpSoundControlManager.PlaySoundOnShot(strKey);
            // StopCurrentSound() 함수로 중지시킨 배경음을 재생하는 역할
            ZpSoundControlManager.SetCurrentPlaySound();
            if (_CheckPopup)
            {
                ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_RequireSilver);
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                    "ShowInAppStore_Gold",
                    null,
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver_Message"),
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver_Title"));
            }
        }
        else if (_Price.GetPriceType() == KMGoodsType.PREMIUMPOINT)
        {
            // 주어진 금액이 가격보다 많다면 true 리턴, 즉 사고도 남는 경우.
            if (_nPossessionCash >= _Price.Value)
                return true;

            // Premium points reuse the RequireSilver clip and the silver effect sound but show the
            // PREMIUM texts, with OpenLeagueChannel after the dialog type.
            string strKey = "RequireSilver";
            // 호출 시 AddSoundClip으로 사운드를 등록해줌
            if (!ZpSoundControlManager.IsContainsSound(strKey))
                ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_OUTGAME, strKey);
            // 배경음이 있을시 반드시 StopCurrentSound() 함수로 중지
            ZpSoundControlManager.StopCurrentSound();
            // PlaySoundOnShot() 함수는 플레이할 음악을 등록해주는 역할
            ZpSoundControlManager.PlaySoundOnShot(strKey);
            // StopCurrentSound() 함수로 중지시킨 배경음을 재생하는 역할
            ZpSoundControlManager.SetCurrentPlaySound();
            if (_CheckPopup)
            {
                ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_RequireSilver);
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                    "OpenLeagueChannel",
                    null,
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_PREMIUM_Message"),
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_PREMIUM_Title"));
            }
        }

        return false;
    }

    /// <summary>
    /// Mirrors the overload above except for the dialog. CASH and GAMEMONEY pass _brocastYes after
    /// the dialog type, while PREMIUMPOINT opens a plain MessageBox with an empty string there
    /// instead of a yes-or-no box.
    /// </summary>
    public static bool CheckEnoughMoney(ZpPrice _Price, int _nPossessionCash, string _brocastYes, bool _CheckPopup = true)
    {
        if (_Price == null)
            return false;
        if (_Price.GetPriceType() == KMGoodsType.CASH)
        {
            if (_nPossessionCash >= _Price.Value)
                return true;

            string strKey = "RequireGold";
            // 호출 시 AddSoundClip으로 사운드를 등록해줌
            if (!ZpSoundControlManager.IsContainsSound(strKey))
                ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_OUTGAME, strKey);
            // 배경음이 있을시 반드시 StopCurrentSound() 함수로 중지
            ZpSoundControlManager.StopCurrentSound();
            // PlaySoundOnShot() 함수는 플레이할 음악을 등록해주는 역할
            ZpSoundControlManager.PlaySoundOnShot(strKey);
            // StopCurrentSound() 함수로 중지시킨 배경음을 재생하는 역할
            ZpSoundControlManager.SetCurrentPlaySound();
            if (_CheckPopup)
            {
                ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_RequireGold);
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                    _brocastYes,
                    null,
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Gold_Message"),
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Gold_Title"));
            }
        }
        else if (_Price.GetPriceType() == KMGoodsType.GAMEMONEY)
        {
            if (_nPossessionCash >= _Price.Value)
                return true;

            string strKey = "RequireSilver";
            // 호출 시 AddSoundClip으로 사운드를 등록해줌
            if (!ZpSoundControlManager.IsContainsSound(strKey))
                ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_OUTGAME, strKey);
            // 배경음이 있을시 반드시 StopCurrentSound() 함수로 중지
            ZpSoundControlManager.StopCurrentSound();
            // PlaySoundOnShot() 함수는 플레이할 음악을 등록해주는 역할
            ZpSoundControlManager.PlaySoundOnShot(strKey);
            // StopCurrentSound() 함수로 중지시킨 배경음을 재생하는 역할
            ZpSoundControlManager.SetCurrentPlaySound();
            if (_CheckPopup)
            {
                ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_RequireSilver);
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                    _brocastYes,
                    null,
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver_Message"),
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver_Title"));
            }
        }
        else if (_Price.GetPriceType() == KMGoodsType.PREMIUMPOINT)
        {
            // 주어진 금액이 가격보다 많다면 true 리턴, 즉 사고도 남는 경우.
            if (_nPossessionCash >= _Price.Value)
                return true;

            string strKey = "RequireSilver";
            // 호출 시 AddSoundClip으로 사운드를 등록해줌
            if (!ZpSoundControlManager.IsContainsSound(strKey))
                ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_OUTGAME, strKey);
            // 배경음이 있을시 반드시 StopCurrentSound() 함수로 중지
            ZpSoundControlManager.StopCurrentSound();
            // PlaySoundOnShot() 함수는 플레이할 음악을 등록해주는 역할
            ZpSoundControlManager.PlaySoundOnShot(strKey);
            // StopCurrentSound() 함수로 중지시킨 배경음을 재생하는 역할
            ZpSoundControlManager.SetCurrentPlaySound();
            if (_CheckPopup)
            {
                ZpOutGame_Sound_Control.PlayEFFECT_SOUND(eSoundClipKey.eBGMSound_RequireSilver);
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                    string.Empty,
                    null,
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_PREMIUM_Message"),
                    ZpGlobalText.Instance.GetString("Goods_NotEnough_PREMIUM_Title"));
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the player's Energy directly, and an equal amount is enough. A shortfall runs the same
    /// sound sequence with the RequireEnergy clip, but unlike the money checks it plays no extra
    /// effect sound before the dialog.
    /// </summary>
    public static bool CheckEnoughEnergy(int _Energy, bool _CheckPopup = true)
    {
        if (ZpGlobals.PlayerManagerIsNull())
            return false;
        if (ZpGlobals.PlayerM.Energy >= _Energy)
            return true;

        string strKey = "RequireEnergy";
        if (!ZpSoundControlManager.IsContainsSound(strKey))
            ZpSoundControlManager.AddSoundClip(ZpSoundControlManager.SOUND_PATH.SOUND_PATH_OUTGAME, strKey);
        ZpSoundControlManager.StopCurrentSound();
        ZpSoundControlManager.PlaySoundOnShot(strKey);
        ZpSoundControlManager.SetCurrentPlaySound();

        if (_CheckPopup)
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                                  "ShowInAppStore_Flower",
                                  null,
                                  ZpGlobalText.Instance.GetString("Goods_NotEnough_Energy_Message"),
                                  ZpGlobalText.Instance.GetString("Goods_NotEnough_Energy_Title"));
        }

        return false;
    }

    /// <summary>
    /// Every listed type and the fallback return an empty string, so the result is the same for any
    /// input.
    /// </summary>
    public static string GetGoodsPrefix(KMGoodsType eType)
    {
        switch (eType)
        {
            case KMGoodsType.ENERGY: return string.Empty;
            case KMGoodsType.CASH: return string.Empty;
            case KMGoodsType.MAGICPOINT: return string.Empty;
            case KMGoodsType.GAMEMONEY: return string.Empty;
        }

        return string.Empty;

    }

    /// <summary>
    /// Builds one ItemUIInfo per reward row, in table order. A missing reward ID, any row of type
    /// REWARD_NONE, or an item row not found in the items table makes the whole call return null
    /// and drops the entries already built.
    /// </summary>
    public static ItemUIInfo[] GetItemUIInfoWithReward(int rewardId)
    {
        List<tagRewardInfo> tList = null;
        if (!ZpCSVDataPool.Instance.IfReward.TryGetValue(rewardId, out tList))
        {
            Debug.Log("ZpItemUtil::GetItemUIInfoWithReward => reward is not found. (id:" + rewardId + ")");
            return null;
        }

        ItemUIInfo[] itemUIInfo = new ItemUIInfo[tList.Count];
        int tListCnt = tList.Count;
        for(int i=0; i<tListCnt; ++i)
        {
            tagRewardInfo rewardInfo = tList[i];
            if (rewardInfo.m_eType == RewardType.REWARD_NONE)
            {
                Debug.Log("ZpItemUtil::GetItemUIInfoWithReward => reward type is wrong.(reward id : " + rewardInfo.m_nId + ")");
                return null;
            }

            ItemUIInfo uiInfo = new ItemUIInfo();
            uiInfo.rewardType = rewardInfo.m_eType;
            // For REWARD_ITEM the reward's target ID is first resolved through the items table,
            // which supplies the real item ID and the quantity.
            if (rewardInfo.m_eType == RewardType.REWARD_ITEM)
            {
                tagItemsInfo itemInfo = null;
                if (!ZpCSVDataPool.Instance.IfItems.TryGetValue(rewardInfo.m_nTargetID, out itemInfo))
                {
                    Debug.Log("ZpItemUtil::GetItemUIInfoWithReward => Items is not found.(id : " + rewardInfo.m_nTargetID + ")");
                    return null;
                }

                uiInfo.itemID = itemInfo.m_nTargetItemId;
                uiInfo.quantity = itemInfo.m_nQuantity;
                uiInfo.name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemInfo.m_nTargetItemId, KEY_ITEMDB.s_Name);
				// A quantity above 1 is appended to the name: the name, a space, the number
				// formatted by ZpUIHelper.GetValueToCommaNumber, then the theNumber text. A
				// quantity of 1 or less leaves the bare name.
				if(uiInfo.quantity >1)
				{
					StringBuilder strBuilder = new StringBuilder(uiInfo.name);
					strBuilder.Append(" ");
					strBuilder.Append(ZpUIHelper.GetValueToCommaNumber(uiInfo.quantity));
					strBuilder.Append(ZpGlobals.s_ScriptCSVGlobalText.GetString("theNumber"));
					uiInfo.name = strBuilder.ToString();
				}

                ItemType itemType = ZpItemUtil.GetItemType(itemInfo.m_nTargetItemId);
                string iconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemInfo.m_nTargetItemId, KEY_ITEMDB.s_Icon);
                // The icon folder follows the target item's type, so paint and coupon items get
                // their own folders.
                string iconPath = ZpItemUtil.GetItemResourcePath(itemType);
                uiInfo.iconPath = iconPath+iconName;
            }
            else if(rewardInfo.m_eType == RewardType.REWARD_GOODS)
            {
                // REWARD_GOODS reads the quantity from the item DB's i_Quantity column on the
                // target ID itself and always uses the goods icon folder.
                uiInfo.itemID = rewardInfo.m_nTargetID;
                uiInfo.name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(rewardInfo.m_nTargetID, KEY_ITEMDB.s_Name);
                uiInfo.quantity = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(rewardInfo.m_nTargetID, KEY_ITEMDB.i_Quantity);
                string iconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(rewardInfo.m_nTargetID, KEY_ITEMDB.s_Icon);
                string iconPath = ZpItemUtil.GetItemResourcePath(ItemType.GOODS);
                uiInfo.iconPath = iconPath+iconName;
            }
            else if(rewardInfo.m_eType == RewardType.REWARD_DONE)
            {
                // REWARD_DONE sets the ID, name and icon but no quantity. Any other reward type
                // leaves only rewardType set.
                uiInfo.itemID = rewardInfo.m_nTargetID;
                uiInfo.name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(rewardInfo.m_nTargetID, KEY_ITEMDB.s_Name);
                string iconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(rewardInfo.m_nTargetID, KEY_ITEMDB.s_Icon);
                string iconPath = ZpItemUtil.GetItemResourcePath(ItemType.GOODS);
                uiInfo.iconPath = iconPath+iconName;
            }


            itemUIInfo[i] = uiInfo;
        }

        return itemUIInfo;
    }


    /// <summary>
    /// 채널 입장시 티켓 체크
    /// </summary>
    public static bool IsChannelEntryConditions(KMChannelType _Channel, string buy_ticketpop_callback = "")
    {
        // Returns false before any ticket check when networking is enabled but no network object
        // exists.
        if (ZpGlobals.UsingNetwork && (null == ZpGlobals.Network))
            return false;

        // NORMAL always passes; the other channels are checked for an entry coupon.
        if (_Channel != KMChannelType.NORMAL)
        {
            long nBuyCost = 0;
            string strButtonTitle = null;
            string strMsg = null;
            string strButtonIcon = null;
            string strGoodsIcon = null;
            string strGoodsInfo = null;
            // The flag starts true and is cleared only when the player lacks the channel's coupon,
            // so false means no ticket. A channel other than PREMIUM and PK keeps it true and
            // passes.
            bool bNotEnoughTicket = true;
            switch (_Channel)
            {
                case KMChannelType.PREMIUM:
                    if (!ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.ENTER_GOLD_CHANNEL))
                        bNotEnoughTicket = false;
                    ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("GoldTicket_Price", out nBuyCost);
                    strButtonTitle = ZpGlobalText.Instance.GetString("Notenough_GoldTicket_Title");
                    strMsg = ZpGlobalText.Instance.GetString("Notenuogh_GoldTicket_Message");
                    strButtonIcon = "icon_ticket_gold";
                    strGoodsInfo = string.Format(ZpGlobalText.Instance.GetString("GoldTicket"), 10);
                    break;
                case KMChannelType.PK:
                    if (!ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.ENTER_PK_CHANNEL))
                        bNotEnoughTicket = false;
                    ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("PKTicket_Price", out nBuyCost);
                    strButtonTitle = ZpGlobalText.Instance.GetString("Notenough_PKTicket_Title");
                    strMsg = ZpGlobalText.Instance.GetString("Notenuogh_PKTicket_Message");
                    strButtonIcon = "icon_ticket_pk";
                    strGoodsInfo = string.Format(ZpGlobalText.Instance.GetString("PKTicket"), 10);
                    break;
            }

            // Without a ticket, the player must afford the price in game money, and that check
            // shows its own shortfall popup. When the player can afford it, a purchase dialog
            // opens and false is still returned, so entry continues only through the dialog named
            // by buy_ticketpop_callback.
            if (!bNotEnoughTicket)
            {
                if (!CheckEnoughGameMoney((int)nBuyCost, true))
                {
                    return false;
                }

                ZpMessageBoxSelectItem.MessageSelectItemOption option = new ZpMessageBoxSelectItem.MessageSelectItemOption
                    (
                        false,              // m_bCancel
                        true,               // m_bShuffle
                        false,              // m_bRepeat
                        false,              // m_bLoop
                        true,               // m_bCheckAbleItemCount
                        null,               // m_strSelectName
                        null,               // m_strSelectText
                        null,               // m_strSelectTitle
                        nBuyCost.ToString(), // m_strBuyCost
                        null,               // m_strLeft_Button_Icon 기본 아이콘
                        ZpMessageBox.ICON_NAME.icon_gold_up.ToString(), // m_strRight_Button_Icon
                        strButtonIcon,      // m_strBuyItem_Icon
                        null,               // m_strBuyItem_Name
                        strGoodsInfo        // m_strBuyItem_Info, ( strButtonIcon and strGoodsInfo set null -> not activated buy item frame )
                     );

                ZpGlobals.GlobalGUI.CreateDialogSelectItem
                    (buy_ticketpop_callback,
                    null,
                    ZpGlobalGUI.MsgBoxTitleIcon.None,
                    strButtonTitle,
                    strMsg,
                    0,
                    true,
                    option,
                    new ZpParameter(_Channel));
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// League modes take their cost from the league table by the player's class for that mode. If
    /// the league table is missing, an error is logged and control falls through to the const value
    /// under NeedEnergy, which is the only source for all other modes.
    /// </summary>
    private static int GetEnergyForChannel(string NeedEnergy, SolleNixMode Mode)
    {
        switch (Mode)
        {
            case SolleNixMode.LEAGUE_ITEM:
            case SolleNixMode.LEAGUE_SPEED:
                ZpCSVLeague tLeague = ZpCSVDataPool.Instance.IfLeague;
                if(tLeague != null)
                {
                    return tLeague.GetLeagueRequire(ZpGlobals.PlayerM.LeagueInfos.GetGameModeClass(Mode));
                }
                else
                {
                    Debug.LogError("에너지 소모 오류!");
                }
                break;
        }

        return (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue(NeedEnergy);
    }
    /// <summary>
    /// 체널 종류별로 필요한 에너지를 체크하여 도전 가능 여부를 리턴
    /// </summary>
    /// <param name="channel">체널 종류</param>
    /// <param name="Mode">게임 모드</param>
    /// <param name="_CheckPopup">에너지 부족 팝업 처리 여부</param>
    public static bool IsCheckEnergyForChannelType(KMChannelType channel, SolleNixMode Mode, bool _CheckPopup = true)
    {
        // NORMAL and PREMIUM go through GetEnergyForChannel, so league modes can replace their
        // cost. PK and unlisted channels read fixed const keys and ignore Mode.
        int nNeedEnergy = 0;
        switch (channel)
        {
            case KMChannelType.NORMAL:	// 대기 입장 조건 인지 확인 함
                nNeedEnergy = GetEnergyForChannel("BronzeChannelNeedEnergy", Mode);
                break;
            case KMChannelType.PREMIUM:		// 골드 입장 조건 인지 확인 함
                nNeedEnergy = GetEnergyForChannel("GoldChannelNeedEnergy", Mode);
                break;
            case KMChannelType.PK:			// PK 입장 조건 인지 확인 함
                nNeedEnergy = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("PKChannelNeedEnergy");
                break;
            default:						// 그외는 모두 기본 에너지를 차리치 함
                nNeedEnergy = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("SpeedMultiPlayNeedEnergy");
                break;
        }
        return (CheckEnoughEnergy(nNeedEnergy, _CheckPopup));
    }
    /// <summary>
    /// 채널 별 필요 에너지 가져오기
    /// </summary>
    /// <param name="_Channel"></param>
    /// <returns></returns>
    public static int GetChannelReqEnergy(KMChannelType _Channel, SolleNixMode Mode)
    {
        // For NORMAL this reads SpeedMultiPlayNeedEnergy, while IsCheckEnergyForChannelType reads
        // BronzeChannelNeedEnergy for the same channel, so outside league modes the reported cost
        // and the checked cost come from separate keys.
        long nNeedEnergy = 0;
        switch (_Channel)
        {
            case KMChannelType.NORMAL:	// 대기 입장 조건 인지 확인 함
                nNeedEnergy = GetEnergyForChannel("SpeedMultiPlayNeedEnergy", Mode);
                break;
            case KMChannelType.PREMIUM:		// 골드 입장 조건 인지 확인 함
                nNeedEnergy = GetEnergyForChannel("GoldChannelNeedEnergy", Mode);
                break;
            case KMChannelType.PK:			// PK 입장 조건 인지 확인 함
                nNeedEnergy = ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("PKChannelNeedEnergy");
                break;
            default:						// 그외는 모두 기본 에너지를 차리치 함
                nNeedEnergy = ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("SpeedMultiPlayNeedEnergy");
                break;
        }
        // The long is narrowed to int for the return.
        return (int)(nNeedEnergy);
    }

    /// <summary>
    /// 캐릭터의 성향에 따른 Icon(Texture)를 불러온다.
    /// 리스트에 아이템 아이디를 넣어 결과를 반환한다.( 예 : 캐릭터 아이템 아이디를 인자로 전달 )
    /// </summary>
    /// <param name="affectID"></param>
    /// <returns>캐릭터의 성향에 따른 Texture</returns>
    static public Texture2D GetCharacterPropertyTypeIcon(int affectID)
    {
        string strPath = "Icon/PropertyTypeIcon/";
        Texture2D _texBg = null;

        int nAffectGameMode = ZpCSVDataPool.Instance.IfAffect.GetAffectGameModeForID(affectID);
        string strKey = "Class_All";


        // Affect game mode 1 picks the item icon, 2 the speed icon, and any other value the
        // all-modes icon.
        if (nAffectGameMode == 1)
        {
            // 아이템
            _texBg = ZpGlobals.AssetM.LoadIconTexture(strPath + "Property_Item");

        }
        else if (nAffectGameMode == 2)
        {
            // 스피드
            _texBg = ZpGlobals.AssetM.LoadIconTexture(strPath + "Property_Speed");
        }
        else
        {
            _texBg = ZpGlobals.AssetM.LoadIconTexture(strPath + "Property_All");
        }

        return _texBg;
    }

    /// <summary>
    /// 아이템 클래스의 스프라이트 이름을 가져온다.
    /// (UITexture와 UISprite는 다르게 값을 받아오기때문에 값을 받아오는 경우를 나누어 사용한다)
    /// </summary>
    /// <param name="iclass"></param>
    /// <param name="spriteBg"></param>
    /// <returns></returns>
    static public string GetItemSpriteClassName(ItemClass _eClass, bool _bSpriteBg = false)
    {
        return GetItemSpriteClassName((int)_eClass, _bSpriteBg);
    }
    static public string GetItemSpriteClassName(int iclass, bool spriteBg = false)
    {
        ItemClass nItemClass = (ItemClass)iclass;
        // Class_B is the starting key, so None, B and any value outside the listed members all
        // produce Class_B.
        string strKey = string.Format("Class_{0}", ItemClass.B);

        switch (nItemClass)
        {
            case ItemClass.None:
            case ItemClass.B:
                strKey = string.Format("Class_{0}", ItemClass.B);
                break;
            case ItemClass.A:
                strKey = string.Format("Class_{0}", ItemClass.A);
                break;
            case ItemClass.S:
                strKey = string.Format("Class_{0}", ItemClass.S);
                break;
            case ItemClass.SS:
                strKey = string.Format("Class_{0}", ItemClass.SS);
                break;
            case ItemClass.SSP:
                strKey = string.Format("Class_{0}", ItemClass.SSP);
                break;
            case ItemClass.SSS:
                strKey = string.Format("Class_{0}", ItemClass.SSS);
                break;
            case ItemClass.TSSS:
                strKey = string.Format("Class_{0}", ItemClass.TSSS);
                break;
        }

        // Example: SS with spriteBg true gives Class_SS_Bg.
        if (spriteBg)
            strKey = string.Format("{0}_Bg", strKey);

        return strKey;
    }



    /// <summary>
    /// 아이템의 성향에 따른 Bg의 Sprite Name 을 가져오는 함수
    /// </summary>
    /// <param name="affectID"></param>
    /// <returns></returns>
    static public string GetCharacterPropertyTypeSpriteIcon(int affectID, bool spriteBg = false)
    {
        int nAffectGameMode = ZpCSVDataPool.Instance.IfAffect.GetAffectGameModeForID(affectID);
        string strKey = "Class_All";

        if (nAffectGameMode == 1)
        {
            // 아이템
            strKey = "Class_Item";
        }
        else if (nAffectGameMode == 2)
        {
            // 스피드
            strKey = "Class_Speed";
        }
        else
        {
            strKey = "Class_All";
        }

        // With spriteBg set, the key is replaced rather than suffixed: mode 1 gives Class_B_Bg,
        // mode 2 Class_SS_Bg, and anything else Class_A_Bg, reusing the class background sprites.
        if (spriteBg)
        {
            if (nAffectGameMode == 1)
            {
                // 아이템
                strKey = "Class_B_Bg";
            }
            else if (nAffectGameMode == 2)
            {
                // 스피드
                strKey = "Class_SS_Bg";
            }
            else
            {
                strKey = "Class_A_Bg";
            }
        }

        return strKey;
    }
    public static string GetLabelColorTextFromItemClass(ItemClass _eItemClass)
    {
        // Returns an NGUI colour tag to put in front of label text. SSP, SSS and TSSS share one
        // colour, and unlisted classes get [-], which ends a colour in NGUI markup.
        switch (_eItemClass)
        {
            case ItemClass.B:	return "[FFE600]";
            case ItemClass.A:	return "[78FF00]";
            case ItemClass.S:	return "[FF8200]";
            case ItemClass.SS:	return "[BE78FF]";
            case ItemClass.SSP:	return "[FF4646]";
            case ItemClass.SSS:	return "[FF4646]";
            case ItemClass.TSSS:	return "[FF4646]";
            default: return "[-]";
        }
    }
	
	/// <summary>
    /// 아이템이 없는 경우 공용으로 사용하는 아이템 빈 텍스쳐
    /// </summary>
    /// <returns></returns>
    public static Texture LoadEmptyItemTexture()
    {
        return ZpGlobals.AssetM.LoadIconTexture("Icon/Etc/None");
    }

    public static void SetItemClassIcon(ref UISprite _spriteIcon, ItemClass _eClass, bool _bMakePixelPerfect = false)
    {
        // Uses the class sprite name without the background suffix; pixel-perfect sizing happens
        // only on request.
        _spriteIcon.spriteName = GetItemSpriteClassName(_eClass, false);
        if (_bMakePixelPerfect)
            _spriteIcon.MakePixelPerfect();
    }

    // 아이템이 A, S, SS 아이콘으로 세팅된다.
    public static void SetItemClassIcon(ref UISprite _spriteIcon, int _nItemID, bool _bMakePixelPerfect = false)
    {
        if (_spriteIcon == null)
            return;

        ItemType nItemType = ZpItemUtil.GetItemType(_nItemID);
        // Vehicles and products show a class badge, costumes show an affect-type badge, and every
        // other type hides the sprite.
        switch (nItemType)
        {
            case ItemType.VEHICLE:
            case ItemType.PRODUCT:
                // Puzzles hide the badge, but the sprite name is still set below.
                if (ZpItemUtil.IsPuzzle(_nItemID))
                {
                    _spriteIcon.gameObject.SetActive(false);
                }
                else
                {
                    _spriteIcon.gameObject.SetActive(true);
                }
                int nItemClass = (int)ZpItemDB.Instance.GetItemDB(_nItemID, KEY_ITEMDB.i_Class);
                // A class of zero or below is raised to 1 before the name lookup.
                if (nItemClass <= 0) nItemClass = 1;

                _spriteIcon.spriteName = GetItemSpriteClassName(nItemClass, false);
                if (_bMakePixelPerfect)
                    _spriteIcon.MakePixelPerfect();
                break;

            case ItemType.COSTUME:
                int affectID = (int)ZpItemDB.Instance.GetItemDB(_nItemID, KEY_ITEMDB.i_AffectID1.ToString());
                // A costume without a positive first affect ID hides the badge.
                if (0 < affectID)
                {
                    _spriteIcon.gameObject.SetActive(true);
                    _spriteIcon.spriteName = GetCharacterPropertyTypeSpriteIcon(affectID, false);

                    if (_bMakePixelPerfect)
                        _spriteIcon.MakePixelPerfect();
                }
                else
                    _spriteIcon.gameObject.SetActive(false);
                break;

            default:
                _spriteIcon.gameObject.SetActive(false);
                break;
        }
    }

    public static void SetRareItemIcon(GameObject _objIcon, int _nItemID)
    {
        if (_objIcon == null)
            return;

        // IDs of zero or below hide the icon. Car parts, found by table index, and costumes use
        // their own rare flag, recipes use the flag of the item they produce, and every other item
        // hides the icon.
        if (_nItemID > 0)
        {
            if (ZpItemUtil.IsCarParts(_nItemID) || ZpItemUtil.IsAvatar(_nItemID))
            {
                NGUITools.SetActive(_objIcon, IsRareItem(_nItemID));
            }
            else if (ZpItemUtil.IsRecipe(_nItemID))
            {
                // 레시피 타입일 경우 만들어지는 결과의 아이템 타입으로 판단 한다.
                NGUITools.SetActive(_objIcon, IsRareItem(ZpGlobals.s_ScriptInventoryM.GetRecipeInfoForItemID(_nItemID).ResultItemID));
            }
            else
            {
                NGUITools.SetActive(_objIcon, false);
            }
        }
        else
        {
            NGUITools.SetActive(_objIcon, false);
        }
    }

    public static void SetLabelForLevelInfo(ref UILabel _labelLevel, int _nLevel, string _strColor = "")
    {
        // Builds the text as the colour prefix, then the InfoLabelLevel string, then the level
        // number, and lets ZpUIHelper.AutoUILabelResize size the label.
        ZpUIHelper.AutoUILabelResize(_labelLevel, _strColor + ZpGlobalText.Instance.GetString("InfoLabelLevel") + _nLevel, true);
    }

    public static bool IsSellAbleItem(int _nItemID)
    {
        // Only an i_SellType of exactly 1 is sellable; any other value is not.
        return ((int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.i_SellType) == 1 ? true : false);
    }
}
