/*
 * Shows the end-of-race experience screen for two bars: the player level bar (ExpDisplay) and the
 * character skill bar (CharExpDisplay). The two event handlers turn raw experience into levels,
 * whole-number fill percents, in-level amounts and per-level totals, and store them in the shared
 * protected fields. InitializeBase registers for the events and calls InitLevel, which draws the
 * "before" state from the previous-value fields. Subclasses implement ShowResult and
 * CoroutineRewardAction, start the latter through ShowRewardAction, and use the digit-count and
 * fill coroutines to animate from the previous values to the new ones, playing level-up effects
 * for each level crossed. m_OnRewardAction is set while an animation runs.
 */
using UnityEngine;
using System.Collections;

public abstract class ZpGUIRaceResultBase : MonoBehaviour
{
    /// <summary>
    /// Number of decimal places CoroutineDigitCount splits a value into. An int has at most 10
    /// digits, so the higher places stay 0.
    /// </summary>
    protected const int m_ConstMaxDigit         = 16;
    /// <summary>
    /// Seconds waited between displayed values while CoroutineDigitCount counts up.
    /// </summary>
    protected const float m_ConstDigitInterval  = 0.01f;
    /// <summary>
    /// Extra pause after each level-up step in the fill coroutines, once the level label has
    /// popped.
    /// </summary>
    protected const float m_ConstItemInterval   = 0.03f;
    /// <summary>
    /// Factor a label is scaled by while CoroutineDigitCount is counting it, before it shrinks back
    /// to its saved scale.
    /// </summary>
    protected const float m_ConstActionScale    = 1.35f;

    /// <summary>
    /// Player level bar. InitLevel and the Exp fill coroutines use it without null checks, so it
    /// has to be assigned before they run.
    /// </summary>
    public ZpGUIRaceResultExp ExpDisplay;
    /// <summary>
    /// Character skill bar. InitLevel, CheckPlayerCharacter and the Char fill coroutines use it
    /// without null checks.
    /// </summary>
    public ZpGUIRaceResultExp CharExpDisplay;
    /// <summary>
    /// Level-up animations. InitializeBase hides them, and the fill coroutines turn them on once
    /// per level crossed and use the clip length to time the wait that follows.
    /// </summary>
    public Animation m_AnimLevelup;
    public Animation m_CharAnimLevelup;

    /// <summary>
    /// True while a counting or fill coroutine is running. It is cleared when each coroutine ends,
    /// and also by CheckPlayerCharacter when it skips the character bar.
    /// </summary>
    protected bool m_OnRewardAction     = false;
    protected bool m_IsRetired          = false;

    /// <summary>
    /// Set by the event handlers when the new level is higher than the previous one. The fill
    /// coroutines animate through the crossed levels only when this is true.
    /// </summary>
    protected bool m_IsLevelup          = false;
    protected bool m_IsCharSkillLevelup = false;

    protected int m_Level               = 0;
    protected int m_LevelPrev           = 0;

    /// <summary>
    /// Whole-number percents from 0 to 100, made by multiplying the table's fraction by 100 and
    /// truncating. For example, 0.456 becomes 45. The fill code divides them by 100 again to get
    /// the bar value.
    /// </summary>
    protected int m_ExpPercent          = 0;
    protected int m_ExpPercentPrev      = 0;
    /// <summary>
    /// Experience total for a level, taken from GetExpTotal. It is the right-hand number of the "x
    /// / y" label.
    /// </summary>
    protected int m_ExpPerLevel         = 0;
    protected int m_ExpPerLevelPrev     = 0;
    /// <summary>
    /// Experience gained inside the current level, taken from GetExpDelta. It is the left-hand
    /// number of the label.
    /// </summary>
    protected int m_ExpDelta            = 0;
    protected int m_ExpDeltaPrev        = 0;    

    protected int m_CharSkillLevel      = 0;
    protected int m_CharSkillLevelPrev  = 0;

    /// <summary>
    /// Unlike the player fields, m_CharSkillExp holds the level's total (the label denominator),
    /// while m_CharSkillExpPerLevel holds the whole-number fill percent.
    /// </summary>
    protected int m_CharSkillExp        = 0;
    protected int m_CharSkillExpPrev    = 0;
    protected int m_CharSkillExpPerLevel= 0;
    protected int m_CharSkillExpPerLevelPrev = 0;
    protected int m_CharExpDelta        = 0;
    protected int m_CharExpDeltaPrev    = 0;

    public abstract void ShowResult();

    protected abstract IEnumerator CoroutineRewardAction();

