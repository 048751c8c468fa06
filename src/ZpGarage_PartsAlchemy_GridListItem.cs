/*
 * Renders one material item and toggles its selection. A toggle flips the check, mirrors it into
 * the shared PartsAlchemyItemInfo flag and broadcasts SelectPartsAlchemyItem. A SelectCancelItem
 * with a matching uid that arrives while the listener is registered flips the check back.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_PartsAlchemy_GridListItem : ZpGridListItem<PartsAlchemyItemInfo>
{
	public UISprite m_spriteClass;
	public UILabel m_labelUpgrade;

	public GameObject m_objCheckMark;
	public GameObject m_objRare;

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public override bool InitItems(PartsAlchemyItemInfo _item)
	{
		// Calls the base SetCheck so the stored flag is only read here, not written back. A null
		// item shows as unchecked.
		base.SetCheck(_item != null ? _item.m_bSelected : false);

		if (base.InitItems(_item) != true)
		{
			return false;
		}

		int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.m_itemInfo.itemClass);
		// Items at or above the maximum level for their class show the max-level text instead of a
		// number.
		if (m_itemInfo.m_itemInfo.upgradeLevel >= nMaxLevel)
		{
			ZpUIHelper.AutoUILabelResize(m_labelUpgrade, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"), true);
		}
		else
		{
			ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgrade, m_itemInfo.m_itemInfo.upgradeLevel, string.Empty);
		}

		return true;
	}

	protected override void SetIcons()
	{
		SetIcons(m_itemInfo.m_itemInfo.itemId);
	}

	protected override void SetItemName()
	{
		ZpUIHelper.AutoUILabelResize(m_labelItemName, (string)ZpItemDB.Instance.GetItemDB(m_itemInfo.m_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString()), true);
	}

	protected override bool SetIcons(int _nitemID)
	{
		if (base.SetIcons(_nitemID) != true)
		{
			return false;
		}

		ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _nitemID, false);
		ZpItemUtil.SetRareItemIcon(m_objRare, _nitemID);

		return true;
	}

	protected override void SetCheck(bool _bCheck)
	{
		base.SetCheck(_bCheck);
		m_itemInfo.m_bSelected = _bCheck;
	}

	protected override void SetCheckSprite(bool _bCheck)
	{
		if (m_objCheckMark != null)
		{
			NGUITools.SetActiveSelf(m_objCheckMark, _bCheck);
		}
	}

	/// <summary>
	/// Only a checked item with a matching uid is toggled off, and CheckItem then broadcasts with
	/// false.
	/// </summary>
	public override bool DeselectItem(long _uID)
	{
		if (m_bChecked == true
			&& m_itemInfo != null
			&& m_itemInfo.m_itemInfo != null
			&& m_itemInfo.m_itemInfo.itemUid == _uID)
		{
			CheckItem(false);
			return true;
		}

		return false;
	}

    public override bool DeselectItem()
    {
        if (m_bChecked == true
            && m_itemInfo != null)
        {
            CheckItem(false);
            return true;
        }

        return false;
    }

	private void CheckItem(bool _bSelectThisItem)
	{
		ZpEventListener.AddListener("SelectCancelItem", this);			// 선택 해제 신호를 받기위해 선언
		SetCheck(!m_bChecked);
		ZpEventListener.Broadcast("SelectPartsAlchemyItem", m_itemInfo.m_itemInfo, _bSelectThisItem);
		ZpEventListener.RemoveListener("SelectCancelItem", this);		// 더이상 필요하지 않으므로 선언 해제함.
	}

	/// <summary>
	/// Reverts the toggle through the base SetCheck and copies the result into m_bSelected, so the
	/// grid look and the stored flag agree.
	/// </summary>
	private void SelectCancelItem(long _uID)
	{
		if (m_itemInfo != null && m_itemInfo.m_itemInfo != null && m_itemInfo.m_itemInfo.itemUid == _uID)
		{
			base.SetCheck(!m_bChecked);
			m_itemInfo.m_bSelected = m_bChecked;
		}
	}

	/// <summary>
	/// A press always reports success; a cancel can still revert it through SelectCancelItem.
	/// </summary>
	public override bool PressCheckItem()
	{
		CheckItem(true);
		return true;
	}
}
