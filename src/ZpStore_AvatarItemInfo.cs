/*
 * A store panel that shows one shop entry (an avatar costume, a package or an element item), fills
 * in its name, bonus options, price and level requirement, and runs the purchase flow. Refresh or
 * RefreshElementItem loads the entry into ItemInfo and sets m_bVIPitem. Both buy steps read those
 * fields, so a refresh must come before any purchase. PressButton_Buy opens a confirmation dialog
 * under the event name the panel registers in Awake. Comfirm_Buy_AvatarItem then checks money and
 * either sends a TCP buy request or, with no network, adds the item to the inventory locally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpStore_AvatarItemInfo : ZpInfoBase
{
    /// <summary>
    /// The shop entry on display and the one any purchase acts on. It is replaced by each Refresh
    /// or RefreshElementItem call, so the buy methods always use the last entry loaded.
    /// </summary>
    tagShopItemInfo ItemInfo;

    public UIButton ButtonBuy;
    public UILabel LabelPrice;
    public UISprite SpriteBuyIcon;

    public UILabel LabelName;

    public GameObject AvatarLv;
    public UILabel LabelAvatarLv;

    public UISprite SpriteOptionPointImg;
    /// <summary>
    /// Refresh uses slots 0 and 1 directly, so this needs at least two entries: slot 0 for a
    /// gold-only bonus, slot 1 as the gold icon shown next to the point icon when both bonuses
    /// apply.
    /// </summary>
    public UISprite[] SpriteOptionSilverImg;
    /// <summary>
    /// Slot 0 holds the costume name. Slots 1 and up hold the bonus lines from GetAvatarSkill, one
    /// per label.
    /// </summary>
    public UILabel[] LabelOptionDesc;

    public GameObject LimitLv;
    public UILabel LabelItemLv;

    public GameObject obj_propertyinfo;
    public UITexture tex_affecticon;
    public UILabel txt_affect;

    /// <summary>
    /// Holds the duplicate-purchase notice so repeated presses do not stack notices. Refresh and
    /// RefreshElementItem close it and reset it to null.
    /// </summary>
    ZpTweetBox m_TweetBox = null;

    [HideInInspector]
    public ZpExpertSkillInfo ExpertSkillInfo = null;
    /// <summary>
    /// Sent with the purchase as VIP_STORE or NORMAL_STORE and passed to the period-item dialog.
    /// RefreshElementItem always sets it to true.
    /// </summary>
    bool m_bVIPitem;   // Premium Item

    void Awake()
    {
        // The buy dialogs are created under this same event name, which is how a confirmed dialog
        // gets back to this panel.
        ZpEventListener.AddListener("Comfirm_Buy_AvatarItem", this);

        ZpEventListener.AddListener("CloseTweetBox", this);
        ZpEventListener.AddListener("Refresh", this);
    }

    /// <summary>
    /// Runs on every Show(true). It has the main menu scene load its expert skill panel under this
    /// object, then caches the scene's panel if one exists. If none exists, the field keeps its
    /// previous value.
    /// </summary>
    void Initialize()
    {
        ZpGlobals.SceneM.MainMenuScene.LoadExpertSkillInfo(gameObject);

        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo)
        {
            ExpertSkillInfo = ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo;
        }
    }

    /// <summary>
    /// True only when the entry has a package id and the store is on the ETC tab with sub-category
    /// index 0. For example, PackageID 5 viewed from another tab returns false, and the entry is
    /// bought as a normal item.
    /// </summary>
    bool IsPackageItem()
    {
        if (ItemInfo.PackageID > 0
            && ZpGlobals.SceneM
            && ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.ETC
            && (int)ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.ItemTypeCategoryTab.EtcTab.getCurrentCategoryTab == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Chooses which confirmation to show: the package yes/no dialog, a notice for an avatar
    /// already owned, the period-item dialog, or the standard yes/no dialog keyed by item id.
    /// </summary>
    void PressButton_Buy()
    {
        if( IsPackageItem() )
        {
            Debug.Log("It's package item");
            tagPackageItemInfo pkItemInfo;
            // If the package id is not in the shop data, nothing opens and the press is ignored.
            if ( ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue(ItemInfo.PackageID, out pkItemInfo) )
            {
                string strExplain = " " + ZpGlobalText.Instance.GetString("Store_BuyConfirm_Message");
                GameObject gTmp = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("Comfirm_Buy_AvatarItem", ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Store_BuyConfirm_Title"), pkItemInfo.PackageID, strExplain);
            }
        }
        else
        {
            if (ZpItemUtil.IsAvatar(ItemInfo.ItemID))
            {
                int avatarClass = (int)ZpItemUtil.GetAvatarType(ItemInfo.ItemID);

                bool bIsContains = ZpGlobals.s_ScriptInventoryM.IsContainsAvatarItem((BMAvatarClass)avatarClass, ItemInfo.ItemID);
                // An owned avatar can only be bought again when it is a period item. A permanent
                // one gets a 2-second notice instead of a dialog.
                if (bIsContains == true && ItemInfo.IsPeriodFlag == false)
                {
                    // Only one notice is created while m_TweetBox is set, and none is created when
                    // the global GUI is missing.
                    if (false == ZpGlobals.GlobalGUIIsNull() && m_TweetBox == null)
                    {
                        m_TweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("StoreNotice_CannotDuplicate"), 2.0f);
                    }
                }
                else
                {
                    if (ItemInfo.IsPeriodFlag == true)
                    {
                        // Period items use their own dialog, which takes the shop SN and the VIP
                        // flag instead of the yes/no event name.
                        ZpGlobals.GlobalGUI.CreateDialogBuyConfirmPeriodItem(ItemInfo.SN, m_bVIPitem);
                    }
                    else
                    {
                        string strExplain = " " + ZpGlobalText.Instance.GetString("Store_BuyConfirm_Message");
                        GameObject gTmp = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("Comfirm_Buy_AvatarItem", ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Store_BuyConfirm_Title"), ItemInfo.ItemID, strExplain);
                    }
                }
            }
            else
            {
                string strExplain = " " + ZpGlobalText.Instance.GetString("Store_BuyConfirm_Message");
                GameObject gTmp = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("Comfirm_Buy_AvatarItem", ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Store_BuyConfirm_Title"), ItemInfo.ItemID, strExplain);
            }
        }
    }

    /// <summary>
    /// Handles the confirmed purchase. The discounted price is checked against the player's money,
    /// then the request goes to the server, or the local simulation runs when no network is in use.
    /// </summary>
    void Comfirm_Buy_AvatarItem()
    {
        ZpPrice Price = ItemInfo.GetDiscountPrice(ItemInfo.Price);

        // Matches the entries Refresh builds from a package, which copy a package id but no item
        // id. These go through the package request and then return. With no network nothing
        // happens.
        if (0 == ItemInfo.ItemID && 0 < ItemInfo.PackageID)
        {
            if (ZpItemUtil.CheckEnoughMoney(Price, true))
            {
                if (true == ZpGlobals.UsingNetwork)
                {
                    ZpGlobals.Network.SendTCP_REQ_BuyPackageItem(ItemInfo.PackageID);
                }
            }
            return;
        }

        ZpPlayerManager PlayerM = ZpGlobals.PlayerM;

        long curPartsUid = 0;

        bool bOriginalParts = false;
        // When the avatar's class is the currently selected original avatar, the purchase is
        // flagged so the new part is equipped. The uid of the part equipped now is captured so the
        // offline path can unequip it; the uid stays 0 if the lookup fails.
        if (ZpItemUtil.IsAvatar(ItemInfo.ItemID))
        {
            int avatarClass = (int)ZpItemUtil.GetAvatarType(ItemInfo.ItemID);
            BMAvatarClass battleMobileAvatarType = (BMAvatarClass)avatarClass;
            if (battleMobileAvatarType == ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType)
            {
                AldaRo.KMUserItem curPartsInfo;

                if (ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue(battleMobileAvatarType, out curPartsInfo))
                {
                    curPartsUid = curPartsInfo.itemUid;
                }

                bOriginalParts = true;
            }
        }

        if ( ZpItemUtil.CheckEnoughMoney(Price, true))
        {
            if (true == ZpGlobals.UsingNetwork)
            {
                // The price type goes out as an int next to the SN and item id, and the VIP flag
                // picks the purchasing place.
                ZpGlobals.Network.SendTCP_REQ_BuyItem(ItemInfo.SN, ItemInfo.ItemID, (int)Price.GetPriceType(), bOriginalParts, m_bVIPitem ? AldaRo.PurchasingPlace.VIP_STORE : AldaRo.PurchasingPlace.NORMAL_STORE);
            }
            else
            {
                buyItemWithoutNetwork(ItemInfo, (int)Price.GetPriceType(), bOriginalParts, curPartsUid);
            }
        }

        // Logged whether or not the money check passed.
        ZpLog.Normal(ZpLog.E_Category.None, "ZpStore_AvatarItemInfo::PressButton_Buy - ItemSN: " + ItemInfo.SN + " Price: " + Price.Value);
    }

    /// <summary>
    /// Stands in for the server when there is no network. It unequips the current part when
    /// equipping, adds a new inventory entry with a dummy uid, deducts the currency, refreshes the
    /// task bar and store grid, then shows a completion dialog.
    /// </summary>
    void buyItemWithoutNetwork(tagShopItemInfo item, int priceType, bool isEquip, long curEquipedItiemUid)
    {
        if(isEquip)
        {
            // Runs before the new item is added, so the old part and the new one are never both
            // equipped.
            ZpGlobals.s_ScriptInventoryM.RES_UnequipItem(curEquipedItiemUid);
        }

        int paintItemId = 0;
        ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.PAINT, out AldaRo.KMUserItem paintInfo);
        if(paintInfo != null)
        {
            paintItemId = paintInfo.itemId;
        }

        int items_class = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.ItemID, KEY_ITEMDB.i_Class);
        AldaRo.KMUserItem newItem = new AldaRo.KMUserItem();
        // A local placeholder uid, because no server has issued one for this item.
        newItem.itemUid = ZpItemUtil.GetDummyItemUID();
        newItem.itemId = item.ItemID;
        newItem.attachItemID = item.ItemID;
        newItem.isEquip = isEquip;
        newItem.upgradeLevel = 0;
        // The item class is read from the item DB and cast to a byte for the inventory record.
        newItem.itemClass = (byte)items_class;

        ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(newItem);

        // Price type 0 takes the amount from GameMoneyGold. Any other value takes it from
        // CashStar.
        if (0 == priceType)
        {
            ZpGlobals.PlayerM.GameMoneyGold -= item.Price.Value;
        }
        else
        {
            ZpGlobals.PlayerM.CashStar -= item.Price.Value;
        }

        if (ZpGlobals.SceneM.MainMenuScene != null)
        {
            ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
        }

        ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.Grid.RefreshGridItems();

        string itemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(item.ItemID, KEY_ITEMDB.s_Name.ToString());
        // The completion text depends on whether the item was equipped; the item name is formatted
        // into either message.
        string msg = string.Format(isEquip ? ZpGlobalText.Instance.GetString("Store_Buy_CompleteAndEquiped") : ZpGlobalText.Instance.GetString("Store_Buy_Complete"), itemName);
        // The dialog is shown through a coroutine, so it appears 0.4 seconds after the inventory
        // and UI refresh.
        StartCoroutine(showDialogWithoutNetwork(item.ItemID, msg));
    }

    IEnumerator showDialogWithoutNetwork(int itemID, string msg)
    {
        yield return new WaitForSeconds(0.4f);

        // The dialog is created with no delegate, so closing it triggers nothing further.
        ZpGlobals.GlobalGUI.CreateDialogWithSlot(ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Store_Buy_Complete_Title"), itemID, msg, false, false);
    }

    /// <summary>
    /// Builds the bonus lines for an avatar item from its DB row: a point-bonus line, then a
    /// gold-bonus line, each added only when its value is above 0. For example, point bonus 10 and
    /// gold bonus 0 gives a list with one entry. Values of 0 or below give an empty list.
    /// </summary>
    public List<string> GetAvatarSkill(BMAvatarClass avatarClass, int avatarItemID)
    {
        List<string> lstSkillExplanation = new List<string>();

        int iPointBonus = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(avatarItemID, KEY_ITEMDB.i_PointBonus.ToString());
        if( 0 < iPointBonus )
        {
            string povPointBonusMessage = string.Format(ZpGlobalText.Instance.GetString("Store_MyRoom_Bonus_Point"), iPointBonus);
            lstSkillExplanation.Add(povPointBonusMessage);
        }

        int iGoldBonus = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(avatarItemID, KEY_ITEMDB.i_RaraBonus.ToString());
        if (0 < iGoldBonus)
        {
            string povGoldBonusMessage = string.Format(ZpGlobalText.Instance.GetString("Store_MyRoom_Bonus_Gold"), iGoldBonus);
            lstSkillExplanation.Add(povGoldBonusMessage);
        }
        
        return lstSkillExplanation;
    }
    
    public void Show(bool isShow)
    {
        // The object is activated before Initialize runs, and hiding skips Initialize.
        NGUITools.SetActive(this.gameObject, isShow);
        if (isShow)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Two modes. When _itemID is 0, avatarItemSN is a shop SN looked up in the CSV pool. When
    /// _itemID is above 0, avatarItemSN is read as a package id and a fresh entry is built from the
    /// package, while _itemID drives the display.
    /// </summary>
    public void Refresh(int avatarItemSN, int _itemID, bool _bVIPitem = false)
    {
        m_bVIPitem = _bVIPitem;
        // A failed lookup returns early and leaves the panel showing whatever it showed before.
        if (_itemID == 0 &&ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(avatarItemSN, out ItemInfo) == false)
        {
            return;
        }

        if (0 < _itemID)
        {
            tagPackageItemInfo tempPackage;
            if (ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue(avatarItemSN, out tempPackage) == false)
            {
                return;
            }

            // Only the package id, price, goods tags and discount rate are copied; all other
            // fields keep the new entry's defaults.
            ItemInfo = new tagShopItemInfo();
            ItemInfo.PackageID = tempPackage.PackageID;
            ItemInfo.Price = tempPackage.Price;
            ItemInfo.GoodsTagInfoList = tempPackage.GoodsTagInfoList;
            ItemInfo.DiscountRate = tempPackage.DiscountRate;
        }

        int itemId = (_itemID > 0) ? _itemID : ItemInfo.ItemID;
        ItemType itemType = ZpItemUtil.GetItemType(itemId);
        // Non-costume items return at the else branch below without updating the name, price or
        // level rows.
        if (ItemType.COSTUME == itemType)
        {
            LabelOptionDesc[0].text = (string)ZpItemDB.Instance.GetItemDB(itemId, KEY_ITEMDB.s_Name.ToString());

            int iPackagePoint = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.i_PointBonus.ToString());
            int iPackageGold = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.i_RaraBonus.ToString());

            // Icon choice: points only shows the point icon; gold only shows silver slot 0; both
            // show the point icon plus silver slot 1. When both are 0, none is set here, and the
            // empty-list check below hides them all.
            if (0 < iPackagePoint && 0 == iPackageGold)
            {
                NGUITools.SetActive(SpriteOptionPointImg.gameObject, true);
                NGUITools.SetActive(SpriteOptionSilverImg[0].gameObject, false);
                NGUITools.SetActive(SpriteOptionSilverImg[1].gameObject, false);
            }
            else if (0 < iPackageGold && 0 == iPackagePoint)
            {
                NGUITools.SetActive(SpriteOptionPointImg.gameObject, false);
                NGUITools.SetActive(SpriteOptionSilverImg[0].gameObject, true);
                NGUITools.SetActive(SpriteOptionSilverImg[1].gameObject, false);
            }
            else if (0 < iPackagePoint && 0 < iPackageGold)
            {
                NGUITools.SetActive(SpriteOptionPointImg.gameObject, true);
                NGUITools.SetActive(SpriteOptionSilverImg[0].gameObject, false);
                NGUITools.SetActive(SpriteOptionSilverImg[1].gameObject, true);
            }

            int avatarClass = (int)ZpItemUtil.GetAvatarType(itemId);
            List<string> ListSkillDesc = GetAvatarSkill((BMAvatarClass)avatarClass, itemId);
            if(0 == ListSkillDesc.Count)
            {
                NGUITools.SetActive(SpriteOptionPointImg.gameObject, false);
                NGUITools.SetActive(SpriteOptionSilverImg[0].gameObject, false);
                NGUITools.SetActive(SpriteOptionSilverImg[1].gameObject, false);
            }

            // Label 0 is skipped because it holds the name. For example, with 4 labels and 1 bonus
            // line, label 1 shows the line and labels 2 and 3 are hidden.
            for (int i = 0; i < LabelOptionDesc.Length - 1; ++i)
            {
                if (i >= ListSkillDesc.Count)
                {
                    NGUITools.SetActive(LabelOptionDesc[i + 1].gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(LabelOptionDesc[i + 1].gameObject, true);
                    LabelOptionDesc[i + 1].text = ListSkillDesc[i];
                }
            }
            
            NGUITools.SetActive(AvatarLv, false);
            obj_propertyinfo.SetActive(false);
            // The first affect id on the item decides whether the property row appears, with its
            // icon and description.
            int effect1 = (int)ZpItemDB.Instance.GetItemDB(itemId, KEY_ITEMDB.i_AffectID1.ToString());

            if (0 < effect1)
            {
                obj_propertyinfo.SetActive(true);
                tex_affecticon.mainTexture = ZpItemUtil.GetCharacterPropertyTypeIcon(effect1);
                tagAffect m_Affect;
                ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(effect1, out m_Affect);
                tagAffectInfo m_AffectInfo;
                ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(m_Affect.AffectType, out m_AffectInfo);
                // The affect name is wrapped in NGUI color markup, with [-] restoring the default
                // color before the description text.
                txt_affect.text = "[FFFF00]" + m_AffectInfo.Name + ":[-]" + " " +  m_AffectInfo.Text;
            }
            else
            {
                obj_propertyinfo.SetActive(false);
            }
        }
        else
        {
            return;
        }

        {
            int myExpertId = 0;
            int myExpertLevel = 0;

            int avatarClass = (int)ZpItemUtil.GetAvatarType(itemId);
            // RIO, VANILLA and TOTO show the default face item for that character together with
            // the player's level for it. DISNEY uses the item itself, with the owned copy's
            // upgrade level or the shop list's UpgradedLv. Any other class leaves the id and level
            // at 0.
            switch ((BMAvatarClass)avatarClass)
            {
                case BMAvatarClass.RIO:
                    myExpertId = ZpInventory.defaultRioFace;
                    myExpertLevel = ZpGlobals.PlayerM.rioLevel;
                    break;

                case BMAvatarClass.VANILLA:
                    myExpertId = ZpInventory.defaultVanillaFace;
                    myExpertLevel = ZpGlobals.PlayerM.vanillaLevel;
                    break;

                case BMAvatarClass.TOTO:
                    myExpertId = ZpInventory.defaultTotoFace;
                    myExpertLevel = ZpGlobals.PlayerM.totoLevel;
                    break;

                case BMAvatarClass.DISNEY:
                    {
                        myExpertId = itemId;
                        AldaRo.KMUserItem myAvatarPartsInfo;
                        if (ZpGlobals.s_ScriptInventoryM.GetMyAvatarInfo(BMAvatarClass.DISNEY, itemId, out myAvatarPartsInfo))
                        {
                            myExpertLevel = myAvatarPartsInfo.upgradeLevel;
                        }
                        else
                        {
                            List<tagShopItemInfo> ll = ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.GetAvatarItemList((BMAvatarClass)avatarClass);
                            if (null != ll)
                            {
                                foreach (var subItem in ll)
                                {
                                    if (myExpertId == subItem.ItemID)
                                    {
                                        myExpertLevel = subItem.UpgradedLv;
                                        break;
                                    }
                                }
                            }
                        }

                        // Clears the costume name written into label 0 above.
                        LabelOptionDesc[0].text = string.Empty;

                        if (ExpertSkillInfo)
                        {
                            int mainSkillId = (int)ZpItemDB.Instance.GetItemDB(myExpertId, KEY_ITEMDB.i_AffectID1.ToString());
                            ExpertSkillInfo.RefreshChangePartsForShop(myExpertId, new AldaRo.KMSkillInfo(mainSkillId, 1, 0));
                        }
                    }
                    break;
            }

            LabelName.text = (string)ZpItemDB.Instance.GetItemDB(myExpertId, KEY_ITEMDB.s_Name.ToString());

            int widthForMaxSpeed = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(myExpertId, KEY_ITEMDB.i_UpgradeMaxSpeedPerLevel.ToString());

            bool isOwned = ZpGlobals.s_ScriptInventoryM.IsContainsAvatarItem((BMAvatarClass)avatarClass, itemId);
            bool isPeriodFlag = ItemInfo.IsPeriodFlag;

            // Only entries with SpecialType 0 get a working buy button and a price. A price sprite
            // name comes from the price type enum.
            if( ItemInfo.SpecialType == 0)
            {
                NGUITools.SetActive(ButtonBuy.gameObject, true);
                ButtonBuy.isEnabled = true;
                NGUITools.SetActive(SpriteBuyIcon.gameObject, true);
                SpriteBuyIcon.spriteName = ((BUY_PRICE_TYPE)ItemInfo.Price.GetPriceType()).ToString();
                LabelPrice.text = ItemInfo.GetDiscountPrice(ItemInfo.Price).ToString();
            }

            // Unowned or period items keep the price and close any leftover duplicate notice.
            // Owned permanent items hide the currency icon and show the Owned text.
            if (false == isOwned || isPeriodFlag)
            {
                if (ItemInfo.SpecialType == 0)
                {
                    NGUITools.SetActive(SpriteBuyIcon.gameObject, true);
                    SpriteBuyIcon.spriteName = ((BUY_PRICE_TYPE)ItemInfo.Price.GetPriceType()).ToString();
                    LabelPrice.text = ItemInfo.GetDiscountPrice(ItemInfo.Price).ToString();
                }

                if(null != m_TweetBox)
                {
                    m_TweetBox.PressButton_Close();
                    m_TweetBox = null;
                }
            }
            else
            {
                NGUITools.SetActive(SpriteBuyIcon.gameObject, false);
                LabelPrice.text = ZpGlobalText.Instance.GetString("Owned");
            }
        }

        SetLimitLevel(ItemInfo.ItemID );
    }

    /// <summary>
    /// Loads an element item by shop SN and marks it as a VIP purchase. It shows the name, buy
    /// button and discounted price, hides the level, option and property rows, and passes the
    /// item's first affect to the skill panel.
    /// </summary>
    public void RefreshElementItem(int _itemSN)
    {
        // An unknown SN returns before any state changes except ItemInfo.
        if (ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(_itemSN, out ItemInfo) == false)
        {
            return;
        }

        m_bVIPitem = true;

        LabelName.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemInfo.ItemID, KEY_ITEMDB.s_Name);

        NGUITools.SetActive(ButtonBuy.gameObject, true);
        ButtonBuy.isEnabled = true;
        NGUITools.SetActive(SpriteBuyIcon.gameObject, true);
        SpriteBuyIcon.spriteName = ((BUY_PRICE_TYPE)ItemInfo.Price.GetPriceType()).ToString();
        LabelPrice.text = ItemInfo.GetDiscountPrice(ItemInfo.Price).ToString();

        NGUITools.SetActive(AvatarLv, false);
        NGUITools.SetActive(LimitLv, false);

        NGUITools.SetActive(SpriteOptionPointImg.gameObject, false);
        for (int i = 0; i < SpriteOptionSilverImg.Length; ++i)
        {
            NGUITools.SetActive(SpriteOptionSilverImg[i].gameObject, false);
        }

        for (int i = 0; i < LabelOptionDesc.Length; ++i)
        {
            NGUITools.SetActive(LabelOptionDesc[i].gameObject, false);
        }

        NGUITools.SetActive(obj_propertyinfo, false);

        if (ExpertSkillInfo != null)
        {
            ExpertSkillInfo.RefreshChangePartsForShop(ItemInfo.ItemID, new AldaRo.KMSkillInfo((int)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemInfo.ItemID, KEY_ITEMDB.i_AffectID1), 1, 0));
        }

        if(null != m_TweetBox)
        {
            m_TweetBox.PressButton_Close();
            m_TweetBox = null;
        }
    }

    /// <summary>
    /// Shows the required-level row only when the item's required level is above 0. The label is
    /// red while the player is below it and green once it is met; for example, required 20 at
    /// player level 25 shows green.
    /// </summary>
    void SetLimitLevel(int itemId)
    {
        int iReqLv = (int)ZpItemDB.Instance.GetItemDB(itemId, KEY_ITEMDB.i_ReqLv.ToString());
        if (0 < iReqLv)
        {
            NGUITools.SetActive(LimitLv.gameObject, true);
            string levelColor = "[FF0000]";

            if (iReqLv <= ZpGlobals.PlayerM.Level)
            {
                levelColor = "[1DDB16]";
            }

            ZpItemUtil.SetLabelForLevelInfo(ref LabelItemLv, iReqLv, levelColor);
        }
        else
        {
            NGUITools.SetActive(LimitLv.gameObject, false);
        }
    }
    /// <summary>
    /// Handles the CloseTweetBox event by closing the duplicate notice if one was opened.
    /// </summary>
    void CloseTweetBox()
    {
        if(null != m_TweetBox )
        {
            m_TweetBox.PressButton_Close();
        }
    }
}
