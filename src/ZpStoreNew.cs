/*
 * Runs the gacha popup: it checks the player's balance, sends a total-gacha request, and plays the
 * result effect when the server answers. Start links the two gacha item widgets back to this
 * dialog and registers the two result events. m_gacha_type is stored at send time and used by both
 * result handlers. m_GachaStart is set before a request is sent and cleared when a result arrives,
 * which blocks a second request in between.
 */
using UnityEngine;

public class ZpStoreNew : ZpPopupDialogBase
{

    #region public value
    public UILabel      Label_Cachya_Text;
    #endregion

    #region private value
    /// <summary>
    /// The type from the last SendGachaStart call, passed on to the result effect animation.
    /// </summary>
    eGachaType          m_gacha_type;
    #endregion

    //=============================
    // Basic Method
    //=============================

    bool m_GachaStart = false;

    public ZpCachyaItem mc_CachaItem;       // 일반 캐챠
    public ZpCachyaItem mc_PaintItem;       // 페인트 캐챠

    /// <summary>
    /// Initialises the base dialog, then fills the title and message labels with localised strings.
    /// </summary>
    void Awake()
    {
        base.Initialize(true);

        m_LabelTitle.text = ZpGlobalText.Instance.GetString("Store_TaskTitle");
        Label_Cachya_Text.text = ZpGlobalText.Instance.GetString("Gacha_Message");
    }

    void Start()
    {
        m_gacha_type = eGachaType.NONE;

        m_GachaStart = false;

        mc_CachaItem.c_Store = this;
        mc_PaintItem.c_Store = this;

        ZpEventListener.AddListener("ConfirmGachaResult", this);
        ZpEventListener.AddListener("ConfirmPaintGachaResult", this);
    }

    void PressButtonClose()
    {
        this.PressButton_Close();
        ZpGlobals.GlobalGUI.CloseTweetBox();
    }

    /// <summary>
    /// Prices are checked by price type: GAMEMONEY uses the silver price and CASH the gold price.
    /// Any other type leaves is_enough_money false and returns without sending. coupon_count is not
    /// read here, and is_use_coupon stays false.
    /// </summary>
    public void SendGachaStart( KMGoodsType price_type, 
                                int gold_gacha_price, 
                                int silver_gacha_price, 
                                int coupon_count,
                                eGachaType gacha_type )
    {
        bool is_enough_money = false;
        bool is_use_coupon = false;

        m_gacha_type = gacha_type;

        if (price_type == KMGoodsType.GAMEMONEY)
            is_enough_money = ZpItemUtil.CheckEnoughGameMoney(silver_gacha_price, true);

        if( price_type == KMGoodsType.CASH )
            is_enough_money = ZpItemUtil.CheckEnoughCash(gold_gacha_price, true);
        
        if (!is_enough_money)
            return;

        if (ZpGlobals.UsingNetwork && ZpGlobals.Network)
        {
            ZpLog.Normal(ZpLog.E_Category.Gacha, "Send Message Gacha");
            ZpLog.Normal(ZpLog.E_Category.Gacha, "GachaType : " + gacha_type.ToString());
            ZpLog.Normal(ZpLog.E_Category.Gacha, "PriceType : " + price_type.ToString());
            ZpLog.Normal(ZpLog.E_Category.Gacha, "Is_UseCoupon : " + is_use_coupon.ToString());


            // While a request is pending, further calls return here. Only the result handlers
            // clear the flag.
            if (m_GachaStart == true)
                return;

            m_GachaStart = true;
            switch (gacha_type)
            {
                case eGachaType.TOTAL_GACHA:
                    ZpGlobals.Network.SendTCP_REQ_GachaTotal((byte)price_type, is_use_coupon);
                    break;
                case eGachaType.PAINT_NORMAL_GACHA:
                    break;
                case eGachaType.PAINT_HIGH_GACHA:
                    break;
            }
        }
    }
    
#region [Network]
    /// <summary>
    ///  일반 아이템 가차 시 호출되는 이벤트
    /// </summary>
    void ConfirmGachaResult(AldaRo.KMBuyItemInfo ItemInfo)
    {
        // 자신이 열려있지 않으면 이 코드를 처리하지 않는다.
        if (!this.gameObject.activeSelf)
            return;

        int itemID = ItemInfo.itemID;

        int upgradeLevel = ItemInfo.upgradeLevel;
        // For costumes, the mastery level of the first property entry is shown in place of the
        // upgrade level.
        ItemType itemType = ZpItemUtil.GetItemType(ItemInfo.itemID);
        if (itemType == ItemType.COSTUME)
        {
            upgradeLevel = ItemInfo.PropertyInfoArray[0].MasteryLevel;
        }

        mc_CachaItem.GachaCount();
        mc_CachaItem.Initialize();
        this.m_GachaStart = false;
        ZpGlobals.GlobalGUI.GachaEffectAnimation(itemID, upgradeLevel, 0, this.m_gacha_type);    // [Note] 캐차 결과값 출력
    }

    /// <summary>
    ///  페인트 아이템 가차 시 호출되는 이벤트 (동작 방식이 다름으로 이벤트를 아예 다르게 쓰는 게 보기 좋을 것 같습니다.)
    /// </summary>
    void ConfirmPaintGachaResult(long bodyItemUID, int paintItemID)
    {
        // 자신이 열려있지 않으면 이 코드를 처리하지 않는다.
        if (!this.gameObject.activeSelf)
            return;

        AldaRo.KMUserItem pBodyItem;
        // The result is not checked, so pBodyItem is used as returned for any bodyItemUID.
        ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(bodyItemUID, out pBodyItem);

        int nowPaintID = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID(pBodyItem.itemUid);

        // The body's attachItemID is set to its own item ID before it is equipped as the original
        // vehicle.
        pBodyItem.attachItemID = pBodyItem.itemId;
        ZpInventory.Instance.EquipOriginalVehicle(pBodyItem);

        // 페인트는 결과 UI를 클릭해도 Response에 의해 updateCurrentInventory를 하게 되어 있음으로 updateCurrentInventory는 호출하지 않는다.
        mc_PaintItem.GachaCount();
        mc_PaintItem.Initialize();
        this.m_GachaStart = false;
        ZpGlobals.GlobalGUI.GachaEffectAnimation(paintItemID, 0, 0, this.m_gacha_type);          // [Note] 캐차 결과값 출력
    }
#endregion
}
