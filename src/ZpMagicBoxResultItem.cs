/*
 * One reward cell in the result popup. Init, which the popup calls for each cell, shows the icon
 * and name for a reward id, or an empty icon and blank name when the id is 0 or less. SetItemInfo
 * is a separate path keyed by item id and gacha type; it sets the name, the icon, the class icon
 * and the level label.
 */
using UnityEngine;


//============================================================================
/// <summary>
/// ZpMagicBoxResultItem 뽑기 결과 아이템
/// </summary>
//============================================================================
public class ZpMagicBoxResultItem : MonoBehaviour
{
    public UITexture tex_icon;
    public UILabel txt_name;
    public UILabel txt_item_level;
    public UISprite spr_Class;

    #region PUBLIC_FUNC

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="reward_id">보상 아이디</param>
    public void Init(int reward_id)
    {
        Debug.LogError("Reward_ID : " + reward_id);
		// The popup passes 0 for cells past the end of its reward list, which lands in the empty
		// branch.
		if (reward_id > 0)
		{
            ItemUIInfo[] list = ZpItemUtil.GetItemUIInfoWithReward(reward_id);
            // Only the first entry of the reward's UI info list is shown.
            ItemUIInfo item_ui_info = list[0];

            //-----------아이콘 설정--------------
            tex_icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(item_ui_info.iconPath);

            //-----------이름 주기------------
            txt_name.text = item_ui_info.name;
        }
        else
        {
            tex_icon.mainTexture = ZpItemUtil.LoadEmptyItemTexture();
            txt_name.text = string.Empty;
        }
    }

	public void SetItemInfo( int itemID, int itemLV, eGachaType gacha_type )
	{
		SetItemNameNDesc( itemID, gacha_type );

		SetItemIcon( itemID, gacha_type );

		SetItemClass( itemID, itemLV, gacha_type ); 
	}

	void SetItemClass( int itemID, int itemLV, eGachaType gacha_type )
	{
		// Both branches make the same class icon call.
		switch( gacha_type )
		{
			case eGachaType.SKILL_GACHA:
				ZpItemUtil.SetItemClassIcon( ref spr_Class, itemID, false );
				break; 
			default:
				ZpItemUtil.SetItemClassIcon( ref spr_Class, itemID, false );
				break;
		}

		ZpItemUtil.SetLabelForLevelInfo( ref txt_item_level, itemLV, string.Empty );

	}

	void SetItemNameNDesc( int itemID, eGachaType gacha_type )
	{
		ItemType itemType = ZpItemUtil.GetItemType( itemID );

		if( gacha_type == eGachaType.SKILL_GACHA  )
			itemType = ItemType.PARTS_SKILL;

		string itemName = string.Empty; 
		string itemDesc = string.Empty;

		// Only TOTAL_GACHA looks up a name; any other type passes an empty string to the label.
		switch( gacha_type )
		{
			case eGachaType.TOTAL_GACHA:
                itemName = (string)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());

				itemDesc = ZpGlobalText.Instance.GetString( "GachaResultPopDesc" );
				break;
		}

		ZpUIHelper.AutoUILabelResize( txt_name, itemName, true );
	}

	void SetItemIcon( int itemID, eGachaType gacha_type )
	{
		ItemType itemType = ZpItemUtil.GetItemType( itemID );

		// For SKILL_GACHA the resource folder comes from PARTS_SKILL instead of the item's own
		// type.
		if( gacha_type == eGachaType.SKILL_GACHA )
			itemType = ItemType.PARTS_SKILL;

		string resPath = ZpItemUtil.GetItemResourcePath( itemType );
		string itemIconPath = string.Empty;

		// Only TOTAL_GACHA supplies an icon file name; for other types the path is just the
		// folder.
		switch( gacha_type )
		{
			case eGachaType.TOTAL_GACHA:
                itemIconPath = (string)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.s_Icon.ToString());
				break;
		}

		resPath += itemIconPath;

		tex_icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture( resPath );
	}

    #endregion PUBLIC_FUNC
}
