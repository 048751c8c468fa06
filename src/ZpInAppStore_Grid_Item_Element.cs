/*
 * Displays one store product and starts its purchase. Initialize copies a tagInAppStoreInfo into
 * the icons and labels. OnClick later reads that same Data and the shown Desc and Price text, so
 * Initialize must run first. OnClick builds a price message, checks star cash, applies the flower
 * cap or the element inventory limit, and then opens a yes/no dialog. That dialog is created under
 * the name InAppStoreBuyConfirm with Data as its parameter, which is the name the store manager
 * listens for.
 */
using UnityEngine;

public class ZpInAppStore_Grid_Item_Element : MonoBehaviour
{
	/// <summary>
	/// Set only by Initialize; OnClick and CheckInventoryItemMAX read it.
	/// </summary>
	tagInAppStoreInfo Data;

	public UISprite Hot;
	public UISprite PriceType;
	public UISprite ItemIcon;

	public UISprite SpriteBonus;
	public UISprite SpriteGoodsIcon;

	public UILabel BonusText;
	public UILabel Bonus;
	public UILabel Price;
	public UILabel Desc;

	/// <summary>
	/// Member names are used as sprite names through ToString, so they must match the sprite names
	/// exactly.
	/// </summary>
	enum PRICE_TYPE
	{
		Icon_gold,
		icon_money_paper,
		icon_price_goldcash
	};

	void Awake()
	{
		BonusText.text = ZpGlobalText.Instance.GetString("Bonus_Label");
	}

	public void Initialize( tagInAppStoreInfo data )
	{
		Data = data;

		int m_Item = Data.ItemID;
		string m_Icon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB( m_Item, KEY_ITEMDB.s_Icon.ToString() );
		ItemIcon.spriteName = m_Icon;
		// MakePixelPerfect resets the icon to its texture size, so the 1.5 times scale must come
		// after it.
		ItemIcon.MakePixelPerfect();
		ItemIcon.transform.localScale = ItemIcon.transform.localScale * 1.5f;

		// A positive dollar price marks a real-money product; otherwise the product is priced in
		// stars. iPhone shows the dollar price and other platforms show the won price, both with
		// the paper-money icon.
		if( 0.0f < Data.RealPriceDollar )
		{
			if( RuntimePlatform.IPhonePlayer == Application.platform )
			{
				PriceType.spriteName = PRICE_TYPE.icon_money_paper.ToString();
				Price.text = ZpUIHelper.GetValueToCommaNumber(Data.RealPriceDollar);
			}
			else
			{
				PriceType.spriteName = PRICE_TYPE.icon_money_paper.ToString();
				Price.text = ZpUIHelper.GetValueToCommaNumber((long)Data.RealPriceWon);
			}
		}
		else
		{
			PriceType.spriteName = PRICE_TYPE.icon_price_goldcash.ToString();
			PriceType.MakePixelPerfect();
			Price.text = ZpUIHelper.GetValueToCommaNumber((long)Data.StarPrice );
		}

		string m_Name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB( (int)m_Item, KEY_ITEMDB.s_Name.ToString() );
		ZpUIHelper.AutoUILabelResize(Desc, m_Name, true);

		// The text is written even when the bonus row is then hidden; a zero or negative bonus
		// hides the label, the caption and the sprite.
		Bonus.text = ZpUIHelper.GetValueToCommaNumber((long)Data.BonusCount);
		if( 0 >= Data.BonusCount ) {
			NGUITools.SetActive(Bonus.gameObject, false);
			NGUITools.SetActive(BonusText.gameObject, false);
			NGUITools.SetActive(SpriteBonus.gameObject, false);
		}

		if( Data.HotFlag == 0 ) {
			NGUITools.SetActive(Hot.gameObject, false);
		}

		// Categories other than these three leave SpriteGoodsIcon's sprite unchanged.
		switch( Data.Category ) {
			case ZpInAppStore_TYPE.FLOWER:
				SpriteGoodsIcon.spriteName = "goods_energy_01";
				break;
			case ZpInAppStore_TYPE.GOLD:
				SpriteGoodsIcon.spriteName = "Icon_gold";
				break;
			case ZpInAppStore_TYPE.STAR:
				SpriteGoodsIcon.spriteName = "icon_price_goldcash";
				break;
		}
		SpriteGoodsIcon.MakePixelPerfect();
	}

	void PressButton_Self()
	{
		ZpLog.Normal(ZpLog.E_Category.None, "ZpInAppStore_Grid_Item_Element - PressButton_Self");
	}

