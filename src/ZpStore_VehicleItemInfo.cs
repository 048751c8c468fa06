/*
 * Shows one store offer (a vehicle part, a paint or a package) and runs its purchase. Refresh
 * looks up the shop record and fills the name, price, level, class, set marker and stat labels,
 * comparing stats against the part the player has equipped. Refresh stores the record and the VIP
 * flag in ItemInfo and m_bVIPitem, and the buy methods read both, so Refresh must run before a
 * purchase. PressButton_Buy opens a confirm dialog tagged "Comfirm_Buy_VehicleItem", the same name
 * Awake registers with the event listener. Comfirm_Buy_VehicleItem checks the player's money, then
 * either sends a network request or applies the purchase locally. m_TweetBox keeps the current
 * notice popup so later refreshes or the CloseTweetBox event can close it.
 */
using UnityEngine;
using System.Collections;

public class ZpStore_VehicleItemInfo : ZpInfoBase
{
        /// <summary>
        /// Seconds to wait between steps in the digit count-up coroutines.
        /// </summary>
        private const float m_ConstDigitInterval = 0.02f;
        /// <summary>
        /// A number of steps, not seconds. Each step adds value / 10, so a value of 250 climbs 25,
        /// 50, 75 and so on, which takes about ten steps, or roughly 0.2 s at 0.02 s per step.
        /// </summary>
        private const float m_Duration = 10f;
	/// <summary>
	/// Shop record for the offer on display, filled by Refresh. For a package, Refresh builds a new
	/// record and copies only the package id, price, tag list and discount rate into it. ItemID is
	/// not set in that case.
	/// </summary>
	private tagShopItemInfo ItemInfo;
	public UILabel LabelName;
	public UILabel LabelPrice;
	public UISprite SpriteBuyIcon;	
	public UIButton ButtonBuy;
	
	public GameObject Acceleration;
	public GameObject Turbo;
	public GameObject MaxSpeed;
		
	public UILabel LabelAcceleration;
	public UILabel LabelTurbo;
	public UILabel LabelMaxSpeed;
	
	public UILabel LabelAccelerationName;
	public UILabel LabelTurboName;
	public UILabel LabelMaxSpeedName;
	
	public GameObject LimitLv;
	public UILabel LabelItemLv;
	
	public UISprite SpriteClass;
	public UISprite SpriteSetItem;
	[HideInInspector]
	public ZpExpertSkillInfo ExpertSkillInfo;
		
	/// <summary>
	/// Captured in Awake so Refresh can restore these positions after the paint layout or the
	/// no-level layout has moved the labels.
	/// </summary>
	private Vector3	m_vOriNameLabelPos;
	private Vector3 m_vOriSetItemPos;
	private ZpTweetBox m_TweetBox = null;
    /// <summary>
    /// Set on every Refresh. It chooses VIP_STORE or NORMAL_STORE as the purchasing place in the
    /// buy requests.
    /// </summary>
    private bool m_bVIPitem = false;


    void Awake()
	{
		LabelAccelerationName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Accel");
		LabelTurboName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Turbo");
		LabelMaxSpeedName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("MaxSpeed"); 
		
        // These event names match the methods Comfirm_Buy_VehicleItem and CloseTweetBox declared
        // below. The buy dialogs are created with the first name.
        ZpEventListener.AddListener("Comfirm_Buy_VehicleItem", this);
		ZpEventListener.AddListener("CloseTweetBox", this);
		
		// Refresh shows the grade sprite only for non-paint items whose class is above zero.
		NGUITools.SetActive(SpriteClass.gameObject, false);
		
		// Read before any Refresh has moved the labels, so these are the layout positions.
		m_vOriNameLabelPos = LabelName.transform.localPosition;
		m_vOriSetItemPos = SpriteSetItem.transform.localPosition;
	}
	