    /// <summary>
    /// Drops this object's registrations with ZpEventListener when the component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    /// <summary>
    /// Deactivating the GameObject also stops any coroutines running on this component, including a
    /// reward animation in progress.
    /// </summary>
    public void HideResult()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Setup for subclasses to call. It registers the three event names, sets the two bar titles,
    /// hides the level-up animations, and finally draws the initial bar state.
    /// </summary>
    protected void InitializeBase()
    {
        ZpEventListener.AddListener("EVENT_RACE_RESULT", this);
        ZpEventListener.AddListener("EVENT_RACE_REWARD", this);
        // This registered name is spelled exactly like the handler method EVENT_RACE_REAWRD_CHAR
        // below.
        ZpEventListener.AddListener("EVENT_RACE_REAWRD_CHAR", this);

        if (CharExpDisplay != null)
        {
            // The character bar is titled with the "Property" text, and the player bar with the
            // "Level" text.
            ZpUIHelper.AutoUILabelResize(CharExpDisplay.m_LabelLevel, ZpGlobalText.Instance.GetString("Property"), true);
        }

        if (ExpDisplay != null)
            ZpUIHelper.AutoUILabelResize(ExpDisplay.m_LabelLevel, ZpGlobalText.Instance.GetString("Level"), true);

        // The animations start hidden so that they become visible only when a fill coroutine
        // activates them for a level-up.
        if (m_AnimLevelup != null)
            m_AnimLevelup.gameObject.SetActive(false);

        if (m_CharAnimLevelup != null)
            m_CharAnimLevelup.gameObject.SetActive(false);

        // InitLevel reads fields set by the event handlers. If no event has arrived yet, it draws
        // zeros.
        InitLevel();
    }

    /// <summary>
    /// Stopping by name before starting means a repeated call restarts the reward animation instead
    /// of running two copies. The string overload of StopCoroutine only stops coroutines started
    /// through the string overload, which is why both calls use it.
    /// </summary>
    protected void ShowRewardAction()
    {
        StopCoroutine("CoroutineRewardAction");
        StartCoroutine("CoroutineRewardAction");
    }

    /// <summary>
    /// Draws the "before" state. After a level-up, the label shows the previous level so the fill
    /// coroutines can count up from it; otherwise it shows the current level. Both bars start at
    /// their previous fill, so m_ExpPercentPrev = 45 gives a bar at 0.45.
    /// </summary>
    protected void InitLevel()
    {
        int ALevelLocal         = (m_IsLevelup) ? m_LevelPrev : m_Level;
        int ACharSkillLevel     = (m_IsCharSkillLevelup) ? m_CharSkillLevelPrev : m_CharSkillLevel;

        ZpUIHelper.AutoUILabelResize(ExpDisplay.m_LabelLevelValue, ZpUIHelper.GetValueToCommaNumber((long)ALevelLocal), true);
        float ASliderValue = ((float)m_ExpPercentPrev / 100f);
        if (ExpDisplay.m_SpriteSlider != null) ExpDisplay.m_SpriteSlider.fillAmount = ASliderValue;
        if (ExpDisplay.m_sliderEXP != null) ExpDisplay.m_sliderEXP.sliderValue = ASliderValue;

        ZpUIHelper.AutoUILabelResize(CharExpDisplay.m_LabelLevelValue, ZpUIHelper.GetValueToCommaNumber((long)ACharSkillLevel), true);
        // m_CharSkillExpPerLevelPrev is a percent, so it is divided by 100 just like the player
        // bar value.
        float ACharSliderValue = ((float)m_CharSkillExpPerLevelPrev / 100f);
        if (CharExpDisplay.m_SpriteSlider != null) CharExpDisplay.m_SpriteSlider.fillAmount = ACharSliderValue;
        if (CharExpDisplay.m_sliderEXP != null) CharExpDisplay.m_sliderEXP.sliderValue = ACharSliderValue;

        // When CheckPlayerCharacter returns false, it has already written a "no skill" or "max
        // level" message into this label, so the numeric text is skipped.
        if (CheckPlayerCharacter())
            ZpUIHelper.AutoUILabelResize(CharExpDisplay.m_LabelExpValue, ZpUIHelper.GetValueToCommaNumber((long)m_CharExpDeltaPrev) + " / " + ZpUIHelper.GetValueToCommaNumber((long)m_CharSkillExpPrev), true);

        // The player label shows the previous in-level experience over the previous level's total,
        // for example "120 / 300".
        ZpUIHelper.AutoUILabelResize(ExpDisplay.m_LabelExpValue, ZpUIHelper.GetValueToCommaNumber((long)m_ExpDeltaPrev) + " / " + ZpUIHelper.GetValueToCommaNumber((long)m_ExpPerLevelPrev), true);
    }

