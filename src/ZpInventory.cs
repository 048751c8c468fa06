/*
 * Keeps the client-side copy of a player's owned items and equipment as one lazily created
 * instance: a uid-keyed inventory, per-avatar-class and per-vehicle-slot lists filled with the
 * same objects, and crafting materials held in four category maps. Server replies enter through
 * the RES_ methods, which update the inventory and those lists together. The REQ_ and SendPacket
 * methods send requests only when ZpGlobals.UsingNetwork is set. Equipment is held twice, as a
 * saved (original) set and a shown (current) set that screens may change for previews, and the two
 * Update…By… methods copy one onto the other to commit or revert. Default costumes and default
 * vehicle parts are read from the item DB at construction and fill any vehicle slot left empty.
 */
using UnityEngine;
using AldaRo;
using System.Collections.Generic;
using System;

public class ZpInventory
{
   #region Public Variables (const)
    /// <summary>
    /// Face item ids for the three base avatar classes and the DISNEY class; the constructor reads
    /// each one's default top from the item DB, and GetOriginalAvatarID and GetCurrentAvatarID fall
    /// back to defaultTotoFace.
    /// </summary>
    public const int defaultRioFace = 10199000;
    public const int defaultVanillaFace = 10299000;
    public const int defaultTotoFace = 10399000;
    public const int defaultDisneyFace = 10999000;

    /// <summary>
    /// Category of a crafting item, which picks the map GetProductList returns; NONE (0) is what
    /// the classification chains in ChangeProductItem and AddProductItem fall to when no test
    /// matches, and such items are then dropped.
    /// </summary>
    public enum ProductType
    {
        NONE        = 0
        , RECIPE		//레시피
        , INGREDIENT	//원석
        , PUZZLE	//퍼즐 아이템
        , EVOLUTION_KITS // 진화 키트

    }
    /// <summary>
    /// Equipment slots spaced three apart (0, 3, 6, 9), so slot loops step with ++slot + 2; DISNEY
    /// at 10 breaks that spacing, and END (11) is both the loop bound and the array length in
    /// GetCurrnetVehiclePartsArray, where each slot's value is its index.
    /// </summary>
    public enum VEHICLE_PARTS
    {
        BODY = 0,
        SPOILER = 3,
        WHEEL = 6,
        PAINT = 9, // (안사용) DB에는 있는데 일단 쓰지 않는 것으로 판단됨.

        DISNEY = 10,
        END = 11,

        // Other names the garage and store screens use for these slots: the vehicle is its body,
        // its skin the paint, and the upgradable parts are those before ENGINE_PART.
        VEHICLE = BODY,
        VEHICLE_SKIN = PAINT,
        ENGINE_PART = PAINT,
    }

    /// <summary>
    /// Vehicle kind of the current avatar; GetCurrentAvatarVehicleType returns Vehicle in every
    /// call, so getCurrentVehicleValue resolves to the car map and EquipOriginalVehicle returns
    /// early for bike items.
    /// </summary>
    public enum E_VehicleType
    {
        Vehicle = 0,
        Bike = 1,

        None = 2
    }

    /// <summary>
    /// Chooses which half the original/current copy methods touch: AVATAR, VEHICLE, or ALL for
    /// both.
    /// </summary>
    public enum UpdateType
    {
        ALL = 0,
        VEHICLE = 1,
        AVATAR = 2
    }
    #endregion

    #region Private Variables

    /// <summary>
    /// Backing field for Instance; null until the first read.
    /// </summary>
    private static ZpInventory instance;

    /// <summary>
    /// Every owned item keyed by item uid; the per-class and per-slot lists are filled with the
    /// same KMUserItem objects when items are added, so a change made through one is seen through
    /// the other.
    /// </summary>
    private Dictionary<long, KMUserItem> m_UserInventory;
    /// <summary>
    /// Owned costume items grouped by avatar class; the constructor creates a list for every class
    /// from RIO to DISNEY, and AddAvatarItem adds a list for any other class on demand.
    /// </summary>
    private Dictionary<BMAvatarClass, List<KMUserItem>> m_AvatarItemList;
    /// <summary>
    /// Default top item id per avatar class, read from the item DB; GetDefaultCostume and
    /// IsDefaultAvatar index it directly, so a class without an entry throws KeyNotFoundException.
    /// </summary>
    Dictionary<BMAvatarClass, int> DefaultCostume;

    /// <summary>
    /// Avatar class of the saved equipment; starts as TOTO.
    /// </summary>
    private BMAvatarClass m_SelectOriginalAvatarType;
    /// <summary>
    /// Saved costume per avatar class, the baseline that IsChangeEquipCostume compares the shown
    /// map against.
    /// </summary>
    private Dictionary<BMAvatarClass, KMUserItem> m_OriginalAvatarValue;
    /// <summary>
    /// Costume per avatar class as currently shown, which previews may change without saving.
    /// </summary>
    private Dictionary<BMAvatarClass, KMUserItem> m_CurrentAvatarValue;
    /// <summary>
    /// Avatar class being shown; IsChangeEquipAvatar compares it with m_SelectOriginalAvatarType.
    /// </summary>
    private BMAvatarClass m_CurrentAvatarType;

    /// <summary>
    /// Crafting maps keyed by item uid; GetProductType searches them in the order ingredient,
    /// recipe, puzzle, evolution kit.
    /// </summary>
    Dictionary<long, KMProductItem> RecipeItemList;
    Dictionary<long, KMProductItem> IngredientItemList;
    Dictionary<long, KMProductItem> PuzzleItmeList; 
    Dictionary<long, KMProductItem> EvolutionKitsList; // 진화 키트 리스트 전역 변수

    // Repair TweetBox
    private ZpTweetBox m_TweetBox;

    /// <summary>
    /// Owned vehicle items grouped by slot, each list put back into ascending itemId by
    /// SortVehiclePartsItem after an add; the constructor creates BODY, SPOILER, WHEEL and PAINT
    /// lists, while the DISNEY list appears only when AddVehiclePartsItem first sees such an item.
    /// </summary>
    Dictionary<VEHICLE_PARTS, List<KMUserItem>> VehiclePartsItemList;

    /// <summary>
    /// Default item id per slot for BODY, SPOILER, WHEEL and PAINT, built once in the constructor;
    /// there is no DISNEY entry, so GetDefaultVehicleParts(slot) throws for DISNEY.
    /// </summary>
    Dictionary<ZpInventory.VEHICLE_PARTS, int> DefaultVehicle;
    /// <summary>
    /// The owned KMUserItem whose id equals a slot's default, stored by AddVehiclePartsItem; a slot
    /// has an entry only if the player owns that default part, and CheckingEmptyParts fills empty
    /// slots from it.
    /// </summary>
    Dictionary<ZpInventory.VEHICLE_PARTS,  KMUserItem> DefaultVehicleItem; // 기본 부품

    // 슈퍼 카트 카트
    private Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> m_OriginalVehicleValue;

    //_.<-------- For : Vehicle Skill
    private Dictionary<long, long>                                      m_dicVehicleSkillUpgradeCheck;  // 업그레이드 작업을 하고 있는 차량 리스트 ( UID, End Tick )

    /// <summary>
    /// Bike parts per slot, written only by EquipBike and returned by getCurrentVehicleValue when
    /// the avatar is a bike type.
    /// </summary>
    private Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem>   m_CurrentBikeValue;
    /// <summary>
    /// Car parts per slot as currently shown, the vehicle counterpart of m_CurrentAvatarValue, with
    /// its PAINT entry derived from the BODY entry.
    /// </summary>
    private Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem>   m_CurrentVehicleValue;
    #endregion

    #region Constructors
    /// <summary>
    /// Builds every map before any lookup, then reads default costumes and default parts from
    /// ZpItemDB, so the item DB must answer these lookups when Instance is first read.
    /// </summary>
    private ZpInventory()
	{
        // 보관함 아바타 정보
        m_AvatarItemList                = new Dictionary<BMAvatarClass, List<KMUserItem>>();
        DefaultCostume                  = new Dictionary<BMAvatarClass, int>();

        m_OriginalAvatarValue           = new Dictionary<BMAvatarClass, KMUserItem>();
        m_CurrentAvatarValue            = new Dictionary<BMAvatarClass, KMUserItem>();

        RecipeItemList                  = new Dictionary<long, KMProductItem>();
        IngredientItemList              = new Dictionary<long, KMProductItem>();
        PuzzleItmeList                  = new Dictionary<long, KMProductItem>();
        EvolutionKitsList = new Dictionary<long, KMProductItem>();  //  진화 키트 리스트 초기화

        // 차 정보
        VehiclePartsItemList            = new Dictionary<ZpInventory.VEHICLE_PARTS, List<KMUserItem>>();

        DefaultVehicle                  = new Dictionary<ZpInventory.VEHICLE_PARTS, int>();
        DefaultVehicleItem              = new Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem>();

        // 슈퍼 카트 카트
        m_OriginalVehicleValue          = new Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem>();

        //_.<-------- For : Vehicle Skill
        m_dicVehicleSkillUpgradeCheck   = new Dictionary<long, long>();

        m_CurrentBikeValue              = new Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem>();
        m_CurrentVehicleValue           = new Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem>();


        // The inventory map is created last; after it, each default costume is taken from the
        // i_DefaultTop value stored on that class's face item, read once here.
        m_UserInventory = new Dictionary<long, KMUserItem>();
        // Add Avatar Default Costume
        int RioCostumeID = (int)ZpItemDB.Instance.GetItemDB(defaultRioFace, CS_DEFAULTCHARACTER.i_DefaultTop.ToString());
        DefaultCostume.Add(BMAvatarClass.RIO, RioCostumeID);
        int VanillaCostumeID = (int)ZpItemDB.Instance.GetItemDB(defaultVanillaFace, CS_DEFAULTCHARACTER.i_DefaultTop.ToString());
        DefaultCostume.Add(BMAvatarClass.VANILLA, VanillaCostumeID);
        int TotoCostumeID = (int)ZpItemDB.Instance.GetItemDB(defaultTotoFace, CS_DEFAULTCHARACTER.i_DefaultTop.ToString());
        DefaultCostume.Add(BMAvatarClass.TOTO, TotoCostumeID);
        int DisneyCostumeID = (int)ZpItemDB.Instance.GetItemDB(defaultDisneyFace, CS_DEFAULTCHARACTER.i_DefaultTop.ToString());
        DefaultCostume.Add(BMAvatarClass.DISNEY, DisneyCostumeID);

        // The starting avatar class is TOTO for both the saved and the shown state, matching the
        // TOTO fallbacks in GetOriginalAvatarID and UserInventory_Clear.
        m_SelectOriginalAvatarType = BMAvatarClass.TOTO;
        m_CurrentAvatarType = m_SelectOriginalAvatarType;
        // Add Default Vehicle Info
        int DefaultVehicleID = 20000000;
        
        // BODY's default is the fixed id in DefaultVehicleID; the SPOILER, WHEEL and PAINT
        // defaults are the DefaultSpoiler, DefaultWheel and DefaultPaint columns of that body's DB
        // row.
        DefaultVehicle.Add(ZpInventory.VEHICLE_PARTS.BODY, DefaultVehicleID);

        int DefaultVehicleSpoilerItemId = (int)ZpItemDB.Instance.GetItemDB(DefaultVehicleID, DEFAULTVEHICLE.i_DefaultSpoiler.ToString());
        DefaultVehicle.Add(ZpInventory.VEHICLE_PARTS.SPOILER, DefaultVehicleSpoilerItemId);

        int DefaultVehicleWheelItemId = (int)ZpItemDB.Instance.GetItemDB(DefaultVehicleID, DEFAULTVEHICLE.i_DefaultWheel.ToString());
        DefaultVehicle.Add(ZpInventory.VEHICLE_PARTS.WHEEL, DefaultVehicleWheelItemId);

        int DefaultVehiclePaintItemId = (int)ZpItemDB.Instance.GetItemDB(DefaultVehicleID, DEFAULTVEHICLE.i_DefaultPaint.ToString());
        DefaultVehicle.Add(ZpInventory.VEHICLE_PARTS.PAINT, DefaultVehiclePaintItemId);

        // Creates a list for every class value from RIO to DISNEY; ClearAvatarItem walks the same
        // range and indexes each list, so both loops must keep the same bounds.
        for (BMAvatarClass avatarClass = BMAvatarClass.RIO; avatarClass <= BMAvatarClass.DISNEY; ++avatarClass)
        {
            m_AvatarItemList.Add(avatarClass, new List<KMUserItem>());
        }

        ClearAvatarItem();

        // The step ++slot + 2 moves three values at a time: BODY 0 → 1 + 2 = 3 SPOILER → 6 WHEEL →
        // 9 PAINT → 12, which stops at END (11), so DISNEY (10) gets no list here.
        for (ZpInventory.VEHICLE_PARTS vehicleParts = ZpInventory.VEHICLE_PARTS.BODY; vehicleParts < VEHICLE_PARTS.END; vehicleParts = ++vehicleParts + 2)
        {
            VehiclePartsItemList.Add(vehicleParts, new List<KMUserItem>());
        }

        ClearVehiclePartsItem();
    }
	#endregion

