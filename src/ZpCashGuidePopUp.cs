/*
 * A popup that offers three routes for spending: gacha, upgrades and skills. Start fills its
 * labels from localized text. Each route records a guide choice on the shared player object, plus
 * a garage tab for upgrade and skill, then broadcasts "PressButtonGoLobby" and closes through the
 * base dialog. The tabs come from ChackUpGrade and ChackSkiil. Both scan the body, spoiler and
 * wheel inventories in that order and keep the first part type that meets their own condition.
 * Until a check finds a match, its tab field holds the enum's default value.
 */
using UnityEngine;

public class ZpCashGuidePopUp : ZpPopupDialogBase
{
	public UILabel m_LabelText;
	public UILabel m_LabelGacah;
	public UILabel m_LabelUpgrade;
	public UILabel m_LabelSkill;
	public UILabel m_LabelClose;
	
	/// <summary>
	/// Garage tab of the first part type where ChackUpGrade found an upgradable item; GoToUpgrade
	/// passes it to the player object.
	/// </summary>
	private ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB upgradeTap;
	private ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB skillTap;
	/// <summary>
	/// Shared by both checks and overwritten for each scanned item; a null result means the item's
	/// class and level have no enhance data.
	/// </summary>
	tagStatEnhanceInfo m_tagPartsUpgradeInfo = new tagStatEnhanceInfo();
	
	public GameObject UpGradeOff;
	public GameObject SkillOff;
	
	void Awake()
	{
		base.Initialize ( true );
        SetIsStartCenterPosition(true, false);
	}

	// Use this for initialization
	void Start ()
	{
		m_LabelTitle.text = ZpGlobalText.Instance.GetString( "BuyGuideTitle" );
		m_LabelText.text = ZpGlobalText.Instance.GetString( "BuyGuideText" );
		m_LabelGacah.text = ZpGlobalText.Instance.GetString( "Gacha_TaskTitle" );
		m_LabelUpgrade.text = ZpGlobalText.Instance.GetString( "Upgrade_Title" );
		m_LabelSkill.text = ZpGlobalText.Instance.GetString( "ExpertSkillInformation_Title" );
		m_LabelClose.text = ZpGlobalText.Instance.GetString( "Confirm" );
	}
	
