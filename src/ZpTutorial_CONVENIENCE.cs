/*
 * Base for tooltip-style tutorials that pop up one tooltip at a time from m_ToolTips, chosen by a
 * step index. Tooltip text comes from the tutorial text data under m_StepPreFix plus the step
 * name. Each step's cleared flag lives in PlayerPrefs under the step name wrapped in underscores,
 * without the prefix. A shown tooltip stays current until its popup animation calls back, and no
 * other tooltip can open meanwhile.
 */
using UnityEngine;

public abstract class ZpTutorial_CONVENIENCE : MonoBehaviour 
{
    //==================================================//
    //==================================================//
    #region Protected Const Variables ...
    protected const int CONST_CLEAR_FLAG = 1;
    #endregion Protected Const Variables ...
    //==================================================//
    #region Public Variables ...
    //==================================================//
    public ZpGUITutorial_TOOLTIP[] m_ToolTips;
    #endregion Public Variables ...
    //==================================================//
    #region Protected Variables ...
    //==================================================//

    protected ZpGUITutorial_TOOLTIP m_CurrentToolTip = null;
    /// <summary>
    /// Must be set by the subclass before any tooltip call, since both the step check and the text
    /// lookup prepend it; e.g. with INGAME_ and ITEM_GET the text key is INGAME_ITEM_GET.
    /// </summary>
    protected string m_StepPreFix;
    #endregion Protected Variables ...
    //==================================================//
    //==================================================//
    //==================================================//
    #region Methods ...
    //==================================================//
    protected void EnableToolTip(string stepName, int stepIndex, bool isTouchLock = false)
    {
        // Does nothing while another tooltip is showing, when the step has no text entry, or when
        // it is already cleared; in FORCE mode IsClearStep reports false, so cleared steps show
        // again.
        if (m_CurrentToolTip != null || IsConatinsStep(stepName) == false || IsClearStep(stepName) == true)
            return;

        if (0 <= stepIndex && stepIndex < m_ToolTips.Length)
        {
            m_CurrentToolTip = m_ToolTips[stepIndex];
            m_CurrentToolTip.EnablePopupAnimation(OnCompleteToolTipAnimation, GetToolTipText(stepName), isTouchLock);
            // The step is marked cleared as soon as it is shown, not when the tooltip closes; an
            // out-of-range index shows nothing and leaves the step uncleared.
            SetClearStep(stepName);
        }
    }
    protected void EnableToolTipInGame(string stepName, int stepIndex, bool isForce = false)
    {
        // Unlike EnableToolTip this does not check the cleared flag itself; the in-game handlers
        // check it before calling.
        if (m_CurrentToolTip != null || IsConatinsStep(stepName) == false)
            return;

        if (0 <= stepIndex && stepIndex < m_ToolTips.Length)
        {
            m_CurrentToolTip = m_ToolTips[stepIndex];
            m_CurrentToolTip.EnablePopupAnimation(OnCompleteToolTipAnimation, GetToolTipText(stepName), false);
            SetClearStep(stepName);
        }
    }
    //==================================================//
    virtual protected void OnCompleteToolTipAnimation()
    {
        m_CurrentToolTip = null;
    }
    //==================================================//
    protected bool IsClearStep(string stepName)
    {
        if (ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE)
            return false;

        // Key example: step ITEM_GET reads _ITEM_GET_; a missing key reads 0 and so counts as not
        // cleared.
        return PlayerPrefs.GetInt("_" + stepName + "_") == CONST_CLEAR_FLAG;
    }
    protected bool IsClearStepNoneForce(string stepName)
    {
        return PlayerPrefs.GetInt("_" + stepName + "_") == CONST_CLEAR_FLAG;
    }

    private bool IsConatinsStep(string stepName)
    {
        return ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.IsContainsTutorialStep(m_StepPreFix + stepName);
    }
    private string GetToolTipText(string stepName)
    {
        return ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetText(m_StepPreFix + stepName);
    }
    private void SetClearStep(string stepName)
    {
        PlayerPrefs.SetInt("_" + stepName + "_", CONST_CLEAR_FLAG);
    }
    //==================================================//
    protected void ResetClear(string stepName)
    {
        PlayerPrefs.SetInt("_" + stepName + "_", 0);
    }
    #endregion Methods ...
    //==================================================//
}
