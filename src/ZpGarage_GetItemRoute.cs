/*
 * A popup that shows one item and offers buttons that lead to the places where that item can be
 * obtained. One of the Init methods fills in the icon, name, class and rarity for a part,
 * character, recipe, recipe ingredient or element. It then picks an acquisition type and passes it
 * to SetItemAcquisitionCourse. That method reads the course table for the type and shows the one-,
 * two- or three-button set with localized labels. It stores the chosen course IDs in m_arr_Course,
 * which the button handlers read by 1-based position to route the player to gacha, crafting,
 * disassembly or a match mode.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZpGarage_GetItemRoute : ZpPopupDialogBase {

	/// <summary>
	/// Each member's value equals a course ID from the table, so a stored course int can be cast
	/// straight to this enum in GetCourseType.
	/// </summary>
	public enum CourseType{ Empty=KEY_ITEM_ACQUISITOIN_COURSE.empty, Gacha=KEY_ITEM_ACQUISITOIN_COURSE.item_gacha, Make=KEY_ITEM_ACQUISITOIN_COURSE.item_make, Disassemble=KEY_ITEM_ACQUISITOIN_COURSE.item_disassemble, 
		Multi=KEY_ITEM_ACQUISITOIN_COURSE.item_match_multy, Single=KEY_ITEM_ACQUISITOIN_COURSE.item_match_single};
	public UILabel 		m_labelTitle;
	public UITexture	m_textureItem;
	public UILabel 		m_itemName;
	public UISprite 	m_spriteClass;
	public GameObject   m_objRare;
	public UILabel 		m_equipLevel;
	public GameObject   m_objBtnSet1;
	public GameObject   m_objBtnSet2;
	public GameObject   m_objBtnSet3;
	public UILabel		m_labelSet1Btn;
	public UILabel 		m_labelSet2BtnA;
	public UILabel 		m_labelSet2BtnB;
	public UILabel 		m_labelSet3BtnA;
	public UILabel 		m_labelSet3BtnB;
	public UILabel 		m_labelSet3BtnC;

	/// <summary>
	/// Count of non-empty course slots found by the last SetItemAcquisitionCourse call; it decides
	/// which button set is visible.
	/// </summary>
	int 			m_iBtnSetID;
	/// <summary>
	/// Course IDs of the visible buttons in display order, rebuilt on each SetItemAcquisitionCourse
	/// call. It stays null if no Init has shown a button yet.
	/// </summary>
	int[]			m_arr_Course;
	/// <summary>
	/// Only InitElementItemInfo sets this; the other Init paths keep whatever value it already had
	/// (false by default). When true, the gacha, multi and single routes also broadcast a request
	/// to close the upgrade popup.
	/// </summary>
	bool			m_IsInUpgradePopup = false;
	tagRecipeItemInfo m_recipeInfo = new tagRecipeItemInfo();
	eAcquisitionItemType m_GetItemType = eAcquisitionItemType.PARTS_NORMAL;



	void Awake(){
		Initialize(true);
		m_labelTitle.text = ZpGlobalText.Instance.GetString("GetRoute_Title");
	}


	/// <summary>
	/// Linear scan over every recipe row; returns true as soon as any recipe produces iItemID, so
	/// crafted parts get the PARTS_MAKE course list instead of PARTS_NORMAL.
	/// </summary>
	public bool CheckMakePartsType( int iItemID )
	{
		foreach( KeyValuePair<int, tagRecipeItemInfo> r in ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetData() )
		{
			tagRecipeItemInfo recipeInfo = r.Value;

			if( iItemID == recipeInfo.ResultItemID )
				return true;
		}
		return false;
	}


	/// <summary>
	/// iItemType 0 takes the part path (class icon, required level, make check) and 1 takes the
	/// character path (class and level hidden). Any other value skips both and only updates the
	/// rare icon. A null item leaves the popup unchanged.
	/// </summary>
	public void InitItemInfo( AldaRo.KMUserItem _itemInfo, int iItemType )
	{
		if( _itemInfo == null) 
			return;

		if( iItemType == 0 )
		{
			ZpUIHelper.AutoUILabelResize(m_itemName, ZpGlobals.s_ScriptItemDB.GetItemDB(_itemInfo.itemId, KEY_ITEMDB.s_Name) as string);
			m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath(_itemInfo.itemId) + ZpGlobals.s_ScriptItemDB.GetItemDB(_itemInfo.itemId, KEY_ITEMDB.s_Icon.ToString()));

			ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _itemInfo.itemId);

			int equipLimit = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_itemInfo.itemId, KEY_ITEMDB.i_ReqLv.ToString());
			// A required level of 0 or less means no level limit, so the label is hidden rather
			// than showing a zero.
			if( equipLimit > 0 )
				ZpItemUtil.SetLabelForLevelInfo(ref m_equipLevel, equipLimit, string.Empty);
			else
				NGUITools.SetActive(m_equipLevel, false);

			if( CheckMakePartsType( _itemInfo.itemId )) SetItemAcquisitionCourse(eAcquisitionItemType.PARTS_MAKE);
			else SetItemAcquisitionCourse(eAcquisitionItemType.PARTS_NORMAL);
		}
		else if( iItemType == 1 ) 
		{			
			m_itemName.text = ZpItemDB.Instance.GetItemDB(_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString()) as string;
			
			string strTexturePath = (string) ZpGlobals.s_ScriptItemDB.GetItemDB( _itemInfo.itemId, KEY_ITEMDB.s_Icon.ToString() );
			// The character branch resolves the resource folder from the item's type, while the
			// part branch passes the item ID directly.
			m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture( ZpItemUtil.GetItemResourcePath( ZpItemUtil.GetItemType( _itemInfo.itemId ) ) + strTexturePath);
			
			NGUITools.SetActive(m_spriteClass.gameObject, false);
			NGUITools.SetActive(m_equipLevel, false);

			SetItemAcquisitionCourse(eAcquisitionItemType.CHARACTER);
		}

		// Item Rare CHECK
		ZpItemUtil.SetRareItemIcon(m_objRare, _itemInfo.itemId);
	}

	/// <summary>
	/// Resolves the recipe row from the product's ItemID, then shows the recipe item's name and
	/// icon with the class taken from the recipe row instead of the item DB.
	/// </summary>
	public void InitRecipeItemInfo(AldaRo.KMProductItem _recipeitemInfo )
	{
		if( _recipeitemInfo == null ) return;

		int iRecipeClass = 0;
		m_recipeInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(_recipeitemInfo.ItemID);

		ZpUIHelper.AutoUILabelResize(m_itemName, ZpGlobals.s_ScriptItemDB.GetItemDB(m_recipeInfo.RecipeItemID, KEY_ITEMDB.s_Name) as string);
		NGUITools.SetActive(m_textureItem.gameObject, true);
		m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT) + ZpGlobals.s_ScriptItemDB.GetItemDB(m_recipeInfo.RecipeItemID, KEY_ITEMDB.s_Icon.ToString()));

		NGUITools.SetActive(m_spriteClass.gameObject, true);

		// Rarity is looked up by the product's ItemID, not by m_recipeInfo.RecipeItemID used for
		// the name and icon.
		ZpItemUtil.SetRareItemIcon(m_objRare, _recipeitemInfo.ItemID);

		iRecipeClass = m_recipeInfo.ItemClass;
		m_spriteClass.spriteName = ZpItemUtil.GetItemSpriteClassName(iRecipeClass);
		m_spriteClass.MakePixelPerfect();
		NGUITools.SetActive(m_equipLevel, false);
		
		SetItemAcquisitionCourse(eAcquisitionItemType.RECIPE);
	}

	/// <summary>
	/// Shows one ingredient of a recipe. Slots 1 to 3 map to IngredientID_1 to IngredientID_3, and
	/// any other slot value, including 0 or 5, falls through to IngredientID_4.
	/// </summary>
	public void InitRecipeElementItemInfo(AldaRo.KMProductItem _recipeitemInfo, int iSlotID ) 
	{
		if( _recipeitemInfo == null ) return;

		m_recipeInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(_recipeitemInfo.ItemID);

		int iItemClass=0, iItemID;
		if( iSlotID == 1 ) iItemID = m_recipeInfo.IngredientID_1;
		else if( iSlotID == 2 ) iItemID = m_recipeInfo.IngredientID_2;
		else if( iSlotID == 3 ) iItemID = m_recipeInfo.IngredientID_3;
		else iItemID = m_recipeInfo.IngredientID_4;

		ZpUIHelper.AutoUILabelResize(m_itemName, ZpGlobals.s_ScriptItemDB.GetItemDB(iItemID, KEY_ITEMDB.s_Name) as string);
		NGUITools.SetActive(m_textureItem.gameObject, true);
		m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT) + ZpGlobals.s_ScriptItemDB.GetItemDB(iItemID, KEY_ITEMDB.s_Icon.ToString()));
		
		NGUITools.SetActive(m_spriteClass.gameObject, true);
		iItemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(iItemID, KEY_ITEMDB.i_Class);
		m_spriteClass.spriteName =  ZpItemUtil.GetItemSpriteClassName(iItemClass);
		m_spriteClass.MakePixelPerfect();
		ZpItemUtil.SetRareItemIcon(m_objRare, iItemID);
		NGUITools.SetActive(m_equipLevel, false);
		
		ELEMENTCOMPOSS_TYPE compType = (ELEMENTCOMPOSS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(iItemID, CS_ELEMENT.i_ElementType.ToString());
		// If the element type is neither ELEMENT nor COMPOSS, no course is set, and the buttons
		// and m_arr_Course keep their state from the previous Init.
		if( compType == ELEMENTCOMPOSS_TYPE.ELEMENT ) SetItemAcquisitionCourse(eAcquisitionItemType.DISASSEMBLE_ELEMENTS);
		else if( compType == ELEMENTCOMPOSS_TYPE.COMPOSS ) SetItemAcquisitionCourse(eAcquisitionItemType.PLAY_ELEMENTS);
	}

	public void InitElementItemInfo( int _nElementID, bool IsInUpgradePopup )
	{
		ZpUIHelper.AutoUILabelResize(m_itemName, ZpGlobals.s_ScriptItemDB.GetItemDB(_nElementID, KEY_ITEMDB.s_Name) as string);
		NGUITools.SetActive(m_textureItem.gameObject, true);
		m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT) + ZpGlobals.s_ScriptItemDB.GetItemDB(_nElementID, KEY_ITEMDB.s_Icon.ToString()));
		
		NGUITools.SetActive(m_spriteClass.gameObject, true);
		m_spriteClass.spriteName = ZpItemUtil.GetItemSpriteClassName((int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nElementID, KEY_ITEMDB.i_Class));
		m_spriteClass.MakePixelPerfect();
		ZpItemUtil.SetRareItemIcon(m_objRare, _nElementID);		
		NGUITools.SetActive(m_equipLevel, false);

		ELEMENTCOMPOSS_TYPE compType = (ELEMENTCOMPOSS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nElementID, CS_ELEMENT.i_ElementType.ToString());
		if( compType == ELEMENTCOMPOSS_TYPE.ELEMENT ) SetItemAcquisitionCourse(eAcquisitionItemType.DISASSEMBLE_ELEMENTS);
		else if( compType == ELEMENTCOMPOSS_TYPE.COMPOSS ) 
		{
			ItemClass itemClass = (ItemClass)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nElementID, KEY_ITEMDB.i_Class);
			// Compound elements of class S or higher come from S-class assembly. Lower classes
			// come from play, so for example an A-class compound gets PLAY_ELEMENTS.
			if (itemClass >= ItemClass.S) 
				SetItemAcquisitionCourse(eAcquisitionItemType.S_CLASS_ASSEMBLE_ELEMENTS);
			else
				SetItemAcquisitionCourse(eAcquisitionItemType.PLAY_ELEMENTS);
		}

		m_IsInUpgradePopup = IsInUpgradePopup;
	}

	/// <summary>
	/// Maps a course ID to its localized button text. The empty course returns the literal "empty"
	/// without a lookup, and an unknown ID returns a single space.
	/// </summary>
	string GetCourseString( int courseID )
	{
		string sCourse = " ";

		switch( courseID )
		{
		case KEY_ITEM_ACQUISITOIN_COURSE.empty: sCourse = "empty"; break;
		case KEY_ITEM_ACQUISITOIN_COURSE.item_gacha:			sCourse = ZpGlobalText.Instance.GetString("GetRoute_Gacha");		break;
		case KEY_ITEM_ACQUISITOIN_COURSE.item_make:				sCourse = ZpGlobalText.Instance.GetString("GetRoute_Make");			break;
		case KEY_ITEM_ACQUISITOIN_COURSE.item_disassemble:		sCourse = ZpGlobalText.Instance.GetString("GetRoute_Decomposition");break;
		case KEY_ITEM_ACQUISITOIN_COURSE.item_match_multy:		sCourse = ZpGlobalText.Instance.GetString("GetRoute_MultiPremium");	break;
		case KEY_ITEM_ACQUISITOIN_COURSE.item_match_single :	sCourse = ZpGlobalText.Instance.GetString("GetRoute_Single");		break;
		}
		
		return sCourse;
	}

	/// <summary>
	/// Counts the non-empty entries among the first four course slots, and that count picks the
	/// button set. A count of 1 or 2 reads labels from slots 0 and 1, and a count of 3 or 4 uses
	/// the three-button set filled from slots 0 to 2. For example, course slots {gacha, make,
	/// empty, empty} give a count of 2, show set 2 labelled gacha and make, and set m_arr_Course to
	/// {gacha, make}.
	/// </summary>
	void SetItemAcquisitionCourse(eAcquisitionItemType itemType )
	{
		this.m_GetItemType = itemType;

		tagItemAcquisitionCourse itemCourseInfo = ZpGlobals.s_ScriptCSVDataPool.IfAcquisitionCourse.GetAcquisitionCourseData(itemType);

		m_iBtnSetID = 0;
		if( itemCourseInfo.arr_Course[0] != KEY_ITEM_ACQUISITOIN_COURSE.empty ) m_iBtnSetID++;
		if( itemCourseInfo.arr_Course[1] != KEY_ITEM_ACQUISITOIN_COURSE.empty ) m_iBtnSetID++;
		if( itemCourseInfo.arr_Course[2] != KEY_ITEM_ACQUISITOIN_COURSE.empty ) m_iBtnSetID++;
		if( itemCourseInfo.arr_Course[3] != KEY_ITEM_ACQUISITOIN_COURSE.empty ) m_iBtnSetID++;

		if( m_iBtnSetID == 0 )
		{
			m_objBtnSet1.SetActive(false);
			m_objBtnSet2.SetActive(false);
			m_objBtnSet3.SetActive(false);
		}
		else if( m_iBtnSetID == 1 )
		{
			m_objBtnSet1.SetActive(true);
			m_objBtnSet2.SetActive(false);
			m_objBtnSet3.SetActive(false);
			m_labelSet1Btn.text = GetCourseString(itemCourseInfo.arr_Course[0]);
			m_arr_Course = new int[1];
			m_arr_Course[0] = itemCourseInfo.arr_Course[0];
		}
		else if( m_iBtnSetID == 2 )
		{
			m_objBtnSet1.SetActive(false);
			m_objBtnSet2.SetActive(true);
			m_objBtnSet3.SetActive(false);
			m_labelSet2BtnA.text = GetCourseString(itemCourseInfo.arr_Course[0]);
			m_labelSet2BtnB.text = GetCourseString(itemCourseInfo.arr_Course[1]);
			m_arr_Course = new int[2];
			m_arr_Course[0] = itemCourseInfo.arr_Course[0];
			m_arr_Course[1] = itemCourseInfo.arr_Course[1];
		}
		else
		{
			m_objBtnSet1.SetActive(false);
			m_objBtnSet2.SetActive(false);
			m_objBtnSet3.SetActive(true);
			m_labelSet3BtnA.text = GetCourseString(itemCourseInfo.arr_Course[0]);
			m_labelSet3BtnB.text = GetCourseString(itemCourseInfo.arr_Course[1]);
			m_labelSet3BtnC.text = GetCourseString(itemCourseInfo.arr_Course[2]);
			m_arr_Course = new int[3];
			m_arr_Course[0] = itemCourseInfo.arr_Course[0];
			m_arr_Course[1] = itemCourseInfo.arr_Course[1];
			m_arr_Course[2] = itemCourseInfo.arr_Course[2];
		}
	}

	/// <summary>
	/// iCourse is 1-based, matching the button letters A=1, B=2, C=3. A position past the end of
	/// m_arr_Course logs an error and returns the enum value 0. A position of 0 or below is not
	/// caught here.
	/// </summary>
	CourseType GetCourseType( int iCourse ) 
	{
		if( m_arr_Course.Length < iCourse ) 
		{ 
			Debug.LogError("Over Course count" ); 
			return 0;
		}

		return (CourseType)m_arr_Course[(iCourse-1)];
	}

	void ProcessButtonCourse( int iCourse )
	{
		// Routes to another screen by the course behind the pressed button. Values without a case,
		// such as Empty, do nothing.
		CourseType ct = GetCourseType(iCourse);


		switch( ct )
		{
		case CourseType.Gacha:	
			ZpItemGachaInappStorePopup gachaPoup = ZpGlobals.GlobalGUI.ShowItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.ItemGacha);	
			if( m_IsInUpgradePopup )
			{
				ZpEventListener.Broadcast("CallCloseUpgradePopup");
			}
			break;
		case CourseType.Make: 
			// Switches the garage's item category tab to RECIPE through the main menu scene chain,
			// without the null check on MainMenuScene that the Multi and Single cases use.
			ZpGlobals.SceneM.MainMenuScene.MyRoom.m_bottomMenu.m_garageMng.m_itemTypeCategoryTab.ChageTapMenu( ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.RECIPE );
			break;
		case CourseType.Disassemble:  
			ZpEventListener.Broadcast("CallDisassemblePopup");
			break;

		case CourseType.Multi:	
			if( ZpGlobals.SceneM.MainMenuScene != null )
			{
				ZpGlobals.SceneM.MainMenuScene.ShowChannelSelect(true);
			}
			if( m_IsInUpgradePopup )
			{
				ZpEventListener.Broadcast("CallCloseUpgradePopup");
			}
			// Only the multi-match route calls CashGuideInit after opening channel select.
			ZpGlobals.PlayerM.CashGuideInit();
			break;
		case CourseType.Single:	
			if( ZpGlobals.SceneM.MainMenuScene != null )
			{
				ZpGlobals.SceneM.MainMenuScene.ShowGameModeSelect(true);
			}
			if( m_IsInUpgradePopup )
			{
				ZpEventListener.Broadcast("CallCloseUpgradePopup");
			}
			break;
		}
	}

	/// <summary>
	/// Each button handler closes the popup before routing, then passes its button's 1-based
	/// position in the visible set to ProcessButtonCourse.
	/// </summary>
	void PressButton_Set1()
	{
		PressButton_Close();
		ProcessButtonCourse( 1 );
	}
	void PressButton_Set2A()
	{
		Debug.Log("Goto PressButton_Set2A!!!!");
		PressButton_Close();
		ProcessButtonCourse( 1 );
	}
	void PressButton_Set2B()
	{
		Debug.Log("Goto PressButton_Set2B!!!!");
		PressButton_Close();
		ProcessButtonCourse( 2 );
	}
	void PressButton_Set3A()
	{
		Debug.Log("Goto PressButton_Set3A!!!!");
		PressButton_Close();
		ProcessButtonCourse( 1 );
	}
	void PressButton_Set3B()
	{
		Debug.Log("Goto PressButton_Set3B!!!!");
		PressButton_Close();
		ProcessButtonCourse( 2 );
	}
	void PressButton_Set3C()
	{
		Debug.Log("Goto PressButton_Set3C!!!!");
		PressButton_Close();
		ProcessButtonCourse( 3 );
	}
}
