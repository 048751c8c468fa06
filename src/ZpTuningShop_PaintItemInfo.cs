/*
 * Shows either a paint shop item or a parts crafting recipe in one detail panel, and runs the buy
 * or craft flow behind its button. RefreshItemInfo loads a paint item by SN and shows its price,
 * or "Owned" when it is the equipped paint, with the player's current vehicle stats.
 * RefreshRecipeItemInfo shows a recipe's result part and compares its stats with the part the
 * player has equipped in that slot. The button opens a confirm dialog carrying an event name that
 * Awake registers this object for, and a private method with that same name acts on the
 * confirmation. ItemInfo or RecipeInfo must be set by the matching refresh call before the button
 * is pressed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpTuningShop_PaintItemInfo : ZpInfoBase
{
    /// <summary>
    /// Seconds to wait between steps of the digit count-up coroutines.
    /// </summary>
    private const float m_ConstDigitInterval = 0.02f;

    /// <summary>
    /// Divisor for the count-up step size, so a count-up takes about ten steps. For example, 250
    /// advances by 25 per step.
    /// </summary>
    private const float m_Duration = 10f;
    /// <summary>
    /// Set by RefreshItemInfo from the shop table and read by the buy confirm path. While it is
    /// null, OnRefreshPaintItemInfo does nothing.
    /// </summary>
    public tagShopItemInfo ItemInfo;

    private tagRecipeItemInfo RecipeInfo;

    /// <summary>
    /// Recipe UID that PaintShop_MakeRecipeConfirm sends in the make-parts request.
    /// </summary>
    private long SelectRecipeUID;

    public static long DecompseSelectRecipeUID;

    /// <summary>
    /// Chooses whether the MAKE tab button opens the craft confirm or the not-enough-ingredients
    /// notice.
    /// </summary>
    private bool isMakePossible;

    public UILabel LabelName;

    public UILabel LabelPrice;

    public UISprite SpriteBuyIcon;

    public GameObject Acceleration;

    public GameObject Turbo;

    public GameObject MaxSpeed;

    public GameObject LimitLevel;

    public UILabel LabelNameAcceleration;

    public UILabel LabelNameTurbo;

    public UILabel LabelNameMaxSpeed;

    public UILabel LabelAcceleration;

    public UILabel LabelTurbo;

    public UILabel LabelMaxSpeed;

    public UILabel LabelLimitLevel;

    public UISprite spr_class_icon;

    public UISprite spr_Buy_Text_Icon;

    /// <summary>
    /// Set from the item's price type, then overwritten with a gacha value when SpecialType is 1 or
    /// 2.
    /// </summary>
    private ZpTuningShop_PaintItemInfo.E_PRICE_TYPE m_PriceType;

    public UIButton ButtonBuy;

    /// <summary>
    /// Filled in Awake from the constant table entries for the normal and lucky paint gacha prices.
    /// </summary>
    private long Price_Normal;

    private long Price_Lucky;

    /// <summary>
    /// Name label position for paint items. The recipe position below shifts it 65 units right.
    /// </summary>
    private readonly Vector3 kDefaultInfoNamePosition = new Vector3(-622f, -712f, -1f);

    private readonly Vector3 kRecipeInfoNamePosition = new Vector3(-557f, -712f, -1f);

    [HideInInspector]
    public ZpExpertSkillInfo ExpertSkillInfo;

    /// <summary>
    /// Notice shown when the car body blocks paint purchases. The next RefreshItemInfo that allows
    /// buying closes it.
    /// </summary>
    private ZpTweetBox m_TweetBox;

    
    private void Awake()
    {
        // Registers for the confirm dialogs, the refresh and discount events, and the decompose
        // network event, each by name.
        base.Awake();
        ZpEventListener.AddListener("PaintShop_BuyConfirm", this);
        ZpEventListener.AddListener("OnShowPaintGachaDialog", this);
        ZpEventListener.AddListener("OnRefreshPaintItemInfo", this);
        ZpEventListener.AddListener("PaintShop_MakeRecipeConfirm", this);
        ZpEventListener.AddListener("SetDiscountPrice", this);
        ZpEventListener.AddListener(NETEVENT.NET_DECOMPOSE_RECIPE_ITEM.ToString(), this);
        ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("paint_gacha_price_normal", out this.Price_Normal);
        ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("paint_gacha_price_lucky", out this.Price_Lucky);
        this.LabelNameAcceleration.text = ZpGlobalText.Instance.GetString("Accel");
        this.LabelNameTurbo.text = ZpGlobalText.Instance.GetString("Turbo");
        this.LabelNameMaxSpeed.text = ZpGlobalText.Instance.GetString("MaxSpeed");
    }
    public void Show(bool isShow)
    {
        NGUITools.SetActive(base.gameObject, isShow);
        if (isShow)
        {
            this.Initialize();
        }
    }

    /// <summary>
    /// Re-evaluates ownership after the equipped paint changes. A match with the selected item
    /// shows "Owned" and disables buying. Otherwise it restores the price icon, the discounted
    /// price and the button.
    /// </summary>
    private void OnRefreshPaintItemInfo()
    {
        if (this.ItemInfo == null)
        {
            return;
        }
        int iValue = ZpGlobals.s_ScriptInventoryM.GetEquipPiantItemId();
        this.spr_Buy_Text_Icon.spriteName = "btn_buy";
        NGUITools.SetActive(this.LabelPrice.gameObject, true);
        if (iValue != this.ItemInfo.ItemID)
        {
            // The price type goes through int into the local enum, and ChangeGetBuyPriceType turns
            // that into an icon name.
            this.m_PriceType = (ZpTuningShop_PaintItemInfo.E_PRICE_TYPE)(int)this.ItemInfo.Price.GetPriceType();
            this.SpriteBuyIcon.spriteName = this.ChangeGetBuyPriceType((int)this.m_PriceType).ToString();
            // The shown price is the discounted one, which is also the amount PaintShop_BuyConfirm
            // checks.
            this.LabelPrice.text = this.ItemInfo.GetDiscountPrice(this.ItemInfo.Price).ToString();
            this.ButtonBuy.isEnabled = true;
            return;
        }
        NGUITools.SetActive(this.SpriteBuyIcon.gameObject, false);
        this.LabelPrice.text = ZpGlobalText.Instance.GetString("Owned");
        this.ButtonBuy.isEnabled = false;
    }

    /// <summary>
    /// Returns false when the SN is not in the shop table, or when the original body is an
    /// all-in-one set. In the set case buying is disabled and a 2-second notice appears. Otherwise
    /// it returns true.
    /// </summary>
    public bool RefreshItemInfo(int paintItemSN)
    {
       
        if (!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(paintItemSN, out this.ItemInfo))
        {
            return false;
        }
        int iValue = ZpGlobals.s_ScriptInventoryM.GetEquipPiantItemId();
        this.spr_Buy_Text_Icon.spriteName = "btn_buy";
        this.LabelName.text = (string)ZpItemDB.Instance.GetItemDB(this.ItemInfo.ItemID, KEY_ITEMDB.s_Name.ToString());
        // Restores the paint layout, because RefreshRecipeItemInfo moves the name and shows the
        // level and class badges.
        this.LabelName.transform.localPosition = this.kDefaultInfoNamePosition;
        this.LimitLevel.SetActive(false);
        this.spr_class_icon.gameObject.SetActive(false);
        NGUITools.SetActive(this.LabelPrice.gameObject, true);
        // An equipped paint with the same item ID counts as owned, so there is no price and no buy
        // button.
        if (iValue != this.ItemInfo.ItemID)
        {
            NGUITools.SetActive(this.SpriteBuyIcon.gameObject, true);
            this.m_PriceType = (ZpTuningShop_PaintItemInfo.E_PRICE_TYPE)(int)this.ItemInfo.Price.GetPriceType();
            this.SpriteBuyIcon.spriteName = this.ChangeGetBuyPriceType((int)this.m_PriceType).ToString();
            this.LabelPrice.text = this.ItemInfo.GetDiscountPrice(this.ItemInfo.Price).ToString();
            this.ButtonBuy.isEnabled = true;
        }
        else
        {
            NGUITools.SetActive(this.SpriteBuyIcon.gameObject, false);
            this.LabelPrice.text = ZpGlobalText.Instance.GetString("Owned");
            this.ButtonBuy.isEnabled = false;
        }
        // Runs after the price icon is already set, so a gacha SpecialType changes m_PriceType but
        // not the icon shown.
        switch (this.ItemInfo.SpecialType)
        {
            case 1:
                this.m_PriceType = ZpTuningShop_PaintItemInfo.E_PRICE_TYPE.Btn_Normal_Gacha_B;
                break;
            case 2:
                this.m_PriceType = ZpTuningShop_PaintItemInfo.E_PRICE_TYPE.Btn_Lucky_Gacha_B;
                break;
        }
       
        this.SetLabelColor();
        // Paint does not change stats, so the labels show the player's current vehicle values.
        tagVehicleStatusForUI myVehicleStatus = ZpItemUtil.GetMyVehicleStatus();
        this.LabelMaxSpeed.text = ZpUIHelper.GetValueToCommaNumber(myVehicleStatus.maxSpeed);
        this.LabelTurbo.text = ZpUIHelper.GetValueToCommaNumber(myVehicleStatus.turbo);
        this.LabelAcceleration.text = ZpUIHelper.GetValueToCommaNumber(myVehicleStatus.accel);

        tagSetItemInfo tagSetItem;
        // An all-in-one body overrides the earlier branch and disables the buy button even for an
        // unowned paint.
        if (ZpItemUtil.GetAllInOneInfo(ZpInventory.Instance.getOriginalBodyItemID(), out tagSetItem))
        {
            this.ButtonBuy.isEnabled = false;
            if (!ZpGlobals.GlobalGUIIsNull())
            {
                this.m_TweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("TunningNotice_CannotBuyPaint"), 2f);
            }
            return false;
        }
        // Buying is allowed again, so any notice left from an earlier all-in-one selection is
        // closed.
        if (this.m_TweetBox != null)
        {
            this.m_TweetBox.PressButton_Close();
            this.m_TweetBox = null;
        }
        return true;
    }

    /// <summary>
    /// Returns false when the result item is not a car part, or when no stat-enhance entry exists
    /// for its grade and required level. ExpertSkillInfo is updated before either check.
    /// </summary>
    public bool RefreshRecipeItemInfo(int recipe_ID, long recipe_UID, bool is_make_possible)
    {
        this.isMakePossible = is_make_possible;
        this.RecipeInfo = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(recipe_ID);
        this.SelectRecipeUID = recipe_UID;
        // The button text switches to the making sprite. RefreshItemInfo switches it back to the
        // buy sprite.
        this.spr_Buy_Text_Icon.spriteName = "Btn_making";
        if (this.ExpertSkillInfo)
        {
            this.ExpertSkillInfo.RefreshChangeParts(this.RecipeInfo.ResultItemID, 0, false);
        }
        if (!ZpItemUtil.IsCarParts(this.RecipeInfo.ResultItemID))
        {
            Debug.LogError("Is Not CarParts Item!!");
            return false;
        }
        int partsID = ZpItemUtil.GetPartsID(this.RecipeInfo.ResultItemID);
        this.LabelName.text = this.RecipeInfo.Name;
        this.LabelName.transform.localPosition = this.kRecipeInfoNamePosition;
        NGUITools.SetActive(this.LabelPrice.gameObject, true);
        NGUITools.SetActive(this.SpriteBuyIcon.gameObject, true);
        this.SpriteBuyIcon.spriteName = this.ChangeGetBuyPriceType((int)this.RecipeInfo.Price.GetPriceType()).ToString();
        // Recipe prices are shown as is, without the discount applied to paint items.
        this.LabelPrice.text = this.RecipeInfo.Price.ToString();
        this.ButtonBuy.isEnabled = true;
        // The part ID picks the vehicle slot whose equipped part is compared against the result.
        ZpInventory.VEHICLE_PARTS iPatrstype = (ZpInventory.VEHICLE_PARTS)partsID;
        NGUITools.SetActive(this.MaxSpeed.gameObject, true);
        NGUITools.SetActive(this.Turbo.gameObject, true);
        NGUITools.SetActive(this.Acceleration.gameObject, true);
        NGUITools.SetActive(this.LabelAcceleration.gameObject, true);
        NGUITools.SetActive(this.LabelTurbo.gameObject, true);
        NGUITools.SetActive(this.LabelMaxSpeed.gameObject, true);
        this.LimitLevel.SetActive(false);
        this.spr_class_icon.gameObject.SetActive(false);
        float fMyMaxSpeed = 0f;
        float fMyTurbo = 0f;
        float fMyAccel = 0f;
        int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(this.RecipeInfo.ResultItemID, KEY_ITEMDB.i_PartsType.ToString());
        int iItemReqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(this.RecipeInfo.ResultItemID, KEY_ITEMDB.i_ReqLv.ToString());
        // A level requirement is shown red while the player is below it and green once it is
        // reached. For example, a requirement of 30 at player level 25 is red.
        if (iItemReqLv > 0)
        {
            NGUITools.SetActive(this.LimitLevel, true);
            string strColorTag = "[FF0000]";
            if (iItemReqLv <= ZpGlobals.PlayerM.Level)
            {
                strColorTag = "[1DDB16]";
            }
            ZpItemUtil.SetLabelForLevelInfo(ref this.LabelLimitLevel, iItemReqLv, strColorTag);
        }
        if (this.RecipeInfo.ItemClass > 0)
        {
            NGUITools.SetActive(this.spr_class_icon.gameObject, true);
            // The class number picks the sprite, e.g. class 3 gives "icon_itemgrade_profile_t3".
            string spriteName = "icon_itemgrade_profile_t" + this.RecipeInfo.ItemClass.ToString();
            this.spr_class_icon.spriteName = spriteName;
        }
        int iItemGrade = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(this.RecipeInfo.ResultItemID, KEY_ITEMDB.i_Class.ToString());
        tagStatEnhanceInfo statEnhanceInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)iItemGrade, iItemReqLv);
        // The stat-enhance entry only gates the method here; none of its values are read.
        if (statEnhanceInfo == null)
        {
            return false;
        }
        AldaRo.KMUserItem myCurrentItem;
        // With no original part equipped in this slot, the stat labels keep their previous text.
        if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(iPatrstype, out myCurrentItem))
        {
            List<ItemUpgradeInfo> itemUpgradeList = ZpItemUtil.GetItemUpgradeList(myCurrentItem.itemUid);
            // At least three upgrade entries are needed: index 0 is max speed, 1 is accel, 2 is
            // turbo. With fewer, the current values stay 0 and the whole item stat shows as a
            // gain.
            if (itemUpgradeList.Count > 2)
            {
                fMyMaxSpeed = itemUpgradeList[0].currentStatusValue;
                fMyAccel = itemUpgradeList[1].currentStatusValue;
                fMyTurbo = itemUpgradeList[2].currentStatusValue;
            }
            tagVehicleStatusForUI value;
            // Result items without UI stat rows get blank stat labels.
            if (!ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(this.RecipeInfo.ResultItemID, out value))
            {
                this.LabelMaxSpeed.text = string.Empty;
                this.LabelAcceleration.text = string.Empty;
                this.LabelTurbo.text = string.Empty;
            }
            else
            {
                this.SetStatLabel(this.LabelMaxSpeed, value.maxSpeed, fMyMaxSpeed);
                this.SetStatLabel(this.LabelAcceleration, value.accel, fMyAccel);
                this.SetStatLabel(this.LabelTurbo, value.turbo, fMyTurbo);
            }
        }
        return true;
    }

    /// <summary>
    /// Writes the item stat followed by the difference from the equipped part, green for a gain and
    /// red for a loss. For example, 120 against 100 gives "120[1DDB16] (+20)". Equal values show
    /// only the number. Without a main menu scene the label is left unchanged.
    /// </summary>
    private void SetStatLabel(UILabel _Label, float _fItemStat, float _fMyItemStat)
    {
        if (ZpGlobals.SceneM.MainMenuScene)
        {
            Color labelColor = ZpGlobals.SceneM.MainMenuScene.m_LabelColor_BrightOrange;
            _Label.color = labelColor;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(_fItemStat.ToString());
            if (_fItemStat > _fMyItemStat)
            {
                float fCal = _fItemStat - _fMyItemStat;
                stringBuilder.AppendFormat("[1DDB16] (+{0})", fCal);
            }
            else if (_fItemStat < _fMyItemStat)
            {
                float fCal2 = _fMyItemStat - _fItemStat;
                stringBuilder.AppendFormat("[FF0000] (-{0})", fCal2);
            }
            _Label.text = stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Takes the scene's ExpertSkillInfo when one exists, otherwise keeps the current reference. It
    /// then resets that panel to the original parts.
    /// </summary>
    private void Initialize()
    {
        if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo)
        {
            this.ExpertSkillInfo = ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo;
        }
        if (this.ExpertSkillInfo)
        {
            this.ExpertSkillInfo.RefreshOriginalParts(0);
        }
    }
    /// <summary>
    /// Event handler that enables or disables the buy button from the given flag.
    /// </summary>
    private void OnShowPaintGachaDialog(bool isShow)
    {
        this.ButtonBuy.isEnabled = isShow;
    }

    /// <summary>
    /// Counts the label up from 0 in steps of value/10, showing rounded integers every 0.02 s. It
    /// then writes the exact value. A value of zero or less skips the loop and is written at once.
    /// </summary>
    private System.Collections.IEnumerator CoroutineFloatDigitCount(float _InValue, UILabel _InLabel)
    {
        float fCountCurrent = 0f;
        float fAdd = _InValue / m_Duration;
        while (fCountCurrent < _InValue)
        {
            fCountCurrent += fAdd;
            _InLabel.text = Mathf.RoundToInt(fCountCurrent).ToString();
            yield return new WaitForSeconds(m_ConstDigitInterval);
        }
        _InLabel.text = _InValue.ToString();
        yield break;
    }

    /// <summary>
    /// Moves the slider in step with the label, capped at its target. The loop ends on the label
    /// value, so the slider is set to its target afterwards.
    /// </summary>
    private System.Collections.IEnumerator CoroutineFloatDigitCount(float _InValue, float _InSliderValue, UILabel _InLabel, UISlider _InSlider)
    {
        float fCountCurrent = 0f;
        float fCurrentSlider = 0f;
        float fAdd = _InValue / m_Duration;
        float fAddSlider = _InSliderValue / m_Duration;
        while (fCountCurrent < _InValue)
        {
            fCountCurrent += fAdd;
            fCurrentSlider += fAddSlider;
            _InLabel.text = Mathf.RoundToInt(fCountCurrent).ToString();
            if (fCurrentSlider <= _InSliderValue)
            {
                _InSlider.sliderValue = fCurrentSlider;
            }
            else
            {
                _InSlider.sliderValue = _InSliderValue;
            }
            yield return new WaitForSeconds(m_ConstDigitInterval);
        }
        _InLabel.text = _InValue.ToString();
        _InSlider.sliderValue = _InSliderValue;
        yield break;
    }

    /// <summary>
    /// Only BuyBySilver maps to the silver icon. Every other type, gacha ones included, shows gold.
    /// </summary>
    private BUY_PRICE_TYPE ChangeGetBuyPriceType(int _Type)
    {
        ZpTuningShop_PaintItemInfo.E_PRICE_TYPE e_PRICE_TYPE = (ZpTuningShop_PaintItemInfo.E_PRICE_TYPE)_Type;
        if (e_PRICE_TYPE == ZpTuningShop_PaintItemInfo.E_PRICE_TYPE.Btn_BuyBySilver)
        {
            return BUY_PRICE_TYPE.icon_silver_m3;
        }
        return BUY_PRICE_TYPE.icon_gold_m3;
    }

    private void SetLabelColor()
    {
        if (ZpGlobals.SceneM.MainMenuScene)
        {
            Color labelColor = ZpGlobals.SceneM.MainMenuScene.m_LabelColor_BrightOrange;
            this.LabelMaxSpeed.color = labelColor;
            this.LabelTurbo.color = labelColor;
            this.LabelAcceleration.color = labelColor;
        }
    }

    /// <summary>
    /// The PAINT tab with a known SN opens the buy confirm. The MAKE tab opens the craft confirm, or
    /// a notice when ingredients are short. Other tabs do nothing.
    /// </summary>
    private void PressButton_BuyPaintItem()
    {
        tagShopItemInfo selectPaintItem;
        // Reads ItemInfo.SN, so RefreshItemInfo must have run. The two tab checks are separate
        // ifs, and only one can match.
        if (ZpTuningShop_Category_PaintShop.CurrentCategory == ZpTuningShop_Category_PaintShop.CATEGORY_TAB.PAINT && ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(this.ItemInfo.SN, out selectPaintItem))
        {
            string popupMsg = " " + ZpGlobalText.Instance.GetString("Store_BuyConfirm_Message");
            GameObject buyDialog = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("PaintShop_BuyConfirm", ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("Store_BuyConfirm_Title"), selectPaintItem.ItemID, popupMsg, null);
        }
        if (ZpTuningShop_Category_PaintShop.CurrentCategory == ZpTuningShop_Category_PaintShop.CATEGORY_TAB.MAKE)
        {
            if (this.isMakePossible)
            {
                GameObject maKeRecipeObject = ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot("PaintShop_MakeRecipeConfirm", ZpGlobalGUI.MsgBoxTitleIcon.None, ZpGlobalText.Instance.GetString("MakingPartsConfirmPopupTitle"), this.RecipeInfo.ResultItemID, ZpGlobalText.Instance.GetString("MakingPartsConfirmPopupDesc"), null);
            }
            else
            {
                ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("NotEnoughIngredientItem"), 3f);
            }
        }
    }

    /// <summary>
    /// Confirmation handler for the paint purchase. It checks the discounted price, then either
    /// sends the buy request or, without a network, simulates the purchase locally.
    /// </summary>
    private void PaintShop_BuyConfirm()
    {
        if (ZpItemUtil.CheckEnoughMoney(this.ItemInfo.GetDiscountPrice(this.ItemInfo.Price), true))
        {
            if (ZpGlobals.UsingNetwork)
            {
                ZpGlobals.Network.SendTCP_Tuning_BuyPaint(this.ItemInfo.SN, this.ItemInfo.ItemID, AldaRo.PurchasingPlace.NORMAL_STORE);
            }
            else
            {
                base.StartCoroutine(this.buyItemWithoutNetwork(this.ItemInfo));
            }
        }
    }

    /// <summary>
    /// Confirmation handler for crafting. It checks the recipe price, then sends the UID stored by
    /// RefreshRecipeItemInfo.
    /// </summary>
    private void PaintShop_MakeRecipeConfirm()
    {
        if (ZpItemUtil.CheckEnoughMoney(this.RecipeInfo.Price, true))
        {
            ZpGlobals.Network.SendTCP_ProductMakeParts(this.SelectRecipeUID);
        }
    }

    private void NET_DECOMPOSE_RECIPE_ITEM()
    {
    }

    /// <summary>
    /// Local purchase path. It waits 0.5 s and refuses to buy when no body is equipped. It deducts
    /// the undiscounted Price.Value from gold for GAMEMONEY or from stars otherwise. It then adds
    /// magic points and broadcasts the paint shop buy result with the body's UID and the paint's
    /// item ID.
    /// </summary>
    private System.Collections.IEnumerator buyItemWithoutNetwork(tagShopItemInfo itemInfo)
    {
        yield return new WaitForSeconds(0.5f);
        AldaRo.KMUserItem userItem;
        ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.BODY, out userItem);
        if (userItem == null)
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, null, null, "You should buy other car.", "Can't buy PaintItem", null);
            yield break;
        }
        if (itemInfo.Price.GetPriceType() == KMGoodsType.GAMEMONEY)
        {
            ZpGlobals.PlayerM.GameMoneyGold -= itemInfo.Price.Value;
        }
        else
        {
            ZpGlobals.PlayerM.CashStar -= itemInfo.Price.Value;
        }
        if (ZpGlobals.SceneM.MainMenuScene)
        {
            ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
        }
        ZpGlobals.PlayerM.MagicPoint += itemInfo.GetMagicPoint;
        ZpEventListener.Broadcast(NETEVENT.NET_TUNING_PAINTSHOP_BUY_RESULT.ToString(), new object[]
        {
            userItem.itemUid,
            itemInfo.ItemID
        });
        yield break;
    }

    /// <summary>
    /// Matched by position against the int form of the price type, so reordering these values
    /// changes which icon is shown.
    /// </summary>
    private enum E_PRICE_TYPE
    {
        Btn_BuyBySilver,
        Btn_BuyByGold,
        Btn_Normal_Gacha_B,
        Btn_Lucky_Gacha_B
    }
}
