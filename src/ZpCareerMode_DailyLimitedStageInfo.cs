/*
 * Drives the stage button for a daily play-count-limited stage. The stage-number label shows the
 * career manager's play-count string for the stage. An effect object is visible only while the
 * manager reports the stage as still playable, and it is refreshed on each info update and each
 * enable change.
 */
using UnityEngine;

public class ZpCareerMode_DailyLimitedStageInfo : ZpCareerMode_StageInfo
{
    //*********************************************************************
	// Variable
	//*********************************************************************
    public GameObject m_objPossibleEffect;
    public UILabel m_labelStageName;

    //*********************************************************************
    // Initialize
    //*********************************************************************
    void Awake()
    {
        base.Awake();

        // The name label gets a fixed global-text entry once at Awake, not per stage.
        ZpUIHelper.AutoUILabelResize(m_labelStageName, ZpGlobals.s_ScriptCSVGlobalText.GetString("CareerStageText_Daily"), true);
    }

	//*********************************************************************
    // Method
    //*********************************************************************
    public override void UpdateStageInfo()
    {   
        m_LabelStageNum.text = ZpSingleton<ZpCareerManager>.instance.GetPlayCountLimitedStagePlayCountString(GetEpisodStageNumber());

        SetEnablePossibleEffect();
    }

    public override void SetEnableStage(bool _bEnable , bool _bShowRank = true , bool _bShowAni = false)
    {
        base.SetEnableStage(_bEnable, _bShowRank, _bShowAni);

        // The base call runs first so the effect state is reapplied after the base has toggled the
        // stage.
        SetEnablePossibleEffect();
    }

    void SetEnablePossibleEffect()
    {
        NGUITools.SetActiveSelf(m_objPossibleEffect, ZpSingleton<ZpCareerManager>.instance.IsPossiblePlayPlayCountLimitedStage(GetEpisodStageNumber()));
    }
}
