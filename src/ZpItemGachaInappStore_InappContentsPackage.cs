/*
 * Shows one package offer in the in-app store and opens its purchase confirmation. Initialize
 * takes a tagInAppStoreInfo, finds the matching package record by SN, and then runs the setters in
 * order. SetPurchaseCount must run before SetPriceButton, because it computes the
 * mb_PurchaseEnable flag that the button applies. Awake subscribes to the RefreshPurchaseCount
 * event, whose handler reruns those two setters. Prices appear in dollars on iOS and the Windows
 * editor and as RealPriceWon on other platforms.
 */
using System.Text;
using UnityEngine;
using AldaRo;

/// <summary>
/// 상점 - 인앱 상품(패키지) 정보 아이템.
/// </summary>
public class ZpItemGachaInappStore_InappContentsPackage : ZpGeneralContents
{
    /// <summary>
    /// Member names are used as sprite names through ToString().
    /// </summary>
    public enum E_SPECIAL_ITEM_TYPE_BG_SPRITE_NAME
    {
        bg_type1,               //카달로그_하단바_1
        bg_type2,               //카달로그_하단바_2
    }

    /// <summary>
    /// Member names are used as bonus background sprite names through ToString().
    /// </summary>
    public enum E_SPECIAL_ITEM_TYPE_BONUS_BG_SPRITE_NAME
    {
        Assistance_type1_bg,    //보조_type1_bg
        Assistance_type2_bg,    //보조_type2_bg
    }
    
    /// <summary>
    /// Member names are used as price icon sprite names through ToString().
    /// </summary>
    public enum E_PRICE_TYPE_SPRITE_NAME : int
    {
        icon_store_paper2,   //shop_icon_불_2
        icon_store_Dollar2,  //Shop_Icon_코인_2
    }

    //상품명
    public UILabel mLabel_PackageName;

    //보너스 설명
    public UILabel mLabel_BonusDesc;

    //구성 아이템
    public UILabel mLabel_CompositionItem;

    //판매 수량
    public UILabel mLabel_PurchaseCount;

    //가격
    public UILabel mLabel_Price;

    //배경 (버튼)
    public UISprite mSpr_Bg;

    //배경 (보너스)
    public UISprite mSpr_BonusBg;

    //상품 아이콘.
    public UISprite mSpr_Icon;

    //가격 아이콘.
    public UISprite mSpr_PriceType;

    public ZpUIButton mBtn_Purchase;
    public GameObject mObj_HotTag;

    //구성 아이템 텍스트 색상 배열 (특가 종류에 따라 변경된다.)
    public Color[] mColor_BonusDesc;

    /// <summary>
    /// The package record found by SN in Initialize; the bonus, composition, count and
    /// special-effect setters read it.
    /// </summary>
    tagInAppShopPackageItem m_PackageItemInfo;
    tagInAppStoreInfo m_ShopItemInfo;

    /// <summary>
    /// Starts true. SetPurchaseCount sets it false when no purchases remain, and SetPriceButton
    /// applies it to the button.
    /// </summary>
    bool mb_PurchaseEnable = true;


    void Awake()
    {
        // Subscribes this component to the RefreshPurchaseCount event, which the method of the
        // same name below handles.
        ZpEventListener.AddListener("RefreshPurchaseCount", this);
    }

    /// <summary>
    /// 초기화.
    /// </summary>
    public override void Initialize(ZpParameter _param)
    {
        // A missing or empty parameter hides the whole entry.
        if (_param == null || _param.Length() < 1)
        {
            NGUITools.SetActiveSelf(gameObject, false);
            return;
        }

        m_ShopItemInfo = (tagInAppStoreInfo)_param[0];

        // If no package record matches the SN, the method returns with every label untouched and
        // the entry still visible.
        if (false == ZpGlobals.s_ScriptCSVDataPool.IfInAppShopPackageItemInfo.TryGetPackageItem(m_ShopItemInfo.SN, out m_PackageItemInfo))
        {
            return;
        }

        // SetPurchaseCount has to come before SetPriceButton, which applies the enable flag it
        // computes.
        SetPackageName();
        SetBonus();
        SetCompositionItem();
        SetPackageItemIcon();
        SetPurchaseCount();
        SetPriceButton();
        SetHotFlag();

        SetSpecialItem(m_PackageItemInfo.SpecialEffect);
    }

