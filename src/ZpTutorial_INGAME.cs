/*
 * Shows in-race tooltips in response to tutorial events, each step mapping to the tooltip at its
 * enum index. Initialize sets the text prefix, picks the left-hand tooltips when the stored
 * control side is 0, resets the cleared flags when forced, and checks whether all steps are done.
 * Each event handler shows its tooltip only while the step is uncleared, ignoring FORCE mode, and
 * some steps are limited to speed or non-speed modes. When every step is cleared,
 * TUTORIAL_INGAME_ALL_COMPLETE is broadcast; this is checked at start and after each tooltip
 * finishes.
 */
using UnityEngine;

public class ZpTutorial_INGAME : ZpTutorial_CONVENIENCE 
{
    //==================================================//
    #region Enum ...
    //==================================================//
    public enum E_Step
    {
        /// <summary>
        /// The order sets tooltip indices: ITEM_DRIFT_ON is 0, SLIP_STREAM is 6, and END (7) is the
        /// required length of both tooltip arrays.
        /// </summary>
        ITEM_DRIFT_ON
        , ITEM_GET
        , SPEED_START
        , SPEED_NITRO_GAUGE_UP
        , SPEED_NITRO_GAUGE_FULL
        , BOOSTER_TOOLTIP
        , SLIP_STREAM
        , END
    };

    #endregion Enum ...
    //==================================================//
    #region Public Variables ...
    //==================================================//

    public ZpGUITutorial_TOOLTIP[] m_ToolTipsLeft;
    #endregion Public Variables ...
    //==================================================//
    #region Private Variables ...
    //==================================================//

