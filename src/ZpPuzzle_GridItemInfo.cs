/*
 * Shows one reward entry in a selectable grid list and reports the player's choice. InitItems
 * resolves the reward's first item, which SetItemName and SetIcons then use for the label and
 * avatar icon. SetCheckItem and PressCheckItem keep the check mark in line with m_bChecked and
 * announce a confirmed press.
 */
using UnityEngine;

// I. GridItemInfo
public class ZpPuzzle_GridItemInfo : ZpGridListItem<tagRewardInfo>
{

    public GameObject mObj_Check;
    ItemUIInfo m_RewardItemInfo;


	public tagRewardInfo RewardInfo
	{
		get
		{
			return m_itemInfo;
		}
	}

	/// <summary>
	/// Returns false without calling the base when no item info exists for the reward id, so the
	/// entry is not set up.
	/// </summary>
	public override bool InitItems( tagRewardInfo _itemUIInfo )
	{
        ItemUIInfo[] ItemUIInfoArray = ZpItemUtil.GetItemUIInfoWithReward(_itemUIInfo.m_nId);
        if ( ItemUIInfoArray == null)
        {
            return false;
        }

        // Only the first resolved item is kept; the name and icon shown come from it alone.
        m_RewardItemInfo = ItemUIInfoArray[0];
		return base.InitItems( _itemUIInfo );
	}

	protected override void SetItemName()
	{
        m_labelItemName.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB( m_RewardItemInfo.itemID, KEY_ITEMDB.s_Name.ToString() );
	}

	protected override void SetIcons()
	{
        string strPath = "Icon/AvatarImage/";
        string strIconName = ( string )ZpGlobals.s_ScriptItemDB.GetItemDB( m_RewardItemInfo.itemID, KEY_ITEMDB.s_Icon.ToString() );
        string strTexPath = strPath + strIconName;
		m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture( strTexPath );
	}

    public void SetCheckItem(bool bCheck)
    {
        // The check object is optional; the flag below is stored even when it is unassigned.
        if(mObj_Check)
            NGUITools.SetActive(mObj_Check, bCheck);

        m_bChecked = bCheck;
    }

    /// <summary>
    /// A press the base rejects returns false with no visual change and no broadcast; otherwise the
    /// current m_bChecked is mirrored and "SelectPuzzle" carries the reward id.
    /// </summary>
    public override bool PressCheckItem()
    {
        if(!base.PressCheckItem())
            return false;

        SetCheckItem(m_bChecked);

        ZpEventListener.Broadcast("SelectPuzzle", m_itemInfo.m_nId);
        return m_bChecked;
    }
}
