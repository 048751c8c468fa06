/*
 * Fills one in-app store entry from the tagInAppStoreInfo passed as the first parameter, then
 * handles presses on its purchase button. Initialize stores that record in m_itemInfo. It then
 * chooses the layout root, the icon widget, the price sprite and which pair of name labels is
 * visible, and fills in their text. PressButton_Purchase later reads those same labels and
 * m_itemInfo to build the confirmation text, so Initialize has to run first. The static
 * IsPressButton flag on ZpItemGachaInappStorePopup is set on the first press and stops later
 * presses from doing anything.
 */
using System;
using System.Text;
using UnityEngine;
using AldaRo;

public class ZpItemGachaInappStore_InappContents : ZpGeneralContents
{
    /// <summary>
    /// Member names are turned into NGUI sprite names with ToString(), so renaming a member changes
    /// which sprite is shown.
    /// </summary>
    enum PRICE_TYPE : int
    {
        icon_store_gold,
        icon_store_star,
        icon_store_paper,
        icon_store_Dollar,
        icon_store_paper2,
        icon_store_Dollar2,
    }

    /// <summary>
    /// Set by Initialize and read by PressButton_Purchase, which also hands it to the confirm
    /// dialog as its parameter.
    /// </summary>
    tagInAppStoreInfo m_itemInfo;
    public GameObject m_spriteHot;
    public UISprite m_spriteItemIcon;
    public UITexture m_textureItemIcon;
    public UILabel m_labelBonus;
    public UILabel m_labelDesc;
    public UILabel m_labelDesc2;
    /// <summary>
    /// The two FontMsyh labels receive the same text as the two default name labels, and Initialize
    /// shows them in place of those labels only for ELEMENT items.
    /// </summary>
    public UILabel mLabel_DescFontMsyh;
    public UILabel mLabel_Desc2FontMsyh;
    public UISprite m_spritePriceType;
    public UISprite m_spritePriceBG;
    public UILabel m_labelPrice;

    /// <summary>
    /// After Initialize, one of these two roots is active and the other is inactive, chosen by the
    /// millions digit of the item ID.
    /// </summary>
    public GameObject obj_InappItem;
    public GameObject obj_FixedItem;

    /// <summary> 아이템 UI 처리(초기화) </summary>
    public override void Initialize(ZpParameter _param)
    {
        // A missing or empty parameter hides the whole entry and leaves m_itemInfo unchanged.
        if (_param == null || _param.Length() < 1)
        {
            NGUITools.SetActiveSelf(gameObject, false);
            return;
        }
        m_itemInfo = (tagInAppStoreInfo)_param[0];

        int nItemID = m_itemInfo.ItemID;

        // Takes the millions digit of the ID. For example, 15012345 / 1000000 = 15 and 15 % 10 =
        // 5, so that ID gets the fixed-item layout.
        int nItemType = (nItemID/1000000)%10;
        if(nItemType == 5)
        {
            obj_InappItem.SetActive(false);
            obj_FixedItem.SetActive(true);
        }
        else
        {
            obj_InappItem.SetActive(true);
            obj_FixedItem.SetActive(false);
        }

        string strItemIcon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.s_Icon.ToString());