    private SolleNixMode m_GameMode;
    /// <summary>
    /// Passed to EnableToolTipInGame by most handlers; when true, Initialize resets all cleared
    /// flags so the steps show again.
    /// </summary>
    private bool m_bForced;
    #endregion Private Variables ...
    //==================================================//
    //==================================================//
    public void Initialize(SolleNixMode gameMode, bool _bForce)
    {
        m_StepPreFix = "INGAME_";

        m_GameMode = gameMode;
        m_bForced = _bForce;

        // Both arrays are indexed by step, so each needs exactly END entries.
        if (m_ToolTipsLeft.Length != (int)ZpTutorial_INGAME.E_Step.END 
            || m_ToolTips.Length != (int)ZpTutorial_INGAME.E_Step.END)
        {
            Debug.LogError("인게임 튜토리얼 List갯수가 맞지 않음");
            DestroyObject(gameObject);
        }


        // 0 replaces the default array with the left-hand tooltips, 1 keeps m_ToolTips as set, and
        // any other stored value logs an error and destroys the object.
        int nDefaultControlMode = IsDefaultControlMode();
        if (nDefaultControlMode == 0)  // L
        {
            m_ToolTips = m_ToolTipsLeft;
        }
        else if (nDefaultControlMode == 1)  // R
        {

        }
        else
        {
            Debug.LogError(string.Format("{0} - HandType : {1}", "ZpTutorial_INGAME", nDefaultControlMode));
            DestroyObject(gameObject);
        }



        // The reset happens before the completion check, so a forced run does not broadcast
        // all-complete at once.
        if (m_bForced == true)
            ResetClearValue();

        // Only the array chosen above is initialized; the other side's tooltips are left as they
        // are.
        foreach (ZpGUITutorial_TOOLTIP tooltip in m_ToolTips)
            tooltip.Initialize();

        CheckTutorialComplete();
    }
    //==================================================//
    void Awake()
    {
        // The handlers below share the names of these events; BOOSTER_INGAME maps to the
        // BOOSTER_TOOLTIP step.
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_DRIFT_BTN_ON.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_ITEM_GET.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_START.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_NITRO_GAUGE_UP.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_NITRO_GAUGE_FULL.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_BOOSTER_INGAME.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INGAME_SLIP_STREAM.ToString(), this);
    }
    //==================================================//
    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }
    void TUTORIAL_INGAME_DRIFT_BTN_ON()
    {
        // IsClearStepNoneForce ignores FORCE mode, so a step cleared once stays hidden until
        // ResetClearValue runs.
        if (IsClearStepNoneForce(E_Step.ITEM_DRIFT_ON.ToString()) == false)
            EnableToolTipInGame(E_Step.ITEM_DRIFT_ON.ToString(), (int)E_Step.ITEM_DRIFT_ON, m_bForced);
    }
    void TUTORIAL_INGAME_ITEM_GET()
    {
        // Shown only outside speed modes; the nitro gauge steps below are the reverse.
        if (IsClearStepNoneForce(E_Step.ITEM_GET.ToString()) == false && IsSpeedMode() == false)
            EnableToolTipInGame(E_Step.ITEM_GET.ToString(), (int)E_Step.ITEM_GET, m_bForced);
    }
    void TUTORIAL_INGAME_START()
    {
        if (IsClearStepNoneForce(E_Step.SPEED_START.ToString()) == false)
            EnableToolTipInGame(E_Step.SPEED_START.ToString(), (int)E_Step.SPEED_START, m_bForced);
    }
    void TUTORIAL_INGAME_NITRO_GAUGE_UP()
    {
        if (IsClearStepNoneForce(E_Step.SPEED_NITRO_GAUGE_UP.ToString()) == false && IsSpeedMode() == true)
            EnableToolTipInGame(E_Step.SPEED_NITRO_GAUGE_UP.ToString(), (int)E_Step.SPEED_NITRO_GAUGE_UP, m_bForced);
    }
    void TUTORIAL_INGAME_NITRO_GAUGE_FULL()
    {
        if (IsClearStepNoneForce(E_Step.SPEED_NITRO_GAUGE_FULL.ToString()) == false && IsSpeedMode() == true)
            EnableToolTipInGame(E_Step.SPEED_NITRO_GAUGE_FULL.ToString(), (int)E_Step.SPEED_NITRO_GAUGE_FULL, m_bForced);
    }
    void TUTORIAL_INGAME_SLIP_STREAM()
    {
        if (IsClearStepNoneForce(E_Step.SLIP_STREAM.ToString()) == false)
            EnableToolTipInGame(E_Step.SLIP_STREAM.ToString(), (int)E_Step.SLIP_STREAM, m_bForced);
    }
    //==================================================//
    void TUTORIAL_INGAME_BOOSTER_INGAME()
    {
        // Passes false as isForce, whatever m_bForced holds.
        if (IsClearStepNoneForce(E_Step.BOOSTER_TOOLTIP.ToString()) == false)
            EnableToolTipInGame(E_Step.BOOSTER_TOOLTIP.ToString(), (int)E_Step.BOOSTER_TOOLTIP, false);
    }
    //==================================================//
    //==================================================//
    bool IsSpeedMode()
    {
        // SPEED and TIMEATTACK count as speed modes; every other mode does not.
        return (m_GameMode == SolleNixMode.SPEED || m_GameMode == SolleNixMode.TIMEATTACK);
    }
    //==================================================//
    protected override void OnCompleteToolTipAnimation()
    {
        base.OnCompleteToolTipAnimation();
        // Each finished tooltip rechecks completion, so closing the last remaining step triggers
        // the all-complete broadcast.
        CheckTutorialComplete();
    }
    //==================================================//
    int IsDefaultControlMode()
    {
        // Reads key "_INGAME_UI_CONTROL_HANDER_", which defaults to 1 (right) when never set.
        int hander = PlayerPrefs.GetInt("_INGAME_UI_CONTROL_HANDER_", 1);
        return hander;
    }
    //==================================================//
    private void CheckTutorialComplete()
    {
        // Returns at the first uncleared step; e.g. if only SLIP_STREAM still reads 0, nothing is
        // broadcast.
        for (E_Step eStep = E_Step.ITEM_DRIFT_ON; eStep != E_Step.END; eStep++)
            if (IsClearStepNoneForce(eStep.ToString()) == false)
                return;

        ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_ALL_COMPLETE.ToString());
    }
    //==================================================//
    private void ResetClearValue()
    {
        // Writes the same underscore-wrapped keys that SetClearStep uses, e.g. _ITEM_GET_, so
        // every step reads as not cleared.
        for (E_Step eStep = E_Step.ITEM_DRIFT_ON; eStep != E_Step.END; eStep++)
            PlayerPrefs.SetInt("_" + eStep.ToString() + "_", 0);
    }
    //==================================================//
}