	/// <summary>
	/// Returns true when the four counted inventories together reach Item_Inventory_MAX, unless
	/// some item of the product's group is already held and its ingredient count is under
	/// Element_MAX. Example: 120 items against a maximum of 120 is full, but one group item held
	/// with 3 ingredients under an Element_MAX of 10 clears it. A missing key leaves its maximum at
	/// 0.
	/// </summary>
	bool CheckInventoryItemMAX()
	{
		bool bInventoryFull = false;

		int nVehicleCount = ZpGlobals.s_ScriptInventoryM.GetCount_VehicleItemInventory_MyRoom();
		int nAvatarCount = ZpGlobals.s_ScriptInventoryM.GetCount_AvatarItemInventory_MyRoom();
		int nRecipeCount = ZpGlobals.s_ScriptInventoryM.GetCount_Recipe();
		int nIngredientCount = ZpGlobals.s_ScriptInventoryM.GetCount_Ingredient();
		int nInventoryCount = nVehicleCount + nAvatarCount + nRecipeCount + nIngredientCount;

		long nInventoryMAX = 0;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out nInventoryMAX);
		if (nInventoryCount >= (int)nInventoryMAX) {
			bInventoryFull = true;
		}

		long nElementMax = 0;
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Element_MAX", out nElementMax);
		bool bContainProductItem = false;
		int nIngredientItemCount = 0;
		// Only the first qualifying item matters; items that do not qualify leave bInventoryFull
		// as it was.
		foreach( tagInAppStoreInfo.tagInAppStoreGroupItemInfo.tagInAppStoreItemInfo itemInfo in Data.GroupItemInfo.itemList ) {
			bContainProductItem = ZpGlobals.s_ScriptInventoryM.IsContainProductItem(itemInfo.nItemID);
			nIngredientItemCount = ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(itemInfo.nItemID);

			if (bContainProductItem == true && nIngredientItemCount < (int)nElementMax) {
				bInventoryFull = false;
				break;
			}
		}

		return bInventoryFull;
	}

	void OnClick()
	{
		// The platform decides the template and the unit. iPhone checks the dollar price and other
		// platforms check the won price, and a zero price falls back to the star unit. Desc and
		// Price text are the values Initialize displayed.
		string strMessage = ZpGlobalText.Instance.GetString( "InApp_BuyConfirm_Message" );

		if( RuntimePlatform.IPhonePlayer == Application.platform ) {
			if( 0.0f < Data.RealPriceDollar ) {
				strMessage = System.String.Format( ZpGlobalText.Instance.GetString( "InApp_BuyConfirm_Message_IOS" ), Desc.text, Price.text, ZpGlobalText.Instance.GetString( "Dollar" ) );
			}
			else {
				strMessage = System.String.Format( ZpGlobalText.Instance.GetString( "InApp_BuyConfirm_Message_IOS" ), Desc.text, Price.text, ZpGlobalText.Instance.GetString( "Star" ) );
			}
		}
		else {
			if( 0 < Data.RealPriceWon ) {
				strMessage = System.String.Format( ZpGlobalText.Instance.GetString( "InApp_BuyConfirm_Message_Android" ), Desc.text, Price.text, ZpGlobalText.Instance.GetString( "Won" ) );
			}
			else {
				strMessage = System.String.Format( ZpGlobalText.Instance.GetString( "InApp_BuyConfirm_Message_Android" ), Desc.text, Price.text, ZpGlobalText.Instance.GetString( "Star" ) );
			}
		}

		// Nothing opens here when CheckEnoughCash returns false.
		if (ZpItemUtil.CheckEnoughCash(Data.StarPrice, true) == true)
		{
			// Flower
			if (Data.Category == ZpInAppStore_TYPE.FLOWER)
			{
				// Example: energy 80 plus 20 bought and 5 bonus is 105; against a flower_max of
				// 100 the purchase is refused with a three-second notice. If flower_max is
				// missing, no dialog opens at all.
				int nFlowerMaxCount = ZpGlobals.PlayerM.Energy + Data.RealCount + Data.BonusCount;
			
				long nMaxValue = 0;
				if (ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("flower_max", out nMaxValue) == true)
				{
					if (nMaxValue < nFlowerMaxCount)
					{
						string strNoti = ZpGlobals.s_ScriptCSVGlobalText.GetString("Recharge_Flower_Fail");
						ZpGlobals.GlobalGUI.CreateTweetBox(strNoti, 3.0f);
					}
					else
					{
						ZpPopupDialogBase.m_bForceStartClickPos = true;
						ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "InAppStoreBuyConfirm", null, strMessage, ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), new ZpParameter(Data));
					}
				}
			}

			else
			{
				// Check Element
				if (Data.Category == ZpInAppStore_TYPE.ELEMENT)
				{
					// Only element products are checked against the inventory limit; the failure
					// dialog shows the configured maximum and returns before any confirm dialog.
					bool bInventoryFull = CheckInventoryItemMAX();
					if (bInventoryFull == true) {
						long nInventoryMAX = 0;
						ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out nInventoryMAX);

						string strContent = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
						string strFailContent = string.Empty;
						strFailContent = string.Format(strContent, (int)nInventoryMAX);
						ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, strFailContent, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"));
						return;
					}
				}

				// Gold, star and element products that pass their checks reach this confirm
				// dialog, which carries Data as its parameter.
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "InAppStoreBuyConfirm", null, strMessage, ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), new ZpParameter(Data));	
			}
		}
	}	
}
