/*
 * Runs the career-mode tutorial. From the lobby it opens game-mode selection and presses the
 * career-mode button if the career screen is not up yet. It then waits until that screen is idle
 * with no stage selected, and walks its steps in enum order, showing only those present in the
 * tutorial text data. Input colliders are on in Awake, off while steps run, and on again at the
 * end. It closes through TutorialOnlyClose, so it fades out without reporting completion to the
 * player state or the server.
 */
using UnityEngine;
using System.Collections;

public class ZpTutorial_CAREERMODE : ZpTutorial_INORDER_PROGRESS<ZpTutorial_CAREERMODE.E_Step>
{
    //==================================================//
    #region Enum ...
    public enum E_Step { NONE = 0, START, FORCED_OPEN_STAGE, FAVOR, FINISH, END };
    #endregion Enum ...
    //==================================================//
    #region Public Const Variables ...
    public const int TUTORIAL_STAGE = 100;
    #endregion Public Const Variables ...
    //==================================================//
    //==================================================//
    void Awake()
    {
        // Registers the shared tutorial event listeners through the base class.
        base.Awake();

        ZpGlobals.GlobalGUI.ActiveCollider(true);

        m_strDefaultStepName = "CAREERMODE_";

        m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE;

        // The GUI component is optional; without it the step prefix is simply not passed on.
        ZpGUITutorial_CAREERMODE guiCareerMode = m_guiControl.GetComponent<ZpGUITutorial_CAREERMODE>();
        if (guiCareerMode != null)
            guiCareerMode.SetMessageKey(m_strDefaultStepName);
    }

    //==================================================//
    #region Coroutine ...
    protected override IEnumerator CoroutineStartSequence()
    {
        if (ZpGlobals.SceneM.CareerMode == null)
        {
            ZpEventListener.Broadcast("TutorialGameSelectShow");
            while (ZpGlobals.SceneM.MainMenuScene.GameModeSelect == null)
                yield return null;

            yield return null;

            ZpEventListener.Broadcast("PressButton_CareerMode");
            yield return null;
        }

        while (ZpGlobals.SceneM == null)
            yield return null;

        yield return null;

        while (ZpGlobals.SceneM.CareerMode == null)
            yield return null;

        // Once the career screen exists, this fixed pause and the polling below hold the first
        // step back until stage animation is over, selection changes are enabled, no stage is
        // selected and the drag camera is on.
        yield return new WaitForSeconds(1.25f);
        
        while (ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation == true
            || ZpGlobals.SceneM.CareerMode.m_bEnableChangeSelected == false
            || ZpGlobals.SceneM.CareerMode.m_SelectedStage != null
            || ZpGlobals.SceneM.CareerMode.m_DragCam.enabled == false)
            yield return null;
        
        yield return null;
        ZpGlobals.GlobalGUI.ActiveCollider(false);

        // A stored value of 2 under this tutorial type's name starts at FINISH, skipping START,
        // FORCED_OPEN_STAGE and FAVOR; any other value, including the default 0, starts at START.
        int nValue = ZpPlayerPrefs.GetInt(m_eTutorialType.ToString(), 0);
        E_Step eTutoStep = E_Step.START;
        if (nValue == 2)
        {
            eTutoStep = E_Step.FINISH;
        }
        while (eTutoStep < E_Step.END)
        {
            if (IsConatinsStep(eTutoStep) == true)
            {
                // Post-increment passes the current step and advances the loop, e.g. START is
                // shown and FORCED_OPEN_STAGE is checked next; the wait holds until that step's
                // GUI cycle signals done.
                NextSequence(eTutoStep++);
                while (m_bDoneNextSequence == false)
                    yield return null;
            }
            else
            {
                ++eTutoStep;
            }
        }
        ZpGlobals.GlobalGUI.ActiveCollider(true);

        yield return null;
        TutorialOnlyClose();
    }
    #endregion Coroutine ...
    //==================================================//
}
