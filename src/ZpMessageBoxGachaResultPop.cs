/*
 * Shows the result of a single gacha draw. ZpGachaSystem loads this prefab after its draw
 * animation and calls Initialize with the item ID, level, gacha type and item UID. Initialize
 * keeps the UID, then fills in the name and description, the icon, and the class and level. For
 * the skill gacha, the incoming ID is the skill's PropertyID. Its name, value notice and icon come
 * from the affect tables instead of the item database. Closing by the button broadcasts
 * CancelGachaPurchase so the gacha dialog unlocks its buttons again.
 */
using UnityEngine;

public class ZpMessageBoxGachaResultPop : ZpPopupDialogBase
{
	public UILabel 		txt_desc;

	public UITexture	tex_item_icon;		
	public UILabel		txt_item_name;		
	public UILabel		txt_item_level;		

	public UILabel		txt_btn_confirm;	

	long				itemUID;

	public UISprite		spr_Class;
	public UISprite		spr_Class_Bg;
	public UISprite		spr_Class_Bg_Bottom;
	public UILabel		lbl_Level;

	public ZpMessageBoxGachaResultPop()
	{}

	// Use this for initialization
	void Awake()
	{
		Initialize();

		// 배경이 버튼 및 상점 위에 놓이기에 배경만 살짝 깊이 수정함
		SetIsStartCenterPosition( true );

		m_LabelTitle.text		= ZpGlobalText.Instance.GetString("GachaResultPopTitle");
		txt_desc.text			= ZpGlobalText.Instance.GetString("GachaResultPopDesc");
		txt_btn_confirm.text	= ZpGlobalText.Instance.GetString( "Confirm" );

		// Cleared here and overwritten by Initialize, which runs after the popup is loaded.
		itemUID					= 0;
	}

	public void Initialize( int itemID, int itemLV, eGachaType gacha_type, long itemUID_ = 0 )
	{
		itemUID = itemUID_;
		SetItemInfo( itemID, itemLV, gacha_type );
	}

	private void SetItemInfo( int itemID, int itemLV, eGachaType gacha_type )
	{
		SetItemNameNDesc( itemID, gacha_type );
		SetItemIcon( itemID, gacha_type );
		SetItemClass( itemID, itemLV, gacha_type );
	}

	private void SetItemClass( int itemID, int itemLV, eGachaType gacha_type )
	{
		// Both class backgrounds stay hidden for every gacha type, and only the class icon and
		// level label are set below.
		spr_Class_Bg.gameObject.SetActive(false);
		spr_Class_Bg_Bottom.gameObject.SetActive(false);

		switch( gacha_type )
		{
		// Paint results have no class or level, so both are hidden and the name label is moved to
		// x = 0 to sit centred.
		case eGachaType.PAINT_NORMAL_GACHA:
		case eGachaType.PAINT_HIGH_GACHA:
			spr_Class.gameObject.SetActive( false );
			lbl_Level.gameObject.SetActive( false );
			
			Vector3 pos = txt_item_name.transform.localPosition;
			pos.x = 0.0f;
			txt_item_name.transform.localPosition = pos;
			break;
		default:
			ZpItemUtil.SetItemClassIcon( ref spr_Class, itemID, false );
			ZpItemUtil.SetLabelForLevelInfo( ref lbl_Level, itemLV, string.Empty );
			break;
		}
	}

	private void SetItemNameNDesc( int itemID, eGachaType gacha_type )
	{
		ItemType itemtype = ZpItemUtil.GetItemType( itemID );
		if( gacha_type == eGachaType.SKILL_GACHA )
		{
			// itemID에 따라 다르기 때문에 SKill_itemID로 직접 타입을 지정
			itemtype = ItemType.PARTS_SKILL;
		}

		string item_name = string.Empty;
		string item_desc = string.Empty;

		switch( gacha_type )
		{
		case eGachaType.TOTAL_GACHA:
		case eGachaType.PAINT_NORMAL_GACHA:
		case eGachaType.PAINT_HIGH_GACHA:
			item_name = (string)ZpItemDB.Instance.GetItemDB( itemID, KEY_ITEMDB.s_Name.ToString() );

			item_desc = ZpGlobalText.Instance.GetString("GachaResultPopDesc");
			break;
		case eGachaType.SKILL_GACHA:

			// The name shown is the affect's name, and the description is that name plus its value
			// notice, tinted with an NGUI colour tag, followed by the completion text.
			string str_affect = ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectItemNameForID( itemID );
			string affect_value = str_affect + ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValueNotiForID( itemID );

			item_name = str_affect;
			item_desc = "[34B4FE]" + affect_value + "[-] " + ZpGlobalText.Instance.GetString( "SKillGachaComplate" );
			break;
		}

		ZpUIHelper.AutoUILabelResize( txt_item_name, item_name );
		ZpUIHelper.AutoUILabelResize( txt_desc, item_desc );
	}

	private void SetItemIcon( int itemID, eGachaType gacha_type )
	{
		ItemType itemtype = ZpItemUtil.GetItemType( itemID );
		if( gacha_type == eGachaType.SKILL_GACHA )
		{
			// itemID에 따라 다르기 때문에 SKill_itemID로 직접 타입을 지정
			itemtype = ItemType.PARTS_SKILL;
		}


		// The folder comes from the item type and the file name is appended. For skills, the
		// forced PARTS_SKILL type picks the folder, and the big icon is looked up through the
		// affect's type.
		string icon_path = ZpItemUtil.GetItemResourcePath( itemtype );
		string icon_file_name = string.Empty;

		switch( gacha_type )
		{
		case eGachaType.TOTAL_GACHA:
		case eGachaType.PAINT_NORMAL_GACHA:
		case eGachaType.PAINT_HIGH_GACHA:
			//아이템 아이콘
			icon_file_name = (string)ZpItemDB.Instance.GetItemDB( itemID, KEY_ITEMDB.s_Icon.ToString() );
			break;
		case eGachaType.SKILL_GACHA:
			//스킬 아이콘
			int iAffectType = (int)ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID( itemID );

			icon_file_name = ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetBigIconNameForAffectType( iAffectType );
			break;
		}


		icon_path += icon_file_name;
		tex_item_icon.mainTexture =  ZpGlobals.AssetM.LoadIconTexture( icon_path );
	}

	/// <summary>
	/// Every close path broadcasts these, including closes that do not go through the button.
	/// </summary>
	protected override void Close()
	{
		ZpEventListener.Broadcast( "ShowGachaSaleInfo" );
		ZpEventListener.Broadcast( E_TutorialEvent.TUTORIAL_TOUCH_DONE.ToString() );

		base.Close();
	}

	public override bool PressButton_Close()
	{
		// CancelGachaPurchase is sent only when the base close succeeds.
		if( base.PressButton_Close() )
		{
			ZpEventListener.Broadcast( "CancelGachaPurchase", new ZpParameter() );
			ZpGlobals.GlobalGUI.CloseTweetBox();
			return true;
		}
		return false;
	}
}