    /// <summary>
    /// Returns false and changes the character bar in two cases. At skill level 0 it writes the
    /// no-skill text. When the previous level equals the table's maximum, it fills the bar and
    /// writes the max-level text. Both cases clear m_OnRewardAction. Callers get these side effects
    /// even when they only want the answer.
    /// </summary>
    protected bool CheckPlayerCharacter()
    {
        if (m_CharSkillLevel == 0)        
        {
            m_OnRewardAction = false;
            ZpUIHelper.AutoUILabelResize(CharExpDisplay.m_LabelExpValue, ZpGlobalText.Instance.GetString("AffectNoSkill"), true);
            return false;
        }

        // The previous level is compared, not the new one, so a character that reaches the maximum
        // during this race still returns true and gets its fill animation.
        int AMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.GetMaxLevel();
        if (m_CharSkillLevelPrev == AMaxLevel)
        {
            m_OnRewardAction = false;
            if (CharExpDisplay.m_SpriteSlider != null) { CharExpDisplay.m_SpriteSlider.fillAmount = 1; }
            if (CharExpDisplay.m_sliderEXP != null) { CharExpDisplay.m_sliderEXP.sliderValue = 1; }
            ZpUIHelper.AutoUILabelResize(CharExpDisplay.m_LabelExpValue, ZpGlobalText.Instance.GetString("CharacterAffectSkillLevelMax"), true);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Empty hook that subclasses can override to play a sound for the final rank.
    /// </summary>
    protected virtual void PlayRankSound()
    {

    }

    /// <summary>
    /// Turns the race's experience gain into the player-level fields. The previous experience comes
    /// from the local vehicle's m_RewardExpPrev, and InExpDelta is added to it. Example: 900 + 200
    /// = 1100. If CalculateLevel gives 3 for 900 and 4 for 1100, then m_LevelPrev = 3, m_Level = 4
    /// and m_IsLevelup = true.
    /// </summary>
    protected virtual void EVENT_RACE_REWARD(int InSilver, int InSilverBonus, int InPoint, int InPointBonus, int InLeaguePoint, int InLeaguePointBonus, int InExpDelta, int InOrder, float InRecord, float InRecordClient, int InWinStrait,  bool InPropertyIsLock)
    {
        // Without a player manager, the else branch writes fixed values. It leaves m_LevelPrev and
        // m_ExpDeltaPrev with whatever they held before.
        if(ZpGlobals.PlayerM)
        {
            ZpCSVLevelExpInfo ALevelExpInfo = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;

            int AExpPrev    = ZpGameGlobals.GetVehicleLOCAL().m_RewardExpPrev;
            int AExp        = AExpPrev + InExpDelta;

            int ALevelNow           = ALevelExpInfo.CalculateLevel(AExp);
            int ALevelPrev          = ALevelExpInfo.CalculateLevel(AExpPrev);

            float AExpPercent       = ALevelExpInfo.GetPercentExp(AExp);
            m_IsLevelup             = ALevelNow > ALevelPrev;
            m_Level                 = ALevelNow;
            m_LevelPrev             = ALevelPrev;
            // Truncation toward zero, so a fraction of 0.987 is stored as 98, not 99.
            m_ExpPercent            = (int)(AExpPercent * 100f);
            m_ExpPercentPrev        = (int)(ALevelExpInfo.GetPercentExp(AExpPrev) * 100f);
            m_ExpPerLevel           = ALevelExpInfo.GetExpTotal(m_Level);
            // m_ExpPerLevelPrev is the previous level's total. When no level is crossed it equals
            // m_ExpPerLevel.
            m_ExpPerLevelPrev       = ALevelExpInfo.GetExpTotal(ALevelPrev);
            m_ExpDelta              = ALevelExpInfo.GetExpDelta(AExp);
            m_ExpDeltaPrev          = ALevelExpInfo.GetExpDelta(AExpPrev);

            // Shows or hides the lock marker on the character bar according to InPropertyIsLock.
            if (CharExpDisplay.m_PropertyLock)
                NGUITools.SetActive(CharExpDisplay.m_PropertyLock.gameObject, InPropertyIsLock);
            
            // Records the finishing order on the player manager, and tells the game manager (when
            // one exists) whether a level-up happened.
            ZpGlobals.PlayerM.LastRank  = InOrder;

            if (ZpGameGlobals.m_ScriptGM)
                ZpGameGlobals.m_ScriptGM.m_bLevelup = m_IsLevelup;

            // Sends the race-end record through Boong3LogAPI.GameEnd, with the trailing comments
            // naming each field. The character level is the MasteryLevel of the first entry in
            // m_PropertyInfoList, or 0 when that list is empty. Silver is logged as base plus
            // bonus.
            Boong3LogAPI.GameEnd(ZpRealTime.NowRealTime(),                                                              // _application_start_time
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_CharacterTopID,                               // player_character_id
                                 ((ZpGlobals.PlayerM.GetRoomPlayerLocal().m_PropertyInfoList.Count != 0) ? ZpGlobals.PlayerM.GetRoomPlayerLocal().m_PropertyInfoList[0].MasteryLevel : 0),                                       // player_character_level
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_ArrayVehicleParts[(int)BMVehiclePartsType.BODY],       // vehicle_body_id
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_ArrayVehicleParts[(int)BMVehiclePartsType.SPOILER],       // vehicle_wing_id
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_ArrayVehicleParts[(int)BMVehiclePartsType.HANDLE],     // vehicle_handle_id
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_LevelBody,	                                // vehicle_body_level
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_LevelWheel,                        	        // vehicle_wing_level
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_LevelSpoiler,			            // vehicle_handle_level
                                 ZpGlobals.PlayerM.GetRoomPlayerLocal().m_GachaItemID,                                                     // vehicle_effect_id
                                 (byte)ZpGlobals.PlayerM.GetRoomData().m_ChannelType,                                       // channel_type
                                 (int)ZpGlobals.PlayerM.GetRoomData().m_GameMode,                                            // mode_id
                                 ZpGlobals.PlayerM.GetRoomData().m_TrackID,                                                // track_id
                                 InSilver + InSilverBonus,                            // mode_silver
                                 ZpGlobals.PlayerM.GameMoneyGold,                                   // mode_gold
                                 InExpDelta,                                                        // mode_experience_total
                                 AExp,						                            // mode_experience_now
                                 ZpGlobals.PlayerM.Level.ToString(),		                            // player_level
                                 0, 0, InOrder);
        }
        else
        {
            m_IsLevelup         = false;
            m_Level             = 1;
            m_ExpPerLevelPrev   = 35;
            m_ExpPerLevel       = 45;
            m_ExpPercentPrev    = 15;
            m_ExpPercent        = 85;
            m_ExpDelta          = 38;
        }

    }

    /// <summary>
    /// Fills the character skill fields from levels and raw experience that arrive already
    /// computed. Unlike the player table, these lookups take the level as well as the experience.
    /// Example: InLevel 3 and InLevelprev 2 set m_IsCharSkillLevelup = true, and the fill
    /// coroutines then animate a single level-up.
    /// </summary>
    protected virtual void EVENT_RACE_REAWRD_CHAR(int InLevel, int InLevelprev, int InExp, int InExpPrev, bool InPropertyLock)
    {
        ZpCSVAffectSkillExpInfo ACharExpInfo    = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo;

        m_IsCharSkillLevelup            = InLevel > InLevelprev;
        m_CharSkillLevel                = InLevel;
        m_CharSkillLevelPrev            = InLevelprev;

        // Stored as truncated whole-number percents, the same way as m_ExpPercent.
        m_CharSkillExpPerLevel          = (int)(ACharExpInfo.GetPercentExp(InExp, m_CharSkillLevel) * 100f);
        m_CharSkillExpPerLevelPrev      = (int)(ACharExpInfo.GetPercentExp(InExpPrev, m_CharSkillLevelPrev) * 100f);

        m_CharSkillExp                  = ACharExpInfo.GetExpTotal(InLevel);
        m_CharSkillExpPrev              = ACharExpInfo.GetExpTotal(InLevelprev);
        m_CharExpDelta                  = ACharExpInfo.GetExpDelta(InExp, InLevel);
        m_CharExpDeltaPrev              = ACharExpInfo.GetExpDelta(InExpPrev, InLevelprev);

        // All the fields above are already stored before this early return, so a missing lock
        // marker only skips the toggle.
        if (CharExpDisplay.m_PropertyLock == null)
            return;

        NGUITools.SetActive(CharExpDisplay.m_PropertyLock, InPropertyLock);
    }

    /// <summary>
    /// Counts a label up one decimal place at a time, starting from the ones place, waiting
    /// m_ConstDigitInterval between shown values. Example for 23: places [3,2,0,...]. The ones
    /// place shows 0, 1, 2, 3. The tens place shows 3, 13, then 23, which equals the total and
    /// breaks. Every higher place also matches at once, so the label reads 0, 1, 2, 3, 3, 13, 23.
    /// With _bImmediately, it skips straight to the final text.
    /// </summary>
    protected IEnumerator CoroutineDigitCount(int InValue, UILabel InLabel, string _strAdd, bool _bImmediately = false)
    {
        m_OnRewardAction            = true;

        Vector3 AScaleLocal         = InLabel.transform.localScale;
        // Pops the label up to m_ConstActionScale times its current scale over 0.1 s. The scale is
        // saved first so it can be restored at the end.
        TweenScale ATween           = TweenScale.Begin(InLabel.gameObject, 0.10f, AScaleLocal * m_ConstActionScale);

        int AValueTotal             = InValue;

        if (_bImmediately == false)
        {
            int[] ArrayDigit        = new int[m_ConstMaxDigit];
            int[] ArrayDigitDisplay = new int[m_ConstMaxDigit];

            for (int Index = 0; Index < ArrayDigit.Length; Index++)
            {
                // Splits the value into places, lowest first. Each division moves to the next
                // place, so after the loop InValue itself has been reduced.
                ArrayDigit[ Index ]         = InValue % 10;
                ArrayDigitDisplay[ Index ]  = 0;

                InValue /= 10;
            }

            for (int Index = 0; Index < ArrayDigit.Length; Index++)
            {
                int ACountCurrent   = 0;
                int ACountTarget    = ArrayDigit[ Index ];

                while (ACountCurrent <= ACountTarget)
                {
                    ArrayDigitDisplay[ Index ]  = ACountCurrent;                
                    ACountCurrent               += 1;
                
                    int ADigitSum               = 0;
                    for (int IndexDigit = 0; IndexDigit < ArrayDigitDisplay.Length; IndexDigit++)
                    {
                        // Weight of each place, 10 to the power of its index, rounded to an int so
                        // the rebuilt sum is a whole number.
                        int ADicimalCurrent = Mathf.RoundToInt(Mathf.Pow(10f, (float)IndexDigit));
                        ADigitSum += ADicimalCurrent * ArrayDigitDisplay[ IndexDigit ];
                    }
                    if (InValue < 0)
                    {
                        InLabel.text = "-" + ZpUIHelper.GetValueToCommaNumber((long)ADigitSum) + _strAdd;
                    }
                    else
                    {
                        InLabel.text = ZpUIHelper.GetValueToCommaNumber((long)ADigitSum) + _strAdd;
                    }
                
                    // Stopping as soon as the shown sum reaches the total skips the wait on the
                    // final value and on every remaining zero place.
                    if (ADigitSum == AValueTotal)
                        break;
                
                    yield return new WaitForSeconds(m_ConstDigitInterval);
                }
            }
        }
        // Final exact text with a label resize. This is the only text written when _bImmediately
        // is true.
        ZpUIHelper.AutoUILabelResize(InLabel, ZpUIHelper.GetValueToCommaNumber((long)AValueTotal) + _strAdd, true);

        // With no counting steps (immediate, or a total of 0), the label is held enlarged for 0.2
        // s so the pop stays visible.
        if (_bImmediately == true || AValueTotal == 0)
            yield return new WaitForSeconds(0.20f);

        TweenScale.Begin(InLabel.gameObject, 0.10f, AScaleLocal);

        m_OnRewardAction = false;
    }

    /// <summary>
    /// Text version with no counting: it pops the label, sets the text, holds for 0.2 s, then
    /// restores the scale.
    /// </summary>
    protected IEnumerator CoroutineDigitCount(string InValue, UILabel InLabel, string _strAdd, bool _bImmediately = false)
    {
        m_OnRewardAction        = true;
    
        Vector3 AScaleLocal     = InLabel.transform.localScale;
        TweenScale ATween       = TweenScale.Begin(InLabel.gameObject, 0.10f, AScaleLocal * m_ConstActionScale);

        ZpUIHelper.AutoUILabelResize(InLabel, InValue, true);
        yield return new WaitForSeconds(0.20f);
        TweenScale.Begin(InLabel.gameObject, 0.10f, AScaleLocal);
    
        m_OnRewardAction = false;
    }

    /// <summary>
    /// Animates the character bar's sprite fill. For each level crossed, it fills from the start
    /// value to full, plays the level-up sounds, animation and slot effect, then resets to empty
    /// and bumps the level label. After that it fills from the current value to the new percent and
    /// writes the exact final label. It requires m_CharAnimLevelup and the sprite slider to be
    /// assigned.
    /// </summary>
    protected IEnumerator CoroutineCharExpFillUseSpriteSlider(ZpGUIRaceResultRankSlot _slot)
    {
        m_OnRewardAction = true;

        ZpCSVAffectSkillExpInfo ACharExp    = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo;

        // The previous percent is the start only for the first level crossed; later passes start
        // from 0 (set below).
        float AStart                        = (float)m_CharSkillExpPerLevelPrev / 100f;
        float ADest                         = (float)m_CharSkillExpPerLevel / 100f;

        int CurrentSkillLevel               = m_CharSkillLevelPrev;


        if (m_IsCharSkillLevelup)
        {
            while (true)
            {
                // The counter starts at the previous level and is incremented once per pass.
                // Previous 2 and new 4 give two passes, with the label changing to 3 and then 4.
                if (CurrentSkillLevel == m_CharSkillLevel)
                {
                    break;
                }

                // Deactivated at the start of each pass, so the activation further down is a fresh
                // one for every level crossed.
                m_CharAnimLevelup.gameObject.SetActive(false);
                // The label denominator during a pass is the total of the level being filled, not
                // the new level's total.
                m_CharSkillExpPrev                  = ACharExp.GetExpTotal(CurrentSkillLevel);

                CharExpDisplay.m_SpriteSlider.fillAmount   = AStart;
                while (true)
                {
                    // Adding Time.deltaTime fills about one full bar per second. At 60 fps, going
                    // from 0 to past 0.95 takes about 58 frames.
                    CharExpDisplay.m_SpriteSlider.fillAmount   += Time.deltaTime;
                    float AExpCurrent                   = (float)m_CharSkillExpPrev * CharExpDisplay.m_SpriteSlider.fillAmount;

                    CharExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_CharSkillExpPrev);

                    // Past 0.95 the bar snaps to full and the label shows total over total, so the
                    // last step lands exactly on 1.
                    if (CharExpDisplay.m_SpriteSlider.fillAmount > 0.95f)
                    {
                        CharExpDisplay.m_SpriteSlider.fillAmount   = 1;
                        CharExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber(m_CharSkillExpPrev) + " / " + ZpUIHelper.GetValueToCommaNumber(m_CharSkillExpPrev);
                        break;
                    }

                    yield return new WaitForEndOfFrame();
                }

                // Two separate sound effects play back to back, each one only when the sound
                // controller exists.
                if(ZpGameGlobals.m_ScriptSC != null)
                {
                    // 레벨업 사운드
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_LEVELUP);
                }

                if (ZpGameGlobals.m_ScriptSC)
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RESULT_LEVELUP);

                float AAnimLength = m_CharAnimLevelup.clip.length;
                m_CharAnimLevelup.gameObject.SetActive(true);

                if (_slot != null)
                    _slot.ShowLevelupEffect();

                // Waits for the animation clip minus 0.2 s before moving on, so the next step
                // starts slightly before the clip ends.
                yield return new WaitForSeconds(AAnimLength - 0.2f);

				// Reward notifications are re-enabled after every level-up that is shown.
				ZpRewardNotification.SetEnableShowNoti(true);

                // Later passes and the final fill phase start from an empty bar.
                AStart                              = 0;
                CurrentSkillLevel++;
                CharExpDisplay.m_SpriteSlider.fillAmount   = AStart;

                CharExpDisplay.m_LabelLevelValue.text      = ZpUIHelper.GetValueToCommaNumber((long)CurrentSkillLevel);
                Vector3 AScaleLocal             = CharExpDisplay.m_LabelLevelValue.transform.localScale;
                // The level label pops to 1.25 times its scale for 0.3 s and then returns.
                TweenScale.Begin(CharExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.25f);
                yield return new WaitForSeconds(0.3f);
                TweenScale.Begin(CharExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.00f);
                yield return new WaitForSeconds(m_ConstItemInterval);
            }

        }

