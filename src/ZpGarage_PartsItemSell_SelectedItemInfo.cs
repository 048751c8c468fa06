/*
 * Entry in the selected-items list showing one inventory item's name, class and rarity icons and
 * its upgrade level, or the max-level text once the level reaches the class maximum.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_PartsItemSell_SelectedItemInfo : ZpGridListItem<KMUserItem>
{
	#region Local Variables

	public UILabel m_labelUpgradeLV = null;
	public UISprite m_spriteClass = null;
	public GameObject m_objRare = null;

	#endregion
	
	#region Public Functions

	public override bool InitItems(KMUserItem _item)
	{
		if (!base.InitItems(_item))
			return false;
		
		int nMaxLV = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);
		if ( m_itemInfo.upgradeLevel >= nMaxLV )
		{
			ZpUIHelper.AutoUILabelResize( m_labelUpgradeLV, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax") );
		}
		else
			ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgradeLV, m_itemInfo.upgradeLevel);
		
		return true;
	}
	
	protected override void SetIcons()
	{
		SetIcons(m_itemInfo.itemId);
	}
	
	protected override void SetItemName()
	{
		ZpUIHelper.AutoUILabelResize( m_labelItemName, (string)ZpItemDB.Instance.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString()) );
	}
	
	protected override bool SetIcons(int _nitemID)
	{
		if (!base.SetIcons(_nitemID))
			return false;
		
		ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _nitemID);
		ZpItemUtil.SetRareItemIcon(m_objRare, _nitemID);
		
		return true;
	}

	public void PressButton_Unselected()
	{
		if (m_itemInfo != null)
		{
			// The controller handles DeselectItem by unchecking the matching grid entry. For an
			// item on another tab, it clears the stored flag and passes the item to the selected
			// list.
			ZpEventListener.Broadcast("DeselectItem", new object[] { m_itemInfo.itemUid });
		}
	}

	#endregion
}
