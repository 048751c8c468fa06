/*
 * Fills one row of the garage upgrade panel, for vehicle stats or skill values, with a name label,
 * value labels and optional slider or fill-sprite bars. SetUpgradeInfo and SetSkillUpgradeInfo
 * choose the label text key and the values. They then call the label helpers and the two bar
 * setters, which turn a value into a ratio of a maximum. The returned ratios feed
 * CoroutineNextStepEffect, which animates the next-step fill from the current ratio toward the
 * next. m_eType, set by SetUpgradeInfo, is read by the vehicle label helpers to decide whether the
 * next value is capped at one step above the current. Awake replaces the default stat maximum with
 * a configured constant.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// StatInfo, SkillInfo Common use
/// </summary>
public class ZpGarage_InfoVehicle_UpgradeInfoSlot : MonoBehaviour
{
    public UILabel m_labelName;

    public UILabel m_labelCurrentValue;
    public UILabel m_labelNextValue;

    public UISlider m_SliderBar;
    public UISlider m_SliderBarNext;

    public UISprite m_spriteCurrentStep;
    public UISprite m_spriteNextStep; 

    /// <summary>
    /// When true, SetUpgradeInfo in popup mode and SetSkillUpgradeInfo start
    /// CoroutineNextStepEffect to animate the next-step fill from the current ratio to the next
    /// one.
    /// </summary>
    public bool m_bUseNextStepEffect;
    
    /// <summary>
    /// Last type shown by SetUpgradeInfo. It starts at END so the first real call always sets the
    /// name label, and SetSkillUpgradeInfo leaves it unchanged.
    /// </summary>
    private ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType m_eType = ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.END;
    /// <summary>
    /// Denominator for the SPEED, ACCEL and TURBO bars; the 177 only holds until Awake loads the
    /// VehiclePartsStatMaxValue constant.
    /// </summary>
    private float UPGRADE_STATE_MAX = 177;

    public enum SkillUpgradeInfoType
    {
        SKILL_LEVEL,        // 스킬레벨
        SKILL_PROBABILITY,  // 적용확률
        NONE                // 초기값
    }

    private const float UPGRADE_LEVEL_MAX = 5f;
    private const float SKILLUPGRADE_PROBABLITY_MAX = 100f;

    void Awake()
    {
        UPGRADE_STATE_MAX = ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue("VehiclePartsStatMaxValue");
    }
  
    void OnEnable()
    {
        ResetUpgradeProgressingEffect();
    }

    public void SetUpgradeInfo( ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType _eType, AldaRo.KMUserItem _item, ItemUpgradeInfo _upgradeInfo, bool _bUpgrading, bool _bPopupUpgrade = false )
    {
        // END marks no row, so nothing is drawn and m_eType keeps its previous value.
        if (_eType == ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.END) return;

        string strTextKey = string.Empty;

        switch(_eType)
        {
            case ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.LEVEL : strTextKey = "Level";  break;
            case ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.SPEED : strTextKey = "MaxSpeed";  break;
            case ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.ACCEL : strTextKey = "Accel";  break;
            case ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.TURBO : strTextKey = "Turbo";  break;
        }

        // This is compared before m_eType is updated, so the name label is only re-resolved and
        // resized when the row switches type. A type outside the four cases leaves the key empty.
        if(m_eType != _eType) ZpUIHelper.AutoUILabelResize( m_labelName, ZpGlobals.s_ScriptCSVGlobalText.GetString(strTextKey), true );
        m_eType = _eType;

        // Upgrade level cap for this item's class. It is the denominator of the LEVEL bar and
        // decides whether the non-popup path uses the max-level layout.
        System.Int32 nMaxUpgradeLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)_item.itemClass); 
        
        // 장착시 팝업 스텟 
        if( _bPopupUpgrade )
        {           
            float fCurrentValue;
            float fNextValue;
            if(m_eType == ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.LEVEL)
            {
                // Example: upgradeLevel 2 with cap 5 shows "2(+1)", sets the current bar to 0.4
                // and the next bar to 3/5 = 0.6.
                SetUpgradeStatNormalUIPopup( _item.upgradeLevel, nMaxUpgradeLevel );
                fCurrentValue = SetCurrentStepSliderBar( _item.upgradeLevel, nMaxUpgradeLevel );
                fNextValue = SetNextStepSliderBar( _item.upgradeLevel + 1, nMaxUpgradeLevel );
            }
            else
            {
                // Stat rows show the raw current value plus the difference, e.g. current 40 and
                // next 45 give "40(+5)", with bars at 40 and 45 over UPGRADE_STATE_MAX.
                SetUpgradeStatNormalUIPopup( _upgradeInfo.currentStatusValue, _upgradeInfo.nextStatusValue );
                fCurrentValue = SetCurrentStepSliderBar( _upgradeInfo.currentStatusValue, UPGRADE_STATE_MAX );
                fNextValue = SetNextStepSliderBar(   _upgradeInfo.nextStatusValue, UPGRADE_STATE_MAX );
            }

            if(m_bUseNextStepEffect) StartCoroutine( CoroutineNextStepEffect( fCurrentValue, fNextValue ) );
        }
        // 업그레이드시
        else
        {
            // Below the cap, current and next values go to separate labels and only the current
            // bar is set; the next bar keeps whatever it held before.
            if(_item.upgradeLevel < nMaxUpgradeLevel)                                                               // 최대 레벨이 아니면
            {   
                if(m_eType == ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.LEVEL)
                {
                    SetUpgradeStatNormalUI( _item.upgradeLevel, nMaxUpgradeLevel );
                    SetCurrentStepSliderBar( _item.upgradeLevel, nMaxUpgradeLevel );
                }
                else
                {
                    SetUpgradeStatNormalUI( _upgradeInfo.currentStatusValue, _upgradeInfo.nextStatusValue );
                    SetCurrentStepSliderBar( _upgradeInfo.currentStatusValue, UPGRADE_STATE_MAX );
                }
                
                if(!_bUpgrading) SetUpgradeProgressingEffect( false, true, 0, 0.3f );
            }
            else                                                                                                    // 최대 레벨이면
            {
                // At the cap the value is cast to int, so a stat of 42.7 shows as 42, and the next
                // label gets the max-level text instead of a number.
                int nLevel = m_eType == ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.LEVEL ?  (int)_item.upgradeLevel : (int)_upgradeInfo.currentStatusValue ;
                SetMaxUpgradeStatUI(nLevel);
                if(m_eType == ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.LEVEL) SetCurrentStepSliderBar(_item.upgradeLevel, nMaxUpgradeLevel);
                else SetCurrentStepSliderBar(_upgradeInfo.currentStatusValue, UPGRADE_STATE_MAX);
                SetUpgradeProgressingEffect( false, true, 0, 0.3f );
            }
        }
    }

    public void SetSkillUpgradeInfo( SkillUpgradeInfoType _eType, AldaRo.KMUserItem _item )
    {
        if (_item == null || _item.SkillInfo == null )
            return;

        string strTextKey = string.Empty;

        switch (_eType)
        {
            case SkillUpgradeInfoType.SKILL_LEVEL: strTextKey = "Level"; break;
            case SkillUpgradeInfoType.SKILL_PROBABILITY: strTextKey = "Affect_Upgrade_Desc"; break;
        }

        ZpUIHelper.AutoUILabelResize(m_labelName, ZpGlobals.s_ScriptCSVGlobalText.GetString(strTextKey), true);

        // Stats for the current skill level. nLimitLevel bounds the level bar, and fUpgradeValue
        // is the probability used by the other row type.
        tagSkillUpgradeStats tagStatsInfo = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats((ItemClass)(int)_item.itemClass, _item.SkillInfo.SkillID, (int)_item.SkillInfo.SkillLevel);

        float fCurrentValue;
        float fNextValue;
        if (_eType == SkillUpgradeInfoType.SKILL_LEVEL)
        {
            SetSkillUpgradeStatNormalUIPopup( _eType, _item.SkillInfo.SkillLevel, tagStatsInfo.nLimitLevel );
            fCurrentValue = SetCurrentStepSliderBar(_item.SkillInfo.SkillLevel, tagStatsInfo.nLimitLevel);
            fNextValue = SetNextStepSliderBar(_item.SkillInfo.SkillLevel + 1, tagStatsInfo.nLimitLevel);
        }
        else
        {
            // Probability rows also need the next level's stats to show the gain.
            tagSkillUpgradeStats NextStatsInfo = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats((ItemClass)(int)_item.itemClass, _item.SkillInfo.SkillID, _item.SkillInfo.SkillLevel + 1);
            
            SetSkillUpgradeStatNormalUIPopup( _eType, tagStatsInfo.fUpgradeValue, NextStatsInfo.fUpgradeValue );
            fCurrentValue = SetCurrentStepSliderBar( tagStatsInfo.fUpgradeValue, SKILLUPGRADE_PROBABLITY_MAX);
            // Only the next value is truncated to int before scaling. A next value of 12.5 fills
            // 0.12, while a current value of 10.5 fills 0.105.
            fNextValue = SetNextStepSliderBar( (int)NextStatsInfo.fUpgradeValue, SKILLUPGRADE_PROBABLITY_MAX);
        }

        if (m_bUseNextStepEffect) StartCoroutine(CoroutineNextStepEffect(fCurrentValue, fNextValue));
    }

    /// <summary>
    /// For LEVEL rows the next value is capped at one step above the current, so 5 of 5 shows
    /// "5(+0)"; other types show the full difference.
    /// </summary>
    public void SetUpgradeStatNormalUIPopup( float _fCurrentValue, float _fNextValue )
    {
        NGUITools.SetActiveSelf( m_labelCurrentValue.gameObject, true );

        if(m_eType == ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.LEVEL)_fNextValue = Mathf.Min(_fCurrentValue + 1 , _fNextValue );

        float fValue = _fNextValue - _fCurrentValue;

        string strValue = string.Format("{0}(+{1})", _fCurrentValue, fValue );
        ZpUIHelper.AutoUILabelResize( m_labelCurrentValue , strValue, true );
    }

    /// <summary>
    /// Uses the same layout as the vehicle popup, but the cap is chosen by _eType rather than
    /// m_eType. Probability rows get a trailing percent sign, e.g. 10 and 12.5 give "10(+2.5)%".
    /// </summary>
    public void SetSkillUpgradeStatNormalUIPopup( SkillUpgradeInfoType _eType, float _nCurrentValue, float _nNextValue )
    {
        NGUITools.SetActiveSelf(m_labelCurrentValue.gameObject, true);

        if ( _eType == SkillUpgradeInfoType.SKILL_LEVEL )
            _nNextValue = Mathf.Min(_nCurrentValue + 1, _nNextValue);

        // 로컬 보정으로 인한 결과 발생 예방
        float fValue = _nNextValue - _nCurrentValue;

        string strValue = string.Format("{0}(+{1})" + (_eType == SkillUpgradeInfoType.SKILL_PROBABILITY ? "%" : string.Empty), _nCurrentValue, fValue);
        ZpUIHelper.AutoUILabelResize(m_labelCurrentValue, strValue, true);
    }

    /// <summary>
    /// Non-popup layout: current and next values go to separate labels, with the same one-step
    /// LEVEL cap as the popup helper.
    /// </summary>
    public void SetUpgradeStatNormalUI( float _fCurrentValue, float _fNextValue )
    {
        NGUITools.SetActiveSelf(m_labelCurrentValue.gameObject, true);
        if (m_eType == ZpGarage_InfoVehicle_UpgradeInfo.UpgradeInfoType.LEVEL) _fNextValue = Mathf.Min( _fCurrentValue + 1 , _fNextValue );

        ZpUIHelper.AutoUILabelResize(m_labelCurrentValue, _fCurrentValue.ToString() , true);
        ZpUIHelper.AutoUILabelResize(m_labelNextValue, _fNextValue.ToString(), true);
    }

    /// <summary>
    /// Integer variant for skill rows, capping the next value at current + 1 for SKILL_LEVEL.
    /// </summary>
    public void SetSkillUpgradeStatNormalUI(SkillUpgradeInfoType _eType, int _nCurrentValue, int _nNextValue)
    {
        NGUITools.SetActiveSelf(m_labelCurrentValue.gameObject, true);

        if (_eType == SkillUpgradeInfoType.SKILL_LEVEL )
            _nNextValue = Mathf.Min(_nCurrentValue + 1, _nNextValue);

        ZpUIHelper.AutoUILabelResize(m_labelCurrentValue, _nCurrentValue.ToString(), true);
        ZpUIHelper.AutoUILabelResize(m_labelNextValue, _nNextValue.ToString(), true);
    }

    /// <summary>
    /// Used at the cap: the current label gets the value and the next label gets the localized
    /// max-level text.
    /// </summary>
    public void SetMaxUpgradeStatUI( int _nStatValue )
    {
        ZpUIHelper.AutoUILabelResize(m_labelCurrentValue, _nStatValue.ToString(), true);
        ZpUIHelper.AutoUILabelResize(m_labelNextValue , ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"), true);
    }

    /// <summary>
    /// Returns the ratio _nCurrentValue / maxvalue and applies it to whichever of the slider and
    /// fill sprite are assigned. The ratio is not clamped, so 200 over 177 gives about 1.13.
    /// </summary>
    public float SetCurrentStepSliderBar( float _nCurrentValue ,float maxvalue)
    {
        float fGrade = maxvalue;
        float fCurrentValue = _nCurrentValue / fGrade;
        
        if(m_SliderBar != null )
        {
            m_SliderBar.sliderValue = fCurrentValue;
        }

        if(m_spriteCurrentStep != null)
        {
            m_spriteCurrentStep.fillAmount = fCurrentValue;
        }

        return fCurrentValue;
    }
    
    /// <summary>
    /// Mirror of SetCurrentStepSliderBar for the next-step slider and sprite. Its return value is
    /// the target ratio for CoroutineNextStepEffect.
    /// </summary>
    public float SetNextStepSliderBar( float _nNextValue, float maxvalue)
    {
        float fGrade = maxvalue;
        float fNextValue = _nNextValue / fGrade;
        
        if(m_SliderBarNext != null )
        {
             m_SliderBarNext.sliderValue = fNextValue;
        }

        if(m_spriteNextStep != null)
        {
            m_spriteNextStep.fillAmount = fNextValue;
        }

        return fNextValue;
    }

    // EP3 Update(With SoundVoice)
    public void ShowUpgradeEffect(float _fDelay)
    {
        SetUpgradeProgressingEffect(false, false, 0 , 0.3f );

        // The coroutine is started and stopped by name, so this call cancels a pending
        // CoroutineShowEffect before starting a new one. Stopping by name only reaches coroutines
        // that were started by name.
        StopCoroutine("CoroutineShowEffect");

        StartCoroutine( "CoroutineShowEffect", _fDelay);
    }

    // EP3 Update(With SoundVoice)
    private void ResetUpgradeProgressingSprite(UISprite _sprite)
    {
        // Zeroes the alpha and disables any TweenAlpha on the sprite, so a running tween cannot
        // raise the alpha again.
        if( _sprite != null )
        {
            _sprite.alpha = 0;
            TweenAlpha tweener = _sprite.GetComponent<TweenAlpha>();
            if( tweener != null ) tweener.enabled = false;
        }
    }
    // EP3 Update(With SoundVoice)
    public void SetUpgradeProgressingEffect( bool _bStart, bool _bImmediate = false, int _nIndex = 0, float _fDuration = 0.3f)
    {
    }

    // EP3 Update(With SoundVoice)
    public void UpgradeProgressingSecondEffect( int _nIndex, float _fDuration )
    {
    }

    public void ResetUpgradeProgressingEffect()
    {
    }

    IEnumerator CoroutineShowEffect( float _fDelay )
    {
        // Pops both value labels. After the delay they scale to 1.3 times over 0.2 seconds, hold
        // until 0.3 seconds have passed, then tween back to the scale captured here.
        yield return new WaitForSeconds(_fDelay);

        float fOffset = 1.3f;
        Vector3 vOriCurrentScale = m_labelCurrentValue.transform.localScale;
        Vector3 vOriNextScale = m_labelNextValue.transform.localScale;

        TweenScale.Begin(m_labelCurrentValue.gameObject,0.2f, vOriCurrentScale * fOffset ).method = UITweener.Method.EaseIn;
        TweenScale.Begin(m_labelNextValue.gameObject,0.2f, vOriNextScale * fOffset ).method = UITweener.Method.EaseIn;

        yield return new WaitForSeconds( 0.3f );

        TweenScale.Begin(m_labelCurrentValue.gameObject,0.2f, vOriCurrentScale ).method = UITweener.Method.EaseOut;
        TweenScale.Begin(m_labelNextValue.gameObject,0.2f, vOriNextScale ).method = UITweener.Method.EaseOut;       
    }

    IEnumerator CoroutineNextStepEffect( float _fCurrentValue, float _fNextValue )
    {
        // Without a next-step sprite there is nothing to animate.
        if( m_spriteNextStep == null ) yield break;

        // A one-second ping-pong tween between the current and next ratios. The fill is set to the
        // current ratio at once, so it does not jump before the first frame.
        TweenFactor tweener = TweenFactor.Begin( m_spriteNextStep.gameObject, 1.0f, _fCurrentValue , _fNextValue, UITweener.Method.EaseInOut, UITweener.Style.PingPong );
        m_spriteNextStep.fillAmount = _fCurrentValue;

        // Copies the tween's factor into the fill after each frame for as long as the tweener
        // stays enabled.
        while( tweener.enabled )
        {
            yield return new WaitForEndOfFrame();
            m_spriteNextStep.fillAmount = tweener.factor;
        }
    }      
}