	/// <summary>
	/// True only when the record has a package id and the store is on the ETC tab with its PACKAGE
	/// sub-tab selected. A null SceneM gives false.
	/// </summary>
	private bool IsPackageItem()
	{
		if(ItemInfo.PackageID > 0 && ZpGlobals.SceneM != null
			&& ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.ItemTypeCategoryTab.getCurrentItemType == ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.ETC
			&& ((int)ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.ItemTypeCategoryTab.EtcTab.getCurrentCategoryTab == (int)ZpStore_StoreManager_EtcCategoryTab.ETC_CATEGORY_TAB.PACKAGE))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Handles the buy button in three ways: package offers get a yes/no dialog keyed by package
	/// id; period items get the period confirm dialog; other items get a yes/no dialog keyed by
	/// item id, unless they are blocked as an owned set.
	/// </summary>
	private void PressButton_Buy()
    {        
		// package item	
		if(IsPackageItem())
		{
			Debug.Log("It's package item");
			
			tagPackageItemInfo packageItemInfo;
			// With no package record, the press does nothing.
			if(!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue(ItemInfo.PackageID, out packageItemInfo))
				return;
			
			string strMsg = " " + ZpGlobalText.Instance.GetString("Store_BuyConfirm_Message");
            GameObject goDialog = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("Comfirm_Buy_VehicleItem", ZpGlobalGUI.MsgBoxTitleIcon.None,
                ZpGlobalText.Instance.GetString("Store_BuyConfirm_Title"), packageItemInfo.PackageID, strMsg , null);	
		}
		else
		{
            // The parts id is cast straight to the VEHICLE_PARTS enum to ask the inventory whether
            // this item is already owned.
            int partsID = ZpItemUtil.GetPartsID(ItemInfo.ItemID);
            ZpInventory.VEHICLE_PARTS partsType = (ZpInventory.VEHICLE_PARTS)partsID;
            bool bContained = ZpGlobals.s_ScriptInventoryM.IsContainsVehiclePartsItem(partsType, ItemInfo.ItemID);
            tagSetItemInfo sacSetInfo;
            bool bHaveSetInfo = ZpItemUtil.GetSetItemInfo(ItemInfo.ItemID, out sacSetInfo);
            // This is the same owned-set rule Refresh uses to show "Owned". The press returns
            // without opening any dialog.
            if (bContained && bHaveSetInfo && sacSetInfo.SetType == 1 && ItemInfo.IsPeriodFlag == false)//셋트 무조건 1개 
            {
                // Creates a notice only if none is being tracked, so repeated presses do not stack
                // popups.
                if (false == ZpGlobals.GlobalGUIIsNull() && m_TweetBox == null)
                {
                    m_TweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("StoreNotice_CannotDuplicate"), 2.0f);
                }
                return;
            }
            
			if(ItemInfo.IsPeriodFlag)
			{
				// Period items use their own confirm dialog, which takes the shop serial and the
				// VIP flag, not the "Comfirm_Buy_VehicleItem" event.
				ZpGlobals.GlobalGUI.CreateDialogBuyConfirmPeriodItem(ItemInfo.SN, m_bVIPitem);
			}
			else
			{	
				Debug.Log("It's non package Item");
				
				string strMsg = " " + ZpGlobalText.Instance.GetString("Store_BuyConfirm_Message");
                GameObject goDialog = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("Comfirm_Buy_VehicleItem", ZpGlobalGUI.MsgBoxTitleIcon.None,
                    ZpGlobalText.Instance.GetString("Store_BuyConfirm_Title"), ItemInfo.ItemID, strMsg, null);	
			}
		}	
	}	
	
