/*
 * Shows one recipe in the garage info panel and lets the player craft it. RefreshInfo looks the
 * recipe up by UID, and RefreshUI then fills in the name, icon, class sprite, four ingredient
 * slots and the price button. SetIngredientsInfo sets m_bMakingPossible, and both the making
 * button and the confirmation path read that flag. PressButton_Making opens a yes/no dialog tagged
 * "MakeRecipeConfirm", and the listener registered under that name in Awake sends the network
 * request. EmptyItemInfoUI clears every widget and disables crafting when no recipe is selected.
 */
using UnityEngine;
using System.Text;
using LitJson;

using AldaRo;

public class ZpGarage_InfoRecipe : ZpGarage_InfoBase
{
	public ZpGarage_InfoRecipe_IngredientInfo[] m_arrayIngredientInfo;

	public UILabel m_labelRecipeName;
	public UILabel m_labelState;

	public UITexture m_textureRecipe;
	public UISprite m_spriteRecipeClass;

	public ZpUIButton m_btnMakingGameMoney;
	public UISprite m_spriteMakingBtnPriceIcon;
	public UILabel m_labelMakingGameMoneyBtn;
	public UILabel m_labelMakingGameMoneyPrice;

	/// <summary>
	/// True only when every ingredient slot reported enough stock in the last SetIngredientsInfo
	/// call. It enables the making button and is checked again before the dialog opens and before
	/// the request is sent.
	/// </summary>
	bool m_bMakingPossible = false;

	/// <summary>
	/// Table data for the current recipe: ingredient IDs and counts, class, price and result item.
	/// It is replaced on each RefreshUI.
	/// </summary>
	tagRecipeItemInfo m_recipeInfo = new tagRecipeItemInfo();
	KMProductItem m_itemInfo = null;

