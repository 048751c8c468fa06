/*
 * Shows the evolution kit slot: icon, class, and a count of owned against required. The count is
 * coloured and the slot covered when the kits are short. The item is kept for the controller's
 * button check, and setting the same UID again changes nothing.
 */
using UnityEngine;
using AldaRo;

public class PartsEvolution_SelectedKitsItemInfo : MonoBehaviour
{
    public UILabel mLabel_Title;
    public UITexture mTex_Icon;
    public UISprite mSpr_Class;               // 아이템 class
    public UILabel mLabel_Count;

    public UISprite mSpr_Cover = null;
    public UISprite mSpr_CoverAlpha = null;

    public Color mColor_Impossible;
    public Color mColor_Possible;

    KMProductItem m_ItemInfo;
    public KMProductItem ItemInfo
    {
        get { return m_ItemInfo; }
    }

    public void SetItemInfo(KMProductItem _itemInfo, int _nRequireQuantity, bool _bCover = false)
    {
        bool bIsNull = (null == _itemInfo);

        // A null item or an unchanged UID returns early. A placeholder kit uses the kit ID as its
        // UID, so it counts as the same item when shown again.
        if (bIsNull || (null != m_ItemInfo && m_ItemInfo.ItemUID == _itemInfo.ItemUID))
            return;

        m_ItemInfo = _itemInfo;

        ZpUIHelper.AutoUILabelResize(mLabel_Title, ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Kits"), true);

        string strIconPath = ZpItemUtil.GetItemResourcePath(ZpItemUtil.GetItemType(_itemInfo.ItemID));
        string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_itemInfo.ItemID, KEY_ITEMDB.s_Icon.ToString());

        mTex_Icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strIconPath + strIconName);
        if (null == mTex_Icon.mainTexture)
            NGUITools.SetActive(mTex_Icon.gameObject, false);
        else
            NGUITools.SetActive(mTex_Icon.gameObject, true);

        // Class
        ZpItemUtil.SetItemClassIcon(ref mSpr_Class, _itemInfo.ItemID);

        //x / y "Current / Required"
        string strCaption = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Guide_Page"), _itemInfo.Quantity, _nRequireQuantity);
        ZpUIHelper.AutoUILabelResize(mLabel_Count, strCaption, true);

        // A covered slot means the kits are short, so the impossible colour is used.
        if (_bCover == true)
            mLabel_Count.color = mColor_Impossible;
        else
            mLabel_Count.color = mColor_Possible;

        if (null != mSpr_Cover)
            NGUITools.SetActive(mSpr_Cover.gameObject, _bCover);
    }
}