	/// <summary>
	/// Takes the discounted price, then branches three ways. A record with ItemID 0 and a package
	/// id goes to the package request. Paint goes to the paint request. Everything else goes to the
	/// part request, or to the local purchase when offline.
	/// </summary>
	void Comfirm_Buy_VehicleItem()
	{	
		Debug.Log("Comfirm_Buy_VehicleItem() :: item id : " + ItemInfo.ItemID);
		ZpPrice price = ItemInfo.GetDiscountPrice(ItemInfo.Price);
		
		if(ItemInfo.ItemID == 0 && ItemInfo.PackageID > 0)
		{
			// Package purchases need both enough money and the network. Offline, nothing happens.
			if(ZpItemUtil.CheckEnoughMoney(price, true) && ZpGlobals.UsingNetwork)
			{
				ZpGlobals.Network.SendTCP_REQ_BuyPackageItem(ItemInfo.PackageID);
			}
			return;
		}
        
        if (ZpItemUtil.GetItemType(ItemInfo.ItemID) == ItemType.PAINT)
        {
            if (ZpItemUtil.CheckEnoughMoney(price, true))
            {
                if (ZpGlobals.UsingNetwork)
                {
                    ZpGlobals.Network.SendTCP_Tuning_BuyPaint(ItemInfo.SN, ItemInfo.ItemID, (m_bVIPitem ? AldaRo.PurchasingPlace.VIP_STORE : AldaRo.PurchasingPlace.NORMAL_STORE));
                }
                else
                {
                    // Offline, the paint purchase is started as a coroutine named
                    // buyItemWithoutNetwork, with ItemInfo as its argument.
                    StartCoroutine("buyItemWithoutNetwork", ItemInfo);
                }
            }
        }
        else
        {
            ZpInventory.VEHICLE_PARTS partType = ZpItemUtil.GetPartsType(ItemInfo.ItemID);
            // Stays 0 when no original part of this type is equipped. Only the offline path uses
            // it, to unequip the old part.
            long equipedItemUID = 0;
            AldaRo.KMUserItem equipedUserItem;
            if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(partType, out equipedUserItem))
            {
                equipedItemUID = equipedUserItem.itemUid;
            }
            
            bool isEquip;
            // The part is equipped on purchase only if the player meets its level requirement. For
            // example, a player at level 10 buying a level-12 part gets isEquip false.
            int itemReqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemInfo.ItemID, KEY_ITEMDB.i_ReqLv.ToString());
            if (ZpGlobals.PlayerM.Level >= itemReqLv)
                isEquip = true;
            else
                isEquip = false;
            
