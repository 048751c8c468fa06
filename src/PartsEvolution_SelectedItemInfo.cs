/*
 * Shows one part in an evolution slot: its title, icon, name, level, class icon, rare marker and
 * an optional cover. The item is kept so other code can read it back, and setting the same item
 * UID again changes nothing.
 */
using UnityEngine;
using AldaRo;

public class PartsEvolution_SelectedItemInfo : MonoBehaviour
{
    public UILabel mLabel_Title;
    public UITexture mTex_Icon;
    public UILabel mLabel_Name;               // 장비 이름
    public UILabel mLabel_Lv;                 // 아이템 레벨
    public UISprite mSpr_Class;               // 아이템 class
    public GameObject mObj_Rare;               // Rare class

    public UISprite mSpr_Cover = null;
    public UISprite mSpr_CoverAlpha = null;
    
    KMUserItem m_ItemInfo;
    public KMUserItem ItemInfo
    {
        get { return m_ItemInfo; }
    }

    /// <summary>
    /// Uses the base parts title by default and the completed parts title for the result slot.
    /// </summary>
    public void SetItemTitle(bool _bIsResult = false)
    {
        string strTitle = string.Empty;

        if (_bIsResult == false)
            strTitle = ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_BaseParts");
        else
            strTitle = ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_CompleteParts");
        
        ZpUIHelper.AutoUILabelResize(mLabel_Title, strTitle, true);
    }

    public void SetItemInfo(KMUserItem _itemInfo, bool _bCover = false)
    {
        bool bIsNull = (null == _itemInfo);

        // A null item or the same UID as the current one returns early, so the cover flag is not
        // reapplied in that case.
        if (bIsNull || (null != m_ItemInfo && m_ItemInfo.itemUid == _itemInfo.itemUid))
            return;

        m_ItemInfo = _itemInfo;

        string strIconPath = ZpItemUtil.GetItemResourcePath(ZpItemUtil.GetItemType(_itemInfo.itemId));
        string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_itemInfo.itemId, KEY_ITEMDB.s_Icon.ToString());

        // The icon path comes from the item type's resource folder plus the icon name in the item
        // database; the icon is hidden if no texture loads.
        mTex_Icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strIconPath + strIconName);
        if (null == mTex_Icon.mainTexture)
            NGUITools.SetActive(mTex_Icon.gameObject, false);
        else
            NGUITools.SetActive(mTex_Icon.gameObject, true);
        
        // 장비 이름
        ZpUIHelper.AutoUILabelResize(mLabel_Name, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ItemInfo.itemId, KEY_ITEMDB.s_Name), true);

        // 레벨 정보 표시
        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_ItemInfo.itemClass);
        // At or above the maximum level for the item's class, the max label is shown instead of a
        // number.
        if (m_ItemInfo.upgradeLevel >= nMaxLevel)
        {
            ZpUIHelper.AutoUILabelResize(mLabel_Lv, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"), true);
        }
        else
        {
            ZpItemUtil.SetLabelForLevelInfo(ref mLabel_Lv, m_ItemInfo.upgradeLevel);
        }


        // class 
        ZpItemUtil.SetItemClassIcon(ref mSpr_Class, _itemInfo.itemId);

        // Rare 
        ZpItemUtil.SetRareItemIcon(mObj_Rare, _itemInfo.itemId);

        if (null != mSpr_Cover)
            NGUITools.SetActive(mSpr_Cover.gameObject, _bCover);
    }
}
