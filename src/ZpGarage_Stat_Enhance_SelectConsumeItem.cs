/*
 * Represents one cell in the selected-consumables grid: it shows the part's name, icon, class,
 * rare marker and level, and on press broadcasts a deselect event carrying its item.
 */
using UnityEngine;

public class ZpGarage_Stat_Enhance_SelectConsumeItem : ZpGridListItem<AldaRo.KMUserItem>
{
	public		UILabel					mLabel_Lv;
	public		UISprite				mSprite_Class;
	public		GameObject				mObj_Rare;

	string			mLevelText;

	void Awake()
	{
		mLevelText = ZpGlobals.s_ScriptCSVGlobalText.GetString("InfoLabelLevel");
	}

	public override bool	InitItems(AldaRo.KMUserItem _IngredientItem)
	{
		// Class, rare and level are skipped when base init fails.
		bool bInitOK = base.InitItems(_IngredientItem);
		if (!bInitOK)
			return bInitOK;

		SetClass();

		SetRare();

		SetLevel();

		return bInitOK;
	}

	protected override void		SetItemName()
	{
		if (null == m_labelItemName)
			return;


		m_labelItemName.text					= (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString());
	}

	protected override void		SetIcons()
	{
		if (!base.SetIcons(m_itemInfo.itemId))
			return;
	}

	void	SetClass()
	{
		ZpItemUtil.SetItemClassIcon(ref mSprite_Class, m_itemInfo.itemId);
	}

	void	SetRare()
	{
		ZpItemUtil.SetRareItemIcon(mObj_Rare, m_itemInfo.itemId);
	}

	void	SetLevel()
	{
		int nCurrentLv	= m_itemInfo.upgradeLevel;
		int nMaxLv		= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);
		// At or above the class's max level, the max-level text replaces the level number.
		if (nMaxLv <= nCurrentLv)
		{
			ZpUIHelper.AutoUILabelResize(mLabel_Lv, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"));
		}
		else
		{
			mLabel_Lv.text = mLevelText + System.Convert.ToString(nCurrentLv);
		}
	}

	public	override	bool	PressCheckItem()
	{
		// Runs the base press handling, then broadcasts DeSelectConsumeItem with this item
		// whatever the base returned.
		bool bPress		= base.PressCheckItem();

		// 선택 취소 이벤트
		ZpEventListener.Broadcast("DeSelectConsumeItem", m_itemInfo);

		return bPress;
	}
}
