/*
 * One checkable grid entry for a sellable part, showing its name, class and rarity icons and
 * either its upgrade level or a max-level label. Its checkmark and the shared m_bSelected flag are
 * kept equal, so the state survives the grid being rebuilt from the controller's lists. Every
 * toggle goes through CheckItem, which broadcasts SelectPartsItemSellItem and briefly listens for
 * SelectCancelItem so the change can be reverted.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_PartsItemSell_GridListItem : ZpGridListItem<PartsItemSellItemInfo>
{
	#region Local Variables

	public UILabel m_labelUpgrade = null;
	public UISprite m_spriteClass = null;
	public GameObject m_objCheckMark = null;
	public GameObject m_objRare = null;

	#endregion

	#region Private Functions

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	#endregion

	#region Public Functions

	public override bool InitItems(PartsItemSellItemInfo _item)
	{
		// Uses base.SetCheck so that restoring the mark from m_bSelected does not write back into
		// m_itemInfo. A null item shows unchecked.
		base.SetCheck(_item != null ? _item.m_bSelected : false);

		if (!base.InitItems(_item))
			return false;
		
		int nMaxLV = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.m_itemInfo.itemClass);
		// At or above the class's maximum level, the label shows the max text instead of a number.
		if ( m_itemInfo.m_itemInfo.upgradeLevel >= nMaxLV )
		{
			ZpUIHelper.AutoUILabelResize( m_labelUpgrade, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax") );
		}
		else
			ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgrade, m_itemInfo.m_itemInfo.upgradeLevel);

		return true;
	}

	protected override void SetIcons()
	{
		SetIcons(m_itemInfo.m_itemInfo.itemId);
	}

	protected override void SetItemName()
	{
		ZpUIHelper.AutoUILabelResize( m_labelItemName, (string)ZpItemDB.Instance.GetItemDB(m_itemInfo.m_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString()) );
	}

	protected override bool SetIcons(int _nitemID)
	{
		if (!base.SetIcons(_nitemID))
			return false;

		ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _nitemID);
		ZpItemUtil.SetRareItemIcon(m_objRare, _nitemID);

		return true;
	}

	protected override void SetCheck(bool _bCheck)
	{
		base.SetCheck(_bCheck);
		// Keeps the flag on the shared item object in step with the mark.
		m_itemInfo.m_bSelected = _bCheck;
	}

	protected override void SetCheckSprite(bool _bCheck)
	{
		if (m_objCheckMark != null)
		{
			NGUITools.SetActiveSelf(m_objCheckMark, _bCheck);
		}
	}

	public override bool DeselectItem(long _uID)
	{
		if ( m_bChecked && m_itemInfo != null
		    && m_itemInfo.m_itemInfo != null && m_itemInfo.m_itemInfo.itemUid == _uID )
		{
			// CheckItem toggles, so on a checked entry this unchecks it, and returning true ends
			// the grid's search.
			CheckItem(false);
			return true;
		}

		return false;
	}

	public override bool DeselectItem()
	{
		if ( m_bChecked && m_itemInfo != null )
		{
			CheckItem(false);
			return true;
		}

		return false;
	}
	// 중복 체크 해제를 막기 위해 CheckItem()으로 따로 둔다.
	private void CheckItem(bool _bSelectThisItem)
	{
		// The cancel listener exists only around the broadcast, so SelectCancelItem can undo this
		// item's toggle while its selection is being handled.
		ZpEventListener.AddListener("SelectCancelItem", this);
		SetCheck( !m_bChecked );
		ZpEventListener.Broadcast("SelectPartsItemSellItem", new object[] { m_itemInfo.m_itemInfo, _bSelectThisItem });
		ZpEventListener.RemoveListener("SelectCancelItem", this);
	}
	// 선택된 리스트에서 체크를 해제하는 경우를 대비한 메시지 처리
	private void SelectCancelItem(long _uID)
	{
		if ( m_itemInfo != null && m_itemInfo.m_itemInfo != null && m_itemInfo.m_itemInfo.itemUid == _uID )
		{
			// m_bChecked 를 즉시 변경 시킴.
			base.SetCheck( !m_bChecked );
			m_itemInfo.m_bSelected = m_bChecked;
		}
	}

	public override bool PressCheckItem()
	{
		CheckItem(true);
		return true;
	}
	
	#endregion
}