    #region Trait(Properties)
    /// <summary>
    /// Creates the single instance on the first read and returns it after that; the constructor's
    /// DB reads happen during that first read.
    /// </summary>
    public static ZpInventory Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ZpInventory();
            }
            return instance;
        }
    }
    #endregion

    #region Public Functions

    #region Inventory
    /// <summary>
    /// Exact lookup by item uid; returns false with a null item when the uid is not owned.
    /// </summary>
    public bool TryGetValueUserInvetory(long key, out KMUserItem outUserItem)
    {
        return m_UserInventory.TryGetValue(key, out outUserItem);
    }

    /// <summary>
    /// Linear search for the first owned item with this item id; when several owned items share the
    /// id, which one is returned depends on dictionary order, and outUserItem is left as passed
    /// when none matches.
    /// </summary>
    public bool TryGetValueByItemId(int itemId, ref KMUserItem outUserItem)
    {
        foreach (var items in m_UserInventory)
        {
            if(items.Value.itemId == itemId)
            {
                outUserItem = items.Value;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Avatar items are checked by uid against the shown costume map and everything else against
    /// the shown vehicle map; the long argument selects the uid overload of
    /// IsContainCurrentVehicleParts, not the slot one.
    /// </summary>
    public bool IsEquipCurrentItem(KMUserItem targetItem)
    {

        if (ZpItemUtil.IsAvatar(targetItem.itemId))
            return Instance.IsContainCurrentAvatar(targetItem.itemUid);
        return Instance.IsContainCurrentVehicleParts(targetItem.itemUid);
    }

    public bool IsContainsUserInventoryByUid(long itemUid)
    {
        return m_UserInventory.ContainsKey(itemUid);
    }

    /// <summary>
    /// True when any owned item has this item id, found by scanning every entry.
    /// </summary>
    public bool IsContainsItemID(int _itemID)
    {
        foreach(KeyValuePair<long, KMUserItem> item in m_UserInventory)
        {
            if(_itemID == item.Value.itemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only flips the flag on the inventory object; the saved and shown maps are left as they are.
    /// </summary>
    public void ChangeEquipStateForInventoryItem(long itemUid, bool isEquip)
    {
        KMUserItem USERITEM;
        if (m_UserInventory.TryGetValue(itemUid, out USERITEM))
        {
            USERITEM.isEquip = isEquip;
        }
    }

    /// <summary>
    /// Looks in the slot list for the new id's parts type for the entry with the given uid and the
    /// old id; if that entry is flagged equipped, it is pushed into the saved vehicle map through
    /// EquipOriginalVehicle.
    /// </summary>
    void UpgradeVehiclePartsItem(long targetUID, int newItemID, int oldItemID)
    {
        ZpInventory.VEHICLE_PARTS partsType = ZpItemUtil.GetPartsType(newItemID);
        KMUserItem oldItem = VehiclePartsItemList[partsType].Find(p => (p.itemUid == targetUID && p.itemId == oldItemID));
        if (oldItem != null && oldItem.isEquip)
        {
            EquipOriginalVehicle(oldItem);
        }
    }

    // 시간제 아이템의 기간을 업데이트 한다.
    public void PeriodItemUpdate( long itemUid, long expirationTick )
    {
        // Unknown uids are ignored; only the expiry tick is overwritten.
        if( m_UserInventory.ContainsKey(itemUid) == true )
        { 
            KMUserItem item = m_UserInventory[itemUid];

            item.lExpirationDateTick = expirationTick;
        }

    }



    /// <summary>
    /// The per-class or per-slot list is cleaned first, chosen by the ZpItemUtil car and bike part
    /// tests with everything else treated as an avatar item; the uid then leaves the main inventory
    /// whether or not a list entry was found, and the return value reports only the list removal.
    /// </summary>
    public bool RemoveInventoryItem(long itemUid) 
    {
        bool ret = false;
        if (m_UserInventory.ContainsKey(itemUid))
        {      
            KMUserItem itemInfo = m_UserInventory[itemUid];

            if (ZpItemUtil.IsCarParts(itemInfo.itemId) || ZpItemUtil.IsBikeParts(itemInfo.itemId))
                ret = RemoveInventoryVehicleItem(itemUid);

            else
                ret = RemoveInventoryAvatarItem(itemUid);

            m_UserInventory.Remove(itemUid);
        }
        return ret;
    }


    /// <summary>
    /// Removes each uid in turn and returns the last call's result only, so for {found, missing} it
    /// is false even though one item went; a null array returns false.
    /// </summary>
    public bool RemoveInventoryItems( long[] _arrayItemUid )
    {
        bool ret = false;
        if (_arrayItemUid != null)
        {
            for (int i = 0; i < _arrayItemUid.Length; i++)
            {
                ret = RemoveInventoryItem(_arrayItemUid[i]);
            }
        }
        return ret;

    }
    /// <summary>
    /// Removes the first entry with this uid from whichever class list holds it; the equip maps are
    /// not touched.
    /// </summary>
    bool RemoveInventoryAvatarItem(long itemUid)
    {
        foreach (KeyValuePair<BMAvatarClass, List<KMUserItem>> items in m_AvatarItemList)
        {
            KMUserItem removeitem = items.Value.Find(p => p.itemUid == itemUid);
            if (removeitem != null) {
                items.Value.Remove(removeitem);
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Removes the entry from its slot list and, if that uid was the shown part of that slot, swaps
    /// in a replacement: the saved part when it is a different item, otherwise the owned default
    /// part; with neither, only an error is logged.
    /// </summary>
    bool RemoveInventoryVehicleItem(long itemUid)
    {
        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, List<KMUserItem>> items in VehiclePartsItemList)
        {
            KMUserItem removeitem = items.Value.Find(p => p.itemUid == itemUid);
            if (removeitem != null)
            {
                items.Value.Remove(removeitem);

                // 장착 정보 수정
                KMUserItem equipVehicleItem;
                if (GetCurrentVehicelValue(items.Key, out equipVehicleItem))
                {
                    if (itemUid == equipVehicleItem.itemUid)
                    { 
                        KMUserItem vehicleItem;
                        if ( GetOriginalVehiclePartsValue(items.Key, out vehicleItem) && equipVehicleItem.itemUid != vehicleItem.itemUid)
                            equipVehicleItem = vehicleItem;
                        else
                            GetDefaultVehicleParts(items.Key, out equipVehicleItem);

                        if (equipVehicleItem != null)
                            EquipCurrentVehicle(equipVehicleItem);
                        else
                            Debug.LogError("Can't change vehicle item when delete vehicle item");
                    }
                }

                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Turns each purchase record into a KMUserItem and adds it; attachItemID is set to the item
    /// id, so the paint lookup for bodies with attachItemID 0 does not run for purchases, and
    /// itemClass is read from the item DB.
    /// </summary>
    public void RES_AddInventoryItem(KMBuyItemInfo[] buyItemArray)
    {
        foreach (KMBuyItemInfo bi in buyItemArray)
        {
            KMUserItem tmpItem = new KMUserItem();

            tmpItem.itemUid = bi.itemUID;
            tmpItem.itemId = bi.itemID;
            tmpItem.attachItemID = bi.itemID; // ItemID를 AttachItemID에 무조건 부착.
            tmpItem.upgradeLevel = bi.upgradeLevel;
         
            tmpItem.bPeriod = bi.isPeriod;
            tmpItem.lExpirationDateTick = bi.lExpirationDateTick;

            // The DB value is cast to int and then to byte, so a class above 255 would wrap.
            tmpItem.itemClass = (byte)(int)ZpItemDB.Instance.GetItemDB(bi.itemID, KEY_ITEMDB.i_Class.ToString());
            tmpItem.isEquip = bi.isEquip;   //장착 유무

            tmpItem.PropertyInfoArray = bi.PropertyInfoArray;   // 프로퍼티 정보.

            // 아이템 보관함에 추가
            RES_AddInventoryItem(tmpItem);
        }
    }

	/// <summary>
	/// Returns false for null or an already owned uid without changing anything; otherwise adds,
	/// re-sorts and files the item by type, and an item arriving flagged equipped goes to the shown
	/// map (subject to its level gate) and to the saved map.
	/// </summary>
	public bool RES_AddInventoryItem(KMUserItem AUserItem)
	{
        if (AUserItem == null)
            return false;

        if (m_UserInventory.ContainsKey(AUserItem.itemUid))
            return false;

        m_UserInventory.Add(AUserItem.itemUid, AUserItem);

        // Rebuilds the whole map on each add, so adding n items one by one costs n full sorts.
        SortUserInventory();
        ItemType type = ZpItemUtil.GetItemType(AUserItem.itemId);
        if (type == ItemType.COSTUME)
        {
            AddAvatarItem(AUserItem);
            if (AUserItem.isEquip == true)
            {
                EquipCurrentAvatar(AUserItem);
                EquipOriginalAvatar(AUserItem);
            }
        }
        else if (type == ItemType.VEHICLE)
        {
            // Must follow the Add above: GetPaintPartsItemID finds the body by uid in
            // m_UserInventory and, since a body is not a PAINT part, reads DefaultPaint from the
            // body's DB row.
            if(ZpItemUtil.GetPartsType(AUserItem.itemId) == ZpInventory.VEHICLE_PARTS.BODY && AUserItem.attachItemID == 0)
                AUserItem.attachItemID = GetPaintPartsItemID(AUserItem.itemUid);

            AddVehiclePartsItem(AUserItem);
            if (AUserItem.isEquip == true)
            {
                EquipCurrentVehicle(AUserItem);
                EquipOriginalVehicle(AUserItem);
            }
        }


		return true;
	}

    //MyRoom에서 부르도록 하세요 
    public void RES_UserInventory(KMUserItem[] aryUserItem)
	{
        // Full reload: the inventory and both item groupings are emptied, but the shown and saved
        // equip maps are not; UserInventory_Clear empties those before calling this.
        m_UserInventory.Clear();

        ClearAvatarItem();
        ClearVehiclePartsItem();

        foreach (KMUserItem ItemData in aryUserItem)
        {
			// Dictionary.Add throws ArgumentException if the array repeats a uid, leaving the
			// reload part-done.
			m_UserInventory.Add(ItemData.itemUid, ItemData);

            ItemType type = ZpItemUtil.GetItemType(ItemData.itemId);
            if (type == ItemType.COSTUME)
            {
                AddAvatarItem(ItemData);

                if (ItemData.isEquip == true)
                {
                    EquipCurrentAvatar(ItemData);
                }
            }
            else if (type == ItemType.VEHICLE)
            {
                if (ZpItemUtil.GetPartsType(ItemData.itemId) == ZpInventory.VEHICLE_PARTS.BODY && ItemData.attachItemID == 0)
                    ItemData.attachItemID = GetPaintPartsItemID(ItemData.itemUid);

                AddVehiclePartsItem(ItemData);

                if (ItemData.isEquip == true)
                {
                    EquipCurrentVehicle(ItemData);
                }
            }
        }

        // Only the shown maps are filled while loading; this single copy then makes the saved
        // state equal to them, passing through the empty-slot fill and the level check in that
        // method.
        UpdateOriginalItemValueByCurrentItemValue();
    }

    /// <summary>
    /// Collects the uids reported as equipped: the shown costume of the shown avatar class (at most
    /// one, since keys are unique) and every shown vehicle part whose id is not a paint id.
    /// </summary>
    public long[] GetCurrentEquipItemList()
    {
        List<long> itemList = new List<long>();
        foreach(KeyValuePair<BMAvatarClass, KMUserItem> item in Instance.getCurrentAvatarValue)
        {
            if(getCurrentAvatarType == item.Key)
            {
                itemList.Add(item.Value.itemUid);
            }
        }

        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> item in ZpGlobals.s_ScriptInventoryM.getCurrentVehicleValue)
        {
            // Paint는 장착 UID를 여기로 보내지 않음.
            if (ZpItemUtil.IsPaint(item.Value.itemId) == false)
            {
                itemList.Add(item.Value.itemUid);
            }
        }
        
        return itemList.ToArray();
    }

    /// <summary>
    /// Empties the saved and shown avatar and vehicle maps and clears the flag on every owned item;
    /// the bike map and the per-class and per-slot lists are not touched.
    /// </summary>
    public void UnEquipAllItem()
    {
        m_OriginalVehicleValue.Clear();
        m_CurrentVehicleValue.Clear();

        m_OriginalAvatarValue.Clear();
        m_CurrentAvatarValue.Clear();

        foreach (KeyValuePair<long, KMUserItem> pair in m_UserInventory)
        {
            pair.Value.isEquip = false;
        }
    }

	/// <summary>
	/// Applies shown-state equips in array order, so when two uids map to the same slot the later
	/// one wins; unknown uids are skipped.
	/// </summary>
	public void EquipCurrentItems(long[] itemUidArray)
	{
		foreach (long uid in itemUidArray)
		{
			EquipCurrentItem(uid);
		}
	}

	/// <summary>
	/// Routes by ZpItemUtil.IsAvatar: avatar items to EquipCurrentAvatar, everything else to
	/// EquipCurrentVehicle; both apply a level gate.
	/// </summary>
	public void EquipCurrentItem(long itemUid)
	{
		KMUserItem item;
		if (m_UserInventory.TryGetValue(itemUid, out item))
		{
            if (ZpItemUtil.IsAvatar(item.itemId))
            {
                EquipCurrentAvatar(item);
            }
            else
            {
                EquipCurrentVehicle(item);
            }
		}
	}

	/// <summary>
	/// Saved-state counterpart of EquipCurrentItems; later uids for the same slot win.
	/// </summary>
	public void EquipOriginalItems(long[] itemUidArray)
	{
		foreach (long uid in itemUidArray)
		{
			EquipOriginalItem(uid);
		}
	}

	/// <summary>
	/// Routes like EquipCurrentItem but into the saved maps, which set isEquip and apply no level
	/// gate.
	/// </summary>
	public void EquipOriginalItem(long itemUid)
	{
		KMUserItem item;
		if (m_UserInventory.TryGetValue(itemUid, out item))
		{
            if (ZpItemUtil.IsAvatar(item.itemId))
            {
                EquipOriginalAvatar(item);
            }
            else
            {
                EquipOriginalVehicle(item);
            }
		}
	}

    /// <summary>
    /// Copies all entries out, sorts them by ascending itemId and re-inserts them in that order
    /// into the emptied map.
    /// </summary>
    void SortUserInventory()
    {
        //UI 정렬을 위해 아이템 ID 순서로 정렬
        List<KMUserItem> sortListTemp = new List<KMUserItem>();
        foreach (KeyValuePair<long, KMUserItem> pair in m_UserInventory)
        {
            sortListTemp.Add(pair.Value);
        }

        sortListTemp.Sort(delegate(KMUserItem a, KMUserItem b)
        {
            return (a.itemId < b.itemId) ? (-1) : 1;
        });

        m_UserInventory.Clear();
        foreach (KMUserItem p in sortListTemp)
        {
            m_UserInventory.Add(p.itemUid, p);
        }
    }
    #endregion

    #region Equip
    /// <summary>
    /// Uid 0 is treated as no item; only the flag is cleared, and the equip maps keep the item.
    /// </summary>
    public void RES_UnequipItem(long unequipedUID)
    {
        KMUserItem item;
        if (unequipedUID != 0 && m_UserInventory.TryGetValue(unequipedUID, out item))
        {
            item.isEquip = false;
        }
    }
    #region Upgrade
    /// <param name="targetUID">업그레이드할 UID</param>
    /// <param name="upgradeStartTick">업그레이드 시작시간</param>
    /// <param name="upgradeEndTick">업그레이드 끝나는 시간</param>
    public void RES_StartUpgradeTick(long targetUID, long upgradeStartTick, long upgradeEndTick)
    {
        // Only the end tick is stored, as UpgradeCompleteDate; the start tick is logged and then
        // dropped.
        KMUserItem item;
        if (!m_UserInventory.TryGetValue(targetUID, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;

        }
        Debug.Log("start tick : " + upgradeStartTick);
        Debug.Log("end tick : " + upgradeEndTick);

        item.UpgradeCompleteDate = upgradeEndTick; // 내 카트에 가상 주행 완료시간 적용. 가상 주행 중에는 버튼 누를 수 없도록 체크
    }

    /// <summary>
    /// Replaces the item's skill info and refreshes its entry in the skill-upgrade tracker; returns
    /// the item id, or 0 when the uid is unknown.
    /// </summary>
    public int RES_UpdateSkillUpgrade( long _targetUID, KMSkillInfo _skillInfo )
    {
        KMUserItem item;
        if (!m_UserInventory.TryGetValue(_targetUID, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return 0;
        }

        Debug.Log("end tick : " + _skillInfo.UpgradeCompleteDate);

        item.SkillInfo = _skillInfo; // 스킬의 가상 주행

        // 캐릭터가 스킬 업그레이드를 실행 중인 스킬에 대해서는 체크.
        AddVehicleSkillUpgradeCheck(item);

        return item.itemId;
    }

    /// <summary>
    /// Changes the item id in place on the inventory object, so every list and map holding that
    /// object sees the new id; vehicle items then go through UpgradeVehiclePartsItem.
    /// </summary>
    public void RES_UpgradeInventoryItem(long targetUID, int oldItemID, int newItemID)
    {
        KMUserItem item;
        if (!m_UserInventory.TryGetValue(targetUID, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;

        }

        item.itemId = newItemID;

        ItemType type = ZpItemUtil.GetItemType(newItemID);
        if (type == ItemType.VEHICLE)
        {
            UpgradeVehiclePartsItem(targetUID, newItemID, oldItemID);
        }
    }

    /// <summary>
    /// Applies a level-up from the server: new id, new level and a zero UpgradeCompleteDate on the
    /// inventory entry, then the level on the slot list entry with the same uid, then the saved map
    /// if the item is equipped.
    /// </summary>
    public void RES_UpgradeInventoryItemLv(long _targetItemUid, int _targetItemLevel, int _targetItemId)
    {
        
        KMUserItem item = new KMUserItem();

        if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_targetItemUid, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;
        }

        //유저 인벤토리 아이템 변경. 
        item.itemId = _targetItemId;
        // The cast to byte wraps levels above 255, so 256 becomes 0.
        item.upgradeLevel = (byte)_targetItemLevel;
        item.UpgradeCompleteDate = 0;

        m_UserInventory[_targetItemUid] = item;

        //보유 차량 인벤 갱신-----------------------------
        int _partsType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.itemId, KEY_ITEMDB.i_PartsType.ToString());
        // The slot comes from the item DB's parts-type code: 1 and 6 map to BODY, 2 to SPOILER, 3
        // to WHEEL, 4 to PAINT, 5 and 7 to DISNEY, and any other code keeps this BODY default.
        ZpInventory.VEHICLE_PARTS temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;

        switch (_partsType)
        {
            case 1:
            case 6:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;
                break;
            case 2:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.SPOILER;
                break;
            case 3:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.WHEEL;
                break;
            case 4:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.PAINT;
                break;
            case 5:
            case 7:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.DISNEY;
                break;
        }
        // ContainsKey guards the DISNEY slot, whose list exists only after a DISNEY item was
        // added; indexing a missing list would throw.
        if (VehiclePartsItemList.ContainsKey(temp_eVehicleParts))
        {
            foreach (KMUserItem _item in VehiclePartsItemList[temp_eVehicleParts])
            {
                if(item.itemUid == _item.itemUid)
                {
                    //몸,바퀴,스포 레벨이 변경되면 인벤토리에 같이 적용
                    _item.upgradeLevel = item.upgradeLevel;
                    break;
                }
            }
        }

        // An equipped item is written into the saved map under the computed slot; the shown map is
        // not touched here.
        if (item.isEquip)
        {
            m_OriginalVehicleValue[temp_eVehicleParts] = item;
        }
    }

    /// <summary>
    /// 포인트로 레벨업 했을 때 경험치 적용
    /// </summary>
    /// <param name="_targetItemUid"></param>
    /// <param name="_targetExp"></param>
    /// <param name="_targetItemId"></param>
    public void RES_UpgradeInventoryItemExpPoint(long _targetItemUid, int _targetExp, int _targetItemId)
    {

        // Same flow as RES_UpgradeInventoryItemLv, carrying ExpPoint instead of the level:
        // inventory entry, slot list entry with the same uid, then the saved map when equipped.
        KMUserItem item = new KMUserItem();

        if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_targetItemUid, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;
        }

        //유저 인벤토리 아이템 변경. 
        item.itemId = _targetItemId;
        item.ExpPoint = _targetExp;
        item.UpgradeCompleteDate = 0;

        m_UserInventory[_targetItemUid] = item;

        //보유 차량 인벤 갱신-----------------------------
        int _partsType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.itemId, KEY_ITEMDB.i_PartsType.ToString());
        // Parts-type code to slot, the same table as RES_UpgradeInventoryItemLv; an item whose
        // code is 6 lands in BODY and one whose code is 7 in DISNEY.
        ZpInventory.VEHICLE_PARTS temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;

        //<!---------------------- 차량 파츠 유형에 따른 업그레이드 분기
        switch (_partsType)
        {
            case 1:
            case 6:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;
                break;
            case 2:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.SPOILER;
                break;
            case 3:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.WHEEL;
                break;
            case 4:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.PAINT;
                break;
            case 5:
            case 7:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.DISNEY;
                break;
        }
        if (VehiclePartsItemList.ContainsKey(temp_eVehicleParts))
        {
            foreach (KMUserItem _item in VehiclePartsItemList[temp_eVehicleParts])
            {
                if (item.itemUid == _item.itemUid)
                {
                    //몸,바퀴,스포 레벨이 변경되면 인벤토리에 같이 적용
                    _item.ExpPoint = item.ExpPoint;
                    break;
                }
            }
        }

        if (item.isEquip)
        {
            m_OriginalVehicleValue[temp_eVehicleParts] = item;
        }
    }





    /// <summary>
    /// Marks the hidden skill open and sets its id, creating skill info at level 1 when there was
    /// none; a gacha result plays the gacha effect with the item's level, and any other result is
    /// broadcast as NET_OPEN_HIDDEN_SKILL_RESULT with the uid and the flag.
    /// </summary>
    public void RES_OpenHiddenSkill(long targetItemUid, int SkillID, bool is_gacha)
    {
        KMUserItem item;
        if (!m_UserInventory.TryGetValue(targetItemUid, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;
        }

        // 개조하고 히든 스킬 오픈 이펙트 노출
        item.isOpenSkill = true;

        if (item.SkillInfo != null)
            item.SkillInfo.SkillID = SkillID;
        else
            item.SkillInfo = new KMSkillInfo(SkillID, 1, 0);

        if (is_gacha)
        {
			ZpGlobals.GlobalGUI.GachaEffectAnimation(item.SkillInfo != null ? item.SkillInfo.SkillID : 0, (int)item.upgradeLevel, item.itemUid, eGachaType.SKILL_GACHA);
        }
        else
        {
            // 조합의 경우. 로비로 돌아가면서 아이템 정보가 다시 리프레시 되니까 패스하자.
            ZpEventListener.Broadcast(NETEVENT.NET_OPEN_HIDDEN_SKILL_RESULT.ToString(),
                new ZpParameter(new object[] { targetItemUid, is_gacha }));
        }


    }

    /// <summary>
    /// Class upgrade: new id, level and class on the inventory entry, level and class copied to the
    /// slot list entry with the same uid, and the saved map updated when equipped;
    /// UpgradeCompleteDate is left unchanged here.
    /// </summary>
    public void RES_UpgradeInventoryItemClass(long _targetItemUid, int _targetItemLevel, int _targetItemClass, int _targetItemId, int _remainRaRa)
    {
        KMUserItem item = new KMUserItem();

        if (!m_UserInventory.TryGetValue(_targetItemUid, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;
        }

        item.itemId = _targetItemId;
        item.upgradeLevel = (byte)_targetItemLevel;
        item.itemClass = (byte)_targetItemClass;

        m_UserInventory[_targetItemUid] = item;

        //보유 차량 인벤 갱신-----------------------------
        int _partsType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.itemId, KEY_ITEMDB.i_PartsType.ToString());
        ZpInventory.VEHICLE_PARTS temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;

        switch (_partsType)
        {
            case 1:
            case 6:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;
                break;
            case 2:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.SPOILER;
                break;
            case 3:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.WHEEL;
                break;
            case 4:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.PAINT;
                break;
            case 5:
            case 7:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.DISNEY;
                break;
        }
        if (VehiclePartsItemList.ContainsKey(temp_eVehicleParts))
        {
            foreach (KMUserItem _item in VehiclePartsItemList[temp_eVehicleParts])
            {
                if (item.itemUid == _item.itemUid)
                {
                    //몸,바퀴,스포 레벨이 변경되면 인벤토리에 같이 적용
                    _item.upgradeLevel = item.upgradeLevel;
                    _item.itemClass = item.itemClass; //body/wheel/ 등의 파츠에서 itemclass가 바뀌면 업데이트되도록 업데이트
                    break;
                }
            }
        }

        if (item.isEquip)
        {
            m_OriginalVehicleValue[temp_eVehicleParts] = item;
        }
    }


    /// <summary>
    /// Avatar counterpart of the part upgrades: the class comes from the new item id, the matching
    /// class list entry takes the level, and an equipped item becomes the saved costume for that
    /// class.
    /// </summary>
    public void RES_UpgradeCharacter(long _targetItemUid, int _targetItemLevel, int _targetItemId, int _remainRaRa)
    {
        KMUserItem item = new KMUserItem();

        if (!m_UserInventory.TryGetValue(_targetItemUid, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;
        }

        item.itemId = _targetItemId;
        item.upgradeLevel = (byte)_targetItemLevel;

        //유저 인벤토리 아이템 변경. 
        m_UserInventory[_targetItemUid] = item;

        //보유 캐릭터 인벤 갱신-----------------------------
        BMAvatarClass temp_eCharacter = ZpItemUtil.GetAvatarType(_targetItemId);
        if (m_AvatarItemList.ContainsKey(temp_eCharacter))
        {
            foreach (KMUserItem _item in m_AvatarItemList[temp_eCharacter])
            {
                if (item.itemUid == _item.itemUid)
                {
                    _item.upgradeLevel = item.upgradeLevel;
                    break;
                }
            }
        }

        if (item.isEquip)
        {
            m_OriginalAvatarValue[temp_eCharacter] = item;
        }
    }

    /// <summary>
    /// 파츠 아이템에 대한 레벨 / 경험치 업데이트 처리
    /// </summary>
    /// <param name="_targetItemUid"></param>
    /// <param name="_upgradePartsItem"></param>
    public void RES_UpgradePartsItem(long _targetItemUid, KMUserItem _upgradePartsItem)
    {
        // Swaps in a whole new KMUserItem for the uid: the inventory map, the slot list (through
        // ChangeVehiclePartsItem) and, when the old object was equipped, the saved map all get the
        // new object.
        KMUserItem item = new KMUserItem();

        if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_targetItemUid, out item))
        {
            ZpLog.Error(ZpLog.E_Category.None, "User Inventory Item error -  Not found targetUID");
            return;
        }

        //유저 인벤토리 아이템 변경. 
        m_UserInventory[_targetItemUid] = _upgradePartsItem;

        //보유 차량 인벤 갱신-----------------------------
        int _partsType = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_upgradePartsItem.itemId, KEY_ITEMDB.i_PartsType.ToString());
        // Only codes 1, 6, 2 and 3 are mapped here; any other code leaves the slot at BODY.
        ZpInventory.VEHICLE_PARTS temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;

        //<!---------------------- 차량 파츠 유형에 따른 업그레이드 분기
        switch (_partsType)
        {
            case 1:
            case 6:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.BODY;
                break;
            case 2:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.SPOILER;
                break;
            case 3:
                temp_eVehicleParts = ZpInventory.VEHICLE_PARTS.WHEEL;
                break;
        }

        if (VehiclePartsItemList.ContainsKey(temp_eVehicleParts))
        {
            foreach (KMUserItem _item in VehiclePartsItemList[temp_eVehicleParts])
            {
                if (item.itemUid == _item.itemUid)
                {
                    //item 에 대한 낡은 값을 삭제하고. 최신 데이터를 추가. 
                    ChangeVehiclePartsItem(temp_eVehicleParts, _upgradePartsItem);
                    break;
                }
            }
        }

        // isEquip is read from the old object fetched before the swap, not from the new one.
        if (item.isEquip)
        {
            m_OriginalVehicleValue[temp_eVehicleParts] = _upgradePartsItem;
        }
    }

    #endregion
    #endregion

    #region Packet

    /// <summary>
    /// Asks the server for the full inventory; nothing here changes local state.
    /// </summary>
    public void REQ_UserInventory()
	{
        ZpGlobals.Network.SendTCP_REQ_UserInventory();
    }

    #endregion

    #endregion

    #region Original/current

    /// <summary>
    /// Reverts previews: the shown avatar class and costumes become the saved ones, and the saved
    /// vehicle map is topped up with default parts for empty slots before being copied into the
    /// shown map, so both hold the same objects afterwards.
    /// </summary>
    public void UpdateCurrentItemValueByOriginalItemValue(UpdateType type = UpdateType.ALL)
    {
        // 미리 보기만 하고 다시 들어왔을 경우 원본 데이터 다시 적용
        if (type == UpdateType.ALL || type == UpdateType.AVATAR)
        {
            setCurrentAvatarType = getSelectOriginalAvatarType;
            
            m_CurrentAvatarValue.Clear();
            foreach (KeyValuePair<BMAvatarClass, KMUserItem> items in m_OriginalAvatarValue)
            {
                m_CurrentAvatarValue[items.Key] = items.Value;
            }
        }

        if (type == UpdateType.ALL || type == UpdateType.VEHICLE)
        {
            CheckingEmptyParts(ref m_OriginalVehicleValue);

            m_CurrentVehicleValue.Clear();
            foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in m_OriginalVehicleValue)
            {
                m_CurrentVehicleValue[items.Key] = items.Value;
            }
        }
    }

    /// <summary>
    /// Commits previews: the shown avatar class and costumes become saved; for vehicles, empty
    /// shown slots get defaults, then each shown part is copied to the saved map unless the
    /// player's level is below the part's ReqLv, in which case the owned default for that slot is
    /// saved instead.
    /// </summary>
    public void UpdateOriginalItemValueByCurrentItemValue(UpdateType type = UpdateType.ALL)
    {
        // 저장을 클릭했으면 그대로 다시 원본 데이터에 적용
        if (type == UpdateType.ALL || type == UpdateType.AVATAR)
        {
            setSelectOriginalAvatarType = getCurrentAvatarType;

            m_OriginalAvatarValue.Clear();
            foreach (KeyValuePair<BMAvatarClass, KMUserItem> items in m_CurrentAvatarValue)
            {
                m_OriginalAvatarValue[items.Key] = items.Value;
            }
        }

        if (type == UpdateType.ALL || type == UpdateType.VEHICLE)
        {
            CheckingEmptyParts(ref m_CurrentVehicleValue);

            m_OriginalVehicleValue.Clear();
            foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in m_CurrentVehicleValue)
            {
                m_OriginalVehicleValue[items.Key] = items.Value;

                // Example: a part with ReqLv 20 and a player at level 15 is not saved; the slot
                // takes DefaultVehicleItem's entry, or an error is logged when the player owns no
                // default for it.
                int vehicleLevelDB = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(items.Value.itemId, KEY_ITEMDB.i_ReqLv.ToString());
                if (ZpGlobals.PlayerM.Level >= vehicleLevelDB)
                {
                    m_OriginalVehicleValue[items.Key] = items.Value;
                }
                else
                {
                    KMUserItem tmpVehicleItem;
                    if (GetDefaultVehicleParts(items.Key, out tmpVehicleItem))
                        m_OriginalVehicleValue[items.Key] = tmpVehicleItem;
                    else
                        Debug.LogError("Vehicle item is empty");
                }
            }

            // 페인트는 몸체에 붙여가지고 나오도록 처리. 
            if (m_OriginalVehicleValue.ContainsKey(ZpInventory.VEHICLE_PARTS.PAINT) &&
                m_OriginalVehicleValue.ContainsKey(ZpInventory.VEHICLE_PARTS.BODY))
            {
                // Paint follows the saved body: its id becomes GetPaintPartsItemID of the body's
                // uid, which is 0 if that uid is no longer owned; when the paint object was copied
                // from the shown map, the change shows there too.
                m_OriginalVehicleValue[ZpInventory.VEHICLE_PARTS.PAINT].itemId = GetPaintPartsItemID(m_OriginalVehicleValue[ZpInventory.VEHICLE_PARTS.BODY].itemUid);
            }
        }
    }

    /// <summary>
    /// Fills each of BODY, SPOILER, WHEEL and PAINT that is missing with the owned default part and
    /// marks it equipped; DISNEY is never filled, and a missing default only logs an error.
    /// </summary>
    public void CheckingEmptyParts( ref Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> _dicVehicleItem )
    {
        if (_dicVehicleItem == null)
        {
            return;
        }

        // Vehicle
        for (ZpInventory.VEHICLE_PARTS vehicleParts = ZpInventory.VEHICLE_PARTS.BODY; vehicleParts < VEHICLE_PARTS.END; vehicleParts = ++vehicleParts + 2)
        {
            if (!_dicVehicleItem.ContainsKey(vehicleParts))
            {
                KMUserItem tmpVehicleItem;
                if (GetDefaultVehicleParts(vehicleParts, out tmpVehicleItem))
                {
                    tmpVehicleItem.isEquip = true;
                    _dicVehicleItem.Add(vehicleParts, tmpVehicleItem);
                }
                else
                    Debug.LogError("Vehicle item is empty");

            }
        }
    }

    /// <summary>
    /// Replaces the inventory object for a known uid; the lists and equip maps keep the old object.
    /// </summary>
    public void ChangeUserItem( KMUserItem item )
    {
        if (m_UserInventory.ContainsKey(item.itemUid))
        {
            m_UserInventory[item.itemUid] = item;
        }
    }

    /// <summary>
    /// Resets to an empty inventory: the four equip maps are cleared and both avatar types go back
    /// to TOTO before RES_UserInventory with an empty array clears the rest and commits the empty
    /// shown state.
    /// </summary>
    public void UserInventory_Clear()
    {
        m_OriginalAvatarValue.Clear(); 
        m_CurrentAvatarValue.Clear();
        m_OriginalVehicleValue.Clear();
        m_CurrentVehicleValue.Clear();

        setCurrentAvatarType = BMAvatarClass.TOTO;
        setSelectOriginalAvatarType = BMAvatarClass.TOTO;

        RES_UserInventory(new KMUserItem[] { });
    }
    #endregion

    #region class check
    /// <summary>
    /// True if the shown avatar class, any shown costume or any shown vehicle part differs from the
    /// saved state, checked in that order and stopping at the first hit.
    /// </summary>
    public bool IsChangeEquip()
    {
        return (IsChangeEquipAvatar() || IsChangeEquipCostume() || IsChangeEquipVehicle());
    }

    /// <summary>
    /// Scans the shown vehicle map and stops at the first part whose uid differs from the saved one
    /// in its slot.
    /// </summary>
    bool IsChangeEquipVehicle()
    {
        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in Instance.getCurrentVehicleValue)
        {
            // 변한 무언가를 찾았다면
            if (IsChangeVehicleParts(items.Value))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsChangeVehicleParts(KMUserItem _partsItem)
    {
        return IsChangeVehicleParts(_partsItem.itemId, _partsItem.itemUid);
    }

    /// <summary>
    /// Resolves the slot from the item id with ZpItemUtil.GetPartsType.
    /// </summary>
    public bool IsChangeVehicleParts(int _nItemID, long _itemUID)
    {
        return IsChangeVehicleParts(ZpItemUtil.GetPartsType(_nItemID), _itemUID);
    }

    /// <summary>
    /// A slot with no saved part never counts as changed, even if the shown map has one.
    /// </summary>
    public bool IsChangeVehicleParts(ZpInventory.VEHICLE_PARTS _ePartsType, long _itemUID)
    {
        KMUserItem originalVehicleUserItem;
        if (GetOriginalVehiclePartsValue(_ePartsType, out originalVehicleUserItem) &&
            originalVehicleUserItem.itemUid != _itemUID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares by uid per avatar class; classes with no saved costume are not counted.
    /// </summary>
    public bool IsChangeEquipCostume()
    {
        foreach (KeyValuePair<BMAvatarClass, KMUserItem> items in Instance.getCurrentAvatarValue)
        {
            KMUserItem originalUserItem;

            // 변한 무언가를 찾았다면
            if (Instance.getOriginalAvatarValue.TryGetValue(items.Key, out originalUserItem) &&
                items.Value.itemUid != originalUserItem.itemUid)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsChangeEquipAvatar()
    {
        if (Instance.getCurrentAvatarType != Instance.getSelectOriginalAvatarType)
            return true;
        
        return false;
    }

    /// <summary>
    /// Sends at most one change request per call, picked by priority: a changed avatar class or a
    /// changed costume sends the shown avatar's uid, otherwise the first shown vehicle part whose
    /// uid differs from the saved one is sent; returns whether a request went out.
    /// </summary>
    public bool REQ_ChangeEquipItems()
    {
        // LobbyCharacter, VersusCharacter, LobbyVehicle, MyRoomCharacter, MyRoomVehicle

        // Reports a request sent, whose reply the callers wait for: offline none is sent.
        if (!ZpGlobals.UsingNetwork)
            return false;

        if (IsChangeEquipAvatar())
        {
            SendPacketChangeEquipItem(GetCurrentAvatarUID());
            return true;
        }

        if (IsChangeEquipCostume())
        {
            SendPacketChangeEquipItem(GetCurrentAvatarUID());
            return true;
        }

        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in Instance.getCurrentVehicleValue)
        {
            KMUserItem originalUserItem;

            // 변한 무언가를 찾았다면
            if (Instance.GetOriginalVehiclePartsValue(items.Key, out originalUserItem) &&
                items.Value.itemUid != originalUserItem.itemUid)
            {
                SendPacketChangeEquipItem(items.Value.itemUid);
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Sends nothing offline; the character index is narrowed to a byte for the packet, so values
    /// above 255 wrap.
    /// </summary>
    public void SendPacketChangeEquipItems(int _nSelectCharacter, long _equipCostumeUID, long[] _arrayItemUID)
    {
        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_REQ_ChangeEquipItemList((byte)_nSelectCharacter, _equipCostumeUID, _arrayItemUID);
        }
    }

    /// <summary>
    /// Sends nothing when ZpGlobals.UsingNetwork is false, and the caller is not told.
    /// </summary>
    public void SendPacketChangeEquipItem(long _equipItemUID)
    {
        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_RqChangeEquipItem(_equipItemUID);
        }
    }

    public void SendPacketSellItems(long[] _arrayItemUID)
    {
        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.Network.SendTCP_RqSellItems(_arrayItemUID);
        }
    }

    /// <summary>
    /// Wraps one uid in an array so single sales go through the list request.
    /// </summary>
    public void SendPacketSellItem(long _itemUID)
    {
        SendPacketSellItems(new long[] { _itemUID });
    }
    #endregion class check

    #region 아이템 총 수량 체크

    /// <summary>
    ///  -추가할 파츠의 수(구매할 파츠의 수)를 인자로 보내서 파츠 MAX를 초과하는지 체크 (nAddPartCount)
    ///  -보관함 보유 파츠수 + (구매할 파츠 수)가  (총파츠 MAX수량)보다 큰것을 체크
    /// </summary>
    /// <param name="_nAddPartCount">인벤파츠를 보내서 추가수량이 파츠보관함에 추가되면 안되면 0, 추가하고자 하는 수량(보낼아이템수 or 구매할 파츠수)이면 추가파츠수</param>
    /// <returns>MAX체크했을 때, 둘이상이면 MAX를 초과함</returns>
    public bool CheckInventoryItemMAX(int _nAddPartCount, out int _nTotalCount)
    {
        // Total = owned vehicle items + owned avatar items + _nAddPartCount, compared with the
        // Item_Inventory_MAX constant: with nothing to add the test is >=, with parts to add it is
        // >. With a limit of 100: 100 owned and 0 to add gives true; 99 owned and 1 to add gives
        // 100 > 100, false; 99 and 2 gives true. If the constant is missing, the limit stays 0.
        bool bValue = false;

        //추가불가의 파츠
        int nTotalVehicleMyRoom = GetCount_VehicleItemInventory_MyRoom(); 
                                                                        //보유중인 차량아이템 
        int nTotalAvatarMyRoom = ZpInventory.Instance.GetCount_AvatarItemInventory_MyRoom();    //보유중인 캐릭터(아바타)아이템     
        
        _nTotalCount = nTotalVehicleMyRoom + nTotalAvatarMyRoom + _nAddPartCount;

        long nValue = 0;
        ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out nValue);  //서버에 등록된 아이템 총수량

        if (_nAddPartCount == 0)//구매가능수량 가능수량 체크
        {
            if (_nTotalCount >= nValue)
                bValue = true;
        }
        else//구매가능수량 체크
        {
            if (_nTotalCount > nValue)
                bValue = true;
        }      

        return bValue;

    }
    #endregion
    #region Avatar/Costume Public Function : Common
    /// <summary>
    /// Player가 보유한 특정 아바타 아이템인지 체크
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ItemID"></param>
    /// <returns></returns>
    public bool IsContainsAvatarItem(BMAvatarClass type, int ItemID)
    {
        // True when the class list holds an item with this id; an unknown class gives false.
        List<KMUserItem> itemList;
        if (m_AvatarItemList.TryGetValue(type, out itemList))
        {
            foreach (KMUserItem item in itemList)
            {
                if (item.itemId == ItemID)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Player가 착용한 아이텐지 체크
    /// </summary>
    public BMAvatarClass getSelectOriginalAvatarType
    { get { return m_SelectOriginalAvatarType; } }

    /// <summary>
    ///  Player가 착용한 아이템 셋팅
    /// </summary>
    public BMAvatarClass setSelectOriginalAvatarType
    {
        set
        {
            m_SelectOriginalAvatarType = value;
        }
    }


    /// <summary>
    /// Player Character Class Type 에 따른 착용 아이템 목록
    /// </summary>
    public Dictionary<BMAvatarClass, KMUserItem> getOriginalAvatarValue
    {
        // Returns the live map, so callers that change it change the saved state.
        get { return m_OriginalAvatarValue; }
    }

    /// <summary>
    /// 자신이 원래 착용한  Character Class Type 에 따른 착용 아이템 셋팅
    /// </summary>    
    public void SetOriginalAvatarValue(BMAvatarClass type, KMUserItem item)
    {
        // Adds or replaces the class entry without touching isEquip or the selected class.
        m_OriginalAvatarValue[type] = item;
    }

    /// <summary>
    /// 자신이 원래 착용한 캐릭터 타입에 따른 아이템 정보 요청
    /// </summary>  
    public bool GetOriginalAvatarValue(BMAvatarClass type, out KMUserItem item)
    {
        return m_OriginalAvatarValue.TryGetValue(type, out item);
    }

    /// <summary>
    /// 자신이 원래 착용한 Class의 정보가 있는지 체크
    /// </summary>
    public bool IsContainOriginalAvatarType(BMAvatarClass type)
    {
        return m_OriginalAvatarValue.ContainsKey(type);
    }

    /// <summary>
    /// Saved costume id of the selected class, or defaultTotoFace when that class has no saved
    /// costume.
    /// </summary>
    public int GetOriginalAvatarID()
    {
        if (IsContainOriginalAvatarType(m_SelectOriginalAvatarType))
        {
            return m_OriginalAvatarValue[m_SelectOriginalAvatarType].itemId;
        }
        return defaultTotoFace;
    }

    /// <summary>
    /// Saved costume uid of the selected class, or 0 when there is none.
    /// </summary>
    public long GetOriginalAvatarUID()
    {
        if(IsContainOriginalAvatarType(m_SelectOriginalAvatarType))
        {
            return m_OriginalAvatarValue[m_SelectOriginalAvatarType].itemUid;
        }
        return 0;
    }

    /// <summary>
    /// Like GetOriginalAvatarID but falls back to the class's default costume id; GetDefaultCostume
    /// throws for a class missing from DefaultCostume.
    /// </summary>
    public int GetOriginalAvatarCostumeID()
    {
        if (IsContainOriginalAvatarType(m_SelectOriginalAvatarType))
        {
            return m_OriginalAvatarValue[m_SelectOriginalAvatarType].itemId;
        }
        return GetDefaultCostume(m_SelectOriginalAvatarType);
    }

    /// <summary>
    /// 자신이 원래 착용한 Character Class Type 에 따른 착용 아이템 삭제
    /// </summary>    
    public void RemoveOriginalAvatar(BMAvatarClass type)
    {
        if (IsContainOriginalAvatarType(type))
        {
            m_OriginalAvatarValue.Remove(type);
        }
    }

    /// <summary>
    /// 자신이 원래 착용한 아이텐지 체크
    /// </summary>
    public bool IsContainOriginalAvatar(long itemUid)
    {
        // Matches by uid across every class, not only the selected one.
        foreach (KeyValuePair<BMAvatarClass, KMUserItem> pair in m_OriginalAvatarValue)
        {
            if(pair.Value.itemUid == itemUid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Player Character Class Type 에 따른 착용 아이템 목록
    /// </summary>
    public Dictionary<BMAvatarClass, KMUserItem> getCurrentAvatarValue
    {
        // Live map of shown costumes, read through this by GetCurrentEquipItemList and
        // IsChangeEquipCostume.
        get { return m_CurrentAvatarValue; }
    }

    /// <summary>
    /// 현재 사용 중인 Character Class
    /// </summary>
    public BMAvatarClass getCurrentAvatarType
    {
        get { return m_CurrentAvatarType; }
    }

    public BMAvatarClass setCurrentAvatarType
    {
        set { m_CurrentAvatarType = value; }
    }

    /// <summary>
    /// 현재 착용중인 Character Class Type 에 따른 착용 아이템 셋팅
    /// </summary>
    public void SetCurrentAvatarValue(BMAvatarClass type, KMUserItem item)
    {
        // Adds or replaces the shown costume without the level gate EquipCurrentAvatar applies.
        m_CurrentAvatarValue[type] = item;
    }

    /// <summary>
    /// 현재 정의된 캐릭터 타입에 따른 아이템 정보 요청
    /// </summary>
    public bool GetCurrentAvatarValue(BMAvatarClass type, out KMUserItem item)
    {
        return m_CurrentAvatarValue.TryGetValue(type, out item);
    }

    /// <summary>
    /// 현재 착용중인 Avatar Class의 정보가 있는지 체크
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsContainCurrentAvatarType(BMAvatarClass type)
    {
        return m_CurrentAvatarValue.ContainsKey(type);
    }

    /// <summary>
    /// Shown costume id for the shown class, or defaultTotoFace when there is none.
    /// </summary>
    public int GetCurrentAvatarID()
    {
        if (IsContainCurrentAvatarType(m_CurrentAvatarType))
        {
            return m_CurrentAvatarValue[m_CurrentAvatarType].itemId;
        }
        return defaultTotoFace;
    }

    /// <summary>
    /// 0 when the shown class has no costume; REQ_ChangeEquipItems sends that value as it is.
    /// </summary>
    public long GetCurrentAvatarUID()
    {
        if(IsContainCurrentAvatarType(m_CurrentAvatarType))
        {
            return m_CurrentAvatarValue[m_CurrentAvatarType].itemUid;
        }

        return 0;
    }

    /// <summary>
    /// 현재 착용중인 Character Class Type 에 따른 착용 아이템 삭제
    /// </summary>
    public void RemoveCurrentAvatar(BMAvatarClass type)
    {
        if (IsContainCurrentAvatarType(type))
        {
            m_CurrentAvatarValue.Remove(type);
        }
    }

    /// <summary>
    /// 현재 착용중인 아이텐지 체크
    /// </summary>
    public bool IsContainCurrentAvatar(long itemUid)
    {
        // Matches by uid across every class in the shown map.
        foreach (KeyValuePair<BMAvatarClass, KMUserItem> pair in m_CurrentAvatarValue)
        {
            if (pair.Value.itemUid == itemUid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unknown uids are ignored.
    /// </summary>
    public void ChangeCurrentAvatar ( long itemUid )
    {        
        KMUserItem item;
        if (TryGetValueUserInvetory(itemUid, out item))
        {
            ChangeCurrentAvatar(item);
        }
    }

    /// <summary>
    /// Applies only to avatar items whose ReqLv is within the player's level; the entry of the old
    /// shown class is removed first, so switching class leaves no shown costume for the previous
    /// class, and the shown class follows the item.
    /// </summary>
    public void ChangeCurrentAvatar(KMUserItem item)
    {
        if (ZpItemUtil.IsAvatar(item.itemId) && (int)ZpItemDB.Instance.GetItemDB(item.itemId, KEY_ITEMDB.i_ReqLv.ToString()) <= ZpGlobals.PlayerM.Level)
        {
            RemoveCurrentAvatar(m_CurrentAvatarType);

            BMAvatarClass type = ZpItemUtil.GetAvatarType(item.itemId);
            m_CurrentAvatarType = type;
            SetCurrentAvatarValue(type, item);
        }
    }

    /// <summary>
    /// Sets the saved and shown class together, so IsChangeEquipAvatar reports no change
    /// afterwards.
    /// </summary>
    public void SetAvatarType( BMAvatarClass avatarType )
    {
        m_SelectOriginalAvatarType = avatarType;
        m_CurrentAvatarType = avatarType;
    }

    /// <summary>
    /// Files the item under the class derived from its item id, creating the list if that class had
    /// none.
    /// </summary>
    void AddAvatarItem(KMUserItem userItem)
    {
        BMAvatarClass type = ZpItemUtil.GetAvatarType(userItem.itemId);
        if (!m_AvatarItemList.ContainsKey(type))
        {
            m_AvatarItemList.Add(type, new List<KMUserItem>());
        }
        m_AvatarItemList[type].Add(userItem);
    }

    /// <summary>
    /// Level-gated: an item whose ReqLv is above the player's level leaves the shown state
    /// unchanged; otherwise it becomes the shown costume of its class and that class becomes the
    /// shown class. isEquip is not set here.
    /// </summary>
    public void EquipCurrentAvatar(KMUserItem item)
    {
        //현재 장착 인벤 갱신-----------------------------
        if ((int)ZpItemDB.Instance.GetItemDB(item.itemId, KEY_ITEMDB.i_ReqLv.ToString()) <= ZpGlobals.PlayerM.Level)
        {
            BMAvatarClass type = ZpItemUtil.GetAvatarType(item.itemId);
            if (!IsContainCurrentAvatarType(type))
            {
                m_CurrentAvatarValue.Add(type, new KMUserItem());
            }
            getCurrentAvatarValue[type] = item;
            m_CurrentAvatarType = type;

        }
    }

    /// <summary>
    /// Not level-gated: the previous saved costume of the class is unflagged, the new one is
    /// flagged and stored, and its class becomes the selected class; the placeholder added for a
    /// new class is replaced right after.
    /// </summary>
    public void EquipOriginalAvatar(KMUserItem item)
    {
        //제작 장착 인벤 갱신-----------------------------
        BMAvatarClass type = ZpItemUtil.GetAvatarType(item.itemId);
        if (!IsContainOriginalAvatarType(type))
        {
            m_OriginalAvatarValue.Add(type, new KMUserItem());
        }
        else
        {
            m_OriginalAvatarValue[type].isEquip = false;
        }

        item.isEquip = true;
        m_OriginalAvatarValue[type] = item;
        m_SelectOriginalAvatarType = type;
    }
    #endregion

    #region Avatar/Costume Public Function : Respectively

    /// <summary>
    /// GetCurrentAvatarVehicleType returns Vehicle in every call, so this is false.
    /// </summary>
    public bool IsCurrentAvatarIsBikeType()
    {
        return (GetCurrentAvatarVehicleType() == E_VehicleType.Bike);
    }

    /// <summary>
    /// Finds an owned item of the given class by item id; _AItem is null and the result false when
    /// the class or the id is missing.
    /// </summary>
    public bool GetMyAvatarInfo(BMAvatarClass avatarType, int ItemID, out KMUserItem _AItem)
    {
        _AItem = null;

        List<KMUserItem> itemList;
        if (m_AvatarItemList.TryGetValue(avatarType, out itemList))
        {
            _AItem = itemList.Find(p => (p.itemId == ItemID));
        }

        return (_AItem != null);
    }

    /// <summary>
    /// For DISNEY the id comes from the shown DISNEY costume, or 0 without one; for other classes
    /// it is the fixed face id from GetDefaultFaceId, which is 0 for any class that method does not
    /// list.
    /// </summary>
    public int GetCurrentAvatarItemID()
    {
        int avatarId = 0;
        if (m_CurrentAvatarType == BMAvatarClass.DISNEY)
        {
            KMUserItem _avatarItem;
            if (getCurrentAvatarValue.TryGetValue(BMAvatarClass.DISNEY, out _avatarItem))
            {
                avatarId = _avatarItem.itemId;
            }
        }
        else
        {
            avatarId = GetDefaultFaceId(m_CurrentAvatarType);
        }

        return avatarId;
    }

    /// <summary>
    /// Returns the live list for the class, so edits by callers change the inventory; an unknown
    /// class gets a new empty list that is not stored.
    /// </summary>
    public List<KMUserItem> GetAvatarItemInventory_MyRoom(BMAvatarClass avatarType)
    {
        List<KMUserItem> list = null;
        if (m_AvatarItemList.TryGetValue(avatarType, out list))
        {
            return list;
        }

        list = new List<KMUserItem>();

        return list;
    }

    //보유중인 아바타 파츠수 read
    public int GetCount_AvatarItemInventory_MyRoom()
    {
        // Counts every owned costume across all classes; CheckInventoryItemMAX adds this to the
        // vehicle count.
        int ntemp = 0;

        foreach (BMAvatarClass avatarClass in m_AvatarItemList.Keys)
        {
            List<KMUserItem> list = m_AvatarItemList[avatarClass];
            ntemp += list.Count;
        }

        return ntemp;
    }

    /// <summary>
    /// Shown costume id of the class if any, otherwise its default costume; GetDefaultCostume runs
    /// first and throws for a class missing from DefaultCostume even when a shown costume exists.
    /// </summary>
    public int GetCostumeIdByAvatarClass(BMAvatarClass avatarClass)
    {
        int costumeId = GetDefaultCostume(avatarClass);

        KMUserItem costume;
        if (m_CurrentAvatarValue.TryGetValue(avatarClass, out costume))
        {
            costumeId = costume.itemId;
        }

        return costumeId;
    }

    /// <summary>
    /// Face ids only for RIO, VANILLA and TOTO; any other class, DISNEY included, returns the wear
    /// argument, 0 by default.
    /// </summary>
    public int GetDefaultFaceId(BMAvatarClass avatarType, int wear = 0)
    {
        switch (avatarType)
        {
            case BMAvatarClass.RIO:
                {
                    return defaultRioFace;
                }

            case BMAvatarClass.VANILLA:
                {
                    return defaultVanillaFace;
                }

            case BMAvatarClass.TOTO:
                {
                    return defaultTotoFace;
                }
        }

        return wear;
    }

    public int GetDefaultCostume(BMAvatarClass avatarType)
    {
        return DefaultCostume[avatarType];
    }

    /// <summary>
    /// The class is derived from the item id; throws if that class has no default costume entry.
    /// </summary>
    public bool IsDefaultAvatar(int _nItemID)
    {
        return _nItemID == DefaultCostume[ZpItemUtil.GetAvatarType(_nItemID)];
    }

    /// <summary>
    /// The store list comes straight from the CSV shop data and does not depend on owned items.
    /// </summary>
    public List<tagShopItemInfo> GetAvatarItemInventory_Store(BMAvatarClass avatarType)
    {
        return ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetAvatarItemList(avatarType);
    }

    #endregion

    #region Bike Private Func

    /// <summary>
    /// Starts at Vehicle and returns it unchanged.
    /// </summary>
    E_VehicleType GetCurrentAvatarVehicleType()
    {
        E_VehicleType type = E_VehicleType.Vehicle;

        return type;
    }
    #endregion

    #region 
    /// <summary>
    /// Replaces the property array on the inventory object, and also on the shown and saved costume
    /// of the respective classes when they carry the same uid; unknown uids are ignored.
    /// </summary>
    public void ChangeCharacterSkillExp(
        long itemUID, 
        KMPropertyInfo[] propertyList)
    {
        if (m_UserInventory.ContainsKey(itemUID))
        {
            m_UserInventory[itemUID].PropertyInfoArray = propertyList;

            KMUserItem ItemData;
            if( GetCurrentAvatarValue(getCurrentAvatarType, out ItemData) && ItemData.itemUid == itemUID )
            {
                ItemData.PropertyInfoArray = propertyList;
            }

            if( GetOriginalAvatarValue(getSelectOriginalAvatarType, out ItemData) && ItemData.itemUid == itemUID )
            {
                ItemData.PropertyInfoArray = propertyList;
            }
        }
    }


    /// <summary>
    /// Indexes each list directly, relying on the constructor having created one for every class
    /// from RIO to DISNEY.
    /// </summary>
    void ClearAvatarItem()
    {
        for (BMAvatarClass avatarClass = BMAvatarClass.RIO; avatarClass <= BMAvatarClass.DISNEY; ++avatarClass)
        {
            m_AvatarItemList[avatarClass].Clear();
        }
    }

    /// <summary>
    /// Empties the four product maps; vehicle and avatar items are untouched.
    /// </summary>
    public void ResetProductInventory()
    {
        if (RecipeItemList != null)
            RecipeItemList.Clear();
        if (IngredientItemList != null)
            IngredientItemList.Clear();
        if (PuzzleItmeList != null)
            PuzzleItmeList.Clear();
        if (EvolutionKitsList != null)
            EvolutionKitsList.Clear();
    }

    /// <summary>
    /// Only ELEMENT and RECIPE have maps here; every other value returns null.
    /// </summary>
    Dictionary<long, KMProductItem> GetProductList(KMProductItemType _eProductType)
    {
        switch (_eProductType)
        {
            case KMProductItemType.ELEMENT: return IngredientItemList;
            case KMProductItemType.RECIPE: return RecipeItemList;
            default: return null;
        }
    }

    /// <summary>
    /// NONE returns null, which makes callers skip the item.
    /// </summary>
    Dictionary<long, KMProductItem> GetProductList(ProductType _eProductType)
    {
        switch (_eProductType)
        {
            case ProductType.INGREDIENT: return IngredientItemList;
            case ProductType.RECIPE: return RecipeItemList;
            case ProductType.PUZZLE: return PuzzleItmeList;
            case ProductType.EVOLUTION_KITS: return EvolutionKitsList;
            default: return null;
        }
    }

    /// <summary>
    /// Classifies by item id in the order element, recipe, puzzle, evolution kit; each ': 0' yields
    /// NONE, so the next test runs, and unclassified items are dropped. A known uid with quantity 0
    /// is removed, otherwise its entry is replaced by the passed object; a new uid gets a new
    /// KMProductItem built from it, even when its quantity is 0.
    /// </summary>
    public void ChangeProductItem(KMProductItem item_info)
    {
        if (item_info == null)
            return;


        ProductType productType = ProductType.NONE;

        productType = ((ZpItemUtil.IsElement(item_info.ItemID) == true) ? ProductType.INGREDIENT : 0);
        if (productType == ProductType.NONE)
            productType = ((ZpItemUtil.IsRecipe(item_info.ItemID) == true) ? ProductType.RECIPE : 0);
        if (productType == ProductType.NONE)
            productType = ((ZpItemUtil.IsPuzzle(item_info.ItemID) == true) ? ProductType.PUZZLE : 0);
        if (productType == ProductType.NONE)
            productType = ((ZpItemUtil.IsEvolutionKits(item_info.ItemID) == true) ? ProductType.EVOLUTION_KITS : 0);

        Dictionary<long, KMProductItem> itemList = GetProductList(productType);
        if (itemList != null)
        {
            if (itemList.ContainsKey(item_info.ItemUID))
            {
                // 이미 있는 경우에는 값을 변경
                if (item_info.Quantity == 0)
                {
                    itemList.Remove(item_info.ItemUID);
                }
                else
                {
                    itemList[item_info.ItemUID] = item_info;
                }

            }
            else
            {
                // 없다면 추가
                itemList.Add(item_info.ItemUID, new KMProductItem(item_info));
            }
        }
    }

    /// <summary>
    /// A null array is ignored; entries apply in order.
    /// </summary>
    public void UpdateProductItem(KMChangeComposeItemInfo[] _arrayItemInfo)
    {
        if (_arrayItemInfo != null)
        {
            for (int index = 0; index < _arrayItemInfo.Length; index++)
            {
                UpdateProductItem(_arrayItemInfo[index]);
            }
        }
    }

    /// <summary>
    /// The category is found from the uid, not the item id, so an unknown uid yields NONE, no item
    /// and no change; the quantity is overwritten, and a result of 0 removes the entry.
    /// </summary>
    public void UpdateProductItem(KMChangeComposeItemInfo _itemInfo)
    {
        ProductType productType = GetProductType(_itemInfo.ItemUID);
        KMProductItem item = GetProductItemInfo(productType, _itemInfo.ItemUID);
        if (item != null)
        {
            item.Quantity = _itemInfo.Quantity;
            // 0개가 되었다면
            Dictionary<long, KMProductItem> productlist = GetProductList(productType);
            if (productlist != null && item.Quantity == 0)
            {
                productlist.Remove(item.ItemUID);
            }
        }
    }

    /// <summary>
    /// Same as the compose variant, taking ApplyQty as the new quantity.
    /// </summary>
    public void UpdateProductItem(KMModifyItemInfo _modifyItemInfo)
    {
        ProductType productType = GetProductType(_modifyItemInfo.uidItem);
        KMProductItem item = GetProductItemInfo(productType, _modifyItemInfo.uidItem);
        if( item != null )
        {
            item.Quantity = _modifyItemInfo.ApplyQty;

            // 0개가 되었다면
            Dictionary<long, KMProductItem> productlist = GetProductList(productType);
            if (productlist != null && item.Quantity == 0)
            {
                productlist.Remove(item.ItemUID);
            }
        }

    }

    /// <summary>
    /// Removes one recipe by uid; unknown uids are ignored.
    /// </summary>
    public void RemoveRecipeItemForRecipeUID( long UID )
    {
        if (RecipeItemList.ContainsKey(UID))
            RecipeItemList.Remove(UID);
    }

    public void ChangeProductItem( KMProductItem[] item_info )
    {
        foreach( KMProductItem item in item_info )
        {
            ChangeProductItem(item);
        }
    }

    /// <summary>
    /// Adds each entry through AddProductItem, so quantities on existing uids are summed.
    /// </summary>
    public void AddProductItems(KMProductItem[] _arrayItemInfo)
    {
        foreach (KMProductItem item in _arrayItemInfo)
        {
            AddProductItem(item);
        }
    }

    /// <summary>
    /// Ignores null and a zero quantity; classification matches ChangeProductItem. A known uid has
    /// the quantity added (3 held + 2 added = 5), and a new uid gets a new KMProductItem built from
    /// the argument.
    /// </summary>
    public void AddProductItem(KMProductItem _itemInfo)
    {
        if (_itemInfo == null || _itemInfo.Quantity == 0)
            return;

        ProductType productType = ProductType.NONE;

        productType = ((ZpItemUtil.IsElement(_itemInfo.ItemID) == true) ? ProductType.INGREDIENT : 0);
        if (productType == ProductType.NONE)
            productType = ((ZpItemUtil.IsRecipe(_itemInfo.ItemID) == true) ? ProductType.RECIPE : 0);
        if (productType == ProductType.NONE)
            productType = ((ZpItemUtil.IsPuzzle(_itemInfo.ItemID) == true) ? ProductType.PUZZLE : 0);
        if (productType == ProductType.NONE)
            productType = ((ZpItemUtil.IsEvolutionKits(_itemInfo.ItemID) == true) ? ProductType.EVOLUTION_KITS : 0);

        Dictionary<long, KMProductItem> itemList = GetProductList(productType);
        if (itemList != null)
        {
            if (itemList.ContainsKey(_itemInfo.ItemUID))
            {
                // 이미 있는 경우에는 값을 변경
                if (_itemInfo.Quantity == 0)
                {
                    itemList.Remove(_itemInfo.ItemUID);
                }
                else
                {
                    itemList[_itemInfo.ItemUID].Quantity += _itemInfo.Quantity;
                }

            }
            else
            {
                // 없다면 추가
                itemList.Add(_itemInfo.ItemUID, new KMProductItem(_itemInfo));
            }
        }

    }


    /// <summary>
    /// Returns a new list holding the stored recipe objects themselves.
    /// </summary>
    public List<KMProductItem> GetRecipeList()
    {
        List<KMProductItem> list = new List<KMProductItem>();

        foreach (KeyValuePair<long, KMProductItem> item in RecipeItemList)
        {
            list.Add(item.Value);
        }

        return list;
    }

    public int GetCount_Recipe()
    {
        List<KMProductItem> list = GetRecipeList();
        return list.Count;
    }

    /// <summary>
    /// Spends _itemCnt of an ingredient across every stack with that id, in dictionary order; the
    /// sign is dropped first, so -4 and 4 spend the same. Example: stacks of 3 and 5, spend 4: the
    /// first goes to 3 - 4 = -1 with 1 left to spend and is marked for removal, the second goes to
    /// 4 and the loop stops. Empty stacks are removed after the loop, because removing from a
    /// Dictionary during foreach throws.
    /// </summary>
    public void DeleteItem_ToCount_ID(int _itemId, int _itemCnt)
    {
        List<long> deleteItem = new List<long>();
        _itemCnt = Math.Abs(_itemCnt);
        foreach (KeyValuePair<long, KMProductItem> items in IngredientItemList)
        {
            if (items.Value.ItemID == _itemId)
            {
                if (items.Value.Quantity >= _itemCnt)
                {
                    items.Value.Quantity -= _itemCnt;
                    _itemCnt = 0;
                }
                else
                {
                    int tempValue = _itemCnt - items.Value.Quantity;
                    items.Value.Quantity -= _itemCnt;
                    _itemCnt = tempValue;
                }
                if (items.Value.Quantity <= 0)
                {
                    deleteItem.Add(items.Key);
                }
                if (_itemCnt <= 0)
                {
                    break;
                }
            }
        }

        for(int i = 0; i < deleteItem.Count; i++)
        {
            IngredientItemList.Remove(deleteItem[i]);
        }
    }

    public List<KMProductItem> GetIngredientList()
    {
        List<KMProductItem> list = new List<KMProductItem>();

        foreach (KeyValuePair<long, KMProductItem> item in IngredientItemList)
        {
            list.Add(item.Value);
        }

        return list;
    }

    public int GetCount_Ingredient()
    {
        List<KMProductItem> list = GetIngredientList();
        return list.Count;
    }

    /// <summary>
    /// Sums quantities over every ingredient stack with this id.
    /// </summary>
    public int GetIngredientCountByItemID(int itemID)
    {
        int count = 0;

        foreach (KeyValuePair<long, KMProductItem> item in IngredientItemList)
        {
            if (item.Value.ItemID == itemID)
            {
                count += item.Value.Quantity;
            }
        }

        return count;
    }

    /// <summary>
    /// One CSV recipe entry per owned recipe, looked up by the recipe's ItemID; two owned recipes
    /// with the same id give two entries.
    /// </summary>
    public tagRecipeItemInfo[] GetRecipeInfoList()
    {
        List<tagRecipeItemInfo> list = new List<tagRecipeItemInfo>();

        foreach (KeyValuePair<long, KMProductItem> item in RecipeItemList)
        {
            tagRecipeItemInfo recipe = new tagRecipeItemInfo();
            recipe = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(item.Value.ItemID);
            list.Add(recipe);
        }

        return list.ToArray();
    }

    /// <summary>
    /// Direct CSV lookup; does not check whether the recipe is owned.
    /// </summary>
    public tagRecipeItemInfo GetRecipeInfoForItemID( int item_ID )
    {
        tagRecipeItemInfo recipe = new tagRecipeItemInfo();
        recipe = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID( item_ID );

        return recipe;
    }

    public List<KMProductItem> GetPuzzleItemList()
    {
        List<KMProductItem> list = new List<KMProductItem>();

        foreach (KeyValuePair<long, KMProductItem> item in PuzzleItmeList)
        {
            list.Add(item.Value);
        }

        return list;
    }

    public int GetCount_Puzzle()
    {
        List<KMProductItem> list = GetPuzzleItemList();
        return list.Count;
    }

    /// <summary>
    /// Sums quantities over every puzzle stack with this id.
    /// </summary>
    public int GetPuzzleCountByItemID(int itemID)
    {
        int count = 0;

        foreach (KeyValuePair<long, KMProductItem> item in PuzzleItmeList)
        {
            if( item.Value.ItemID == itemID )
            {
                count += item.Value.Quantity;
            }
        }

        return count;
    }
    #endregion

    #region
    /// <summary>
    /// Searches ingredients, recipes, puzzles and evolution kits by item id.
    /// </summary>
    public bool IsContainProductItem(int _nItemID)
    {
        foreach (KMProductItem item in IngredientItemList.Values)
        {
            if (item.ItemID == _nItemID)
                return true;
        }

        foreach (KMProductItem item in RecipeItemList.Values)
        {
            if (item.ItemID == _nItemID)
                return true;
        }

        foreach (KMProductItem item in PuzzleItmeList.Values)
        {
            if (_nItemID == item.ItemID)
                return true;
        }

        foreach (KMProductItem item in EvolutionKitsList.Values)
        {
            if (_nItemID == item.ItemID)
                return true;
        }

        return false;
    }

    /// <summary>
    /// First uid found in the order ingredients, recipes, puzzles, kits; 0 when the id is not held.
    /// </summary>
    public long GetProductItemUIDForItemID(int _nItemID)
    {
        foreach (KMProductItem item in IngredientItemList.Values)
        {
            if (item.ItemID == _nItemID)
                return item.ItemUID;
        }

        foreach (KMProductItem item in RecipeItemList.Values)
        {
            if (item.ItemID == _nItemID)
                return item.ItemUID;
        }

        foreach (KMProductItem item in PuzzleItmeList.Values)
        {
            if (item.ItemID == _nItemID)
                return item.ItemUID;
        }

        foreach (KMProductItem item in EvolutionKitsList.Values)
        {
            if (item.ItemID == _nItemID)
                return item.ItemUID;
        }

        return 0;
    }

    /// <summary>
    /// Category from the item id: recipe, puzzle, kit, and everything else as ingredient; null when
    /// the uid is not in that category's map.
    /// </summary>
    public KMProductItem GetProductItemInfo(int _nID, long _uID)
    {
        KMProductItem _item = null;

        if( ZpItemUtil.IsRecipe(_nID) )
        {
            GetRecipeItemInfo(_uID, out _item);
        }
        else if (ZpItemUtil.IsPuzzle(_nID))
        {
            GetPuzzleItemInfo(_uID, out _item);
        }
        else if (ZpItemUtil.IsEvolutionKits(_nID))
        {
            TryGetEvolutionKits(_uID, out _item);
        }
        else
        {
            GetIngredientItemInfo(_uID, out _item);
        }

        return _item;
    }

    /// <summary>
    /// Category given explicitly; NONE and unknown uids give null.
    /// </summary>
    public KMProductItem GetProductItemInfo( ProductType _eProductType, long _uID )
    {
        KMProductItem _item = null;

        switch (_eProductType)
        {
            case ProductType.INGREDIENT : GetIngredientItemInfo(_uID, out _item); break;
            case ProductType.RECIPE     : GetRecipeItemInfo(_uID, out _item); break;
            case ProductType.PUZZLE     : GetPuzzleItemInfo(_uID, out _item); break;
            case ProductType.EVOLUTION_KITS: TryGetEvolutionKits(_uID, out _item); break;
        }

        return _item;
    }


    /// <summary>
    /// False with a null item when the uid is not a held recipe; the ingredient and puzzle lookups
    /// below follow the same rule.
    /// </summary>
    public bool GetRecipeItemInfo(long _uID, out KMProductItem _item)
    {
        if (RecipeItemList.TryGetValue(_uID, out _item))
        {
            return true;
        }

        _item = null;
        return false;
    }

    public bool GetIngredientItemInfo(long _uID, out KMProductItem _item)
    {
        if (IngredientItemList.TryGetValue(_uID, out _item))
        {
            return true;
        }

        _item = null;
        return false;
    }

    public bool GetPuzzleItemInfo(long _uID, out KMProductItem _item)
    {
        if (PuzzleItmeList.TryGetValue(_uID, out _item))
        {
            return true;
        }

        _item = null;
        return false;
    }

    /// <summary>
    /// Finds which map holds the uid, checked in the order ingredient, recipe, puzzle, kit; NONE
    /// when none does.
    /// </summary>
    ProductType GetProductType(long _uID)
    {
        if (IngredientItemList.ContainsKey(_uID))
        {
            return ProductType.INGREDIENT;
        }
        else if (RecipeItemList.ContainsKey(_uID))
        {
            return ProductType.RECIPE;
        }
        else if (PuzzleItmeList.ContainsKey(_uID))
        {
            return ProductType.PUZZLE;
        }
        else if (EvolutionKitsList.ContainsKey(_uID))
        {
            return ProductType.EVOLUTION_KITS;
        }

        return ProductType.NONE;
    }

    public bool TryGetEvolutionKits( long _lUid, out KMProductItem outUserItem )
    {
        return EvolutionKitsList.TryGetValue(_lUid, out outUserItem);
    }

    /// <summary>
    /// Returns the first kit whose DB parts type and class both match, reading the DB twice per
    /// kit; null when none matches.
    /// </summary>
    public KMProductItem GetEvolutionKits_PartsType(E_PARTS_TYPE _partsType, ItemClass _itemClass)
    {
        foreach (KMProductItem items in EvolutionKitsList.Values)
        {
            E_PARTS_TYPE convertType = (E_PARTS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(items.ItemID, KEY_ITEMDB.i_PartsType.ToString());
            ItemClass convertClass = (ItemClass)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(items.ItemID, KEY_ITEMDB.i_Class.ToString());
            if (_partsType == convertType && _itemClass == convertClass)
            {
                return items;
            }
        }
        return null;
    }

    public List<KMProductItem> GetEvolutionKitsItemList()
    {
        List<KMProductItem> list = new List<KMProductItem>();

        foreach (KeyValuePair<long, KMProductItem> item in EvolutionKitsList)
        {
            list.Add(item.Value);
        }

        return list;
    }

    /// <summary>
    /// Counts kit entries (uids), not their quantities; GetEvolutionKitsCountByItemID sums
    /// quantities.
    /// </summary>
    public int GetCount_EvolutionKits()
    {
        return EvolutionKitsList.Count;
    }

    public int GetEvolutionKitsCountByItemID(int itemID)
    {
        int count = 0;

        foreach (KeyValuePair<long, KMProductItem> item in EvolutionKitsList)
        {
            if (item.Value.ItemID == itemID)
            {
                count += item.Value.Quantity;
            }
        }

        return count;
    }

    /// <summary>
    /// First kit with this item id in dictionary order, or null.
    /// </summary>
    public KMProductItem GetEvolutionKitsByItemID(int itemID)
    {
        foreach (KeyValuePair<long, KMProductItem> item in EvolutionKitsList)
        {
            if (item.Value.ItemID == itemID)
            {
                return item.Value;
            }
        }

        return null;
    }

    #endregion

    #region CurrentVehicle Public Func

    /// <summary>
    /// 슈퍼 카트 카트 - 내가 원래 착용했던 파츠 모음
    /// </summary>
    public Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> getOriginalVehicleValue
    {
        // Live saved vehicle map; edits by callers change the saved state.
        get { return m_OriginalVehicleValue; }
    }

    //_.<-------------- For : Vehile Skill Update
    public Dictionary<long, long> GetVehicleSkillUpgradeCheck
    {
        // Live tracker of skill upgrades in progress, uid to completion tick, kept by
        // AddVehicleSkillUpgradeCheck.
        get { return m_dicVehicleSkillUpgradeCheck; }
    }

    /// <summary>
    /// Adds or replaces the saved part without changing isEquip or the paint entry.
    /// </summary>
    public void SetOriginalVehicleValue(ZpInventory.VEHICLE_PARTS parts, KMUserItem item)
    {
        m_OriginalVehicleValue[parts] = item;
    }

    public bool GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS parts, out KMUserItem item)
    {
        return m_OriginalVehicleValue.TryGetValue(parts, out item);
    }

    public bool IsContainOriginalVehicleParts(ZpInventory.VEHICLE_PARTS parts)
    {
        return m_OriginalVehicleValue.ContainsKey(parts);
    }

    /// <summary>
    /// Saved body id, or the configured default body id whether or not the player owns it; the
    /// wheel and spoiler variants work the same way.
    /// </summary>
    public int getOriginalBodyItemID()
    {
        if (IsContainOriginalVehicleParts(ZpInventory.VEHICLE_PARTS.BODY))
        {
            return m_OriginalVehicleValue[ZpInventory.VEHICLE_PARTS.BODY].itemId;
        }
        return GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.BODY);
    }
    public int getOriginalWheelItemID()
    {
        if (IsContainOriginalVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL))
        {
            return m_OriginalVehicleValue[ZpInventory.VEHICLE_PARTS.WHEEL].itemId;
        }
        return GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL);
    }
    public int getOriginalSpoilerItemID()
    {
        if (IsContainOriginalVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER))
        {
            return m_OriginalVehicleValue[ZpInventory.VEHICLE_PARTS.SPOILER].itemId;
        }
        return GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER);
    }
    /// <summary>
    /// 0 when the slot has no saved part; the body, wheel and spoiler variants below wrap this.
    /// </summary>
    public long getOriginalVehiclePartsItemUID(ZpInventory.VEHICLE_PARTS _ePartsType)
    {
        if (IsContainOriginalVehicleParts(_ePartsType))
        {
            return m_OriginalVehicleValue[_ePartsType].itemUid;
        }
        return 0;
    }
    public long getOriginalBodyItemUID()
    {
        return getOriginalVehiclePartsItemUID( ZpInventory.VEHICLE_PARTS.BODY );
    }
    public long getOriginalWheelItemUID()
    {
        return getOriginalVehiclePartsItemUID( ZpInventory.VEHICLE_PARTS.WHEEL );
    }
    public long getOriginalSpoilerItemUID()
    {
        return getOriginalVehiclePartsItemUID( ZpInventory.VEHICLE_PARTS.SPOILER );
    }
    /// <summary>
    /// 슈퍼 카트 카트 - 현재 착용중인 파츠 모음 (자신)
    /// </summary>
    public Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> getBikeValue
    {
        get { return m_CurrentBikeValue; }
    }

    /// <summary>
    /// 슈퍼 카트 카트 - 현재 착용중인 파츠 모음 (자신)
    /// </summary>
    public Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> getVehicleValue
    {
        get { return m_CurrentVehicleValue; }
    }

    /// <summary>
    /// Picks the bike map when the avatar is a bike type; IsCurrentAvatarIsBikeType is false in
    /// every call, so this returns m_CurrentVehicleValue.
    /// </summary>
    public Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> getCurrentVehicleValue
    {
        get
        {
            if (IsCurrentAvatarIsBikeType())
            {
                return m_CurrentBikeValue;
            }
            else
            {
                return m_CurrentVehicleValue;
            }
        }
    }

    /// <summary>
    /// First owned uid with this item id, or 0.
    /// </summary>
    public long GetItemUIDForItemID(int itemID)
    {
        foreach (KMUserItem item in m_UserInventory.Values)
        {
            if (item.itemId == itemID)
                return item.itemUid;
        }
        return 0;
    }

    /// <summary>
    /// Reads the car map directly, not through getCurrentVehicleValue.
    /// </summary>
    public bool GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS parts, out KMUserItem item)
    {
        return m_CurrentVehicleValue.TryGetValue(parts, out item);
    }

    public bool IsContainCurrentVehicleParts(ZpInventory.VEHICLE_PARTS parts)
    {
        return m_CurrentVehicleValue.ContainsKey(parts);
    }

    /// <summary>
    /// Matches by uid across every shown slot.
    /// </summary>
    public bool IsContainCurrentVehicleParts(long itemUid)
    {
        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in getCurrentVehicleValue)
        {
            if (items.Value.itemUid == itemUid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Indexer lookup, so an unknown uid throws KeyNotFoundException.
    /// </summary>
    public bool IsOpenSkillForItemUID(long itemUid)
    {
        return m_UserInventory[itemUid].isOpenSkill;
    }

    public bool IsContainOriginalVehicleParts(long itemUid)
    {
        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in getOriginalVehicleValue)
        {
            if (items.Value.itemUid == itemUid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Shown body id, or the configured default body id when no body is shown.
    /// </summary>
    public int getCurrentBodyItemID()
    {
        if (IsContainCurrentVehicleParts(ZpInventory.VEHICLE_PARTS.BODY))
        {
            return m_CurrentVehicleValue[ZpInventory.VEHICLE_PARTS.BODY].itemId;
        }
        return GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.BODY);
    }

    public int getCurrentWheelItemID()
    {
        if (IsContainCurrentVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL))
        {
            return m_CurrentVehicleValue[ZpInventory.VEHICLE_PARTS.WHEEL].itemId;
        }
        return GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL);
    }

    public int getCurrentSpoilerItemID()
    {
        if (IsContainCurrentVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER))
        {
            return m_CurrentVehicleValue[ZpInventory.VEHICLE_PARTS.SPOILER].itemId;
        }
        return GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER);
    }

    /// <summary>
    /// 슈퍼 카트 카트 - 현재 착용중인 파츠 모음 (자신)
    /// </summary>
    public long getCurrentBodyItemUID()
    {
        if (IsContainCurrentVehicleParts(ZpInventory.VEHICLE_PARTS.BODY))
        {
            return m_CurrentVehicleValue[ZpInventory.VEHICLE_PARTS.BODY].itemUid;
        }
        return 0;
    }

    public long getCurrentWheelItemUID()
    {
        if (IsContainCurrentVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL))
        {
            return m_CurrentVehicleValue[ZpInventory.VEHICLE_PARTS.WHEEL].itemUid;
        }
        return 0;
    }

    public long getCurrentSpoilerItemUID()
    {
        if (IsContainCurrentVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER))
        {
            return m_CurrentVehicleValue[ZpInventory.VEHICLE_PARTS.SPOILER].itemUid;
        }
        return 0;
    }

    /// <summary>
    /// 0 when the slot is empty.
    /// </summary>
    public long getCurrentVehicleItemUID(ZpInventory.VEHICLE_PARTS parts)
    {
        if (IsContainCurrentVehicleParts(parts))
        {
            return m_CurrentVehicleValue[parts].itemUid;
        }
        return 0;
    }

    /// <summary>
    /// Removing the body also removes paint, because EquipVehicle derives the paint entry from the
    /// body.
    /// </summary>
    public void RemoveCurrentVehicleParts(ZpInventory.VEHICLE_PARTS parts)
    {
        if (IsContainCurrentVehicleParts(parts))
        {
            m_CurrentVehicleValue.Remove(parts);
            if (parts == VEHICLE_PARTS.BODY)
            {
                m_CurrentVehicleValue.Remove(ZpInventory.VEHICLE_PARTS.PAINT);
            }
        }
    }

    /// <summary>
    /// The set id comes from the shown body, spoiler and wheel ids, with default ids used for empty
    /// slots; any value above 0 counts as a set.
    /// </summary>
    public bool IsSetEquipItem(ref int _nSetID)
    {
        _nSetID = ZpItemUtil.IsSetItems(new[]
        {
            getCurrentBodyItemID(),
            getCurrentSpoilerItemID(),
            getCurrentWheelItemID()
        });

        if (_nSetID > 0)
            return true;

        return false;
    }

    /// <summary>
    /// On failure _SetInfo is a freshly constructed tagSetItemInfo.
    /// </summary>
    public bool GetEquipSetItemInfo(out tagSetItemInfo _SetInfo)
    {
        int setId = 0;

        if (IsSetEquipItem(ref setId))
        {
            if (ZpItemUtil.GetSetItemInfo(setId, out _SetInfo, true))
            {
                return true;
            }
        }

        _SetInfo = new tagSetItemInfo();
        return false;
    }
    #endregion

    #region Current Vehicle Packet Func

    /// <summary>
    /// Closes the box and drops the reference, so a second call does nothing.
    /// </summary>
    public void CloseTweetBox()
    {
        if (m_TweetBox != null)
        {
            m_TweetBox.PressButton_Close();
            m_TweetBox = null;
        }
    }

    #endregion

    #region vehicle Public Function : Common
    /// <summary>
    /// Avatar items are ignored. Set handling runs first (equip the rest of an all-in-one set, or
    /// return to defaults when leaving one), then the chosen item is equipped over its own slot.
    /// </summary>
    public void ChangeCurrentVehicle(KMUserItem item)
    {
        // 아바타는 일단 패스.
        if (!ZpItemUtil.IsAvatar(item.itemId))
        {
            CheckAllInOneByUserItem(item);
            EquipCurrentVehicle(item);
        }
    }

    /// <summary>
    /// Adds to the slot list (created if missing, which is how DISNEY gets one), re-sorts it,
    /// updates skill-upgrade tracking and records the item as the slot's default when its id equals
    /// the default; the DefaultVehicle check runs first because GetDefaultVehicleParts indexes that
    /// map and would throw for DISNEY.
    /// </summary>
    void AddVehiclePartsItem(KMUserItem userItem)
    {
        ZpInventory.VEHICLE_PARTS vehicleParts = ZpItemUtil.GetPartsType(userItem.itemId);
        if (!VehiclePartsItemList.ContainsKey(vehicleParts))
        {
            VehiclePartsItemList.Add(vehicleParts, new List<KMUserItem>());
        }
        VehiclePartsItemList[vehicleParts].Add(userItem);
        SortVehiclePartsItem(vehicleParts);

        //_.<-------- For : Vehicle Skill
        AddVehicleSkillUpgradeCheck(userItem);

        // 디폴트 차/부품 조회용 아이템 저장
        if (DefaultVehicle.ContainsKey(vehicleParts) && GetDefaultVehicleParts(vehicleParts) == userItem.itemId)
        {
            if (DefaultVehicleItem.ContainsKey(vehicleParts))
                DefaultVehicleItem[vehicleParts] = userItem;
            else
                DefaultVehicleItem.Add(vehicleParts, userItem);
        }
    }

    /// <summary>
    /// Slot from the item id; bikes go to the bike map and everything else to the car map.
    /// </summary>
    public void EquipCurrentVehicle(KMUserItem item)
    {
        ZpInventory.VEHICLE_PARTS vehicleParts = ZpItemUtil.GetPartsType(item.itemId);
        if (ZpItemUtil.IsBike(item.itemId))
        {
            EquipBike(vehicleParts, item);
        }
        else
        {
            EquipVehicle(vehicleParts, item);
        }
    }

    /// <summary>
    /// Returns without change when the item's bike kind differs from the avatar's, which with the
    /// avatar always a car means bike items. Otherwise the previous saved part is unflagged, the
    /// item is flagged and saved, and a body also writes a new paint entry built from the body's
    /// id.
    /// </summary>
    public void EquipOriginalVehicle(KMUserItem item)
    {
        if (IsCurrentAvatarIsBikeType() != ZpItemUtil.IsBike(item.itemId) && (!IsCurrentAvatarIsBikeType()) == ZpItemUtil.IsBike(item.itemId))
        {
            return;
        }
        ZpInventory.VEHICLE_PARTS parts = ZpItemUtil.GetPartsType(item.itemId);

        if (!IsContainOriginalVehicleParts(parts))
        {
            m_OriginalVehicleValue.Add(parts, new KMUserItem());
        }
        else
        {
            m_OriginalVehicleValue[parts].isEquip = false;
        }

        item.isEquip = true;
        m_OriginalVehicleValue[parts] = item;

        // 페인트 부속품은 몸체 정보를 이용하여 핸들링 하도록.
        if (parts == ZpInventory.VEHICLE_PARTS.BODY)
        {
            m_OriginalVehicleValue[ZpInventory.VEHICLE_PARTS.PAINT] = CreatePaintItem(item.itemId);
        }
    }

    public long[] GetOriginalVehicleUidArray()
    {
        return GetVehicleUidArrayByInDict(m_OriginalVehicleValue);
    }
    public long[] GetCurrentVehicleUidArray()
    {
        return GetVehicleUidArrayByInDict(getCurrentVehicleValue);
    }
    /// <summary>
    /// Array of length END (11) indexed by slot value: BODY at 0, SPOILER at 3, WHEEL at 6, PAINT
    /// at 9, DISNEY at 10; other indices and empty slots stay 0.
    /// </summary>
    public int[] GetCurrnetVehiclePartsArray()
    {
        int[] partIds = new int[(int)VEHICLE_PARTS.END];
        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in getCurrentVehicleValue)
        {
            partIds[(int)items.Key] = items.Value.itemId;
        }
        return partIds;
    }
    /// <summary>
    /// Same layout, filled from the saved map.
    /// </summary>
    public int[] GetOriginalVehiclePartsArray()
    {
        int[] partIds = new int[(int)VEHICLE_PARTS.END];
        foreach (KeyValuePair<ZpInventory.VEHICLE_PARTS, KMUserItem> items in m_OriginalVehicleValue)
        {
            partIds[(int)items.Key] = items.Value.itemId;
        }
        return partIds;
    }

    /// <summary>
    /// Returns the configured default id for the slot; for BODY, SPOILER and WHEEL the result does
    /// not depend on ownership. For PAINT the configured id is looked up in the BODY list and, when
    /// found and owned, passed through GetPaintPartsItemID. DISNEY has no entry, so it throws
    /// KeyNotFoundException.
    /// </summary>
    public int GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS parts)
    {
        // 기본 아이템이 있는지 체크
        int nDefaultID = DefaultVehicle[parts];
        if (parts == VEHICLE_PARTS.BODY )
        {
            if (IsContainsVehiclePartsItem(VEHICLE_PARTS.BODY, nDefaultID ) )
            {
                return nDefaultID;
            }
        }
        else if (parts == VEHICLE_PARTS.SPOILER)
        {
            if (IsContainsVehiclePartsItem(VEHICLE_PARTS.SPOILER, nDefaultID))
            {
                return nDefaultID;
            }
        }
        else if (parts == VEHICLE_PARTS.WHEEL)
        {
            if(IsContainsVehiclePartsItem(VEHICLE_PARTS.WHEEL, nDefaultID ))
            {
                return nDefaultID;
            }
        }
        else if (parts == VEHICLE_PARTS.PAINT)
        {
            if (IsContainsVehiclePartsItem(VEHICLE_PARTS.BODY, nDefaultID))
            {
                KMUserItem item = new KMUserItem();
                if (TryGetValueByItemId(nDefaultID, ref item))
                    return GetPaintPartsItemID(item.itemUid);
            }
        }
        return nDefaultID;
    }

    /// <summary>
    /// Owned default part for the slot, present only if AddVehiclePartsItem has seen the player own
    /// it.
    /// </summary>
    public bool GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS _parts, out KMUserItem _item)
    { 
        return DefaultVehicleItem.TryGetValue(_parts, out _item);
    }

    /// <summary>
    /// False for slots without a configured default, such as DISNEY.
    /// </summary>
    public bool IsDefaultVehicleParts(int _nItemID)
    {
        int nDefaultID;
        return (DefaultVehicle.TryGetValue(ZpItemUtil.GetPartsType(_nItemID), out nDefaultID) && _nItemID == nDefaultID);
    }

    /// <summary>
    /// Returns a copy of the slot list; indexing throws for a slot with no list yet, such as DISNEY
    /// before any DISNEY item.
    /// </summary>
    public List<KMUserItem> GetVehicleItemInventory_MyRoom(ZpInventory.VEHICLE_PARTS partsType)
    {
        List<KMUserItem> list = new List<KMUserItem>();
        foreach (KMUserItem items in VehiclePartsItemList[partsType])
        {
            list.Add(items);
        }
        return list;
    }

    //보유중인 차량/부품 아이템 수
    public int GetCount_VehicleItemInventory_MyRoom()
    {
        // Counts items across every slot list; CheckInventoryItemMAX adds this to the avatar
        // count.
        int ntemp = 0;

        foreach (ZpInventory.VEHICLE_PARTS items in VehiclePartsItemList.Keys)
        {
            List<KMUserItem> list = VehiclePartsItemList[items];
            ntemp += list.Count;
        }

        return ntemp;
    }

    // Decompose 
    public List<KMUserItem> GetVehicleItemInventory_AbleDisassemble(ZpInventory.VEHICLE_PARTS partsType)
    {
        // Parts that may be disassembled: skips the equipped part (the saved one, or the owned
        // default when nothing is saved), period items, parts in a skill upgrade, parts whose DB
        // i_Decompose is 0, parts of all-in-one sets, and itemClass 0 or 8.
        long equipItemUID = 0;
        KMUserItem userItem;
        if (GetOriginalVehiclePartsValue(partsType, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }
        else if (GetDefaultVehicleParts(partsType, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }

        List<KMUserItem> list = new List<KMUserItem>();
        foreach (KMUserItem items in VehiclePartsItemList[partsType])
        {
            // The upgrade end tick is adjusted through SyncServerTimeTick with a per-uid key;
            // items without skill info use 0.
            long upgradeEndDateTick = (items.SkillInfo != null) ? ZpItemUtil.SyncServerTimeTick(items.SkillInfo.UpgradeCompleteDate, "SERVER_TICK_DIFF_SKILL" + items.itemUid) : 0; 

            if (equipItemUID == items.itemUid || // 장착 아이템 확인
                items.bPeriod || // 기간제
                ZpItemUtil.IsUpgrading(upgradeEndDateTick) ||
                (int)ZpItemDB.Instance.GetItemDB(items.itemId, KEY_ITEMDB.i_Decompose.ToString()) == 0 ||// 분해, 판매 불가 건너뜀 
                ZpGlobals.s_ScriptCSVDataPool.IfSetItemInfo.IsAllInOneParts((int)ZpItemDB.Instance.GetItemDB(items.itemId, KEY_ITEMDB.i_SetID.ToString())) || 
                items.itemClass == 0 ||
                items.itemClass == 8)
            {
                continue;
            }
            list.Add(items);
        }
        return list;
    }

    public List<KMUserItem> GetVehicleItemInventory_AblePartsItemSell(ZpInventory.VEHICLE_PARTS partsType)
    {
        // Sellable parts: the same equipped exclusion plus the owned default part, period items,
        // upgrading parts, parts ZpItemUtil.IsSellAbleItem rejects, and itemClass 0 or 8.
        long equipItemUID = 0;
        long defaultItemUID = 0;
        KMUserItem userItem;
        if (GetOriginalVehiclePartsValue(partsType, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }
        else if (GetDefaultVehicleParts(partsType, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }
        if (GetDefaultVehicleParts(partsType, out userItem))
        {
            defaultItemUID = userItem.itemUid;
        }
        List<KMUserItem> list = new List<KMUserItem>();
        foreach (KMUserItem iter in VehiclePartsItemList[partsType])
        {
            long upgradeEndDateTick = (iter.SkillInfo != null) ? ZpItemUtil.SyncServerTimeTick(iter.SkillInfo.UpgradeCompleteDate, "SERVER_TICK_DIFF_SKILL" + iter.itemUid) : 0; 

            if (equipItemUID == iter.itemUid || // 장착 아이템 확인
                defaultItemUID == iter.itemUid || // 기본 부품 판매 안함
                iter.bPeriod || // 기간제
                ZpItemUtil.IsUpgrading(upgradeEndDateTick) ||
                !ZpItemUtil.IsSellAbleItem(iter.itemId) ||	//판매 불가 건너뜀
                iter.itemClass == 0 ||
                iter.itemClass == 8)		
            {
                continue;
            }
            list.Add(iter);
        }
        return list;
    }

    public List<KMUserItem> GetVehicleItemInventory_AblePartsAlchemy(ZpInventory.VEHICLE_PARTS partsType)
    {
        // Alchemy candidates: besides the disassembly exclusions, a part must be at or below the
        // slot's class limit and at the maximum level for its class; with a maximum of 10, a part
        // at level 9 is skipped.
        long equipItemUID = 0;
        KMUserItem userItem;
        if (GetOriginalVehiclePartsValue(partsType, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }
        else if (GetDefaultVehicleParts(partsType, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }
        ItemClass itemClass = ZpGlobals.s_ScriptCSVDataPool.IfPartsAlchemyInfo.GetPartsAlchemyLimitClass(partsType);
        List<KMUserItem> list = new List<KMUserItem>();
        foreach (KMUserItem items in VehiclePartsItemList[partsType])
        {
            int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)items.itemClass);
            long upgradeEndDateTick = (items.SkillInfo != null) ? ZpItemUtil.SyncServerTimeTick(items.SkillInfo.UpgradeCompleteDate, "SERVER_TICK_DIFF_SKILL" + items.itemUid) : 0; 

            // 연성 제한 중인 제품은 건너뜀
            if (itemClass < (ItemClass)items.itemClass ||
                items.upgradeLevel < nMaxLevel ||
                equipItemUID == items.itemUid || // 장착 아이템 확인
                items.bPeriod ||  // 기간제 제외
                ZpItemUtil.IsUpgrading(upgradeEndDateTick) ||
                (int)ZpItemDB.Instance.GetItemDB(items.itemId, KEY_ITEMDB.i_Decompose.ToString()) == 0 || // 분해, 판매 불가 건너뜀 
                ZpGlobals.s_ScriptCSVDataPool.IfSetItemInfo.IsAllInOneParts((int)ZpItemDB.Instance.GetItemDB(items.itemId, KEY_ITEMDB.i_SetID.ToString())) || 
                items.itemClass == 0 ||
                items.itemClass == 8)	//학습용,대여용(초보,대여) 건너뜀  
            {
                continue;
            }
            list.Add(items);
        }
        return list;
    }

    public List<KMUserItem> GetVehicleItemInventory_AbleStatEnhance(ZpInventory.VEHICLE_PARTS _vehicleParts, long SelectItemUID)
    {
        // Material candidates for enhancing SelectItemUID: skips the equipped part, period items,
        // all-in-one parts, itemClass 0 or 8, the selected item itself and parts in a skill
        // upgrade; the DB decompose and sell flags are not checked.
        long equipItemUID = 0;
        KMUserItem userItem;
        if (GetOriginalVehiclePartsValue(_vehicleParts, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }
        else if (GetDefaultVehicleParts(_vehicleParts, out userItem))
        {
            equipItemUID = userItem.itemUid;
        }
        List<KMUserItem> list = new List<KMUserItem>();
        foreach (KMUserItem items in VehiclePartsItemList[_vehicleParts])
        {
            int itemSetID = (int)ZpItemDB.Instance.GetItemDB(items.itemId, KEY_ITEMDB.i_SetID.ToString());
            long upgradeEndDateTick = (items.SkillInfo != null) ? ZpItemUtil.SyncServerTimeTick(items.SkillInfo.UpgradeCompleteDate, "SERVER_TICK_DIFF_SKILL" + items.itemUid) : 0; 

            if (equipItemUID == items.itemUid || // 장착 아이템 확인
                items.bPeriod || // 기간제 제외
                ZpGlobals.s_ScriptCSVDataPool.IfSetItemInfo.IsAllInOneParts(itemSetID) ||
                items.itemClass == 0 ||
                items.itemClass == 8 || // 학습용, 대여용(초보, 대여) 건너뜀  
                SelectItemUID == items.itemUid ||
                ZpItemUtil.IsUpgrading(upgradeEndDateTick)) // 업그레이드 중일 때 아이템 엔딩시간이 진행 중이면 체크용
            {
                continue;
            }
            list.Add(items);
        }
        return list;
    }
    /// <summary>
    /// Maps the slot to the shop table's own slot enum; END and any unlisted value fall back to
    /// BODY.
    /// </summary>
    public List<tagShopItemInfo> GetVehicleItemInventory_Store(ZpInventory.VEHICLE_PARTS partsType)
    {

        ZpCSVShopItemInfo.VEHICLE_PARTS temp_eVehicleParts;

        switch (partsType)
        {
            case ZpInventory.VEHICLE_PARTS.BODY:
                temp_eVehicleParts = ZpCSVShopItemInfo.VEHICLE_PARTS.BODY;
                break;

            case ZpInventory.VEHICLE_PARTS.SPOILER:
                temp_eVehicleParts = ZpCSVShopItemInfo.VEHICLE_PARTS.SPOILER;
                break;

            case ZpInventory.VEHICLE_PARTS.WHEEL:
                temp_eVehicleParts = ZpCSVShopItemInfo.VEHICLE_PARTS.WHEEL;
                break;

            case ZpInventory.VEHICLE_PARTS.PAINT:
                temp_eVehicleParts = ZpCSVShopItemInfo.VEHICLE_PARTS.PAINT;
                break;

            case ZpInventory.VEHICLE_PARTS.DISNEY:
                temp_eVehicleParts = ZpCSVShopItemInfo.VEHICLE_PARTS.DISNEY;
                break;

            default:
            case ZpInventory.VEHICLE_PARTS.END:
                temp_eVehicleParts = ZpCSVShopItemInfo.VEHICLE_PARTS.BODY;
                break;
        }
        
        return ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetVehiclePartsItemList(temp_eVehicleParts);
    }

    /// <summary>
    /// Uids of BODY, SPOILER and WHEEL in that order, skipping missing slots; PAINT and DISNEY are
    /// never included, so with only BODY and WHEEL present the array has two entries.
    /// </summary>
    long[] GetVehicleUidArrayByInDict(Dictionary<ZpInventory.VEHICLE_PARTS, KMUserItem> dict)
    {
        List<long> partUids = new List<long>();
        if (dict.ContainsKey(ZpInventory.VEHICLE_PARTS.BODY))
        {
            partUids.Add(dict[ZpInventory.VEHICLE_PARTS.BODY].itemUid);
        }
        if (dict.ContainsKey(ZpInventory.VEHICLE_PARTS.SPOILER))
        {
            partUids.Add(dict[ZpInventory.VEHICLE_PARTS.SPOILER].itemUid);
        }
        if (dict.ContainsKey(ZpInventory.VEHICLE_PARTS.WHEEL))
        {
            partUids.Add(dict[ZpInventory.VEHICLE_PARTS.WHEEL].itemUid);
        }

        return partUids.ToArray();
    }
#endregion

	#region vehicle Private Function : Respectively
    
    /// <summary>
    /// 보유 차량 인벤 체크--------------------
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ItemID"></param>
    /// <returns></returns>
    public bool IsContainsVehiclePartsItem(ZpInventory.VEHICLE_PARTS type, int ItemID)
    {
        // The indexer throws for a slot without a list; matches by item id, not uid.
        List<KMUserItem> itemList = VehiclePartsItemList[type];

        foreach (KMUserItem item in itemList)
        {
            if (item.itemId == ItemID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The part is placed only when its ReqLv is within the player's level; a body also replaces
    /// the paint entry with a new item carrying the body's id, which is why
    /// RemoveCurrentVehicleParts drops paint together with the body.
    /// </summary>
    void EquipVehicle(ZpInventory.VEHICLE_PARTS partsType, KMUserItem item)
    {
        if (IsContainCurrentVehicleParts(partsType))
        {
        }
        else
        {
            m_CurrentVehicleValue.Add(partsType, new KMUserItem());
        }
        
        //현재 장착 인벤 갱신-----------------------------

        if ((int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.itemId, KEY_ITEMDB.i_ReqLv) <= ZpGlobals.PlayerM.Level)
        {
			m_CurrentVehicleValue.Remove(partsType);
			
            // 최신 아이템 장착
            m_CurrentVehicleValue[partsType] = item;
            if (partsType == VEHICLE_PARTS.BODY)
            {
                m_CurrentVehicleValue.Remove(ZpInventory.VEHICLE_PARTS.PAINT);
                m_CurrentVehicleValue.Add(ZpInventory.VEHICLE_PARTS.PAINT, CreatePaintItem(item.itemId));
            }
        }
    }


    /// <summary>
    /// Bike-map twin of EquipVehicle, with the same level gate and paint handling.
    /// </summary>
    void EquipBike(ZpInventory.VEHICLE_PARTS partsType, KMUserItem item)
    {
        if (m_CurrentBikeValue.ContainsKey(partsType))
        {
        }
        else
        {
            m_CurrentBikeValue.Add(partsType, new KMUserItem());
        }
        
        //현재 장착 인벤 갱신-----------------------------

        if ((int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.itemId, KEY_ITEMDB.i_ReqLv) <= ZpGlobals.PlayerM.Level)
        {
			m_CurrentBikeValue.Remove(partsType);
			
            m_CurrentBikeValue[partsType] = item;
            if (partsType == VEHICLE_PARTS.BODY)
            {
                m_CurrentBikeValue.Remove(ZpInventory.VEHICLE_PARTS.PAINT);
                m_CurrentBikeValue.Add(ZpInventory.VEHICLE_PARTS.PAINT, CreatePaintItem(item.itemId));
            }
        }
    }
    #endregion
    
    #region 차량 스킬 => 업그레이드

    /// <summary>
    /// @Desc : 차량 많큰 스킬 정보 전달
    /// </summary>
    /// <returns></returns>
    public List<int> GetOriginalVehiclePartsAffectIDs()
    {
        // Skill ids of saved parts whose hidden skill is open and whose skill info has a known
        // affect, plus the set affect id when the shown body, spoiler and wheel form a set.
        List<int> ids = new List<int>();
        foreach (KMUserItem item in m_OriginalVehicleValue.Values)
        {
            if (item.isOpenSkill && ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(item.SkillInfo))
            {
                ids.Add(item.SkillInfo.SkillID);
            }
        }

        tagSetItemInfo info;
        if (GetEquipSetItemInfo(out info))
        {
            ids.Add(info.affectID);
        }
        return ids;
    }

    /// <summary>
    /// 인벤토리 차량 체크_ CSV tagSkillInfo 정보 반환
    /// </summary>
    /// <returns></returns>
    public List <tagSkillInfo> GetOriginalVehiclePartsSkillInfos()
    {
        // Skill infos for saved parts with a known affect, without the open-skill check used
        // above, each carrying skill id, skill level and item class; a set adds a character skill
        // at level 1.
        List<tagSkillInfo> ids = new List<tagSkillInfo>();
        foreach (KMUserItem item in m_OriginalVehicleValue.Values)
        {
            if (ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(item.SkillInfo))
            {
                tagSkillInfo temp_CSVskillInfo;
                temp_CSVskillInfo = new tagSkillInfo();
                temp_CSVskillInfo.SetVehiclePartsSkill(item.SkillInfo.SkillID, (int)item.SkillInfo.SkillLevel, (int)item.itemClass);
                ids.Add(temp_CSVskillInfo);
            }
        }

        //강화 스킬에 대해서도 더해줌
        tagSetItemInfo info;
        if (GetEquipSetItemInfo(out info))
        {
            tagSkillInfo temp_CSVskillInfo;
            temp_CSVskillInfo = new tagSkillInfo();
            temp_CSVskillInfo.SetCharacterSkill(info.affectID, 1);
            ids.Add(temp_CSVskillInfo);
        }
        return ids;
    }

    /// <summary>
    /// Tracks uid to completion tick while a skill upgrade is pending (tick above 0 and not at max
    /// level for the item's class) and drops the uid otherwise; items without skill info or a known
    /// affect are left as they are, and Remove on an untracked uid does nothing.
    /// </summary>
    void AddVehicleSkillUpgradeCheck(KMUserItem _item)
    {
        if (_item != null && _item.SkillInfo != null && ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(_item.SkillInfo))
        { 
            if (_item.SkillInfo.UpgradeCompleteDate > 0 && !ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.IsMaxUpgrade( (int)_item.itemClass, (int)_item.SkillInfo.SkillLevel ) )
            {
                if (!m_dicVehicleSkillUpgradeCheck.ContainsKey(_item.itemUid))
                {
                    m_dicVehicleSkillUpgradeCheck.Add(_item.itemUid, _item.SkillInfo.UpgradeCompleteDate);
                }
                else
                {
                    m_dicVehicleSkillUpgradeCheck[_item.itemUid] = _item.SkillInfo.UpgradeCompleteDate;
                }        
            }
            else
            {
                m_dicVehicleSkillUpgradeCheck.Remove(_item.itemUid);
            }
        }
    }

    #endregion

    #region ALL-IN-ONE : 정보셋	
    /// <summary>
    /// 차량 세트 아이템 유무 업데이트 처리.
    /// </summary>
    /// <param name="userItem">현재 추가된 차량 아이템</param>
    public void CheckAllInOneByUserItem(KMUserItem userItem)
	{
		// An all-in-one part pulls in the rest of its set; any other part ends a set only if the
		// shown body is an all-in-one part.
		if( ZpItemUtil.IsAllInOneParts(userItem.itemId) )
		{
			EquipAllInOne(userItem);
		}
		else
		{
			UnEquipAllInOne();
		}
	}


    /// <summary>
    /// 세트 부품 장착
    /// </summary>
    /// <param name="userItem">세트 부품 아이템</param>
    void EquipAllInOne(KMUserItem userItem)
    {
        // Equips the owned item for each of the set's body, spoiler and wheel ids, taking the
        // first match by item id; parts not owned are skipped and their slots keep what they had.
        tagSetItemInfo info = new tagSetItemInfo();
        if ( ZpItemUtil.GetAllInOneInfo(userItem.itemId, out info) )
        {
            KMUserItem body = new KMUserItem();
            if (TryGetValueByItemId(info.BodyID, ref body))
			    EquipCurrentVehicle(body);

            KMUserItem spoiler = new KMUserItem();
            if (TryGetValueByItemId(info.SpoilerID, ref spoiler))
			    EquipCurrentVehicle(spoiler);

            KMUserItem wheel = new KMUserItem();
            if (TryGetValueByItemId(info.WheelID, ref wheel))
			    EquipCurrentVehicle(wheel);
		}
    }
    #endregion

    #region 기본 부품 적용
    /// <summary>
    /// When the shown body is an all-in-one part, each of body, spoiler and wheel goes back to the
    /// owned default part, or the slot is emptied if the player does not own that default;
    /// GetDefaultVehicleParts returns the id either way, so ownership is checked through
    /// TryGetValueByItemId.
    /// </summary>
    void UnEquipAllInOne()
    {
        if (Instance.getCurrentVehicleValue.ContainsKey(ZpInventory.VEHICLE_PARTS.BODY))
        {
            int currentParts = getCurrentVehicleValue[ZpInventory.VEHICLE_PARTS.BODY].itemId;
            // 착용 부품 정보가 All In One 이면
            if (ZpItemUtil.IsAllInOneParts(currentParts))
            {
                int defualtBody = GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.BODY);
                int defualtSpoiler = GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.SPOILER);
                int defualtWheel = GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.WHEEL);

                KMUserItem body = new KMUserItem();
                if (TryGetValueByItemId(defualtBody, ref body))
                    EquipCurrentVehicle(body);
                else
                    getCurrentVehicleValue.Remove(ZpInventory.VEHICLE_PARTS.BODY);

                KMUserItem spoiler = new KMUserItem();
                if( TryGetValueByItemId(defualtSpoiler, ref spoiler) )
			        EquipCurrentVehicle(spoiler);
                else
                    getCurrentVehicleValue.Remove(ZpInventory.VEHICLE_PARTS.SPOILER);

                KMUserItem wheel = new KMUserItem();
                if (TryGetValueByItemId(defualtWheel, ref wheel))
			        EquipCurrentVehicle(wheel);
                else
                    getCurrentVehicleValue.Remove(ZpInventory.VEHICLE_PARTS.WHEEL);

            }
        }
    }
    #endregion 기본 부품 적용

    /// <summary>
    /// Ascending itemId, re-applied after each add.
    /// </summary>
    void SortVehiclePartsItem(ZpInventory.VEHICLE_PARTS type)
    {
        VehiclePartsItemList[type].Sort(delegate(KMUserItem a, KMUserItem b)
        {
            return (a.itemId < b.itemId) ? (-1) : 1;
        });
    }

    /// <summary>
    /// The step loop covers 0, 3, 6 and 9 and then jumps to 12, past DISNEY (10), so DISNEY is
    /// cleared separately below; lists are emptied, not removed.
    /// </summary>
    void ClearVehiclePartsItem()
    {
        for (VEHICLE_PARTS vehicleParts = VEHICLE_PARTS.BODY; vehicleParts <= VEHICLE_PARTS.DISNEY; vehicleParts = ++vehicleParts + 2)
        {
            if (VehiclePartsItemList.ContainsKey(vehicleParts))
            {
                VehiclePartsItemList[vehicleParts].Clear();
            }
        }
        if (VehiclePartsItemList.ContainsKey(VEHICLE_PARTS.DISNEY))
        {
            VehiclePartsItemList[VEHICLE_PARTS.DISNEY].Clear();
        }
    }

    /// <summary>
    /// Replaces the entry with the same uid by the new object, appended at the end of the list, so
    /// id order is not kept until the next add sorts; the loop breaks right after changing the
    /// list, so no index is read after the change.
    /// </summary>
    void ChangeVehiclePartsItem ( VEHICLE_PARTS vehiclePartsType, KMUserItem _changeItem )
    {
        List<KMUserItem> temp_VehiclePartsItem = VehiclePartsItemList[vehiclePartsType];

        for (int i = 0; i < temp_VehiclePartsItem.Count; i++ )
        {
            KMUserItem item = temp_VehiclePartsItem[i];

            if (item.itemUid == _changeItem.itemUid)
            {
                VehiclePartsItemList[vehiclePartsType].Remove(item);
                VehiclePartsItemList[vehiclePartsType].Add(_changeItem);
                break;
            }
        }
    }
	
	/// <summary>
	/// Saved paint id, or the default paint from GetDefaultVehicleParts.
	/// </summary>
	public int GetEquipPiantItemId()
	{
		if(m_OriginalVehicleValue.ContainsKey(ZpInventory.VEHICLE_PARTS.PAINT))
		{
			return m_OriginalVehicleValue[ZpInventory.VEHICLE_PARTS.PAINT].itemId;
		}
		return GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.PAINT);
	}

    /// <summary>
    /// 0 when the uid is not owned; an owned item that is itself a PAINT part returns its own id,
    /// and any other item returns the DefaultPaint column of its DB row.
    /// </summary>
    public int GetPaintPartsItemID(long bodyItemUid)
    {
        int paintParts = 0;
        KMUserItem bodyItem;
        if (Instance.TryGetValueUserInvetory(bodyItemUid, out bodyItem))
        {
            paintParts = bodyItem.itemId;
            // 여러가지로 체크하여 Body 파츠가 Paint 파츠를 갖도록 처리.
            if (ZpItemUtil.GetPartsType(paintParts) != ZpInventory.VEHICLE_PARTS.PAINT)
            {
                paintParts = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(bodyItem.itemId, DEFAULTVEHICLE.i_DefaultPaint.ToString());
            }
        }
        return paintParts;
    }

    /// <summary>
    /// Only itemId is set; the result is not added to the inventory and fills the derived paint
    /// slot.
    /// </summary>
    public KMUserItem CreatePaintItem(int itemId)
    {
        return new KMUserItem() { itemId = itemId };
    }
}