    /// <summary>
    /// 상품명 설정.
    /// </summary>
    void SetPackageName()
    {
        string Name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ShopItemInfo.ItemID, KEY_ITEMDB.s_Name.ToString());

        mLabel_PackageName.text = Name;
    }

    /// <summary>
    /// 보너스 설명 설정.
    /// </summary>
    void SetBonus()
    {
        string BonusDesc = ZpGlobals.s_ScriptCSVGlobalText.GetString("PackageItem_Bonus_Percent");
        // BonusPer fills the first placeholder of the localized format.
        string BonusText = string.Format(BonusDesc, m_PackageItemInfo.BonusPer);

        mLabel_BonusDesc.text = BonusText;
    }


    /// <summary>
    /// 구성 아이템 설정.
    /// </summary>
    void SetCompositionItem()
    {

        string CompositionItem = string.Empty;

        ItemUIInfo[] _arrItemInfo = ZpItemUtil.GetItemUIInfoWithReward(m_PackageItemInfo.RewardID);

        // A null result leaves the label holding whatever text it had before.
        if (null == _arrItemInfo)
        {
            return;
        }

        // Names are joined with " + ", so items A, B and C give "A + B + C". An empty array sets
        // the label to an empty string.
        for (int i = 0; i < _arrItemInfo.Length; i++)
        {
            ItemUIInfo _item = _arrItemInfo[i];

            if (0 < i)
            {
                CompositionItem += (" + ");
            }

            CompositionItem += _item.name;
        }

        mLabel_CompositionItem.text = CompositionItem;
    }

    /// <summary>
    /// 아이템 아이콘 설정.
    /// </summary>
    void SetPackageItemIcon()
    {
        string strItemIcon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ShopItemInfo.ItemID, KEY_ITEMDB.s_Icon.ToString());

        mSpr_Icon.spriteName = strItemIcon;
    }

    /// <summary>
    /// 판매수량 설정.
    /// </summary>
    void SetPurchaseCount()
    {
        int PossibleCount = 0;
        int MaxCount = 0;

        string CountDesc = string.Empty;
        string CountText = string.Empty;

        KMMonthlyPackageInfo MonthlyInfo = null;


        // The remaining count starts at the configured limit. If the player has a record for this
        // ShopSN, past purchases are subtracted, so a limit of 5 with 2 bought shows 3 of 5.
        PossibleCount = MaxCount = m_PackageItemInfo.PurchaseCount;

        if (ZpGlobals.PlayerM.TryGetPackageItem((AldaRo.PurchaseType)m_PackageItemInfo.ShopSN, out MonthlyInfo))
        {
            PossibleCount = (MaxCount - MonthlyInfo.PurchaseCount);
        }

        CountDesc = ZpGlobals.s_ScriptCSVGlobalText.GetString("PackageItem_Purchase_Possible");
        CountText = string.Format(CountDesc, PossibleCount, MaxCount);

        mLabel_PurchaseCount.text = CountText;

        // A remaining count of zero or less turns purchasing off through mb_PurchaseEnable.
        if (PossibleCount <= 0)
        {
            mb_PurchaseEnable = false;
        }
    }

    /// <summary>
    /// 가격 버튼 설정.
    /// </summary>
    void SetPriceButton()
    {
        string PriceText = string.Empty;
        string PackageName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ShopItemInfo.ItemID, KEY_ITEMDB.s_Name.ToString());

        string PriceSpriteName = string.Empty;

        // Uses the same platform test as PressButton_Purchase, so the price shown and the unit in
        // the confirm message match.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            PriceText = string.Format("{0}", ZpUIHelper.GetValueToCommaNumber(m_ShopItemInfo.RealPriceDollar));
            PriceSpriteName = E_PRICE_TYPE_SPRITE_NAME.icon_store_Dollar2.ToString();
        }
        else
        {
            PriceText = string.Format("{0}", ZpUIHelper.GetValueToCommaNumber((long)m_ShopItemInfo.RealPriceWon));
            PriceSpriteName = E_PRICE_TYPE_SPRITE_NAME.icon_store_paper2.ToString();
        }

        mLabel_Price.text = PriceText;
        mSpr_PriceType.spriteName = PriceSpriteName;

        // Applies the enable state that SetPurchaseCount computed.
        SetPriceButtonEnable(mb_PurchaseEnable);
    }

    /// <summary>
    /// HotFlag 설정.
    /// </summary>
    void SetHotFlag()
    {
        // A HotFlag of 0 returns without touching the tag; any other value shows it.
        if (m_ShopItemInfo.HotFlag == 0)
        {
            return;
        }

        NGUITools.SetActive(mObj_HotTag.gameObject, true);
    }

    /// <summary>
    /// RefreshPurchaseCount 이벤트 리스너
    /// </summary>
    void RefreshPurchaseCount()
    {
        // Recomputes the remaining count first, so the button state applied next is current.
        SetPurchaseCount();
        SetPriceButton();
    }

    /// <summary>
    /// 구매 가능 설정 (구매 가능 수량이 0일 경우 false )
    /// </summary>
    void SetPriceButtonEnable(bool _bEnable)
    {
        mBtn_Purchase.enabled = _bEnable;
        // Passes the same flag and the button_bg_on sprite name to TransForSpriteAndLabel.
        mBtn_Purchase.TransForSpriteAndLabel(_bEnable, "button_bg_on");
    }

    /// <summary>
    /// 특가 Special 설정.
    /// </summary>
    void SetSpecialItem(int _nSpecialType)
    {
        // Values 0 and 1 select the matching background, bonus background and colour index. Other
        // values leave the sprites and colour as they were. Value 1 requires mColor_BonusDesc to
        // hold at least two entries.
        switch (_nSpecialType)
        {
            case 0:
                //콘텐츠 배경.
                mSpr_Bg.spriteName = E_SPECIAL_ITEM_TYPE_BG_SPRITE_NAME.bg_type1.ToString();

                //보너스 배경.
                mSpr_BonusBg.spriteName = E_SPECIAL_ITEM_TYPE_BONUS_BG_SPRITE_NAME.Assistance_type1_bg.ToString();
                //구성 아이템 텍스트 색상.
                mLabel_CompositionItem.color = mColor_BonusDesc[0];
                break;
            case 1:
                //콘텐츠 배경.
                mSpr_Bg.spriteName = E_SPECIAL_ITEM_TYPE_BG_SPRITE_NAME.bg_type2.ToString();

                //보너스 배경.
                mSpr_BonusBg.spriteName = E_SPECIAL_ITEM_TYPE_BONUS_BG_SPRITE_NAME.Assistance_type2_bg.ToString();
                mLabel_CompositionItem.color = mColor_BonusDesc[1];
                break;
        }
    }

    /// <summary>
    /// 구매 버튼 클릭.
    /// </summary>
    void PressButton_Purchase()
    {
        // Uses the same static press guard as the single-item entry, so while it is set no store
        // entry reacts.
        if (ZpItemGachaInappStorePopup.IsPressButton == true)
        {
            return;
        }
        ZpItemGachaInappStorePopup.IsPressButton = true;

        // While a transaction-ID reply is still awaited, no dialog opens; the press flag has
        // already been set by this point.
        if (ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket(C2SPacketEnum.CMD_PacketCSRsInAppPurchaseTransactionID))
        {
            return;
        }

        string strMsg = string.Empty;
        string PackageName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ShopItemInfo.ItemID, KEY_ITEMDB.s_Name.ToString());
        
        string unit = string.Empty;
        string PriceText = string.Empty;

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            unit = ZpGlobalText.Instance.GetString("Dollar");
            PriceText = ZpUIHelper.GetValueToCommaNumber(m_ShopItemInfo.RealPriceDollar);

            // The iOS format gets name, unit, price, while the other platform's format below gets
            // name, price, unit.
            strMsg = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_IOS"), PackageName, unit, PriceText);
        }
        else
        {
            unit = ZpGlobalText.Instance.GetString("Won");
            PriceText = ZpUIHelper.GetValueToCommaNumber((long)m_ShopItemInfo.RealPriceWon);

            strMsg = string.Format(ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Message_Android"), PackageName, PriceText, unit);
        }

        ZpPopupDialogBase.m_bForceStartClickPos = true;
        // The confirm dialog carries m_ShopItemInfo, not the package record.
        ZpGlobals.GlobalGUI.CreateDialogByStore(ZpGlobalGUI.DialogType.MessageBoxStore, "InAppStoreBuyConfirm", null, strMsg
            , ZpGlobalText.Instance.GetString("InApp_BuyWithdrawn_Message")
            , ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"), new ZpParameter(new object[] { m_ShopItemInfo }));

    }
}