        // Compared as whole-number percents, so a change of less than 1% skips this phase. The
        // fill continues from the bar's current value: 0 after a level-up, or the value InitLevel
        // drew otherwise.
        if (m_CharSkillExpPerLevelPrev != m_CharSkillExpPerLevel)
        {
            while (true)
            {
                CharExpDisplay.m_SpriteSlider.fillAmount       += Time.deltaTime;
                // In this phase the denominator is m_CharSkillExp, the new level's total.
                float AExpCurrent               = m_CharSkillExp * CharExpDisplay.m_SpriteSlider.fillAmount;
                CharExpDisplay.m_LabelExpValue.text    = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_CharSkillExp);

                // The loop ends on the first frame at or past ADest, so the fill can end up to one
                // frame's step beyond the target.
                if (CharExpDisplay.m_SpriteSlider.fillAmount >= ADest)
                {
                    break;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        // Replaces the approximate running label with the exact in-level experience over the level
        // total.
        ZpUIHelper.AutoUILabelResize(CharExpDisplay.m_LabelExpValue, ZpUIHelper.GetValueToCommaNumber((long)m_CharExpDelta) + " / " + ZpUIHelper.GetValueToCommaNumber((long)m_CharSkillExp), true);

        m_OnRewardAction = false;
    }

    /// <summary>
    /// Same sequence as CoroutineCharExpFillUseSpriteSlider, but it drives
    /// CharExpDisplay.m_sliderEXP.sliderValue instead of a sprite fill, so that slider must be
    /// assigned.
    /// </summary>
    protected IEnumerator CoroutineCharExpFillUseSlider(ZpGUIRaceResultRankSlot _slot)
    {
        m_OnRewardAction = true;

        ZpCSVAffectSkillExpInfo ACharExp    = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo;
        float AStart                        = (float)m_CharSkillExpPerLevelPrev / 100.0f;
        float ADest                         = (float)m_CharSkillExpPerLevel / 100f;

        int CurrentSkillLevel                       = m_CharSkillLevelPrev;

        if (m_IsCharSkillLevelup)
        {
            while (true)
            {
                if (CurrentSkillLevel == m_CharSkillLevel)
                {
                    break;
                }

                m_CharAnimLevelup.gameObject.SetActive(false);
                // Each pass uses the total of the level being filled as the label denominator.
                m_CharSkillExpPrev                  = ACharExp.GetExpTotal(CurrentSkillLevel);

                CharExpDisplay.m_sliderEXP.sliderValue   = AStart;

                while (true)
                {
                    // About one full bar per second, with the same 0.95 snap as the sprite
                    // version.
                    CharExpDisplay.m_sliderEXP.sliderValue   += Time.deltaTime;
                    float AExpCurrent                   = (float)m_CharSkillExpPrev * CharExpDisplay.m_sliderEXP.sliderValue;

                    CharExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_CharSkillExpPrev);
                    if (CharExpDisplay.m_sliderEXP.sliderValue > 0.95f)
                    {
                        CharExpDisplay.m_sliderEXP.sliderValue   = 1;
                        CharExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber(m_CharSkillExpPrev) + " / " + ZpUIHelper.GetValueToCommaNumber(m_CharSkillExpPrev);
                        break;
                    }

                    yield return new WaitForEndOfFrame();
                }

                if(ZpGameGlobals.m_ScriptSC != null)
                {
                    // 레벨업 사운드
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_LEVELUP);
                }

                if (ZpGameGlobals.m_ScriptSC)
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RESULT_LEVELUP);

                float AAnimLength = m_CharAnimLevelup.clip.length;
                m_CharAnimLevelup.gameObject.SetActive(true);

                // Rank Slot Animation
                if (_slot != null)
                    _slot.ShowLevelupEffect();

                yield return new WaitForSeconds(AAnimLength - 0.2f);

				ZpRewardNotification.SetEnableShowNoti(true);

                AStart                              = 0;
                CurrentSkillLevel++;
                CharExpDisplay.m_sliderEXP.sliderValue     = AStart;

                CharExpDisplay.m_LabelLevelValue.text      = ZpUIHelper.GetValueToCommaNumber((long)CurrentSkillLevel);
                Vector3 AScaleLocal                 = CharExpDisplay.m_LabelLevelValue.transform.localScale;
                TweenScale.Begin(CharExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.25f);
                yield return new WaitForSeconds(0.3f);
                TweenScale.Begin(CharExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.00f);
                yield return new WaitForSeconds(m_ConstItemInterval);
            }

        }

        // Skipped when the whole-number percents match. Otherwise it fills from the current slider
        // value until it reaches ADest.
        if (m_CharSkillExpPerLevelPrev != m_CharSkillExpPerLevel)
        {
            while (true)
            {
                CharExpDisplay.m_sliderEXP.sliderValue         += Time.deltaTime;
                float AExpCurrent               = m_CharSkillExp * CharExpDisplay.m_sliderEXP.sliderValue;
                CharExpDisplay.m_LabelExpValue.text    = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_CharSkillExp);

                if (CharExpDisplay.m_sliderEXP.sliderValue >= ADest)
                {
                    break;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        ZpUIHelper.AutoUILabelResize(CharExpDisplay.m_LabelExpValue, ZpUIHelper.GetValueToCommaNumber((long)m_CharExpDelta) + " / " + ZpUIHelper.GetValueToCommaNumber((long)m_CharSkillExp), true);

        m_OnRewardAction = false;
    }

    /// <summary>
    /// Player-level version of the sprite fill, driving ExpDisplay and m_AnimLevelup. During the
    /// level-up passes it overwrites m_ExpPerLevelPrev, so afterwards that field holds the total of
    /// the last level crossed rather than the value set by EVENT_RACE_REWARD.
    /// </summary>
    protected IEnumerator CoroutineExpFillUseSpriteSlider(ZpGUIRaceResultRankSlot _slot)
    {
        ZpCSVLevelExpInfo ALevelExp = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;

        float AStart                        = (float)m_ExpPercentPrev / 100.0f;
        float ADest                         = (float)m_ExpPercent / 100.0f;

        int CurrentLevel                             = m_LevelPrev;

        if (m_IsLevelup)
        {
            while (true)
            {
                // One pass per level between m_LevelPrev and m_Level. Previous 3 and new 5 give
                // labels 4 and then 5.
                if (CurrentLevel == m_Level)
                {
                    break;
                }

                m_AnimLevelup.gameObject.SetActive(false);
                m_ExpPerLevelPrev                   = ALevelExp.GetExpTotal(CurrentLevel);

                ExpDisplay.m_SpriteSlider.fillAmount     = AStart;

                while (true)
                {
                    ExpDisplay.m_SpriteSlider.fillAmount     += Time.deltaTime;
                    float AExpCurrent                   = (float)m_ExpPerLevelPrev * ExpDisplay.m_SpriteSlider.fillAmount;
                    ExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevelPrev);

                    // Snaps to full past 0.95 and shows the level total on both sides of the
                    // label.
                    if (ExpDisplay.m_SpriteSlider.fillAmount > 0.95f)
                    {
                        ExpDisplay.m_SpriteSlider.fillAmount   = 1;
                        ExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevelPrev) + " / " + ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevelPrev);
                        break;
                    }

                    yield return new WaitForEndOfFrame();
                }

                if(ZpGameGlobals.m_ScriptSC != null)
                {
                    // 레벨업 사운드
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_LEVELUP);
                }

                if (ZpGameGlobals.m_ScriptSC)
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RESULT_LEVELUP);

                float AAnimLength = m_AnimLevelup.clip.length;
                m_AnimLevelup.gameObject.SetActive(true);

                // Rank Slot Animation
                if (_slot != null)
                    _slot.ShowLevelupEffect();

                yield return new WaitForSeconds(AAnimLength - 0.2f);

				ZpRewardNotification.SetEnableShowNoti(true);

                AStart                              = 0;
                CurrentLevel++;
                ExpDisplay.m_SpriteSlider.fillAmount       = AStart;

                ExpDisplay.m_LabelLevelValue.text      = ZpUIHelper.GetValueToCommaNumber((long)CurrentLevel);
                Vector3 AScaleLocal                 = ExpDisplay.m_LabelLevelValue.transform.localScale;
                TweenScale.Begin(ExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.25f);
                yield return new WaitForSeconds(0.3f);
                TweenScale.Begin(ExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.00f);
                yield return new WaitForSeconds(m_ConstItemInterval);
            }

        }

        // The final phase runs only when the whole-number percent changed. It starts from 0 after
        // a level-up, or from InitLevel's fill otherwise.
        if (m_ExpPercentPrev != m_ExpPercent)
        {
            while (true)
            {
                ExpDisplay.m_SpriteSlider.fillAmount       += Time.deltaTime;
                // The running label scales the new level's total by the current fill, floored. For
                // example, 0.5 of 300 shows "150 / 300".
                float AExpCurrent               = (float)m_ExpPerLevel * ExpDisplay.m_SpriteSlider.fillAmount;
                ExpDisplay.m_LabelExpValue.text    = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevel);

                if (ExpDisplay.m_SpriteSlider.fillAmount >= ADest)
                {
                    break;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        // Exact final numbers replace the running estimate once the fill stops.
        ZpUIHelper.AutoUILabelResize(ExpDisplay.m_LabelExpValue, ZpUIHelper.GetValueToCommaNumber((long)m_ExpDelta) + " / " + ZpUIHelper.GetValueToCommaNumber((long)m_ExpPerLevel), true);

        m_OnRewardAction = false;

    }

    /// <summary>
    /// Same flow as CoroutineExpFillUseSpriteSlider, but it drives
    /// ExpDisplay.m_sliderEXP.sliderValue, which must be assigned. It also overwrites
    /// m_ExpPerLevelPrev during the level-up passes.
    /// </summary>
    protected IEnumerator CoroutineExpFillUseSlider(ZpGUIRaceResultRankSlot _slot)
    {
        ZpCSVLevelExpInfo ALevelExp = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;

        float AStart                        = (float)m_ExpPercentPrev / 100.0f;
        float ADest                         = (float)m_ExpPercent / 100.0f;

        int CurrentLevel                            = m_LevelPrev;

        if (m_IsLevelup)
        {
            while(true)
            {
                if(CurrentLevel == m_Level)
                {
                    break;
                }

                m_AnimLevelup.gameObject.SetActive(false);
                m_ExpPerLevelPrev                   = ALevelExp.GetExpTotal(CurrentLevel);

                ExpDisplay.m_sliderEXP.sliderValue       = AStart;

                while (true)
                {
                    ExpDisplay.m_sliderEXP.sliderValue       += Time.deltaTime;
                    float AExpCurrent                   = (float)m_ExpPerLevelPrev * ExpDisplay.m_sliderEXP.sliderValue;
                    ExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevelPrev);
                    if (ExpDisplay.m_sliderEXP.sliderValue > 0.95f)
                    {
                        ExpDisplay.m_sliderEXP.sliderValue       = 1;
                        ExpDisplay.m_LabelExpValue.text        = ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevelPrev) + " / " + ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevelPrev);
                        break;
                    }

                    yield return new WaitForEndOfFrame();
                }

                if(ZpGameGlobals.m_ScriptSC != null)
                {
                    // 레벨업 사운드
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_LEVELUP);
                }

                if (ZpGameGlobals.m_ScriptSC)
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.RESULT_LEVELUP);

                float AAnimLength = m_AnimLevelup.clip.length;
                m_AnimLevelup.gameObject.SetActive(true);

                // Rank Slot Animation
                if (_slot != null)
                    _slot.ShowLevelupEffect();

                yield return new WaitForSeconds(AAnimLength - 0.2f);

				ZpRewardNotification.SetEnableShowNoti(true);

                AStart                              = 0;
                CurrentLevel++;
                ExpDisplay.m_sliderEXP.sliderValue         = AStart;

                ExpDisplay.m_LabelLevelValue.text      = ZpUIHelper.GetValueToCommaNumber((long)CurrentLevel);
                Vector3 AScaleLocal                 = ExpDisplay.m_LabelLevelValue.transform.localScale;
                TweenScale.Begin(ExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.25f);
                yield return new WaitForSeconds(0.3f);
                TweenScale.Begin(ExpDisplay.m_LabelLevelValue.gameObject, 0.1f, AScaleLocal * 1.00f);
                yield return new WaitForSeconds(m_ConstItemInterval);
            }
        
        }

        // Compares whole-number percents, so fractional changes below 1% leave the slider where it
        // is.
        if(m_ExpPercentPrev != m_ExpPercent)
        {
            while (true)
            {
                ExpDisplay.m_sliderEXP.sliderValue         += Time.deltaTime;
                float AExpCurrent               = (float)m_ExpPerLevel * ExpDisplay.m_sliderEXP.sliderValue;
                ExpDisplay.m_LabelExpValue.text    = ZpUIHelper.GetValueToCommaNumber((long)Mathf.FloorToInt(AExpCurrent)) + " / " + ZpUIHelper.GetValueToCommaNumber(m_ExpPerLevel);

                if (ExpDisplay.m_sliderEXP.sliderValue >= ADest)
                {
                    break;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        // Final label: in-level experience over the new level's total.
        ZpUIHelper.AutoUILabelResize(ExpDisplay.m_LabelExpValue, ZpUIHelper.GetValueToCommaNumber((long)m_ExpDelta) + " / " + ZpUIHelper.GetValueToCommaNumber((long)m_ExpPerLevel), true);

        m_OnRewardAction = false;

    }
}
