/*
 * Fills a garage enhancement panel with one part's level, class icon, rare marker, name and icon
 * texture. SetItemInfo stores the item and then runs each setter in turn. Every setter reads that
 * stored item, so SetItemInfo must be called before any of them.
 */
using UnityEngine;
using System;

public class ZpGarage_Stat_Enhance_PartsInfo : MonoBehaviour 
{
	public			UILabel				mLabel_Lv;
	public			UILabel				mLabel_ItemName;
	public			UISprite			mSpr_Class;
	public			GameObject			mObj_Rare;
	public			UITexture			mTex_Icon;

	AldaRo.KMUserItem				m_ItemInfo;

	string			mLevelText;

	void Awake()
	{
		mLevelText = ZpGlobals.s_ScriptCSVGlobalText.GetString("InfoLabelLevel");
	}

	public void		SetItemInfo(AldaRo.KMUserItem _ItemInfo)
	{
		m_ItemInfo = _ItemInfo;

		SetLevel();

		SetClass();

		SetRare();

		SetItemName();

		SetIcon();
	}

	void		SetLevel()
	{
		int nCurrentLv	= m_ItemInfo.upgradeLevel;
		int nMaxLv		= ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_ItemInfo.itemClass);
		// At or above the class's max level, the label shows the max-level text, resized to fit,
		// instead of the level prefix plus the number.
		if (nMaxLv <= nCurrentLv)
		{
			ZpUIHelper.AutoUILabelResize(mLabel_Lv, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"));
		}
		else
		{
			mLabel_Lv.text = mLevelText + Convert.ToString(nCurrentLv);
		}
	}

	void		SetClass()
	{
		ZpItemUtil.SetItemClassIcon(ref mSpr_Class, m_ItemInfo.itemId);
	}

	void		SetRare()
	{
		ZpItemUtil.SetRareItemIcon(mObj_Rare, m_ItemInfo.itemId);
	}

	void		SetItemName()
	{
		if (mLabel_ItemName)
		{
			mLabel_ItemName.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemInfo.itemId, KEY_ITEMDB.s_Name.ToString());
		}
	}

	void		SetIcon()
	{
		ItemType nItemType = ZpItemUtil.GetItemType(m_ItemInfo.itemId);
		
		string sResPath = ZpItemUtil.GetItemResourcePath(nItemType);
		string sItemIcon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemInfo.itemId, KEY_ITEMDB.s_Icon.ToString());
		// The icon path is the item type's resource folder followed by the icon name from the item
		// DB.
		sResPath += sItemIcon;

		mTex_Icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(sResPath);
	}
}