            if (ZpItemUtil.CheckEnoughMoney(price, true))
            {
                if (ZpGlobals.UsingNetwork)
                {
                    ZpGlobals.Network.SendTCP_REQ_BuyItem(ItemInfo.SN, ItemInfo.ItemID, (int)price.GetPriceType(), isEquip, (m_bVIPitem ? AldaRo.PurchasingPlace.VIP_STORE : AldaRo.PurchasingPlace.NORMAL_STORE));
                    
                }
                else
                {
                    buyItemWithoutNetwork(ItemInfo, (int)price.GetPriceType(), isEquip, equipedItemUID);
                }
            }
        }
    }

    /// <summary>
    /// Applies a part purchase locally. It unequips the old part if the new one will be equipped,
    /// adds a new inventory item, adds magic points and takes the price from gold or cash. It then
    /// refreshes the task bar and store grid and shows the completion dialog after a short delay.
    /// </summary>
    void buyItemWithoutNetwork(tagShopItemInfo item, int priceType, bool isEquip, long curEquipedItiemUid)
    {
        if (isEquip)
        {
            // Runs before the new item is added, so the old part is no longer equipped when the
            // new one arrives equipped.
            ZpGlobals.s_ScriptInventoryM.RES_UnequipItem(curEquipedItiemUid);
        }

        int defaultPaint = 0;
        defaultPaint = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.ItemID, KEY_ITEMDB.i_DefaultPaint);
        int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(item.ItemID, KEY_ITEMDB.i_Class);

        AldaRo.KMUserItem newUserItem = new AldaRo.KMUserItem();
        // No server assigns a uid on this path, so a dummy uid is used.
        newUserItem.itemUid = ZpItemUtil.GetDummyItemUID();
        newUserItem.itemId = item.ItemID;
        newUserItem.attachItemID = item.ItemID;
        newUserItem.isEquip = isEquip;
        newUserItem.upgradeLevel = 0;
        newUserItem.itemClass = (byte)itemClass;

        ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(newUserItem);

        ZpGlobals.PlayerM.MagicPoint += item.GetMagicPoint;

        // Any price type other than PriceType.GOLD is taken from CashStar.
        if (priceType == PriceType.GOLD)
        {
            ZpGlobals.PlayerM.GameMoneyGold -= item.Price.Value;
        }
        else
        {
            ZpGlobals.PlayerM.CashStar -= item.Price.Value;
        }

        if(ZpGlobals.SceneM.MainMenuScene != null)
        {
            ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
        }

        ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.Grid.RefreshGridItems();

        string itemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(item.ItemID, KEY_ITEMDB.s_Name.ToString());

        // The equip flag picks between two completion texts. The item name fills the {0} slot.
        string dialogMsg = string.Format(isEquip ? ZpGlobalText.Instance.GetString("Store_Buy_CompleteAndEquiped") : ZpGlobalText.Instance.GetString("Store_Buy_Complete"),
            itemName);
        // The dialog appears 0.4 s later, through showDialogWithoutNetwork.
        StartCoroutine(showDialogWithoutNetwork(item.ItemID, dialogMsg));
    }

    /// <summary>
    /// Local paint purchase. After a 0.5 s wait, it needs a current body: with none, it shows a
    /// message and stops before charging anything. Otherwise it charges gold for GAMEMONEY or cash
    /// for any other type, refreshes the task bar and adds magic points. It then broadcasts the
    /// paint-shop buy result event with the body's uid and the paint id.
    /// </summary>
    IEnumerator buyItemWithoutNetwork(tagShopItemInfo itemInfo)
    {
        yield return new WaitForSeconds(0.5f);    // for screen fade in/out..

        AldaRo.KMUserItem userItem;
        ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.BODY, out userItem);
        if (userItem == null)
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, null, null, "You should buy other car.", "Can't buy PaintItem", null);
            yield break;
        }

        if (itemInfo.Price.GetPriceType() == KMGoodsType.GAMEMONEY)
        {
            ZpGlobals.PlayerM.GameMoneyGold -= itemInfo.Price.Value;
        }
        else
        {
            ZpGlobals.PlayerM.CashStar -= itemInfo.Price.Value;
        }

        if (ZpGlobals.SceneM.MainMenuScene)
        {
            ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
        }

        ZpGlobals.PlayerM.MagicPoint += itemInfo.GetMagicPoint;

        ZpEventListener.Broadcast(NETEVENT.NET_TUNING_PAINTSHOP_BUY_RESULT.ToString(), userItem.itemUid, itemInfo.ItemID);
    }

    /// <summary>
    /// Delays the purchase-complete dialog, which shows the item in its slot with the given
    /// message.
    /// </summary>
    IEnumerator showDialogWithoutNetwork(int itemID, string msg)
    {
        yield return new WaitForSeconds(0.4f);
        ZpGlobals.GlobalGUI.CreateDialogWithSlot(ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("Store_Buy_Complete_Title"), itemID, msg, false, false);
    }

    /// <summary>
    /// Asks the main menu to load the skill panel for this object, then caches it if one exists.
    /// </summary>
    private void Initialize()
	{
		ZpGlobals.SceneM.MainMenuScene.LoadExpertSkillInfo(gameObject);
        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo)
        {
			ExpertSkillInfo = ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo;
		}
	}
	
	/// <summary>
	/// Initialize runs on every show, not just the first, so ExpertSkillInfo is re-read each time
	/// the panel opens.
	/// </summary>
	public void Show(bool isShow)
	{
		NGUITools.SetActive(gameObject, isShow);
		
		if(isShow)
		{
			Initialize();	
		}
	}
		
	/// <summary>
	/// Writes the shop value in orange, followed by a colored difference tag. For example, 120
	/// against 100 gives "120[1DDB16] (+20)", 90 against 100 gives "90[FF0000] (-10)", and equal
	/// values give "120" alone. Nothing changes when there is no main menu scene.
	/// </summary>
	private void SetStatLabel(UILabel _Label, float _fItemStat, float _fMyItemStat)
	{
        if (ZpGlobals.SceneM.MainMenuScene)
        {
            Color	_PaleOrange = ZpGlobals.SceneM.MainMenuScene.m_LabelColor_BrightOrange;
            _Label.color = _PaleOrange;

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.Append(_fItemStat.ToString());

            if (_fItemStat > _fMyItemStat)
            {
                float _fDiffStat = _fItemStat - _fMyItemStat;
                strBuilder.AppendFormat("[1DDB16] (+{0})", _fDiffStat);
            }
            else if (_fItemStat < _fMyItemStat)
            {
                float _fDiffStat = _fMyItemStat - _fItemStat;
                strBuilder.AppendFormat("[FF0000] (-{0})", _fDiffStat);
            }

            _Label.text = strBuilder.ToString();
        }
    }
	
	/// <summary>
	/// With _itemID 0, vehicleItemSN is a shop serial. With _itemID above 0, vehicleItemSN is a
	/// package key and _itemID is the part to display.
	/// </summary>
	public void Refresh(int vehicleItemSN, int _itemID, bool _bVIPitem = false)
	{
        m_bVIPitem = _bVIPitem;

		if(_itemID == 0 && !ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(vehicleItemSN, out ItemInfo))
		{
			// A failed lookup returns before any label is touched.
			return;
		}
		if(_itemID > 0)
		{
			tagPackageItemInfo packageItemInfo;
			if(!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetPackgeValue(vehicleItemSN, out packageItemInfo))
			{
				return;
			}
			
			ItemInfo = new tagShopItemInfo();
			ItemInfo.PackageID = packageItemInfo.PackageID;
			ItemInfo.Price = packageItemInfo.Price;
			ItemInfo.GoodsTagInfoList = packageItemInfo.GoodsTagInfoList;
			ItemInfo.DiscountRate = packageItemInfo.DiscountRate;	
		}
			
		// Packages display the given _itemID. Normal offers display the record's own ItemID.
		int id = _itemID > 0 ? _itemID : ItemInfo.ItemID;
		
		// Items that are not car parts stop here, after ItemInfo and the VIP flag are already
		// updated.
		if(!ZpItemUtil.IsCarParts(id))
			return;
	
		ZpInventory.VEHICLE_PARTS	partType = ZpItemUtil.GetPartsType(id);

		if(ExpertSkillInfo)
			ExpertSkillInfo.RefreshChangeParts(id, (int)ZpGlobals.s_ScriptItemDB.GetItemDB(id, KEY_ITEMDB.i_AffectID1));
					
		LabelName.text =  ZpItemDB.Instance.GetItemDB(id, KEY_ITEMDB.s_Name.ToString() ) as string;
		
		bool isContained = ZpGlobals.s_ScriptInventoryM.IsContainsVehiclePartsItem(partType, id);
		
		bool bPeriodFlag = ItemInfo.IsPeriodFlag;
		
		LabelPrice.text = string.Empty;
			
		tagSetItemInfo	sacSetInfo;		
		bool bHaveSetInfo = ZpItemUtil.GetSetItemInfo(id, out sacSetInfo);
        // An owned set item that is not a period item shows "Owned" and hides the currency icon.
        if (isContained && bHaveSetInfo && sacSetInfo.SetType == 1 && bPeriodFlag == false)//셋트 무조건 1개 
		{
			NGUITools.SetActiveSelf(SpriteBuyIcon.gameObject, false);
			LabelPrice.text = ZpGlobalText.Instance.GetString("Owned");
		}
		else 	
		{
			// package item
			if (ItemInfo.PackageID > 0)
			{
				NGUITools.SetActiveSelf(SpriteBuyIcon.gameObject, true);
				SpriteBuyIcon.spriteName = ((BUY_PRICE_TYPE)ItemInfo.Price.GetPriceType()).ToString();
				
				LabelPrice.text = ItemInfo.GetDiscountPrice(ItemInfo.Price).ToString();
			}
			else if (ItemInfo.SpecialType == 0)
			{
				NGUITools.SetActiveSelf(SpriteBuyIcon.gameObject, true);
				SpriteBuyIcon.spriteName = ((BUY_PRICE_TYPE)ItemInfo.Price.GetPriceType()).ToString();
				
				LabelPrice.text = ItemInfo.GetDiscountPrice(ItemInfo.Price).ToString();
			}
			
			// Closes any notice left over from an earlier refresh.
			if (m_TweetBox != null)
			{
				m_TweetBox.PressButton_Close();
				m_TweetBox = null;
			}
		}
		
		// Every stat row is switched back on each refresh, whichever layout follows.
		NGUITools.SetActiveSelf(MaxSpeed.gameObject, true);
		NGUITools.SetActiveSelf(Turbo.gameObject, true);
		NGUITools.SetActiveSelf(Acceleration.gameObject, true);
		NGUITools.SetActiveSelf(LabelAcceleration.gameObject, true);
		NGUITools.SetActiveSelf(LabelTurbo.gameObject, true);
		NGUITools.SetActiveSelf(LabelMaxSpeed.gameObject, true);
		if (partType != ZpInventory.VEHICLE_PARTS.PAINT)
		{
			LabelName.transform.localPosition = m_vOriNameLabelPos;
			
			float fMyMaxSpeedStat = 0.0f;
			float fMyAccelStat = 0.0f;
			float fMyTurboStat = 0.0f;
			
			int part   = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(id, KEY_ITEMDB.i_PartsType.ToString());
			
			int reqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(id, KEY_ITEMDB.i_ReqLv.ToString());
			// The required level shows red while the player is below it and green once it is met.
			// When there is no level row, the set marker moves to x = 10 to fill the gap.
			if (reqLv > 0)
			{
				NGUITools.SetActiveSelf(LimitLv, true);
				
				string strLvColor = "[FF0000]";
				if (reqLv <= ZpGlobals.PlayerM.Level)
					strLvColor = "[1DDB16]";
                ZpItemUtil.SetLabelForLevelInfo(ref LabelItemLv, reqLv, strLvColor);

                if (bHaveSetInfo && sacSetInfo.affectID != 0)
                {
                    NGUITools.SetActiveSelf(SpriteSetItem.gameObject, true);
                    SpriteSetItem.transform.localPosition = m_vOriSetItemPos;
                }
                else
                {
                    NGUITools.SetActiveSelf(SpriteSetItem.gameObject, false);
                }
			}
            else
            {
                NGUITools.SetActiveSelf(LimitLv, false);
                if (bHaveSetInfo && sacSetInfo.affectID != 0)
                {
                    NGUITools.SetActiveSelf(SpriteSetItem.gameObject, true);
                    SpriteSetItem.transform.localPosition = new Vector3(10.0f, m_vOriSetItemPos.y, m_vOriSetItemPos.z);
                }
                else
                {
                    NGUITools.SetActiveSelf(SpriteSetItem.gameObject, false);
                }
            }

			int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(id, KEY_ITEMDB.i_Class.ToString());
			if (itemClass > 0)
			{
				NGUITools.SetActiveSelf(SpriteClass.gameObject, true);
								
				// For example, class 3 gives "icon_itemgrade_profile_t3".
				string strSpriteName = "icon_itemgrade_profile_t" + itemClass.ToString();
				SpriteClass.spriteName = strSpriteName;
			}				
			
			tagStatEnhanceInfo	Enhanceinfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)itemClass, reqLv);
			// With no enhance info, the stat labels keep their text from the previous refresh.
			if (Enhanceinfo == null)
				return;
				
			AldaRo.KMUserItem myUserItem;
			// Stats are compared only when the player has an original part of this type. Otherwise
			// the stat labels are left unchanged.
			if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(partType, out myUserItem))
			{
				ButtonBuy.isEnabled = true;
				
				var vUpgradeList = ZpItemUtil.GetItemUpgradeList(myUserItem.itemUid);
				
				// Needs at least three upgrade entries, read in the order max speed, accel, turbo.
				// With fewer, the player's values stay 0, so every difference shows as a gain.
				if (vUpgradeList.Count > 2)
				{
					fMyMaxSpeedStat = vUpgradeList[0].currentStatusValue;
					fMyAccelStat = vUpgradeList[1].currentStatusValue;
					fMyTurboStat = vUpgradeList[2].currentStatusValue;
				}
				
				tagVehicleStatusForUI UIstatus;
				// A part with no UI stat row shows blank stats.
				if (!ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(id, out UIstatus))
				{
					LabelMaxSpeed.text = string.Empty;
					LabelAcceleration.text = string.Empty;
					LabelTurbo.text = string.Empty;
				}
				else
				{
					SetStatLabel(LabelMaxSpeed, UIstatus.maxSpeed, fMyMaxSpeedStat);
					SetStatLabel(LabelAcceleration, UIstatus.accel, fMyAccelStat);
					SetStatLabel(LabelTurbo, UIstatus.turbo, fMyTurboStat);
				}
			}
		}
		else	// paint item
		{
			// Paint hides level, class and set markers and moves the name 60 units left.
			NGUITools.SetActiveSelf(LimitLv, false);
			NGUITools.SetActiveSelf(SpriteClass.gameObject, false);
			NGUITools.SetActiveSelf(SpriteSetItem.gameObject, false);
			LabelName.transform.localPosition = new Vector3(m_vOriNameLabelPos.x - 60.0f, m_vOriNameLabelPos.y, m_vOriNameLabelPos.z);
			
			int iCurrentPaint = ZpGlobals.s_ScriptInventoryM.GetEquipPiantItemId();
			
			// The paint that is already equipped shows "Owned" and cannot be bought.
			if (iCurrentPaint != ItemInfo.ItemID)
			{
				NGUITools.SetActiveSelf(SpriteBuyIcon.gameObject, true);
				ButtonBuy.isEnabled = true;
			}
			else
			{
				NGUITools.SetActive(SpriteBuyIcon.gameObject, false);
				LabelPrice.text = ZpGlobalText.Instance.GetString("Owned");
				ButtonBuy.isEnabled = false;
			}
			
			// Paint shows the vehicle's current totals, without a difference.
			tagVehicleStatusForUI mystatus = ZpItemUtil.GetMyVehicleStatus();
			
			LabelMaxSpeed.text = ZpUIHelper.GetValueToCommaNumber(mystatus.maxSpeed);
			LabelTurbo.text =  ZpUIHelper.GetValueToCommaNumber(mystatus.turbo);
			LabelAcceleration.text = ZpUIHelper.GetValueToCommaNumber(mystatus.accel);
			
			tagSetItemInfo		BodyInfo;
			// This check runs after the equipped-paint check. An all-in-one body therefore
			// disables the button even when the paint is not equipped, and shows a notice.
			if(ZpItemUtil.GetAllInOneInfo(ZpInventory.Instance.getOriginalBodyItemID(), out BodyInfo))
			{
				ButtonBuy.isEnabled = false;
				
				if(!ZpGlobals.GlobalGUIIsNull())
				{
					m_TweetBox =	ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("TunningNotice_CannotBuyPaint"),2.0f);
				}
			}
			else
			{
				if (m_TweetBox != null)
				{
					m_TweetBox.PressButton_Close();
					m_TweetBox = null;
				}
			}			
		}
	}	
    /// <summary>
    /// Counts the label up from 0 in steps of value / 10, one step every 0.02 s, then writes the
    /// exact value. A zero or negative value skips the loop and is written at once.
    /// </summary>
    private IEnumerator CoroutineFloatDigitCount(float _InValue, UILabel _InLabel)
    {
        float fCountCurrent = 0.0f;
        float fAdd = _InValue / m_Duration;
        while(fCountCurrent < _InValue)
        {
            fCountCurrent += fAdd;
            _InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)Mathf.RoundToInt(fCountCurrent));
            yield return new WaitForSeconds(m_ConstDigitInterval);
        }
        _InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue);
    }
    
    /// <summary>
    /// Counts the label the same way while the slider climbs in ten steps toward its own target.
    /// The slider is clamped so it never passes that target, and both end on their exact values.
    /// </summary>
    private IEnumerator CoroutineFloatDigitCount(float _InValue, float _InSliderValue, UILabel _InLabel, UISlider _InSlider)
    {
        float fCountCurrent = 0.0f;
        float fCurrentSlider= 0.0f;
        float fAdd = _InValue / m_Duration;
        float fAddSlider = _InSliderValue / m_Duration;
        while(fCountCurrent < _InValue)
        {
            fCountCurrent += fAdd;
            fCurrentSlider += fAddSlider;
            _InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)Mathf.RoundToInt(fCountCurrent));
            if(fCurrentSlider <= _InSliderValue)
            {
                _InSlider.sliderValue = fCurrentSlider;
            }
            else
            {
                _InSlider.sliderValue = _InSliderValue;    
            }
            yield return new WaitForSeconds(m_ConstDigitInterval);
        }
        _InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue);
        _InSlider.sliderValue = _InSliderValue;        
    }	
	
	/// <summary>
	/// Handler for the "CloseTweetBox" event. It closes the tracked notice if there is one.
	/// </summary>
	void CloseTweetBox()
	{
		if (m_TweetBox != null)
		{
			m_TweetBox.PressButton_Close();
		}
	}

	private enum VehicleSlot
	{
		Body = 1,
		Spolier = 2,
		Wheel = 3,
		NONE = 4,
	}
}
