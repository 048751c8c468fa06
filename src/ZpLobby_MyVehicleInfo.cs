/*
 * Fills the lobby panel with the player's name, level, level icon and vehicle stats. Initialize
 * takes the expert skill info from the main menu scene when one is there, then calls RefreshUI,
 * which does nothing while the panel is inactive. RefreshUI works out the level from experience
 * through the CSV level table and takes speed, turbo and acceleration from ZpItemUtil, coloring
 * those labels first. The two CoroutineFloatDigitCount versions count a label, and optionally a
 * slider, up to a target in steps.
 */
using UnityEngine;

public class ZpLobby_MyVehicleInfo : ZpInfoBase {
    /// <summary>
    /// m_Duration is used as a step count: each counting step adds a tenth of the target, one step
    /// every 0.02. For example, a target of 250 shows 25, 50 and so on up to 250 over about 0.2.
    /// </summary>
    private const float m_ConstDigitInterval = 0.02f;
    private const float m_Duration = 10f;

    public UILabel LabelUserName;
    public UISprite SpriteT;
    public UILabel LabelUserLv;
    public UILabel LabelAcceleration;
    public UILabel LabelTurbo;
    public UILabel LabelMaxSpeed;
    public UILabel LabelAccelerationName;
    public UILabel LabelTurboName;
    public UILabel LabelMaxSpeedName;
    public UISprite SpriteUpgradeBtnDisable;
    public UIButton BtnUpgrade;
    [HideInInspector]
    public ZpExpertSkillInfo ExpertSkillInfo;

    private void Awake() {
        base.Awake();
        LabelAccelerationName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Accel");
        LabelTurboName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Turbo");
        LabelMaxSpeedName.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("MaxSpeed");
        SetIgnoreTimeScale(false);
    }

    public void Initialize() {
        // The Unity bool casts treat destroyed objects as missing; when the chain fails, the
        // earlier ExpertSkillInfo is kept.
        if ((bool)ZpGlobals.SceneM && (bool)ZpGlobals.SceneM.MainMenuScene && (bool)ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo) {
            ExpertSkillInfo = ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo;
        }

        RefreshUI(false);
    }

    public void SetUpgradeBtnEnable(bool _bShow) {
        BtnUpgrade.isEnabled = _bShow;
        NGUITools.SetActive(SpriteUpgradeBtnDisable.gameObject, false);
    }

    public void RefreshUI(bool _bUpgrade = false) {
        if (!ZpUtility.GetActive(gameObject)) {
            return;
        }

        // Original parts are reset with 0 only on a normal refresh, not when refreshing after an
        // upgrade.
        if ((bool)ExpertSkillInfo && !_bUpgrade) {
            ExpertSkillInfo.RefreshOriginalParts(0);
        }

        int upgradeLevel = 1;
        int current_parts = ZpGlobals.s_ScriptInventoryM.GetDefaultVehicleParts(ZpInventory.VEHICLE_PARTS.BODY);
        AldaRo.KMUserItem kmUserItem;
        // The defaults, the default body part and upgrade level 1, are replaced when an original
        // body part value is found.
        if (ZpGlobals.s_ScriptInventoryM.GetOriginalVehiclePartsValue(ZpInventory.VEHICLE_PARTS.BODY, out kmUserItem)) {
            current_parts = kmUserItem.itemId;
            upgradeLevel = kmUserItem.upgradeLevel;
        }

        LabelUserName.text = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName;
        ZpCSVLevelExpInfo scriptCSVLevelExpInfo = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;
        int level = scriptCSVLevelExpInfo.CalculateLevel(ZpGlobals.PlayerM.Exp);
        LabelUserLv.text = level.ToString();
        // The level icon is changed only when the global GUI exists; the level text is set either
        // way.
        if (ZpGlobals.GlobalGUI)
            SpriteT.spriteName = "icon_userlevel_" + ZpGlobals.GlobalGUI.GetSpriteNameLevelT(level);

        tagVehicleStatusForUI vehicle_status = ZpItemUtil.GetMyVehicleStatus();
        SetLabelColor();
        LabelMaxSpeed.text = ZpUIHelper.GetValueToCommaNumber(vehicle_status.maxSpeed);
        LabelTurbo.text = ZpUIHelper.GetValueToCommaNumber(vehicle_status.turbo);
        LabelAcceleration.text = ZpUIHelper.GetValueToCommaNumber(vehicle_status.accel);
    }

    private System.Collections.IEnumerator CoroutineFloatDigitCount(float _InValue, UILabel _InLabel) {
        float fCountCurrent = 0f;
        float fAdd = _InValue / m_Duration;
        // A target of zero or less never enters the loop, so the label goes straight to the final
        // value. Otherwise the last step may round past the target, and the line after the loop
        // writes the exact value.
        while (fCountCurrent < _InValue) {
            fCountCurrent += fAdd;
            _InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)Mathf.RoundToInt(fCountCurrent));
            yield return new WaitForSeconds(m_ConstDigitInterval);
        }

        _InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue);
    }

    private System.Collections.IEnumerator CoroutineFloatDigitCount(float _InValue, float _InSliderValue, UILabel _InLabel, UISlider _InSlider) {
        float fCountCurrent = 0f;
        float fCurrentSlider = 0f;
        float fAdd = _InValue / m_Duration;
        float fAddSlider = _InSliderValue / m_Duration;
        while (fCountCurrent < _InValue) {
            fCountCurrent += fAdd;
            fCurrentSlider += fAddSlider;
            _InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)Mathf.RoundToInt(fCountCurrent));
            // The slider is clamped at its own target, since it runs on the same step count as the
            // label.
            if (fCurrentSlider <= _InSliderValue) {
                _InSlider.sliderValue = fCurrentSlider;
            }
            else {
                _InSlider.sliderValue = _InSliderValue;
            }

            yield return new WaitForSeconds(m_ConstDigitInterval);
        }

        _InLabel.text = ZpUIHelper.GetValueToCommaNumber(_InValue);
        _InSlider.sliderValue = _InSliderValue;
    }

    private void SetLabelColor() {
        if ((bool)ZpGlobals.SceneM.MainMenuScene) {
            Color labelColor = ZpGlobals.SceneM.MainMenuScene.m_LabelColor_BrightOrange;
            LabelMaxSpeed.color = labelColor;
            LabelTurbo.color = labelColor;
            LabelAcceleration.color = labelColor;
        }
    }

    private void OnPressShowItemUpgradeVehicle() {
        ZpEventListener.Broadcast("ShowItemUpgrade");
    }

    /// <summary>
    /// Returns what RefreshOriginalParts gives for the item's id, or 0 when the uid isn't in the
    /// inventory.
    /// </summary>
    public float OpenHiddenSkill(long _itemUid) {
        AldaRo.KMUserItem userItem;
        if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_itemUid, out userItem)) {
            return ExpertSkillInfo.RefreshOriginalParts(userItem.itemId);
        }

        return 0f;
    }
}
