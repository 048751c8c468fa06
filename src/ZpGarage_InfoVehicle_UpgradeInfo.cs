/*
 * Shows a vehicle part's enhance levels and skill upgrade in the garage, keeps the buttons, sale
 * badges and skill countdown in step with the selected item, and sends the upgrade requests.
 * SetUpgradeInfo or RefreshUI takes a KMUserItem, fills the stat slots, prices the next level and
 * picks the button state. The press callbacks open dialogs whose confirm names are events
 * registered in Awake; those lead to the Start methods and then to the network sends.
 * m_bReceivePacket is cleared before each request and set again by equip-change completion, server
 * results or the effect coroutines, and IsEndUpgradeEffect reads it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using AldaRo;

public class ZpGarage_InfoVehicle_UpgradeInfo : MonoBehaviour
{
    //--------------------------------------------------
    public enum UpgradeInfoType
    {
        /// <summary>
        /// These values double as indices into m_arrayUpgradeSlot: slot i is filled as type i, so
        /// the slots must be ordered LEVEL, SPEED, ACCEL, TURBO. GetUpgradeInfoInfo matches them
        /// against server entries whose type is one lower.
        /// </summary>
        LEVEL,
        SPEED,
        ACCEL,
        TURBO,
        END
    };
    //--------------------------------------------------
    public ZpGarage_InfoVehicle_UpgradeInfoSlot[]   m_arrayUpgradeSlot;

    /// <summary>
    /// Main enhance button. Update pulses its scale while it is active and enabled, and
    /// SetVisiblePartsEvolutionButton shows it only while the evolution button is hidden.
    /// </summary>
    public ZpUIButton m_btnUpgradePopup;
    public UILabel m_labelUpgradeBtn;
    public UILabel m_labelImmediateUpgradePrice;

    /// <summary>
    /// May be left unassigned. SetVisiblePartsEvolutionButton then does nothing, and the enhance
    /// button keeps whatever state it had.
    /// </summary>
    public ZpUIButton mBtn_PartsEvolution;

    /// <summary>
    /// The skill upgrade button and m_objSkillUpgradingBtn are shown one at a time: the button
    /// while no skill upgrade runs, and the upgrading object while one does.
    /// </summary>
    public ZpUIButton m_btnSkillUpgradePopup;
    public GameObject m_objSkillUpgradingBtn;
    public UILabel m_labelSkillUpgradeBtn;
    public UILabel m_labelSkillUpgradingRemainTime;
    public UILabel m_labelImmediateSkillUpgradePrice;

    /// <summary>
    /// Shown when SetVisibleUpagradeButton hides the enhance button and hidden when it shows it, so
    /// the label takes the button's place. Callers set its text, such as the period message.
    /// </summary>
    public UILabel m_labelImpossibleUpgradeDesc;

    public UILabel mLabel_Upgrade;

    /// <summary>
    /// Sale badges, hidden in Awake. RefreshUI shows them only while the player's cash guide is
    /// UPGRADE and the matching part price is 10 or more.
    /// </summary>
    public GameObject go_SilverSale;
    public GameObject go_StarSale;

    // 강화 할인 관련 오브젝트
    public GameObject m_UpgradeSale;

    /// <summary>
    /// Item currently shown. It is set only by RefreshUI and cleared by ReleaseUpgradeInfo. Nearly
    /// every handler returns early while it is null, so events arriving after a release change
    /// nothing.
    /// </summary>
    private KMUserItem                      m_itemInfo = null;

    /// <summary>
    /// End times in DateTime ticks. The skill end tick is the server completion date after
    /// ZpItemUtil.SyncServerTimeTick, and the countdown compares it with
    /// ZpRealTime.NowRealTime().Ticks.
    /// </summary>
    private long                            m_upgradeEndTick = 0;
    private long                            m_skillUpgradeEndTick = 0;
    //--------------------------------------
    private string                          m_strItemName = null;

    /// <summary>
    /// IsNeedRefresh returns true while this is set, even for the same item, and RefreshUI passes
    /// it to every slot.
    /// </summary>
    private bool                            m_bUpgrading = false;
    /// <summary>
    /// Recomputed from m_skillUpgradeEndTick in RefreshUI and StartSkillUpgradeTick. It decides
    /// which of the skill button and the upgrading object is shown, and it keeps the countdown loop
    /// running.
    /// </summary>
    private bool                            m_bSkillUpgrading = false;
    
    /// <summary>
    /// Reset at the start of each RefreshUI and set true only in its max-level branch.
    /// GetIsAbleSkill exposes it.
    /// </summary>
    private bool                            m_bAbleSkill = false;

    /// <summary>
    /// Raised while the effect coroutines run. IsEndUpgradeEffect stays false until both flags are
    /// lowered again.
    /// </summary>
    private bool                            m_bPlayUpgradeEffect = false;
    private bool                            m_bPlaySkillUpgradeEffect = false;

    //--------------------------------------
    private Vector3                         m_vUpradeReadyPos = Vector3.zero;

    /// <summary>
    /// Enhance row for the current class and level, fetched in SetUpgradeInfo. A null row with
    /// level 0 and class None sends SetUpgradeInfo down its error path.
    /// </summary>
    private tagStatEnhanceInfo              m_tagPartsUpgradeInfo = new tagStatEnhanceInfo();
    /// <summary>
    /// Stats of the current skill level. Its nLimitLevel caps the next level in
    /// GetSkillUpgradeEndTick and SendPackettItemSkillUpgrade, and IsMaxUpgrade chooses the skill
    /// button's max label.
    /// </summary>
    private tagSkillUpgradeStats          m_tagSkillUpgradeInfo = new tagSkillUpgradeStats();
    /// <summary>
    /// Affect info of the current skill. It supplies the large icon name for the skill
    /// instant-complete dialogs.
    /// </summary>
    private tagAffectInfo                       m_skillInfo = new tagAffectInfo();
    

    /// <summary>
    /// Next enhance level's price in both currencies. RefreshUI overwrites these only when a next
    /// level and a price row exist, so at the max level they keep their earlier values.
    /// </summary>
    private ZpPrice                         m_upgradeCashPrice = new ZpPrice();
    private ZpPrice                         m_upgradeDelayGameMoneyPrice = new ZpPrice();
    /// <summary>
    /// Instant-complete prices for the part and for the skill. The skill price is written by
    /// SetImmediatelyPrice and lowered as the countdown runs.
    /// </summary>
    private ZpPrice                         m_immediatelyCompletePrice = new ZpPrice();

    /// <summary>
    /// Both skill prices come from the next skill level's deliveryPrice. Each is converted into its
    /// own currency when the table price is in the other one.
    /// </summary>
    private ZpPrice                         m_skillUpgradeCashPrice = new ZpPrice();
    private ZpPrice                         m_skillUpgradeDelayGameMoneyPrice = new ZpPrice();
    private ZpPrice                         m_immediatelyCompleteSkillPrice = new ZpPrice();

    
    /// <summary>
    /// Skill upgrade popup created by PressButton_SkillUpgradePopup. SendPackettItemSkillUpgrade
    /// closes it once the request is sent.
    /// </summary>
    private ZpUpgradePopUp m_UpgradePopup = null;
    /// <summary>
    /// The last instant-complete dialog opened, for a part or for a skill. The skill countdown
    /// updates its price, and completion closes it.
    /// </summary>
    private ZpMessageBoxSelectItem          m_immediatelyUpgradePopup = null;

    /// <summary>
    /// Default button captions, read once in Awake. Refreshes restore them after a max-level
    /// caption has replaced them.
    /// </summary>
    private string m_strDefaultPartsUpgradeBtnName = null;
    private string m_strDefaultSkillUpgradeBtnName = null;

    /// <summary>
    /// Pulse animation state, passed by reference to ZpUIHelper.ScaleEffect each frame. RefreshUI
    /// resets both values together with the button's scale.
    /// </summary>
    private float m_deltaTimeUpgrade = 0f;
    private int m_scaleAnimFlagUpgrade = 0;

    /// <summary>
    /// False from the moment a request is sent until its reply, an equip-change completion or an
    /// effect coroutine sets it again. It starts true, so IsEndUpgradeEffect holds before any
    /// request is made.
    /// </summary>
    private bool m_bReceivePacket = true;
    //--------------------------------------------------
    public bool GetIsAbleSkill
    {
        get
        {
            return m_bAbleSkill;
        }
    }
    /// <summary>
    /// True only when no reply is awaited and neither effect is playing. Right after
    /// SendPackettItemUpgrade, for example, it is false until CoroutinePartsUpgradeEffect sets
    /// m_bReceivePacket and finishes its effect.
    /// </summary>
    public bool IsEndUpgradeEffect
    {
        get
        {
            return m_bReceivePacket
                && !m_bPlayUpgradeEffect 
                && !m_bPlaySkillUpgradeEffect;
        }
    }
    
    public ZpUpgradePopUp UpgradePopup
    {
        get
        {
            return m_UpgradePopup;
        }
    }
   
  
    //--------------------------------------------------
	protected void Awake()
    {
        // Each name registered here and in OnEnable matches a method of the same name in this
        // class. Network results and the tutorial request use enum names turned into strings;
        // dialog confirmations use plain strings.
        ZpEventListener.AddListener(NETEVENT.NET_UPGRADE_ITEM_RESULT.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_SKILL_UPGRADE_RESULT.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_OPEN_HIDDEN_SKILL_RESULT.ToString(), this);

        ZpEventListener.AddListener(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString(), this);

        // in-order progress tutorial
        ZpEventListener.AddListener(E_TutorialEvent.REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST.ToString(), this);

        //--------------------------------------
        ZpEventListener.AddListener(
            "StartUpgradeRandom", 
            this);

        // StartUpgradeNormal and StartUpgradeRandom are the confirm names of the silver and star
        // enhance dialogs opened by PressButton_UpgradeGameMoney and PressButton_UpgradeCash.
        ZpEventListener.AddListener(
            "StartUpgradeNormal", 
            this);

        // Confirm names of the instant-complete dialogs. Each handler sends its request straight
        // away, with no money check here.
        ZpEventListener.AddListener(
            "SetUpgradeImmediately",
            this);

        ZpEventListener.AddListener(
            "SetSlotUpgradeMaxAfterOpenSkill",
            this);


        // Ends the wait in the change-equip-then-upgrade coroutines by setting m_bReceivePacket.
        ZpEventListener.AddListener(
            "CompleteChangeEquipItems",
            this);

        //---------------------------------------
        ZpEventListener.AddListener(
            "StartItemUpgrade",
            this);

        ZpEventListener.AddListener(
            "StartSkillUpgradeUseGameMoney",
            this);

        ZpEventListener.AddListener(
            "StartSkillUpgradeUseCash",
            this);

        ZpEventListener.AddListener(
            "SetSkillUpgradeImmediately",
            this);


        //--------------------------------------
        ZpEventListener.AddListener(
            "DisableUpgradeButton", 
            this);

        // Captions are read once here. SetVisibleUpagradeButton and SetVisibleSkillUpagradeButton
        // put them back whenever a button leaves its max state.
        m_strDefaultPartsUpgradeBtnName = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stat_Enhance_Confirm_Title");
        m_strDefaultSkillUpgradeBtnName = ZpGlobals.s_ScriptCSVGlobalText.GetString("Skill_Enhance_Confirm_Title");

        // The badges stay hidden until RefreshUI checks the cash guide and the prices.
        go_SilverSale.SetActive(false);
        go_StarSale.SetActive(false);
    }
    protected void OnEnable()
    {
        // The effect triggers are registered only while this object is enabled, because Unity
        // cannot start a coroutine on an inactive object. OnDisable removes them again.
        ZpEventListener.AddListener(
            "StartPartsUpgradeEffectCoroutine",
            this);

        ZpEventListener.AddListener(
            "StartPartsSkillUpgradeEffectCoroutine",
            this);
    }
    protected void OnDisable()
    {
        ZpEventListener.RemoveListener(
            "StartPartsUpgradeEffectCoroutine",
            this);

        ZpEventListener.RemoveListener(
            "StartPartsSkillUpgradeEffectCoroutine",
            this);
    }
	protected void OnDestroy()
    {

        // Drops every registration of this object, including the Awake ones that OnDisable leaves
        // in place.
        ZpEventListener.RemoveListener(this);
	}
	//--------------------------------------------------
    // 브로드캐스트용 함수

    //--------------------------------------------------
    // 업그레이드 정보 갱신할때 필요로함
    public bool IsNeedRefresh(KMUserItem item)
    {
        // Compares by reference. The same KMUserItem instance needs no refresh unless an upgrade
        // is marked running, while any other instance does.
        if(m_itemInfo == item)
        {
            if(m_bUpgrading == true)
            {
                return true;
            }

            return false;
        }

        return true;
    }
    //--------------------------------------------------
    public void SetUpgradeInfo(KMUserItem _item)
    {
        if(_item == null)
        {
            return;
        }

        // An error is taken only when there is no row, the level is 0 and the class is None
        // together. In any other case RefreshUI runs, even when the row is null.
        m_tagPartsUpgradeInfo = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)_item.itemClass,(int) _item.upgradeLevel);

        // 업그레이드정보가 없고, 강화레벨도 없고,
        // 기본 등급이면 에러처리
        if(m_tagPartsUpgradeInfo == null
            && _item.upgradeLevel == 0
            && _item.itemClass == (int)ItemClass.None)
        {
            // Even on the error path the slots are filled with the item and its server entries,
            // with upgrading off, before the buttons are hidden.
            List<ItemUpgradeInfo> list = ZpItemUtil.GetItemUpgradeList(_item.itemUid);

            for(int i = 0; i < m_arrayUpgradeSlot.Length; ++i)
            {
                m_arrayUpgradeSlot[i].SetUpgradeInfo((UpgradeInfoType)i,
                    _item,
                    GetUpgradeInfoInfo(list, (UpgradeInfoType)i),
                    false,
                    false);
            }

            // 버튼들을 모두 다 끌 것.
            SetEnableUpgradeButton(false);
            // Order matters. Hiding the evolution button shows the enhance button, when the
            // evolution button is assigned, and the next call hides it again and shows the
            // description label.
            SetVisiblePartsEvolutionButton(false);

            SetVisibleUpagradeButton(false, null);
            SetVisibleSkillUpagradeButton(false);

            string descText = ZpGlobalText.Instance.GetString("Upgrade_CannotUpgrade");

            ZpUIHelper.AutoUILabelResize(m_labelImpossibleUpgradeDesc, descText, true);

            Debug.LogError("SetUpgradeInfo() : can't get IfPartsUpgradeInfo.TryGetValue. class number is " + _item.itemClass);
            return;
        }

        RefreshUI(_item);

    }

    //--------------------------------------------------
    public void ReleaseUpgradeInfo()
    {
        // Stops every coroutine on this behaviour, including the countdown and the effects started
        // by name. With m_itemInfo null, later events return early.
        m_itemInfo = null;

        StopAllCoroutines();
    }

    public void RefreshUI(KMUserItem _item)
    {
        // 정보가 없으면 리턴 처리
        if(_item == null)
        {
            return;
        }

        // The item is stored first, because the helper methods called below read m_itemInfo and
        // not the argument.
        m_itemInfo = _item;
        m_strItemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Name);

        // 업그레이드 레벨이 최대치를 넘지는 않았는지 체크 한다.
        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)_item.itemClass);
        // Clamped next level. With a max of 10, level 3 gives 4, so the price block below runs and
        // reads entry 3. Level 10 gives 10, the test fails, and the part prices are left as they
        // were.
        int nUpgradeLevel = Mathf.Min(nMaxLevel, _item.upgradeLevel + 1);

        // The next level's price (cs_PartsUpgradePrice's entry at the current level), in game money
        // and in cash, as the item upgrade slot reads it.
        tagPartsUpgradePriceInfo priceInfo;
        if(_item.upgradeLevel < nUpgradeLevel && ZpGlobals.s_ScriptCSVDataPool.IfPartsUpgradePriceInfo.TryGetValue(_item.itemId, out priceInfo))
        {
            m_upgradeDelayGameMoneyPrice = new ZpPrice(priceInfo.LevelUpPrice[_item.upgradeLevel]);
            m_upgradeCashPrice = new ZpPrice(priceInfo.LevelUpPrice[_item.upgradeLevel]);
            // Built from the same table entry as the silver price; this copy is then switched to
            // CASH.
            m_upgradeCashPrice.ChangePriceType(KMGoodsType.CASH, false);
        }

        // 업그레이드 오픈 되었는지 아닌지.
        bool bOpenSkillUpgrade = ZpGlobals.s_ScriptCSVDataPool.IfAffect.IsContainAffectID(m_itemInfo.SkillInfo);

        // Only an item whose skill is a known affect gets skill stats. The current level's row
        // goes into m_tagSkillUpgradeInfo, and the next level's row prices the upgrade.
        if(bOpenSkillUpgrade == true)
        {
            m_tagSkillUpgradeInfo = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats((ItemClass)_item.itemClass, _item.SkillInfo.SkillID, _item.SkillInfo.SkillLevel);

            tagSkillUpgradeStats info = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats((ItemClass)_item.itemClass, _item.SkillInfo.SkillID, _item.SkillInfo.SkillLevel + 1);
            // An nLevel of 0 means there is no row for the next skill level. The skill prices are
            // then left unchanged and an error is logged.
            if(info.nLevel != 0)
            {

                m_skillUpgradeCashPrice = new ZpPrice(info.deliveryPrice);

                if(m_skillUpgradeCashPrice.GetPriceType() == KMGoodsType.GAMEMONEY)
                {
                    m_skillUpgradeCashPrice.ChangePriceType(KMGoodsType.CASH, true);
                }

                m_skillUpgradeDelayGameMoneyPrice = new ZpPrice(info.deliveryPrice);

                if(m_skillUpgradeDelayGameMoneyPrice.GetPriceType() == KMGoodsType.CASH)
                {
                    m_skillUpgradeDelayGameMoneyPrice.ChangePriceType(KMGoodsType.GAMEMONEY, true);
                }

                // A failed lookup returns from RefreshUI here. Slots, buttons, sale badge and
                // countdown then keep the state of the previous item.
                if(ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.TryGetValue(
                    ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectTypeFromAffectID(m_itemInfo.SkillInfo.SkillID),
                    out m_skillInfo) == false)
                {
                    Debug.LogError("RefreshUI() : can't get IfAffectInfo.TryGetValue. skill ID is " + m_itemInfo.SkillInfo.SkillID);
                    return;
                }
            }
            else
            {
                Debug.LogError("ZpGarage_InfoVehicle_UpgradeInfo() - RefreshUI()tagSkillUpgradeStats is null");
            }
        }

        // Must follow the skill stats above, because GetSkillUpgradeEndTick reads
        // m_tagSkillUpgradeInfo.nLimitLevel. The flag computed next picks the skill button or the
        // upgrading object below.
        GetSkillUpgradeEndTick();
        m_bSkillUpgrading = !ZpItemUtil.IsItemUpgradeEnd(m_skillUpgradeEndTick);

        // Each badge follows its own price. A silver price of 12 with a star price of 3, for
        // example, shows only the silver badge.
        if (ZpGlobals.PlayerM.CashGuide == CASHGUIDE.UPGRADE)
        {
            if (m_upgradeDelayGameMoneyPrice.Value >= 10)
            {
                go_SilverSale.SetActive(true);
            }
            else
            {
                go_SilverSale.SetActive(false);
            }

            if (m_upgradeCashPrice.Value >= 10)
            {
                go_StarSale.SetActive(true);
            }
            else
            {
                go_StarSale.SetActive(false);
            }
        }
        else
        {
            go_SilverSale.SetActive(false);
            go_StarSale.SetActive(false);
        }

        // Server upgrade entries for this item. Each slot gets the entry that GetUpgradeInfoInfo
        // matches to its type.
        List<ItemUpgradeInfo> list = ZpItemUtil.GetItemUpgradeList(_item.itemUid);

        for (int i = 0; i < m_arrayUpgradeSlot.Length; ++i)
        {
            m_arrayUpgradeSlot[i].SetUpgradeInfo((UpgradeInfoType)i,
                _item,
                GetUpgradeInfoInfo(list, (UpgradeInfoType)i),
                m_bUpgrading,
                false);
        }

        // Required player level from the item DB. A value of 0 or less means there is no
        // requirement.
        int nReqLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.i_ReqLv.ToString());

        // Order matters. Period items hide every button first, then an unmet level requirement
        // disables the upgrade button, then the max level turns it into the max or evolution
        // state. Only a part at its max level may draw its hidden skill (the info's draw buttons).
        m_bAbleSkill = false;
        if (_item.bPeriod == true)
        {
            string descText = string.Empty;

            if (_item.bPeriod == true)
            {
                descText = ZpGlobalText.Instance.GetString("Upgrade_Cannot_Period");
            }

            // Hiding the enhance button below also shows this label, so the period message takes
            // the button's place.
            ZpUIHelper.AutoUILabelResize(m_labelImpossibleUpgradeDesc, descText, true);
            SetVisibleUpagradeButton(false, m_itemInfo);
            SetVisiblePartsEvolutionButton(false);
            SetVisibleSkillUpagradeButton(false);
        }
        else if (nReqLv > 0 && nReqLv > ZpGlobals.PlayerM.Level)
        {
            // Below the required player level, the button stays visible but disabled, with its
            // default caption.
            SetVisibleUpagradeButton(true, m_itemInfo);
            SetEnableUpgradeButton(false);
            SetLabelTextAndResizing(m_labelUpgradeBtn, m_strDefaultPartsUpgradeBtnName);
        }
        else if (m_itemInfo.upgradeLevel >= nMaxLevel)
        {
            m_bAbleSkill = true;
            SetLabelTextAndResizing(m_labelUpgradeBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"));
            SetLabelTextAndResizing(mLabel_Upgrade, ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Title"));
            SetVisibleUpagradeButton(true, m_itemInfo);
            SetEnableUpgradeButton(false);

            tagPartsEvolutionInfo info = ZpGlobals.s_ScriptCSVDataPool.IfPartsEvolutionInfo.GetPartsEvolutionInfo_PartsID(m_itemInfo.itemId);
            // Evolution is offered only when an evolution row exists for this part and its class
            // is below END.
            if (info != null && m_itemInfo.itemClass < (int)ItemClass.END)
            {
                SetVisiblePartsEvolutionButton(true);
            }
            else
            {
                SetVisiblePartsEvolutionButton(false);
            }

            // Hidden here because SetVisiblePartsEvolutionButton leaves the description label
            // alone.
            NGUITools.SetActiveSelf(m_labelImpossibleUpgradeDesc.gameObject, false);
        }
        else 
        {
            // Below the max level, the enhance button is visible and enabled with its default
            // caption. The evolution button is hidden, which shows the enhance button.
            SetLabelTextAndResizing(mLabel_Upgrade, ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Title"));
            SetLabelTextAndResizing(m_labelUpgradeBtn, m_strDefaultPartsUpgradeBtnName);
            SetVisibleUpagradeButton(true, m_itemInfo);
            SetEnableUpgradeButton(true);
            SetVisiblePartsEvolutionButton(false);
        }

        // An open skill shows the skill button. Without one, the button is hidden only for the
        // slot's default part. Other parts still show it, and SetVisibleSkillUpagradeButton
        // disables it when the item has no skill info.
        if(bOpenSkillUpgrade)
        {
            SetVisibleSkillUpagradeButton(bOpenSkillUpgrade);
        }
        else
        {
            ZpInventory.VEHICLE_PARTS type = ZpItemUtil.GetPartsType(m_itemInfo.itemId);

            if(m_itemInfo.itemId == ZpGlobals.s_ScriptInventoryM.GetDefaultVehicleParts(type))
            {
                SetVisibleSkillUpagradeButton(false);
            }
            else
            {
                SetVisibleSkillUpagradeButton(true);
            }
        }
        // 강화 할인
        List<GarageEnhanceSale> mList = ZpGlobals.PlayerM.Garage_Enhance_Sale;
        ZpInventory.VEHICLE_PARTS mParts = ZpItemUtil.GetPartsType(m_itemInfo.itemId);
        bool bVisibleUpgradeSale = false;

        // The enhance-sale badge shows when any entry in the player's sale list matches both this
        // item's class and its part type. The loop stops at the first match.
        foreach (GarageEnhanceSale mSaleItem in mList)
        {
            if ((int)mSaleItem.itemclass == m_itemInfo.itemClass && mSaleItem.itemparts == mParts)
            {
                bVisibleUpgradeSale = true;
                break;
            }
        }

        NGUITools.SetActive(m_UpgradeSale, bVisibleUpgradeSale);

        //---------------------------------------
        StartUpgradeTick();
        StartSkillUpgradeTick();

        // The pulse restarts from scale 1 for the newly shown item.
        m_deltaTimeUpgrade = 0f;
        m_scaleAnimFlagUpgrade = 0;
        m_btnUpgradePopup.transform.localScale = Vector3.one;

    }
    //--------------------------------------------------

    //--------------------------------------------------
    private void SetVisibleUpagradeButton(bool _bVisible,KMUserItem _userItem)
    {
        // Showing enables and activates the button, and the description label ends hidden whatever
        // the coupon count. Hiding shows the label and deactivates the button.
        if (_bVisible == true)
        {
            m_btnUpgradePopup.isEnabled = true;

            NGUITools.SetActiveSelf(m_btnUpgradePopup.gameObject, _bVisible);

            //----------------------------------
            int nCouponCount = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.UPGRADE_CAR_PARTS);

            // [안내문구] - "무료 업그레이드 이용권이 없을 경우 힌트성 문구 생략(출력하지 않는다)"
            if (nCouponCount > 0)
            {
                NGUITools.SetActiveSelf(m_labelImpossibleUpgradeDesc.gameObject, false);
            }
            else
            {
                NGUITools.SetActiveSelf(m_labelImpossibleUpgradeDesc.gameObject, false);
            }
        }
        else
        {
            NGUITools.SetActiveSelf(m_labelImpossibleUpgradeDesc.gameObject, true);
            NGUITools.SetActiveSelf(m_btnUpgradePopup.gameObject, false);

        }
    }
    private void SetVisibleSkillUpagradeButton(bool _bVisible)
    {
        if (_bVisible == true)
        {
            // While a skill upgrade runs, the upgrading object replaces the button. Otherwise the
            // caption and the enabled state come from the max-level test below.
            SetEnableSkillUpgradeButton(!m_bSkillUpgrading);

            NGUITools.SetActiveSelf(m_btnSkillUpgradePopup.gameObject
                , !m_bSkillUpgrading);
            NGUITools.SetActiveSelf(m_objSkillUpgradingBtn
                , m_bSkillUpgrading);

            if (m_itemInfo != null && m_itemInfo.SkillInfo != null && m_bSkillUpgrading == false)
            {
                // At the skill's max level, the button is disabled and shows the max caption.
                // Below it, the button is enabled only when IsPossibleUpgrade allows.
                if (m_tagSkillUpgradeInfo.IsMaxUpgrade((int)m_itemInfo.SkillInfo.SkillLevel))
                {
                    SetEnableSkillUpgradeButton(false);
                    SetLabelTextAndResizing(m_labelSkillUpgradeBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"));
                }
                else
                {
                    SetLabelTextAndResizing(m_labelSkillUpgradeBtn, m_strDefaultSkillUpgradeBtnName);
                    SetEnableSkillUpgradeButton(IsPossibleUpgrade());
                }
            }
            else
            {
                // Also reached while an upgrade runs, where the hidden button gets its default
                // caption and is disabled.
                SetLabelTextAndResizing(m_labelSkillUpgradeBtn, m_strDefaultSkillUpgradeBtnName);
                SetEnableSkillUpgradeButton(false);
            }

        }
        else
        {
            NGUITools.SetActiveSelf(m_btnSkillUpgradePopup.gameObject,false);
            NGUITools.SetActiveSelf(m_objSkillUpgradingBtn
                , false);
        }
    }

    private void SetVisiblePartsEvolutionButton(bool _bVisible)
    {
        // The evolution and enhance buttons are shown opposite each other, so only one of them is
        // visible at a time.
        if (null != mBtn_PartsEvolution)
        {
            mBtn_PartsEvolution.gameObject.SetActive(_bVisible);
            m_btnUpgradePopup.gameObject.SetActive(!_bVisible);
        }
    }

    //--------------------------------------
    private bool IsPossibleUpgrade()
    {
        // True when the inventory holds an original part for this item's part type and the item's
        // level does not exceed its class max. A level equal to the max still passes: level 10 of
        // 10 returns true.
        KMUserItem item;
        ZpInventory.VEHICLE_PARTS type = ZpItemUtil.GetPartsType(m_itemInfo.itemId);

        if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(
            type,
            out item))
        {
            int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);

            if(nMaxLevel < m_itemInfo.upgradeLevel)
            {
                return false;
            }

            return true;
        }

        return false;
    }
    //--------------------------------------------------
    // 업그레이드 진행상황 버튼
    private void DisableUpgradeButton()
    {
        // Raised as the DisableUpgradeButton event. Both buttons take their disabled look and stay
        // visible.
        SetEnableUpgradeButton(false);
        SetEnableSkillUpgradeButton(false);
    }
    //--------------------------------------
    private void SetEnableUpgradeButton(bool _bEnable)
    {
        m_btnUpgradePopup.TransForSpriteAndLabel(_bEnable, "button_bg_on");
    }
    //--------------------------------------
    private void SetEnableSkillUpgradeButton(bool _bEnable)
    {
        // Unlike the enhance button, the skill button's isEnabled follows the flag, as well as its
        // sprite and label.
        m_btnSkillUpgradePopup.isEnabled = _bEnable;
        m_btnSkillUpgradePopup.TransForSpriteAndLabel(_bEnable, "button_bg_02");
    }


    private void SetEnablePartsEvolutionButton(bool _bEnable)
    {
        mBtn_PartsEvolution.TransForSpriteAndLabel(_bEnable, "button_bg_ok");

    }
    //--------------------------------------
    private void SetUpgradeProgressingButtonState(bool isProgressing)
    {
        // The enhance button is hidden while progressing, and in that case the description label
        // is hidden too.
        NGUITools.SetActiveSelf(m_btnUpgradePopup.gameObject, !isProgressing);

        if (isProgressing == false)
        {
            int nCouponCount = ZpGlobals.PlayerM.GetCouponCount(KMCouponType.UPGRADE_CAR_PARTS);

            // [안내문구] - "무료 업그레이드 이용권이 없을 경우 힌트성 문구 생략(출력하지 않는다)"
            if (nCouponCount > 0)
            {
            }
            else
            {
            }

        }
        else
        {
            NGUITools.SetActiveSelf(m_labelImpossibleUpgradeDesc.gameObject, !isProgressing);
        }
    }
    //--------------------------------------
    private void SetSkillUpgradeProgressingButtonState(bool isProgressing)
    {
        // Swaps the skill button for the upgrading object while an upgrade runs, and back again
        // when it ends.
        NGUITools.SetActiveSelf(m_btnSkillUpgradePopup.gameObject, !isProgressing);
        NGUITools.SetActiveSelf(m_objSkillUpgradingBtn, isProgressing);

        if (isProgressing == false)
        {
        }
    }

    //--------------------------------------------------
    // 이펙트 코루틴 시작
    private void StartPartsUpgradeEffectCoroutine(
        long _itemUID)
    {
        // Stopping by name before starting restarts the effect when a second request arrives while
        // one is playing. Only coroutines started with a string can be stopped by that string.
        StopCoroutine("CoroutinePartsUpgradeEffect");
        StartCoroutine("CoroutinePartsUpgradeEffect");
    }

    private void StartPartsSkillUpgradeEffectCoroutine(
        long _itemUID)
    {
        StopCoroutine("CoroutinePartsSkillUpgradeEffect");
        StartCoroutine("CoroutinePartsSkillUpgradeEffect", _itemUID);
    }

    //--------------------------------------------------
    private ItemUpgradeInfo GetUpgradeInfoInfo(List<ItemUpgradeInfo> _upgradeList,
        UpgradeInfoType _eType)
    {
        // Returns the first entry whose type plus one equals the slot type, or a new empty
        // ItemUpgradeInfo when none matches. An entry of type 2 fills TURBO (3), for example.
        ItemUpgradeInfo info = new ItemUpgradeInfo();

        for (int i = 0; i < _upgradeList.Count; ++i)
        {
            if ((int)_upgradeList[i].type + 1 == (int)_eType)
            {
                info = _upgradeList[i];
                break;
            }
        }

        return info;
    }
    //--------------------------------------------------
    private long GetUpgradeEndTick()
    {
        m_upgradeEndTick = 0;

        if(m_itemInfo.itemUid == 0)
        {
            return 0;
        }

        if(m_itemInfo.itemId == 0)
        {
            return 0;
        }
        
        KMUserItem userItem;
        if(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(m_itemInfo.itemUid, out userItem) == false)
        {
            return 0;
        }

        // 최대 레벨을 넘었는지 체크한다.
        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);
        int nUpgradeLevel = userItem.upgradeLevel + 1;

        if(nUpgradeLevel > nMaxLevel)
        {
            return 0;
        }

        return m_upgradeEndTick;
    }
    private long GetSkillUpgradeEndTick()
    {
        // Starts from 0 so that every early return leaves no running upgrade. The inventory's copy
        // of the item, not m_itemInfo, supplies the skill level and the completion date.
        m_skillUpgradeEndTick = 0;

        if(m_itemInfo.itemUid == 0)
        {
            return 0;
        }

        if(m_itemInfo.itemId == 0)
        {
            return 0;
        }

        KMUserItem userItem;
        if(ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(
            m_itemInfo.itemUid, 
            out userItem) == false
            || userItem.SkillInfo == null)
        {
            return 0;
        }

        // 최대 레벨을 넘었는지 체크한다.
        int nNextUpgradeLevel = userItem.SkillInfo.SkillLevel + 1;
        // With a limit of 5 and a current level of 5, the next level is 6, which is above 5, so a
        // maxed skill reports no end tick.
        if(nNextUpgradeLevel > m_tagSkillUpgradeInfo.nLimitLevel)
        {
            return 0;
        }
        
        m_skillUpgradeEndTick = userItem.SkillInfo.UpgradeCompleteDate;
        if(m_skillUpgradeEndTick > 0)
        {
            // The completion date is adjusted by ZpItemUtil.SyncServerTimeTick, under a key built
            // from the item UID.
            m_skillUpgradeEndTick = ZpItemUtil.SyncServerTimeTick(m_skillUpgradeEndTick, "SERVER_TICK_DIFF_SKILL" + m_itemInfo.itemUid);

            tagSkillUpgradeStats info = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats(
                (ItemClass)(int)m_itemInfo.itemClass, m_itemInfo.SkillInfo.SkillID, m_itemInfo.SkillInfo.SkillLevel + 1);

            if(info.nLevel != 0)
            {
                // While an upgrade runs, the instant price starts at the price for the full
                // delivery time, and CheckSkillUpgradeTick then lowers it.
                SetImmediatelyPrice(
                    info.GetImmediatelyUpgradePrice(info.nDeliveryMinutesTime),
                    ref m_immediatelyCompleteSkillPrice,
                    m_labelImmediateSkillUpgradePrice);
            }
        }

        return m_skillUpgradeEndTick;
    }
    //--------------------------------------------------
    // 업그레이드비용
    private void SetImmediatelyPrice(ZpPrice _fromPrice, ref ZpPrice _toPrice, UILabel _label)
    {
        // Assigns a new ZpPrice, built from the source, to the caller's field through ref, and
        // shows its numeric Value on the label.
        _toPrice = new ZpPrice(_fromPrice);

        SetLabelTextAndResizing(_label, _toPrice.Value.ToString());
    }
    //-------------------------------------- 
    private void SetLabelTextAndResizing(UILabel _label,
        string _strText)
    {
        ZpUIHelper.AutoUILabelResize(_label, _strText, true);
    }
    //-----------------------------------------
    // 업그레이드 완료시간 얻기 - 분,시
    private string GetUpgradeTimeString(long endTick, ref int minutes)
    {
        // Remaining time until endTick. With 1 h 5 min 30 s left, the text is "01:05:30" and
        // minutes gets the total of 65, which the countdown uses to price instant completion.
        DateTime date = new DateTime(endTick);

        TimeSpan timeSpan = date.Subtract(ZpRealTime.NowRealTime());

        int hours = (int)timeSpan.TotalHours;
        minutes = (int)timeSpan.TotalMinutes;

        string strTime = string.Format("{0:D2}:{1:D2}:{2:D2}", hours, timeSpan.Minutes, timeSpan.Seconds);

        return strTime;
    }
    
    private void UpgradeVehicleCompleted()
    {
        CloseImmediatelyUpgradePopup();

        // Refreshing with the same item rereads the prices, buttons and skill countdown for its
        // new level.
        RefreshUI(m_itemInfo);
        // The garage's tab lists its parts again, with the new level, as after an enhance.
        ZpEventListener.Broadcast("RefreshUIAfterUpgradeComplted", new object[] { ZpItemUtil.GetPartsType(m_itemInfo.itemId) });
    }

    private void SkillUpgradeVehicleCompleted(long _itemUID)
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // Results for any item other than the one shown are ignored.
        if(_itemUID == m_itemInfo.itemUid)
        {
            CloseImmediatelyUpgradePopup();

            RefreshUI(m_itemInfo);
        }
    }

    private void CloseImmediatelyUpgradePopup()
    {
        if(m_immediatelyUpgradePopup != null)
        {
            m_immediatelyUpgradePopup.PressButton_Close();
        }
    }

    private bool CheckUpgradeMoney(KMGoodsType _Type, ZpPrice _Price = null)
    {
        ZpPrice Price;

        // Without an explicit price, the stored part price for the currency is checked. The skill
        // paths pass their own prices instead.
        if(_Price == null)
        {
            if(_Type == KMGoodsType.GAMEMONEY)
            {
                Price = m_upgradeDelayGameMoneyPrice;
            }
            else
            {
                Price = m_upgradeCashPrice;
            }
        }
        else
        {
            Price = _Price;
        }

        return ZpItemUtil.CheckEnoughMoney(Price, true);
    }

    private int GetUpgradePrice(KMGoodsType priceType)
    {
        // Any type other than CASH gets the silver price.
        if (priceType == KMGoodsType.CASH)
        {
            return m_upgradeCashPrice.Value;
        }
        else
        {
            return m_upgradeDelayGameMoneyPrice.Value;
        }
    }

    //--------------------------------------
    // 업그레이드 진행도
    private void ResetUpgradeProgressingEffect()
    {
        // Each slot clears its own progress effect.
        for (int i = 0; i < m_arrayUpgradeSlot.Length; ++i)
        {
            m_arrayUpgradeSlot[i].ResetUpgradeProgressingEffect();
        }
    }

    private void ResetUpgradeProgressingEffect(long _uID)
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // 아이템이 같으면 
        if(m_itemInfo.itemUid == _uID)
        {
            StartUpgradeTick();
        }
    }
    private void ResetSkillUpgradeProgressingEffect(long _uID)
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // 아이템이 같으면 
        if(m_itemInfo.itemUid == _uID)
        {
            StartSkillUpgradeTick();
        }
    }
    //--------------------------------------------------
    // 업그레이드 시작
    private void StartUpgradeNormal()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // Silver confirm path. It goes on only when the player holds enough for the stored silver
        // price; the star path below works the same way with the star price.
        if (CheckUpgradeMoney(KMGoodsType.GAMEMONEY))
        {
            StartItemUpgrade(KMGoodsType.GAMEMONEY);
        }
    }

    private void StartSkillUpgradeUseGameMoney()
    {
        if(m_itemInfo  == null)
        {
            return;
        }

        // The skill path checks the skill's own silver price and not the part price.
        if(CheckUpgradeMoney(KMGoodsType.GAMEMONEY, m_skillUpgradeDelayGameMoneyPrice))
        {
            StartItemSkillUpgrade(KMGoodsType.GAMEMONEY);
        }
    }

    private void StartUpgradeRandom()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        if (CheckUpgradeMoney(KMGoodsType.CASH))
        {
            StartItemUpgrade(KMGoodsType.CASH);
        }
    }

    private void StartSkillUpgradeUseCash()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        if(CheckUpgradeMoney(KMGoodsType.CASH, m_skillUpgradeCashPrice))
        {
            StartItemSkillUpgrade(KMGoodsType.CASH);
        }
    }

    private void StartItemUpgrade(KMGoodsType _ePrice,bool _bTutorial = false)
    {
        // Online, a pending equip change is sent first by the coroutine, which then sends the
        // upgrade. Otherwise the upgrade request goes out at once.
        if (ZpGlobals.UsingNetwork)
        {
            ZpGlobals.GlobalGUI.ActiveCollider(true);

            if (ZpGlobals.s_ScriptInventoryM.IsChangeVehicleParts(m_itemInfo))
            {
                StartCoroutine(CoroutineChangeEquipItemsAndUpgrade(_ePrice, _bTutorial));
            }
            else
            {
                SendPackettItemUpgrade(_ePrice,_bTutorial);
            }

        }
        else
        {
            // Offline, the price is taken off the local balance and no request is sent. A silver
            // price of 500, for example, takes 500 from GameMoneyGold, and the task bar is
            // refreshed to show the new balance.
            int price = GetUpgradePrice(_ePrice);
            switch (_ePrice)
            {
                case KMGoodsType.GAMEMONEY:
                    ZpGlobals.PlayerM.GameMoneyGold -= price;
                    break;
                case KMGoodsType.CASH:
                    ZpGlobals.PlayerM.CashStar -= price;
                    break;
            }
            ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
        }

    }
    private void StartItemSkillUpgrade(KMGoodsType _ePrice)
    {
        // Skill upgrades are sent only when the network is in use; offline this does nothing.
        if (ZpGlobals.UsingNetwork)
        {
            if (ZpGlobals.s_ScriptInventoryM.IsChangeVehicleParts(m_itemInfo))
            {
                StartCoroutine(CoroutineChangeEquipItemsAndSkillUpgrade(_ePrice));
            }
            else
            {
                SendPackettItemSkillUpgrade(_ePrice);
            }

        }
    }
    //--------------------------------------------------
    // 패킷 보내기
    private void SendPackettItemUpgrade(KMGoodsType _billType,bool _bTutorial = false)
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // The reply (RsUpgradeItem, or RsUpgradeItemByGold for stars, as the item upgrade slot
        // asks) raises the level and plays the effect, which ends the wait. A star upgrade uses no
        // element: an empty product, as a skill upgrade that needs none sends.
        m_bReceivePacket = false;
        if (_billType == KMGoodsType.CASH)
        {
            ZpGlobals.Network.SendTCP_REQ_UpgradeItemByGold(m_itemInfo.itemUid, false, new KMProductItem());
        }
        else
        {
            ZpGlobals.Network.SendTCP_REQ_UpgradeItem(m_itemInfo.itemUid);
        }
    }
    //----------------------------------
    private void SendPackettItemSkillUpgrade(KMGoodsType _billType)
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // Next skill level, capped at the limit. With a limit of 5, level 4 gives 5 and level 5
        // also gives 5.
        int nNextUpgradeLevel = Mathf.Min(m_tagSkillUpgradeInfo.nLimitLevel,
            m_itemInfo.SkillInfo.SkillLevel + 1);

        tagSkillUpgradeStats info = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats(
            (ItemClass)(int)m_itemInfo.itemClass, m_itemInfo.SkillInfo.SkillID, nNextUpgradeLevel);


        // Up to nExceptionElementLevel no element is needed and an empty product is sent. Above
        // it, an inventory stack holding enough of the required element is looked up.
        KMProductItem item = (info.nExceptionElementLevel >= nNextUpgradeLevel) ?
                new KMProductItem()
                : GetUpgradeElement(info.nNecessaryElementID, info.nNecessaryElementCount);

        // A null result means the inventory holds too little of the required element, and the
        // request is dropped. The repeated exemption test covers only the empty-product case.
        if(item == null)
        {
            if(info.nExceptionElementLevel >= nNextUpgradeLevel)
            {
                item = new KMProductItem();
            }
            else
            {
                return;
            }
        }


        // The found stack is copied with its quantity set to the required count. With stacks of 3
        // and 4 and 5 needed, for example, the request carries the second stack's item with
        // quantity 5.
        KMProductItem productItem = new KMProductItem(item);
        productItem.Quantity = info.nNecessaryElementCount;
        
        // 서버로 보낸다.
        m_bReceivePacket = false;

        // Any type other than CASH is sent as a game money request.
        switch(_billType)
        {
            case KMGoodsType.GAMEMONEY:
            default:
                ZpGlobals.Network.SendTCP_RqSkillUpgradeUseGameMoney(m_itemInfo.itemUid, productItem);
                break;
            case KMGoodsType.CASH:
                ZpGlobals.Network.SendTCP_RqSkillUpgradeUseCash(m_itemInfo.itemUid, productItem);
                break;
        }

        // Once the request is sent, the select dialog and the skill popup are closed.
        ZpEventListener.Broadcast("CloseSelectItemMessgaBox");

        if(m_UpgradePopup != null)
        {
            m_UpgradePopup.PressButton_Close();
        }
    }

    private KMProductItem GetUpgradeElement(int _ItemIndex, int _useItemCnt)
    {
        // Sums the quantities of every ingredient stack with the given ID, in list order, and
        // returns the stack at which the running total first reaches the need. It returns null
        // when the total stays short, such as needing 5 with stacks of 2 and 2.
        KMProductItem item = null;
        KMProductItem resultItem = null;
        List<KMProductItem> list = ZpGlobals.s_ScriptInventoryM.GetIngredientList();

        int nowItemCount = 0;
        for (int i = 0; i < list.Count; i++)
        {
            item = list[i];
            if (item.ItemID == _ItemIndex)
            {
                nowItemCount += item.Quantity;

                if (nowItemCount >= _useItemCnt)
                {
                    resultItem = item;
                    break;
                }
            }
        }

        return resultItem;
    }

    //--------------------------------------------------
    // 업그레이드 즉시완료
    private void SetUpgradeImmediately()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        ZpGlobals.Network.SendTCP_REQ_UpgradeItemImmediately(m_itemInfo.itemUid);
    }

    private void SetSkillUpgradeImmediately()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        ZpGlobals.Network.SendTCP_RqSkillUpgradeImmediately(m_itemInfo.itemUid);
    }

    //--------------------------------------------------
    // 업그레이드 이팩트
    private void ShowUpgradeEffect()
    {
        // Slot i starts its effect 0.1 s after the one before: slot 0 at once and slot 3 after 0.3
        // s.
        for (int i = 0; i < m_arrayUpgradeSlot.Length; ++i)
        {
            m_arrayUpgradeSlot[i].ShowUpgradeEffect(0.1f * i);
        }
    }

    private void SetSlotUpgradeMaxAfterOpenSkill()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // The enhance button is hidden and the global collider raised before the open request.
        // NET_OPEN_HIDDEN_SKILL_RESULT then refreshes the panel.
        SetVisibleUpagradeButton(false, m_itemInfo);
        ZpUIHelper.AutoUILabelResize(m_labelImpossibleUpgradeDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString(string.Empty), true);

        ZpGlobals.GlobalGUI.ActiveCollider(true);
        ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill(m_itemInfo.itemUid, false);
    }
    //--------------------------------------------------
    // Tick 시작
    private void StartUpgradeTick()
    {
    }
    //----------------------------------
    private void StartSkillUpgradeTick()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // Stopped by name first, so only one countdown runs for the shown item.
        StopCoroutine("CheckSkillUpgradeTick");
        
        GetSkillUpgradeEndTick();
        m_bSkillUpgrading = !ZpItemUtil.IsItemUpgradeEnd(m_skillUpgradeEndTick);

        if (m_bSkillUpgrading == true)
        {
            SetSkillUpgradeProgressingButtonState(true);
            SetEnableSkillUpgradeButton(true);

            StartCoroutine("CheckSkillUpgradeTick");
        }
    }

    //--------------------------------------------------
    private void CompleteChangeEquipItems()
    {
        // Ends the wait in the change-equip-then-upgrade coroutines.
        m_bReceivePacket = true;
    }


    //--------------------------------------------------
    // Tick Corutine
    IEnumerator CheckUpgradeTick()
    {
        yield return null;

        // 로딩중
        while (ZpGlobals.GlobalGUI.IsFadeInEnd() == false)
        {
            yield return null;
        }
    }
    //----------------------------------
    IEnumerator CheckSkillUpgradeTick()
    {
        // An item without skill info has nothing to count down. Otherwise the loop waits one frame
        // and then until the fade-in ends.
        if(m_itemInfo == null
            || m_itemInfo.SkillInfo == null)
        {
            yield break;
        }
        yield return null;

        while(ZpGlobals.GlobalGUI.IsFadeInEnd() == false)
        {
            yield return null;
        }


        // 최초 값
        tagSkillUpgradeStats skillUpgradeInfo = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats(
            (ItemClass)(int)m_itemInfo.itemClass, m_itemInfo.SkillInfo.SkillID, m_itemInfo.SkillInfo.SkillLevel + 1);
        // The first instant price is the one for the full delivery time. The loop only ever lowers
        // it.
        SetImmediatelyPrice(
                    skillUpgradeInfo.GetImmediatelyUpgradePrice(skillUpgradeInfo.nDeliveryMinutesTime),
                    ref m_immediatelyCompleteSkillPrice,
                    m_labelImmediateSkillUpgradePrice);

        // Runs once a second while the flag holds. RefreshUI, a result or a completion can
        // recompute the flag and end the loop.
        while (m_bSkillUpgrading)
        {
            int min = 0;
            string strTime = GetUpgradeTimeString(m_skillUpgradeEndTick, ref min);
           
            ZpUIHelper.AutoUILabelResize(m_labelSkillUpgradingRemainTime, strTime, true);

            ZpPrice price = skillUpgradeInfo.GetImmediatelyUpgradePrice(min);

            // Only a lower price replaces the stored one, so the shown price never rises. Going
            // from the price for 60 minutes to the price for 59 minutes, for example, updates it.
            if(m_immediatelyCompleteSkillPrice.Value > price.Value)
            {
                SetImmediatelyPrice(price,
                    ref m_immediatelyCompleteSkillPrice,
                    m_labelImmediateSkillUpgradePrice);

                // An open instant-complete dialog gets a fresh option with the lowered price, so
                // the price it shows matches the label.
                if(m_immediatelyUpgradePopup != null)
                {
                    ZpMessageBoxSelectItem.MessageSelectItemOption option
                        = new ZpMessageBoxSelectItem.MessageSelectItemOption(false,
                        true,
                        false,
                        false,
                        true,
                        null,
                        null,
                        null,
                        m_immediatelyCompleteSkillPrice.ToString(),
                        null,
                        ZpMessageBox.ICON_NAME.icon_star_up.ToString(),
                        m_skillInfo.IconName_big,
                        ZpItemUtil.GetItemResourcePath(ItemType.PARTS_SKILL),
                        ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectItemNameForID(m_itemInfo.SkillInfo.SkillID));

                        m_immediatelyUpgradePopup.SetMessageBoxOption(
                            option);
                }
            }


            // 서버 시간
            if(ZpRealTime.NowRealTime().Ticks > m_skillUpgradeEndTick)
            {
                // Once local time passes the end tick, the panel is refreshed, an instant-complete
                // request is sent for the item, and the loop ends.
                SkillUpgradeVehicleCompleted(m_itemInfo.itemUid);
                SetSkillUpgradeImmediately();

                Debug.LogError("--SetSkillUpgradeImmediately--");
                break;
            }

            yield return new WaitForSeconds(1);
        }

        yield break;
    }
    //------------------------------------
    public IEnumerator CoroutineChangeEquipItemsAndUpgrade(KMGoodsType _billType,bool _bTutorial = false)
    {
        // A true return means an equip-change request went out. The loop then yields each frame
        // until CompleteChangeEquipItems sets m_bReceivePacket. On false, the upgrade is sent at
        // once.
        if (ZpGlobals.s_ScriptInventoryM.REQ_ChangeEquipItems())
        {
            m_bReceivePacket = false;

            while (m_bReceivePacket == false)
            {
                yield return null;
            }
        }

        // Cleared again, because the upgrade request now awaits its own reply.
        m_bReceivePacket = false;
        SendPackettItemUpgrade(_billType,_bTutorial);

        yield break;
    }
    //----------------------------------
    public IEnumerator CoroutineChangeEquipItemsAndSkillUpgrade(KMGoodsType _billType,bool _bTutorial = false)
    {
        if (ZpGlobals.s_ScriptInventoryM.REQ_ChangeEquipItems())
        {
            m_bReceivePacket = false;

            while (m_bReceivePacket == false)
            {
                yield return null;
            }
        }

        m_bReceivePacket = false;
        SendPackettItemSkillUpgrade(_billType);

        yield break;
    }
    //----------------------------------
    private IEnumerator CoroutinePartsUpgradeEffect()
    {
        // The effect does nothing once the item has been released.
        if (m_itemInfo == null)
            yield break;

        // The effect flag is raised and the wait for a reply ends, so IsEndUpgradeEffect stays
        // false until the effect finishes.
        m_bPlayUpgradeEffect = true;
        m_bReceivePacket = true;

        ZpTaskBar taskBar = ZpTaskBar.TaskBar();
        // The refresh and the effect wait until the task bar is showing and model view mode is
        // off.
        while (!taskBar.IsShowState() || taskBar.IsModelViewMode)
        {
            yield return null;
        }

        UpgradeVehicleCompleted();
        
        ZpGlobals.GlobalGUI.ActiveCollider(true);
        m_bUpgrading = false;

        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);
        // Effect level scales with the upgrade level. With a max of 10 and level 5, the rate is
        // 0.5, and with an AURORA_MAXCOUNT of 5 Lerp(1, 5, 0.5) gives 3. A max of 0 gives rate 0
        // and level 1.
        float fLevelRate = nMaxLevel > 0 ? (float)m_itemInfo.upgradeLevel / nMaxLevel : 0f;
        int nUpgradeEffectLevel = (int)Mathf.Lerp(1, ZpVehicleAurora.AURORA_MAXCOUNT, fLevelRate);
        ZpEventListener.Broadcast("ShowVehicleUpgradeEffect", nUpgradeEffectLevel);

        GameObject objEffect = ZpGlobals.GlobalGUI.ShowCarPartsLevelUpgradeEffect();
        // The local is never reassigned, but Unity's == null becomes true once the effect object
        // is destroyed, so this waits for the effect to end.
        while (objEffect != null)
        {
            yield return null;
        }
        ZpEventListener.Broadcast("ShowPartsUpgradeEffect");

        yield return new WaitForSeconds(1f);

        // The collider is released only when no other reply is still awaited.
        if (ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket() == false)
        {
            ZpGlobals.GlobalGUI.ActiveCollider(false);
        }

        m_bPlayUpgradeEffect = false;
    }
   
    private IEnumerator CoroutinePartsSkillUpgradeEffect(long _itemUID)
    {
        if(m_itemInfo == null
            || m_itemInfo.SkillInfo == null)
        {
            yield break;
        }
        // Follows the same steps as the part effect, without the broadcasts and the one-second
        // wait.
        m_bPlaySkillUpgradeEffect = true;

        m_bReceivePacket = true;

        ZpTaskBar taskBar = ZpTaskBar.TaskBar();
        while(taskBar.IsShowState() == false
            || taskBar.IsModelViewMode == true)
        {
            yield return null;
        }

        // Refreshes only when _itemUID is the shown item.
        SkillUpgradeVehicleCompleted(_itemUID);

        ZpGlobals.GlobalGUI.ActiveCollider(true);
        m_bSkillUpgrading = false;

        // 카메라 이펙트
        GameObject objEffect = ZpGlobals.GlobalGUI.ShowCarPartsLevelUpgradeEffect();
        while(objEffect != null)
        {
            yield return null;
        }

        if (ZpGlobals.GlobalGUI.IsExistWaitingReceivePacket() == false)
        {
            ZpGlobals.GlobalGUI.ActiveCollider(false);
        }
        
        m_bPlaySkillUpgradeEffect = false;

        yield break;
    }
    //--------------------------------------------------
	void Update() 
    {
        // The button pulses only while it is active and enabled. In every other case its scale is
        // held at 1.
        if(NGUITools.GetActive(m_btnUpgradePopup.gameObject)
            && m_btnUpgradePopup.isEnabled == true)
        {
            ZpUIHelper.ScaleEffect(m_btnUpgradePopup.gameObject, ref m_deltaTimeUpgrade, ref m_scaleAnimFlagUpgrade);
        }
        else
        {
            m_btnUpgradePopup.transform.localScale = Vector3.one;
        }
    }
    //--------------------------------------------------
    // 이벤트 처리
    public void NET_UPGRADE_ITEM_RESULT(ZpParameter parameter)
    {
        Debug.Log("NET_UPGRADE_ITEM_RESULT");
        // Expects a ZpPlaySound component on the same GameObject. The level-up itself shows
        // through the effect coroutine, and here only the sound is played and the collider
        // released.
        long itemUID = (long)parameter[0];

        ZpPlaySound soundObj = gameObject.GetComponent<ZpPlaySound>();
        soundObj.PlaySoundByIndex(0);     // sfx_buynew 사운드 재생

        ZpGlobals.GlobalGUI.ActiveCollider(false);
    }

    public void NET_SKILL_UPGRADE_RESULT(ZpParameter parameter)
    {
        Debug.Log("NET_SKILL_UPGRADE_RESULT");
        // Ends the wait for a reply, then restarts the countdown if the result is for the shown
        // item.
        m_bReceivePacket = true;

        long itemUID = (long)parameter[0];

        ZpPlaySound soundObj = gameObject.GetComponent<ZpPlaySound>();
        soundObj.PlaySoundByIndex(0);     // sfx_buynew 사운드 재생

        ResetSkillUpgradeProgressingEffect(itemUID);
    }

    // The shown part's hidden skill opened: its skill upgrade button follows the new skill.
    private void NET_OPEN_HIDDEN_SKILL_RESULT(ZpParameter parameter)
    {
        // Only a result for the shown item refreshes the panel.
        if (m_itemInfo != null && m_itemInfo.itemUid == (long)parameter[0])
        {
            RefreshUI(m_itemInfo);
        }
    }

    private void NET_COUPON_COUNT_UPDATE()
    {
        if (m_itemInfo == null)
        {
            return;
        }
         
        // A new coupon count shows and enables the enhance button again while the item is below
        // its class max.
        int nMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);

        if (m_itemInfo.upgradeLevel < nMaxLevel)
        {
            SetVisibleUpagradeButton(true, m_itemInfo);
            SetEnableUpgradeButton(true);
        }
    }



    //--------------------------------------------------
    // 프레스 콜백
    private void PressButton_UpgradeGameMoney()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // The dialog shows the silver price and the gold icon with the item name, and no item
        // icon.
        ZpMessageBoxSelectItem.MessageSelectItemOption option 
            = new ZpMessageBoxSelectItem.MessageSelectItemOption(false,
            true,
            false,false,true,
            null,
            null,
            null,
            m_upgradeDelayGameMoneyPrice.Value.ToString(),
            null,
            ZpMessageBox.ICON_NAME.icon_gold_up.ToString(),
            string.Empty,
            string.Empty,
            m_strItemName);


        // Confirming raises StartUpgradeNormal, registered in Awake. The part type is passed as
        // the dialog's parameter.
        GameObject obj = ZpGlobals.GlobalGUI.CreateDialogSelectItem(
            "StartUpgradeNormal",
            null,
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("Upgrade_Title"),
            ZpGlobalText.Instance.GetString("Upgrade_Message_Silver"),
            m_itemInfo.itemId,
            true,
            option,
            new ZpParameter(ZpItemUtil.GetPartsType(m_itemInfo.itemId))
            );
    }

    private void PressButton_UpgradeCash()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        ZpMessageBoxSelectItem.MessageSelectItemOption option
            = new ZpMessageBoxSelectItem.MessageSelectItemOption(false,
            true,
            false, false, true,
            null,
            null,
            null,
            m_upgradeCashPrice.Value.ToString(),
            null,
            ZpMessageBox.ICON_NAME.icon_star_up.ToString(),
            string.Empty,
            string.Empty,
            m_strItemName);

        
        GameObject obj = ZpGlobals.GlobalGUI.CreateDialogSelectItem(
            "StartUpgradeRandom",
            null,
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("Upgrade_Title"),
            ZpGlobalText.Instance.GetString("Upgrade_Message_Gold"),
            m_itemInfo.itemId,
            true,
            option,
            new ZpParameter(ZpItemUtil.GetPartsType(m_itemInfo.itemId)));
    }

    private void PressButton_UpgradeCoupon()
    {
    }

    private void PressButton_UpgradeImmediately()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // Instant-complete dialog for the part, showing the stored part instant price with the
        // star icon.
        ZpMessageBoxSelectItem.MessageSelectItemOption option
            = new ZpMessageBoxSelectItem.MessageSelectItemOption(false,
            true,
            false, false, true,
            null,
            null,
            null,
            m_immediatelyCompletePrice.ToString(),
            null,
            ZpMessageBox.ICON_NAME.icon_star_up.ToString(),
            string.Empty,
            string.Empty,
            m_strItemName);

        GameObject obj = ZpGlobals.GlobalGUI.CreateDialogSelectItem(
            "SetUpgradeImmediately",
            null,
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("UpgradeComplete_Title"),
            ZpGlobalText.Instance.GetString("UpgradeComplete_Message"),
            m_itemInfo.itemId,
            true,
            option);

        // Stored so that completion can close it.
        if(obj != null)
        {
            m_immediatelyUpgradePopup = obj.GetComponent<ZpMessageBoxSelectItem>();
        }
    }

    private void PressButton_SkillUpgradeImmediately()
    {
        if(m_itemInfo == null
            || m_itemInfo.SkillInfo == null)
        {
            return;
        }

        ZpMessageBoxSelectItem.MessageSelectItemOption option
            = new ZpMessageBoxSelectItem.MessageSelectItemOption(false,
            true,
            false, false, true,
            null,
            null,
            null,
            m_immediatelyCompleteSkillPrice.ToString(),
            null,
            ZpMessageBox.ICON_NAME.icon_star_up.ToString(),
            m_skillInfo.IconName_big,
        ZpItemUtil.GetItemResourcePath(ItemType.PARTS_SKILL),
        ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectItemNameForID(m_itemInfo.SkillInfo.SkillID));

        // Confirming raises SetSkillUpgradeImmediately. The dialog is stored so the countdown can
        // lower its price and completion can close it.
        GameObject obj = ZpGlobals.GlobalGUI.CreateDialogSelectItem(
            "SetSkillUpgradeImmediately",
            null,
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("UpgradeComplete_Title"),
            ZpGlobalText.Instance.GetString("UpgradeComplete_Message"),
            0,
            true,
            option);

        if(obj != null)
        {
            m_immediatelyUpgradePopup = obj.GetComponent<ZpMessageBoxSelectItem>();
        }
    }

    public void PressButton_UpgradePopup()
    {
        if (m_itemInfo == null)
        {
            return;
        }

        // The enhance popup is opened by whichever listener handles CallEnhancePopup, not by this
        // panel.
        ZpEventListener.Broadcast("CallEnhancePopup");
    }
    public void PressButton_SkillUpgradePopup()
    {
        if(m_itemInfo == null)
        {
            return;
        }

        // The popup is kept so that SendPackettItemSkillUpgrade can close it after the request.
        m_UpgradePopup = ZpGlobals.GlobalGUI.CreateItemUpgradePopup(m_itemInfo,true);
    }

    //--------------------------------------------------
    // Tutorial 관련
    private void REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST(
        eTutorialInorderProgressType _eTutorialType,
        object _step)
    {
        switch(_eTutorialType)
        {
            // 업그레이드 튜토리얼인 경우
            case eTutorialInorderProgressType.AUTO_UPGRADE_TUTORIAL:

                break;  // case eTutorialInorderProgressType.AUTO_UPGRADE_TUTORIAL:

            default:
                break;
        }
    }
}
