/*
 * Detail panel for one vehicle part in the garage. Refresh is the entry point: it looks the part
 * up in the user inventory by UID, then fills the name, stat rows, class, required level and
 * set-item badge from the item DB. It also starts a countdown coroutine for time-limited items.
 * Show activates the panel and, when showing, runs Initialize to fetch the shared expert-skill
 * panel and enable the upgrade button. The ItemInfo field set by Refresh is read by the stat-label
 * and upgrade handlers, so Refresh must succeed before they use it. OnDisable and SetPeriodTimer
 * stop the countdown by name, so only one runs at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AldaRo;

public class ZpGarage_VehicleItemInfo : MonoBehaviour
{
    public UILabel LabelName;
    public UIButton ButtonUpgrade;
    public UISprite SpriteUpgradeBtnDisable;
    public GameObject Acceleration;
    public GameObject Turbo;
    public GameObject MaxSpeed;
    /// <summary>
    /// Stat value labels. Index 0 shows max speed, 1 acceleration and 2 turbo, matching the arrays
    /// built in SetVehicleAttributeLabel.
    /// </summary>
    public UILabel[] LabelAttributes;
    public UILabel LabelAccelerationName;
    public UILabel LabelTurboName;
    public UILabel LabelMaxSpeedName;
    public UILabel m_LabelExpirationTime;
    public GameObject LimitLv;
    public UILabel LabelItemLimitLv;
    public GameObject UpgradeLv;
    public UILabel LabelItemUpgradeLv;
    public UISprite SpriteClass;
    public UISprite SpriteSetItem;
    [HideInInspector]
    public ZpExpertSkillInfo ExpertSkillInfo;
    /// <summary>
    /// Layout position of the set-item badge, captured in Awake. Refresh restores it after it may
    /// have moved the badge to x = -145.
    /// </summary>
    private Vector3 m_vOriSetItemPos;
    /// <summary>
    /// Inventory entry filled by Refresh and read by the upgrade press handler and
    /// SetVehicleAttributeLabel.
    /// </summary>
    AldaRo.KMUserItem ItemInfo;

    /// <summary>
    /// Refresh matches values 1 to 3 against the item DB's parts-type column. NONE gets the next
    /// value, 4.
    /// </summary>
    private enum VehicleSlot
    {
        Body = 1,
        Spolier = 2,
        Wheel = 3,
        NONE
    }

    /// <summary>
    /// Seconds waited between steps of the count-up coroutines.
    /// </summary>
    const float m_ConstDigitInterval = 0.02f;
    /// <summary>
    /// Used as the number of steps a count-up takes, not as a time in seconds: the target divided
    /// by this gives the per-step increment.
    /// </summary>
    const float m_Duration = 10.0f;
    
    /// <summary>
    /// Disabling always applies. Enabling applies only when the bottom menu sits at its shown
    /// position or the upgrade manager reports no changing coroutine; otherwise the button keeps
    /// its current state. The disabled-look sprite is hidden in every case.
    /// </summary>
    public void SetUpgradeBtnEnable(bool _bShow)
    {
        ZpMainMenuScene scene = ZpGlobals.SceneM.MainMenuScene;

        if (_bShow && (scene.MyRoom.m_bottomMenu.transform.localPosition == scene.MyRoom.m_bottomMenu.m_ShowPos
            || scene.ItemUpgrade.ItemUpgradeManager.m_bChangeCoroutine == false))
        {
            ButtonUpgrade.isEnabled = _bShow;
        }
        else if (_bShow == false)
        {
            ButtonUpgrade.isEnabled = _bShow;
        }

        NGUITools.SetActive(SpriteUpgradeBtnDisable.gameObject, false);
    }

    void Awake()
    {
        LabelAccelerationName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Accel");
        LabelTurboName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Turbo");
        LabelMaxSpeedName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("MaxSpeed");

        NGUITools.SetActive(SpriteClass.gameObject, false);
        // Cached before any Refresh so the badge can be put back at its layout position.
        m_vOriSetItemPos = SpriteSetItem.transform.localPosition;
    }

    void OnEnable()
    {
        if (ButtonUpgrade.isEnabled == true)
        { }
        else
        { ButtonUpgrade.isEnabled = false; }
    }

    void OnDisable()
    {
        // Matches the string-based StartCoroutine in SetPeriodTimer; a name-based stop only
        // affects coroutines that were started by name.
        StopCoroutine("CoroutinePeriodTimer");
    }

    void PressButton_Upgrade()
    {
        ZpLog.Normal(ZpLog.E_Category.None, "ZpGarage_VehicleItemInfo::PressButton_Upgrade - ItemUID: " + ItemInfo.itemUid.ToString());
    }


    void Initialize()
    {
        // Loads the expert-skill panel under this object, then keeps a reference to it for
        // Refresh.
        ZpGlobals.SceneM.MainMenuScene.LoadExpertSkillInfo(gameObject);
        if (null != ZpGlobals.SceneM && null != ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo)
        {
            ExpertSkillInfo = ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo;
        }
        // Enabling here is still subject to the menu and upgrade checks in SetUpgradeBtnEnable.
        SetUpgradeBtnEnable(true);
    }

    public void Show(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);

        // Initialize runs on every show but never on hide, so the expert-skill reference and
        // button state are renewed each time the panel opens.
        if (isShow == true)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Each listed slot paints all attribute labels the same yellow, with components in the 0 to 1
    /// range. Any other value, including NONE, leaves the colours unchanged.
    /// </summary>
    private void SetLabelColor(VehicleSlot _iSlot)
    {
        Color YellowColor = new Color(1.0f, 0.87058824f, 0.011764706f);

        switch (_iSlot)
        {
            case VehicleSlot.Body:
                foreach (UILabel Attribute in LabelAttributes)
                {
                    Attribute.color = YellowColor;
                }
                break;

            case VehicleSlot.Spolier:
                foreach (UILabel Attribute in LabelAttributes)
                {
                    Attribute.color = YellowColor;
                }
                break;

            case VehicleSlot.Wheel:
                foreach (UILabel Attribute in LabelAttributes)
                {
                    Attribute.color = YellowColor;
                }
                break;

            default:
                break;
        }
    }

    public void Refresh(long vehicleItemUID, bool _bChangeMenu = false, bool _bMaxUpgrade = false)
    {
        // On a failed lookup the method returns before touching any widget.
        if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(vehicleItemUID, out ItemInfo) == false)
        {
            ZpLog.Error(ZpLog.E_Category.None, "false == ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(vehicleItemUID, out ItemInfo)");
            return;
        }

        ZpLog.Error(ZpLog.E_Category.None, "Refresh - " + vehicleItemUID.ToString());
        
        int nItemID = ItemInfo.itemId;
        ItemType ItemType = ZpItemUtil.GetItemType(nItemID);

        // Non-vehicle items return here, after the inventory lookup but before any widget changes.
        if (ItemType.VEHICLE != ItemType)
            return;

        int nClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.i_Class.ToString());
        int PartsID = ZpItemUtil.GetPartsID(nItemID);

        // Skipped when refreshing after a max-level upgrade.
        if (null != ExpertSkillInfo && false == _bMaxUpgrade)
        {
            ExpertSkillInfo.RefreshChangeParts(ItemInfo, nClass);
        }

        LabelName.text = (string)ZpItemDB.Instance.GetItemDB(nItemID, KEY_ITEMDB.s_Name.ToString());

        // Starts or stops the expiry countdown before the per-part layout below.
        SetPeriodTimer(ItemInfo.bPeriod, ItemInfo.lExpirationDateTick);

        tagSetItemInfo SetItemInfo;
        bool bSetItem = ZpItemUtil.GetSetItemInfo(ItemInfo.itemId, out SetItemInfo);
        bool bSetparts = ZpItemUtil.IsSetitem(ItemInfo.itemId);
        // 차량 부품 공통
        NGUITools.SetActive(MaxSpeed.gameObject, false);
        // Every optional widget is hidden and every stat label cleared first. A skin part skips
        // the block below, so it shows only its name and expiry.
        NGUITools.SetActive(Turbo.gameObject, false);
        NGUITools.SetActive(Acceleration.gameObject, false);
        NGUITools.SetActive(UpgradeLv, false);
        NGUITools.SetActive(LimitLv.gameObject, false);
        NGUITools.SetActive(SpriteClass.gameObject, false);
        NGUITools.SetActive(SpriteSetItem.gameObject, false);

        foreach (UILabel Attribute in LabelAttributes)
        {
            Attribute.text = string.Empty;
            NGUITools.SetActive(Attribute.gameObject, false);
        }

        // Non-skin parts get the stat rows, upgrade level, class icon, level limit and set badge;
        // skin parts keep them hidden.
        if ((int)ZpInventory.VEHICLE_PARTS.VEHICLE_SKIN != PartsID)
        {
            //차량 외형 부품 이외에는 모두 수행 - (기어,엔진,오일 등)
            NGUITools.SetActive(MaxSpeed.gameObject, true);
            NGUITools.SetActive(Turbo.gameObject, true);
            NGUITools.SetActive(Acceleration.gameObject, true);
            NGUITools.SetActive(UpgradeLv, true);
            foreach (UILabel Attribute in LabelAttributes)
            {
                NGUITools.SetActive(Attribute.gameObject, true);
            }

            int nCount = ItemInfo.upgradeLevel;
            LabelItemUpgradeLv.text = ZpGlobalText.Instance.GetString("InfoLabelUpgrade") + nCount.ToString();

            // 부품 종류에 따른 글씨 색변경
            int PartsSlot = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.i_PartsType.ToString());
            // Parts types other than 1 to 3 leave the label colours as they were.
            SetLabelColor((VehicleSlot)PartsSlot);

            // 부품 등급
            int nItemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.i_Class.ToString());
            // Class 0 is displayed as class 1, so its sprite name becomes
            // icon_itemgrade_profile_t1, and class 3 gives icon_itemgrade_profile_t3. Negative
            // classes keep the sprite hidden.
            if (nItemClass == 0)
                nItemClass = 1;

            if (0 < nItemClass)
            {
                NGUITools.SetActive(SpriteClass.gameObject, true);
                string key = "icon_itemgrade_profile_t" + nItemClass.ToString();
                SpriteClass.spriteName = key;
            }

            //장착 레벨 제한
            int nLimitItemLv = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nItemID, KEY_ITEMDB.i_ReqLv.ToString());
            // A requirement of 0 or less hides the level row. Otherwise the text is red while the
            // player is below the requirement and green once the player reaches it; for example,
            // required 10 with player level 10 is green.
            if (0 < nLimitItemLv)
            {
                NGUITools.SetActive(LimitLv.gameObject, true);
                string ColorText = "[FF0000]";      //red
                if (nLimitItemLv <= ZpGlobals.PlayerM.Level)
                {
                    ColorText = "[1DDB16]";     //green
                }

                ZpItemUtil.SetLabelForLevelInfo(ref LabelItemLimitLv, nLimitItemLv, ColorText);

                
                if (bSetItem && SetItemInfo.affectID != 0)
                {
                    NGUITools.SetActive(SpriteSetItem.gameObject, true);
                    // With the level row visible, the badge goes back to its cached layout
                    // position.
                    SpriteSetItem.transform.localPosition = m_vOriSetItemPos;
                }
                else
                {
                    NGUITools.SetActive(SpriteSetItem.gameObject, false);
                }

            }
            else
            {
                NGUITools.SetActive(LimitLv.gameObject, false);

                if (bSetItem && SetItemInfo.affectID != 0)
                {
                    NGUITools.SetActive(SpriteSetItem.gameObject, true);
                    // With no level row, the badge is shifted to x = -145, keeping its cached y
                    // and z.
                    SpriteSetItem.transform.localPosition = new Vector3(-145.0f, m_vOriSetItemPos.y, m_vOriSetItemPos.z);
                }
                else
                {
                    NGUITools.SetActive(SpriteSetItem.gameObject, false);
                }
            }

            // 셋트 아이템
            if (true == bSetparts)
            {
                // This visibility overrides the affect-ID choice above, and only the badge
                // position chosen there survives. Whether the badge shows is therefore decided by
                // IsSetitem alone.
                NGUITools.SetActive(SpriteSetItem.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(SpriteSetItem.gameObject, false);
            }

            // Writes the stat values into the labels that were just enabled.
            SetVehicleAttributeLabel();     //순정 - 튜닝 수치 변경 전 (임시)
        }
    }


    void SetPeriodTimer(bool isPeriodFlag, long expirationTick)
    {
        // Stopping first keeps a single countdown running when Refresh is called repeatedly.
        StopCoroutine("CoroutinePeriodTimer");
        if (isPeriodFlag == true)
        {
            NGUITools.SetActive(m_LabelExpirationTime.gameObject, true);
            StartCoroutine("CoroutinePeriodTimer", expirationTick);            
        }
        else
        {
            NGUITools.SetActive(m_LabelExpirationTime.gameObject, false);
        }        
    }

    /// <summary>
    /// expirationTick is in DateTime ticks. In dev mode the label updates every second while more
    /// than 10 seconds remain, showing the minutes and seconds components. Otherwise it updates
    /// every 60 seconds while more than an hour remains, showing the days and hours components.
    /// These are components, not totals: 2 days 3 hours 40 minutes left shows 2 and 3. When the
    /// loop ends the imminent-expiry text replaces it, and a tick already passed goes straight
    /// there.
    /// </summary>
    IEnumerator CoroutinePeriodTimer(long expirationTick)
    {
        DateTime expirationTime = new DateTime(expirationTick);
        if (ZpPeriodManager.s_DevMode == true)
        {            
            while (ZpRealTime.NowRealTime().AddSeconds(10).Ticks < expirationTick)
            {
                TimeSpan remainTime = expirationTime.Subtract(ZpRealTime.NowRealTime());
                m_LabelExpirationTime.text = string.Format(ZpGlobalText.Instance.GetString("Period_Expiration_Remain_Time"), remainTime.Minutes, remainTime.Seconds);
                yield return new WaitForSeconds(1);
            }
        }
        else
        {            
            while (ZpRealTime.NowRealTime().AddHours(1).Ticks < expirationTick)
            {
                TimeSpan remainTime = expirationTime.Subtract(ZpRealTime.NowRealTime());
                m_LabelExpirationTime.text = string.Format(ZpGlobalText.Instance.GetString("Period_Expiration_Remain_Time"), remainTime.Days, remainTime.Hours);
                yield return new WaitForSeconds(60);
            }
        }
        m_LabelExpirationTime.text = ZpGlobalText.Instance.GetString("Period_Expiration_Imminent");
    }


    //순정  - 튜닝 수치 변경 전 (임시)
    void SetVehicleAttributeLabel()
    {
        // Builds two arrays sized to the labels. vehiclePartsStatus holds this item's UI-table
        // stats plus the current parts status; vehiclePartsStatus2 holds the current parts status
        // alone. Both stay all zero when there are fewer than three labels or the item is missing
        // from the UI table, and entries past index 2 are always zero.
        List<ItemUpgradeInfo> itemUpgradeList = ZpItemUtil.GetItemUpgradeList(ItemInfo.itemUid);

        int nPartsID = ZpItemUtil.GetPartsID(ItemInfo.itemId);
        ZpInventory.VEHICLE_PARTS parts = (ZpInventory.VEHICLE_PARTS)nPartsID;
        tagVehicleStatusForUI CurrPartsStateUI = ZpItemUtil.GetCurrPartsStatus(parts);
        float[] vehiclePartsStatus = new float[LabelAttributes.Length];
        
        float[] vehiclePartsStatus2 = new float[LabelAttributes.Length];
        tagVehicleStatusForUI vehiclePartsStateUI;

        if (vehiclePartsStatus.Length > 2 && ZpGlobals.s_ScriptCSVDataPool.IfUICarPartsStats.TryGetValue(ItemInfo.itemId, out vehiclePartsStateUI))
        {
            vehiclePartsStatus[0] = vehiclePartsStateUI.maxSpeed + CurrPartsStateUI.maxSpeed;
            vehiclePartsStatus[1] = vehiclePartsStateUI.accel + CurrPartsStateUI.accel;
            vehiclePartsStatus[2] = vehiclePartsStateUI.turbo + CurrPartsStateUI.turbo;

            vehiclePartsStatus2[0] = CurrPartsStateUI.maxSpeed;
            vehiclePartsStatus2[1] = CurrPartsStateUI.accel;
            vehiclePartsStatus2[2] = CurrPartsStateUI.turbo;
        }

        // Label i shows the upgrade value plus the current status only when upgrade entry i exists
        // and its type equals i, so the list must be ordered by type. Otherwise it shows the
        // table-plus-current sum. For example, for i = 1 with an upgrade value of 12 and a current
        // accel of 30, the label reads 42.
        for (int i = 0; i < LabelAttributes.Length; i++)
        {
            //병합하기(튜닝수치 포함해서)
            if (i < itemUpgradeList.Count)
            {
                if (i == (int)itemUpgradeList[i].type)
                {
                    LabelAttributes[i].text = (itemUpgradeList[i].currentStatusValue + vehiclePartsStatus2[i]).ToString();
                    continue;
                }
            }

            LabelAttributes[i].text = vehiclePartsStatus[i].ToString();
        }
    }

    /// <summary>
    /// Counts a label up from 0 toward _InValue in m_Duration equal steps, one every
    /// m_ConstDigitInterval seconds, then writes the exact value. For example, 50 is reached in
    /// steps of 5: 5, 10, and so on up to 50. A target of 0 or less skips the loop and writes the
    /// value at once.
    /// </summary>
    IEnumerator CoroutineFloatDigitCount(float _InValue, UILabel _InLabel)
    {
        float fCountCurrent = 0.0f;
        float fAdd = _InValue / m_Duration;

        while (fCountCurrent < _InValue)
        {
            fCountCurrent += fAdd;
            _InLabel.text = (Mathf.RoundToInt(fCountCurrent)).ToString();
            yield return new WaitForSeconds(m_ConstDigitInterval);
        }

        _InLabel.text = (_InValue).ToString();
    }

    /// <summary>
    /// Same count-up, but it also fills the slider by _InSliderValue / m_Duration per step, clamped
    /// to _InSliderValue. The label value alone decides when the loop ends, after which the label
    /// and slider are both set exactly.
    /// </summary>
    IEnumerator CoroutineFloatDigitCount(float _InValue, float _InSliderValue, UILabel _InLabel, UISlider _InSlider)
    {
        float fCountCurrent = 0.0f;
        float fCurrentSlider = 0.0f;
        float fAdd = _InValue / m_Duration;
        float fAddSlider = _InSliderValue / m_Duration;

        while (fCountCurrent < _InValue)
        {
            fCountCurrent += fAdd;
            fCurrentSlider += fAddSlider;
            _InLabel.text = (Mathf.RoundToInt(fCountCurrent)).ToString();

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

        _InLabel.text = (_InValue).ToString();
        _InSlider.sliderValue = _InSliderValue;
    }

    void OnPressShowItemUpgradeVehicle()
    {
        ZpEventListener.Broadcast("ShowItemUpgrade");

        if (false == ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.CloseTweetBox();
        }
    }

    /// <summary>
    /// Tries the inventory lookup with nTryCount going 0, 3, 12, so there are at most two attempts,
    /// both in the same call with no wait between them. On success it returns the expert-skill
    /// refresh result, using the inventory entry's own class and true as the third argument;
    /// otherwise it returns 0. The local ItemInfo shadows the field, which stays unchanged.
    /// ExpertSkillInfo must already be set by Initialize.
    /// </summary>
    public float OpenHiddenSkill(long _itemUid)
    {
        int nTryCount = 0;

        while (nTryCount <= 6)
        {
            KMUserItem ItemInfo;
            if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_itemUid, out ItemInfo))
            {
                return ExpertSkillInfo.RefreshChangeParts(ItemInfo, (int)ItemInfo.itemClass, true);
            }

            nTryCount = (nTryCount + 1) * 3;
        }

        return 0.0f;
    }
}