	void Awake()
	{
		// The name matches MakeRecipeConfirm below, which is what the confirmation dialog in
		// PressButton_Making is tagged with.
		ZpEventListener.AddListener( "MakeRecipeConfirm", this );

		ZpUIHelper.AutoUILabelResize( m_labelMakingGameMoneyBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Product_Making_Title") );

		//Broadcast
		{
			ZpEventListener.AddListener( E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this );
		}

		ReleaseInfoMenu();
	}

	public override bool InitializeInfo( long _uID = 0 )
	{
		if( false == base.InitializeInfo( _uID ) ) return false;
		
		RefreshInfo( _uID );
		return true;
	}

	public override void ReleaseInfoMenu()
	{
		base.ReleaseInfoMenu();
	}

	public override void EmptyItemInfoUI()
	{
		m_labelRecipeName.text = string.Empty;

		NGUITools.SetActive( m_textureRecipe.gameObject, false );
		NGUITools.SetActive( m_spriteRecipeClass.gameObject, false );

		// Every ingredient slot gets item ID 0, which makes it show its empty-slot look.
		for( int i = 0; i < m_arrayIngredientInfo.Length; i++ )
			m_arrayIngredientInfo[i].SetIngredientInfo( 0, 0, 0 );

		// A blank recipe with a zero game-money price lets the price widgets show 0 without any
		// table lookup.
		tagRecipeItemInfo recipeInfo = new tagRecipeItemInfo();
		recipeInfo.Price = new ZpPrice( KMGoodsType.GAMEMONEY, 0 );
		SetMakingBtnState( recipeInfo );
		// This runs after SetMakingBtnState, which enabled the button from the old
		// m_bMakingPossible, so the button ends up disabled whatever the previous recipe allowed.
		SetMakingButtonState( false );

		m_bMakingPossible = false;

		SetRareInfo( 0 );
	}

	public override void RefreshInfo( long _uID )
	{
		KMProductItem product;

		// An unknown UID leaves the panel untouched, and the base refresh is skipped as well.
		if( false == ZpGlobals.s_ScriptInventoryM.GetRecipeItemInfo( _uID, out product ) ) return;
		
		base.RefreshInfo( _uID );
		RefreshUI( product );
	}

	protected override void RefreshUI( object _itemInfo )
	{
		KMProductItem productItem = _itemInfo as KMProductItem;
		if( null == productItem ) return;

		m_itemInfo = productItem;
		m_recipeInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID( m_itemInfo.ItemID );

		ZpUIHelper.AutoUILabelResize( m_labelRecipeName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB( m_itemInfo.ItemID, KEY_ITEMDB.s_Name ) );
		ZpUIHelper.AutoUILabelResize( m_labelState, ZpGlobalText.Instance.GetString("Parts_Allstats") );

		NGUITools.SetActive( m_textureRecipe.gameObject, true );
		m_textureRecipe.mainTexture = (Texture)ZpGlobals.AssetM.LoadIconTexture( ZpItemUtil.GetItemResourcePath( m_itemInfo.ItemID ) + (string)ZpGlobals.s_ScriptItemDB.GetItemDB( m_itemInfo.ItemID, KEY_ITEMDB.s_Icon.ToString() ) );

		NGUITools.SetActive( m_spriteRecipeClass.gameObject, true );

		int nItemClass = m_recipeInfo.ItemClass;
		m_spriteRecipeClass.spriteName = ZpItemUtil.GetItemSpriteClassName( nItemClass );
		m_spriteRecipeClass.MakePixelPerfect();

		SetRareInfo( m_itemInfo.ItemID );

		// SetIngredientsInfo must run first because SetMakingBtnState reads the m_bMakingPossible
		// it computes.
		SetIngredientsInfo( m_recipeInfo );
		SetMakingBtnState( m_recipeInfo );
	}

	void SetIngredientsInfo( tagRecipeItemInfo _recipeInfo )
	{
		// Slot indices 0–3 map to ingredients 1–4, so the array needs at least four entries. A
		// slot with ID 0 or less returns true and never blocks crafting. For example, holding 3 of
		// a needed 5 returns false.
		bool bEnoughResourceLogic = m_arrayIngredientInfo[0].SetIngredientInfo( _recipeInfo.IngredientID_1, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID( _recipeInfo.IngredientID_1 ), _recipeInfo.IngredientCount_1 );
		bool bEnoughResourceParts = m_arrayIngredientInfo[1].SetIngredientInfo( _recipeInfo.IngredientID_2, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID( _recipeInfo.IngredientID_2 ), _recipeInfo.IngredientCount_2 );
		bool bEnoughResourceColor = m_arrayIngredientInfo[2].SetIngredientInfo( _recipeInfo.IngredientID_3, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID( _recipeInfo.IngredientID_3 ), _recipeInfo.IngredientCount_3 );
		bool bEnoughResourcePlastic = m_arrayIngredientInfo[3].SetIngredientInfo( _recipeInfo.IngredientID_4, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID( _recipeInfo.IngredientID_4 ), _recipeInfo.IngredientCount_4 );

		if( true == bEnoughResourceLogic && true == bEnoughResourceParts && true == bEnoughResourceColor && true == bEnoughResourcePlastic )
			m_bMakingPossible = true;
		else
			m_bMakingPossible = false;
	}

	void SetMakingBtnState( tagRecipeItemInfo _recipeInfo )
	{
		// The icon takes one sprite for a game-money price and the other for any other price type.
		m_spriteMakingBtnPriceIcon.spriteName = ( _recipeInfo.Price.GetPriceType() == KMGoodsType.GAMEMONEY ) ? "Icon_gold" : "icon_price_goldcash.png";
		ZpUIHelper.AutoUILabelResize( m_labelMakingGameMoneyPrice, _recipeInfo.Price.Value.ToString() );

		SetMakingButtonState( m_bMakingPossible );
	}

	#region CallBack
	
	void MakeRecipeConfirm()
	{
		// Both conditions are rechecked here because inventory or the selected recipe may change
		// between opening the dialog and confirming it.
		if( null != m_itemInfo && true == m_bMakingPossible )
		{
			if( true == ZpItemUtil.CheckEnoughMoney( m_recipeInfo.Price ) )
			{
				// The request carries the product's UID, not its item ID, and only goes out if the
				// price can be paid.
				ZpGlobals.Network.SendTCP_ProductMakeParts( m_itemInfo.ItemUID );
			}
		}
	}

	void SetMakingButtonState( bool _bEnable )
	{
		m_btnMakingGameMoney.isEnabled = _bEnable;
	}

	#endregion

	#region NGUI Button CallBack

	void PressButton_Making()
	{
		if( null != m_itemInfo && true == m_bMakingPossible )
		{
			// The dialog's callback name is "MakeRecipeConfirm", so confirming it reaches
			// MakeRecipeConfirm through the listener added in Awake.
			GameObject objYesOrNo = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot( "MakeRecipeConfirm", ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("MakingPartsConfirmPopupTitle"), m_recipeInfo.ResultItemID, ZpGlobalText.Instance.GetString("MakingPartsConfirmPopupDesc"), null );
			if ( null != objYesOrNo )
			{
				ZpMessageBox msgBox = objYesOrNo.GetComponent<ZpMessageBox>();
				if ( null != msgBox )
				{
					// The dialog hides its YES button and shows NO plus a price icon. The star
					// icon is used for a cash price and the gold icon otherwise, with the price
					// value as its text.
					msgBox.SetMessageBoxOption ( new ZpMessageBox.MessageBoxOption	(
																					false // bShowYESBtn
																					, true // bShowNOBtn
																					, false // bShowClose
																					, false // bForceDefaultCallback
																					, true // bShowTitleIcon
																					, null
																					, null
																					, null
																					, ZpUtility.ConvertToString( ( m_recipeInfo.Price.GetPriceType() == KMGoodsType.CASH ) ? ZpMessageBox.ICON_NAME.icon_star_up : ZpMessageBox.ICON_NAME.icon_gold_up )
																					, null
																					, ZpUtility.ConvertToString( m_recipeInfo.Price.Value )
																					) );
					
				}
			}
		}
	}

	void PressButton_GetRecipe1Popup()
	{
		Debug.Log("-- PressButton_GetRecipe1Popup--");
		// The number passed is the 1-based ingredient slot, unlike the 0-based
		// m_arrayIngredientInfo index.
		ZpEventListener.Broadcast("CallGetRecipeElementPopup", m_itemInfo, 1);
	}

	void PressButton_GetRecipe2Popup()
	{
		Debug.Log("-- PressButton_GetRecipe2Popup--");
		ZpEventListener.Broadcast("CallGetRecipeElementPopup", m_itemInfo, 2);
	}


	void PressButton_GetRecipe3Popup()
	{
		Debug.Log("-- PressButton_GetRecipe3Popup--");
		ZpEventListener.Broadcast("CallGetRecipeElementPopup", m_itemInfo, 3);
	}


	void PressButton_GetRecipe4Popup()
	{
		Debug.Log("-- PressButton_GetRecipe4Popup--");
		ZpEventListener.Broadcast("CallGetRecipeElementPopup", m_itemInfo, 4);
	}

	void PressButton_GetRecipe()
	{
		Debug.Log("-- PressButton_GetRecipe--");
		ZpEventListener.Broadcast("CallGetRecipePopup", m_itemInfo);
	}

	void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST( eTutorialInorderProgressType _eTutorialType, object _step ) 
	{
	}

	#endregion
}