	private bool ChackUpGrade()
	{
		bool find = false;
		// Index 0, 1 and 2 map to BODY, SPOILER and WHEEL, so part types are searched in that
		// order and the first match wins.
		for(int i=0; i<3; i++)
		{
			ZpInventory.VEHICLE_PARTS vp = ZpInventory.VEHICLE_PARTS.BODY;
			switch(i)
			{
			case 0 : vp = ZpInventory.VEHICLE_PARTS.BODY; break;
			case 1 : vp = ZpInventory.VEHICLE_PARTS.SPOILER; break;
			case 2 : vp = ZpInventory.VEHICLE_PARTS.WHEEL; break;
			}
			 System.Collections.Generic.List<AldaRo.KMUserItem> itemInventory = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_MyRoom( vp );
			

			foreach( AldaRo.KMUserItem item in itemInventory )
			{
		        m_tagPartsUpgradeInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo( (ItemClass)item.itemClass , item.upgradeLevel );
	            if( m_tagPartsUpgradeInfo == null )
	            {
	                Debug.LogError( "SetUpgradeInfo() : can't get IfPartsUpgradeInfo.TryGetValue. class number is " +item.itemClass );
	                // A missing enhance entry stops scanning this part type's inventory, and the
	                // loop moves on to the next part type.
	                break;
	            }
				
			    int ReqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB( item.itemId, KEY_ITEMDB.i_ReqLv.ToString() );
			    if( ReqLv < 0 && ReqLv > ZpGlobals.PlayerM.Level )
			    {
			        continue;
			    }
			    int maxLv = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel( (ItemClass)item.itemClass );
				
				// An item counts only when its class has a positive max level and the item sits
				// below it; for example, max 10 at level 7 matches, while a class with max 0 never
				// does.
				if( item.upgradeLevel < maxLv && maxLv > 0 )
				{
					find = true;
					break;
				}
			}
			
			if(find)
			{
				// Turns the matching part type into the garage tab; the break after it keeps the
				// first match.
				switch( vp )
				{
				case ZpInventory.VEHICLE_PARTS.BODY:	upgradeTap = ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY;break;
				case ZpInventory.VEHICLE_PARTS.SPOILER: upgradeTap = ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER; break;
				case ZpInventory.VEHICLE_PARTS.WHEEL : 	upgradeTap = ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL; break;
				}
				break;
			}
		}
		return find;
	}
	
	
	private bool ChackSkiil()
	{
		bool find = false;
		for(int i=0; i<3; i++)
		{
			ZpInventory.VEHICLE_PARTS vp = ZpInventory.VEHICLE_PARTS.BODY;
			switch(i)
			{
			case 0 : vp = ZpInventory.VEHICLE_PARTS.BODY; break;
			case 1 : vp = ZpInventory.VEHICLE_PARTS.SPOILER; break;
			case 2 : vp = ZpInventory.VEHICLE_PARTS.WHEEL; break;
			}
			System.Collections.Generic.List<AldaRo.KMUserItem> itemInventory = ZpGlobals.s_ScriptInventoryM.GetVehicleItemInventory_MyRoom( vp );
			

			foreach( AldaRo.KMUserItem item in itemInventory )
			{
		        m_tagPartsUpgradeInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo( (ItemClass)item.itemClass , item.upgradeLevel );
	            if( m_tagPartsUpgradeInfo == null )
	            {
	                Debug.LogError( "SetUpgradeInfo() : can't get IfPartsUpgradeInfo.TryGetValue. class number is " +item.itemClass + "\t" + item.upgradeLevel );
	                // Unlike ChackUpGrade, a missing enhance entry skips only this item and keeps
	                // scanning the same inventory.
	                continue;
	            }

			    int maxLv = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel( (ItemClass)item.itemClass );
				
				// Here an item matches once it has reached or passed its class's max level, for
				// example level 10 of max 10.
				if( item.upgradeLevel >= maxLv )
				{
					find = true;
					break;
				}
			}
			
			if(find)
			{
				switch( vp )
				{
				case ZpInventory.VEHICLE_PARTS.BODY:	skillTap = ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY;break;
				case ZpInventory.VEHICLE_PARTS.SPOILER: skillTap = ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_SPOILER; break;
				case ZpInventory.VEHICLE_PARTS.WHEEL : 	skillTap = ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_WHEEL; break;
				}
				break;
			}
		}
		return find;
	}
	
	void GoToGache()
	{
		ZpGlobals.PlayerM.CashGuide = CASHGUIDE.GACHA;
		GoToMainLobby();
	}
	
	void GoToUpgrade()
	{
		ZpGlobals.PlayerM.CashGuide = CASHGUIDE.UPGRADE;
		// PartsGuide carries the tab found by ChackUpGrade along with the upgrade choice.
		ZpGlobals.PlayerM.PartsGuide = upgradeTap;
		GoToMainLobby();
	}
	
	void GoToSkill()
	{
		ZpGlobals.PlayerM.CashGuide = CASHGUIDE.SKILL;
		ZpGlobals.PlayerM.PartsGuide = skillTap;
		GoToMainLobby();
	}
	
	/// <summary>
	/// Shared exit for the three routes: it broadcasts before closing and leaves CashGuide and
	/// PartsGuide set. PressButtonClose calls CashGuideInit first instead.
	/// </summary>
	void GoToMainLobby()
	{
		ZpEventListener.Broadcast("PressButtonGoLobby");
		PressButton_Close();		
	}
	
	void PressButtonClose()
	{
		ZpGlobals.PlayerM.CashGuideInit();
		PressButton_Close();
	}
}
