/*
 * One grid cell for a disassemblable item, showing its icon, class, rarity, upgrade label and
 * check mark. Checking and unchecking go through CheckItem, which toggles the check, mirrors it
 * into the item's m_bSelected flag and broadcasts SelectDisassembleItem. While that broadcast
 * runs, a SelectCancelItem event carrying this item's UID reverts the toggle.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_Disassemble_GridListItem : ZpGridListItem<DisassembleItemInfo>
{
	public UISprite m_spriteClass = null;
	public UILabel m_labelUpgrade = null;
	public GameObject m_objCheckMark = null;
	public GameObject m_objRare = null;

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public override bool InitItems(DisassembleItemInfo _item)
	{
		// The base SetCheck shows the item's m_bSelected without writing to m_itemInfo before
		// base.InitItems runs. A null item shows unchecked.
		base.SetCheck(null != _item ? _item.m_bSelected : false);

		if (false == base.InitItems(_item))
		{ 
			return false; 
		}

		ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgrade, m_itemInfo.m_itemInfo.upgradeLevel, string.Empty);

		return true;
	}


	protected override void SetIcons()
	{
		SetIcons(m_itemInfo.m_itemInfo.itemId);
	}

	protected override void SetItemName()
	{
		ZpUIHelper.AutoUILabelResize(m_labelItemName, (string)ZpItemDB.Instance.GetItemDB(m_itemInfo.m_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString()));
	}

	protected override bool SetIcons(int _nitemID)
	{
		if (false == base.SetIcons(_nitemID))
		{
			return false;
		}

		ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _nitemID);
		ZpItemUtil.SetRareItemIcon(m_objRare, _nitemID);

		return true;
	}

	//아이템을 체크상태로 바꿔버림; (실제 리스트에서 빼지진 않음.
	protected override void SetCheck(bool _bCheck)
	{
		base.SetCheck(_bCheck);

		m_itemInfo.m_bSelected = _bCheck;		
	}

	protected override void SetCheckSprite(bool _bCheck)
	{
		if (null != m_objCheckMark)
		{
			NGUITools.SetActiveSelf(m_objCheckMark, _bCheck);
		}
	}

	public override bool DeselectItem(long _uID)
	{ 
		if (m_bChecked == true &&
			null != m_itemInfo &&
			null != m_itemInfo.m_itemInfo)
		{
			if (_uID == m_itemInfo.m_itemInfo.itemUid)
			{ 
				CheckItem(false);
				return true;
			}			
		}

		return false;
	}

	public override bool DeselectItem()
	{		
		if(true == m_bChecked && null != m_itemInfo)
		{
			CheckItem(false);
			return true;
		}

		return false;
	}

	private void CheckItem(bool _bSelectThisItem)
	{
		// The listener is added only around the broadcast, so only a cancel raised during this
		// broadcast reaches this item.
		ZpEventListener.AddListener("SelectCancelItem", this);

		// The check always toggles; _bSelectThisItem is only forwarded with the broadcast.
		SetCheck(!m_bChecked);

		ZpEventListener.Broadcast("SelectDisassembleItem", new object[] { m_itemInfo.m_itemInfo, _bSelectThisItem });

		ZpEventListener.RemoveListener("SelectCancelItem", this);
	}

	private void SelectCancelItem(long _uID)
	{
		if (m_itemInfo != null && null != m_itemInfo.m_itemInfo && 
			m_itemInfo.m_itemInfo.itemUid == _uID)
		{
			
			base.SetCheck(!m_bChecked);
			m_itemInfo.m_bSelected = m_bChecked;
		}
	}

	public override bool PressCheckItem()
	{
		CheckItem(true);
		
		return true;
	}
}