        // 상품에따른 아이콘.
        int nProductID = (m_itemInfo.GroupItemInfo.itemList != null &&
            m_itemInfo.GroupItemInfo.itemList.Count > 0 ? m_itemInfo.GroupItemInfo.itemList[0].nItemID : 0);
        // nProductID is the first entry of the group item list, or 0 when that list is null or
        // empty. A value of 0 always falls through to the sprite branch at the bottom.
        if (nProductID != 0 && ZpItemUtil.GetItemType(nProductID) == ItemType.PRODUCT)
        {
            NGUITools.SetActiveSelf(m_spriteItemIcon.gameObject, true);
            NGUITools.SetActiveSelf(m_textureItemIcon.gameObject, false);
            m_spriteItemIcon.spriteName = strItemIcon;
            m_spriteItemIcon.MakePixelPerfect();
        }
        else if (nProductID != 0 && ZpItemUtil.GetItemType(nProductID) != ItemType.GOODS)
        {
            // Any type other than PRODUCT or GOODS loads a standalone texture, from the product's
            // resource path followed by the icon name.
            NGUITools.SetActiveSelf(m_textureItemIcon.gameObject, true);
            NGUITools.SetActiveSelf(m_spriteItemIcon.gameObject, false);
            m_textureItemIcon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath(nProductID) + strItemIcon);
            m_textureItemIcon.MakePixelPerfect();
        }
        else
        {
            // GOODS items and entries with no product both use the atlas sprite named by the icon
            // key.
            NGUITools.SetActiveSelf(m_spriteItemIcon.gameObject, true);
            NGUITools.SetActiveSelf(m_textureItemIcon.gameObject, false);
            m_spriteItemIcon.spriteName = strItemIcon;
            m_spriteItemIcon.MakePixelPerfect();
        }

        // 가격 아이콘.
        if (0.0f < m_itemInfo.RealPriceDollar)
        {
            // A positive dollar price marks a real-money item. iOS and the Windows editor show
            // RealPriceDollar, and every other platform shows RealPriceWon cut to a long.
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.WindowsEditor)
            {
                m_spritePriceType.spriteName = PRICE_TYPE.icon_store_Dollar2.ToString();
                m_labelPrice.text = ZpUIHelper.GetValueToCommaNumber(m_itemInfo.RealPriceDollar);
            }
            else
            {
                m_spritePriceType.spriteName = PRICE_TYPE.icon_store_paper2.ToString();
                m_labelPrice.text = ZpUIHelper.GetValueToCommaNumber((long)m_itemInfo.RealPriceWon);
            }

            // The background sprite reference is optional, so a null reference just skips this
            // step.
            if (null != m_spritePriceBG)
            {
                m_spritePriceBG.spriteName = "Btn_Buy_Gold";
            }
        }
        else
        {
            // A dollar price of zero or less means the item is sold for stars, so StarPrice is
            // shown instead.
            m_spritePriceType.spriteName = PRICE_TYPE.icon_store_star.ToString();
            if (null != m_spritePriceBG)
            {
                m_spritePriceBG.spriteName = "Btn_Buy_Star";
            }
            m_labelPrice.text = ZpUIHelper.GetValueToCommaNumber((long)m_itemInfo.StarPrice);

        }

        // Resizes the sprite to fit whichever price icon was chosen above.
        m_spritePriceType.MakePixelPerfect();

        // 아이템 명칭
        string strName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.s_Name.ToString());
        // The name is split on single spaces. The first word goes to the first label pair, and the
        // remaining words are joined with no separator into the second pair; for example, "Gold
        // Big Pack" becomes "Gold" and "BigPack".
        string [] strSplitName = System.Text.RegularExpressions.Regex.Split(strName, " ");
        // Both font variants are filled whatever the category; the category check below decides
        // which pair is visible.
        ZpUIHelper.AutoUILabelResize(m_labelDesc, strSplitName[0], true);
        ZpUIHelper.AutoUILabelResize(mLabel_DescFontMsyh, strSplitName[0], true);
        if (strSplitName.Length > 1)
        {
            m_labelDesc2.enabled = true;
            mLabel_Desc2FontMsyh.enabled = true;

            StringBuilder Desc = new StringBuilder();
            for (int i = 1; i < strSplitName.Length; i++)
            {
                Desc.Append(strSplitName[i]);
            }
            ZpUIHelper.AutoUILabelResize(m_labelDesc2, Desc.ToString(), true);
            ZpUIHelper.AutoUILabelResize(mLabel_Desc2FontMsyh, Desc.ToString(), true);
        }
        else
        {
            // A one-word name disables the second labels' components, although the category block
            // below may still activate their game objects.
            m_labelDesc2.enabled = false;
            mLabel_Desc2FontMsyh.enabled = false;
        }

        // PressButton_Purchase reads the name back from the same pair this check makes visible.
        if (m_itemInfo.Category == ZpInAppStore_TYPE.ELEMENT)
        {
            NGUITools.SetActive(mLabel_DescFontMsyh.gameObject, true);
            NGUITools.SetActive(mLabel_Desc2FontMsyh.gameObject, true);
            NGUITools.SetActive(m_labelDesc.gameObject, false);
            NGUITools.SetActive(m_labelDesc2.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(mLabel_DescFontMsyh.gameObject, false);
            NGUITools.SetActive(mLabel_Desc2FontMsyh.gameObject, false);
            NGUITools.SetActive(m_labelDesc.gameObject, true);
            NGUITools.SetActive(m_labelDesc2.gameObject, true);
        }


        // 보너스
        if (0 >= m_itemInfo.BonusCount)
        {
            // A bonus of zero or less hides the bonus label.
            NGUITools.SetActive(m_labelBonus.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(m_labelBonus.gameObject, true);
            // The bonus text is the localized prefix, then the comma-formatted count, then a unit
            // title picked by category.
            StringBuilder sb = new System.Text.StringBuilder(ZpGlobalText.Instance.GetString("Bonus_Label"));	//보너스: 
            sb.Append(ZpUIHelper.GetValueToCommaNumber(m_itemInfo.BonusCount));

            // 종류에 따른 명칭.
            string key = string.Empty;
            // Categories other than FLOWER, GOLD and STAR leave key as string.Empty before the
            // lookup.
            switch (m_itemInfo.Category)
            {
                case ZpInAppStore_TYPE.FLOWER: key = "Energy_TaskTitle";	 break;
                case ZpInAppStore_TYPE.GOLD: key = "GameMoney_TaskTitle";	 break;
                case ZpInAppStore_TYPE.STAR: key = "Cash_TaskTitle";	 break;
            }
            sb.Append(ZpGlobals.s_ScriptCSVGlobalText.GetString(key));

            ZpUIHelper.AutoUILabelResize(m_labelBonus, sb.ToString(), true);
        }
        // HOT 이미지.
        if (1 == m_itemInfo.HotFlag)
            NGUITools.SetActive(m_spriteHot, true);
        else
            NGUITools.SetActive(m_spriteHot, false);


    }

    /// <summary>
    /// Only writes a log line and changes no state.
    /// </summary>
    private void PressButton_Self()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "ZpInAppStore_Grid_Item_Element - PressButton_Self");
    }

    /// <summary> 인벤토리의 아이템이 최대로 차있는가. </summary>
    private bool CheckInventoryItemMAX()
    {
        bool bRet = false;

        return bRet;
    }

    /// <summary> 구매 </summary>
    private void PressButton_Purchase()
    {
        // While the shared static flag is true, a press does nothing. This method sets the flag
        // and never clears it itself.
        if(ZpItemGachaInappStorePopup.IsPressButton == true)
            return;

        ZpItemGachaInappStorePopup.IsPressButton = true;

        // This default message is overwritten in every platform branch below.
        string strMsg = ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message");
        StringBuilder sbItemName = new StringBuilder();
        // For ELEMENT items the second label comes first, so "Gold" and "BigPack" read back as
        // "BigPack Gold".
        if (m_itemInfo.Category == ZpInAppStore_TYPE.ELEMENT)
        {
            sbItemName.Append(mLabel_Desc2FontMsyh.text);
            sbItemName.Append(" ");
            sbItemName.Append(mLabel_DescFontMsyh.text);
        }
        else
        {
            sbItemName.Append(m_labelDesc.text);
            sbItemName.Append(" ");
            sbItemName.Append(m_labelDesc2.text);
        }

        // Uses the same platform test as Initialize, so m_labelPrice already holds the amount in
        // the currency chosen there. For dollars the iOS format gets name, unit, amount; for stars
        // it gets name, amount, unit.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (0.0f < m_itemInfo.RealPriceDollar)
                strMsg = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"), sbItemName.ToString(), ZpGlobalText.Instance.GetString("Dollar"), m_labelPrice.text); 
            else
                strMsg = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"), sbItemName.ToString(), m_labelPrice.text, ZpGlobalText.Instance.GetString("Star")); 
        }
        else
        {
            // On other platforms the unit depends on RealPriceWon: a positive value gives the won
            // unit, and anything else gives the star unit.
            if (0 < m_itemInfo.RealPriceWon)
                strMsg = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_Android"), sbItemName.ToString(), m_labelPrice.text, ZpGlobalText.Instance.GetString("Won")); 
            else
                strMsg = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_Android"), sbItemName.ToString(), m_labelPrice.text, ZpGlobalText.Instance.GetString("Star")); 
        }

        // CheckEnoughCash receives StarPrice for every category; when it returns false, no dialog
        // or message is opened here.
        if (ZpItemUtil.CheckEnoughCash(m_itemInfo.StarPrice, true))
        {
            // 체력일 경우
            if(m_itemInfo.Category == ZpInAppStore_TYPE.FLOWER)
            {  
                // Projected total after buying, for example 40 held + 50 bought + 10 bonus = 100.
                int nPurchaseFlower = ZpGlobals.PlayerM.Energy + m_itemInfo.RealCount + m_itemInfo.BonusCount;   //플레이어 보유 하트 수량 + 구매가능 하트 수량
                long nMaxFlower = 0;

                // If the flower_max constant is not found, neither a message nor a dialog appears.
                if (ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("flower_max", out nMaxFlower))
                {
                    // 체력을 최대로 보유하고 있는가.
                    if (nMaxFlower < nPurchaseFlower)
                    {
                        // Going over the cap, for example 100 > 90, shows a three-second toast
                        // instead of the confirm dialog.
                        string msg = ZpGlobals.s_ScriptCSVGlobalText.GetString("Recharge_Flower_Fail");     //구매 불가능한 상품입니다.

                        ZpGlobals.GlobalGUI.CreateTweetBox(msg, 3.0f);
                    }
                    else
                    {
                        ZpPopupDialogBase.m_bForceStartClickPos = true;
                        // The InAppStoreBuyConfirm dialog receives m_itemInfo as its parameter.
                        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "InAppStoreBuyConfirm", null, strMsg, ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), new ZpParameter(new object[] { m_itemInfo }));
                    }
                }
            }
            // 캐릭터 키우기 아이템.
            else if (m_itemInfo.Category == ZpInAppStore_TYPE.STAR)
            {
                ZpPopupDialogBase.m_bForceStartClickPos = true;
                // STAR items get the store dialog variant, which also shows the withdrawal text.
                ZpGlobals.GlobalGUI.CreateDialogByStore(ZpGlobalGUI.DialogType.MessageBoxStore, "InAppStoreBuyConfirm", null, strMsg, ZpGlobalText.Instance.GetString("InApp_BuyWithdrawn_Message"), ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), new ZpParameter(new object[] { m_itemInfo }));
            }
            // 뽑기 아이템.
            else
            {
                // ELEMENT items check the inventory first. If it reports full, an error box
                // showing the Item_Inventory_MAX limit replaces the confirm dialog.
                if (m_itemInfo.Category == ZpInAppStore_TYPE.ELEMENT &&
                    CheckInventoryItemMAX())
                {
                    long nMAXItemCount = 0;
                    // If the constant is not found, the count stays 0 and 0 is what the message
                    // shows.
                    ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out nMAXItemCount);

                    //보관함이 가득 찼습니다.	“%d개의 아이템까지 보관할 수 있습니다.”
                    string strMsg2 = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
                    string strTemp = string.Empty;
                    strTemp = string.Format(strMsg2, (int)nMAXItemCount);

                    ZpPopupDialogBase.m_bForceStartClickPos = true;
                    ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, strTemp, ZpGlobalText.Instance.GetString("Item_Purchase_Fail"), null);
                    return;
                }

                ZpPopupDialogBase.m_bForceStartClickPos = true;
                // All remaining categories, including GOLD and ELEMENT, get the same yes/no
                // confirm dialog that flowers use.
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "InAppStoreBuyConfirm", null, strMsg, ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), new ZpParameter(new object[] { m_itemInfo }));
            }
        }
    }
}
