/*
 * Displays one part in a selection slot. SetItemInfo switches between an empty placeholder and the
 * item view, then fills the icon, name, upgrade level, class sprite and rare marker from the item
 * DB. The shown item is cached in m_itemInfo so that pressing the slot can broadcast its uid as
 * DeselectItem.
 */
using UnityEngine;

public class ZpGarage_PartsAlchemy_SelectedItemInfo : MonoBehaviour
{
    public GameObject m_objItemInfoRoot;
    public GameObject m_objEmptyRoot;
    public UITexture m_textureItemIcon;
    public UILabel m_labelItemName;
    public UILabel m_labelUpgradeLV;
    public UISprite m_spriteClass;
    public GameObject m_objRare;

    public UILabel m_labelEmptyDesc;

    AldaRo.KMUserItem m_itemInfo;

    void Awake()
    {
        ZpUIHelper.AutoUILabelResize(m_labelEmptyDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Alchemy_Input_Desc"));
        // The placeholder is visible until the first SetItemInfo call.
        NGUITools.SetActive(m_objEmptyRoot, true);
    }

    // 재조합 목록에 등록할 것에 대한 정보 세팅
    public void SetItemInfo(AldaRo.KMUserItem _itemInfo)
    {
        bool bEmpty = (_itemInfo == null);
        NGUITools.SetActiveSelf(m_objItemInfoRoot, !bEmpty);
        NGUITools.SetActiveSelf(m_objEmptyRoot, bEmpty);

        // A null item only swaps the roots and leaves m_itemInfo holding the last item; passing
        // the same uid again skips reloading the icon and labels.
        if (bEmpty == true || (m_itemInfo != null && m_itemInfo.itemUid == _itemInfo.itemUid))
            return;

        m_itemInfo = _itemInfo;

        // Icon
        string strItemIconPath = ZpItemUtil.GetItemResourcePath(ZpItemUtil.GetItemType(_itemInfo.itemId));
        string strItemIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_itemInfo.itemId, KEY_ITEMDB.s_Icon.ToString());
        m_textureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strItemIconPath + strItemIconName);
        // When no icon texture loads, the icon object is hidden instead of showing an empty
        // texture.
        if (m_textureItemIcon.mainTexture == null)
            NGUITools.SetActive(m_textureItemIcon.gameObject, false);
        else
            NGUITools.SetActive(m_textureItemIcon.gameObject, true);

        // ItemName
        ZpUIHelper.AutoUILabelResize(m_labelItemName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Name));

        // Upgrade Level
        int nMaxUpgradeLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);
        // At or above the maximum level for the item's class, the label shows the max text instead
        // of a number; for example, level 10 with a max of 10 shows the max text.
        if (m_itemInfo.upgradeLevel >= nMaxUpgradeLevel)
            ZpUIHelper.AutoUILabelResize(m_labelUpgradeLV, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"));
        else
            ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgradeLV, m_itemInfo.upgradeLevel);

        ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _itemInfo.itemId);
        ZpItemUtil.SetRareItemIcon(m_objRare, _itemInfo.itemId);
    }

    public void PressButton_Unselected()
    {
        // Nothing is broadcast until an item has been shown at least once.
        if(m_itemInfo != null)
            ZpEventListener.Broadcast("DeselectItem", m_itemInfo.itemUid);
    }
}
