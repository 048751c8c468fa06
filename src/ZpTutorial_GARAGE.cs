/*
 * Runs the garage tutorial once the main menu lobby exists, showing START and GO_LOBBY when
 * present in the tutorial text data, with input colliders off in between. Completion is then
 * reported for the garage and for the paint tutorial in turn, and TutorialCompleted routes the two
 * replies. Destroying it starts the play tutorial, continuing the chain of tutorials.
 */
using UnityEngine;
using System.Collections;

public class ZpTutorial_GARAGE : ZpTutorial_INORDER_PROGRESS<ZpTutorial_GARAGE.E_Step> 
{
    //==================================================//
    //==================================================//
    #region Enum ...
    //==================================================//

    public enum E_Step { NONE = 0, START, GO_LOBBY, END };

    #endregion Enum ...
    //==================================================//
    #region Public Const Variables ...
    #endregion Public Const Variables ...
    //==================================================//
    #region Private Const Variables ...
    #endregion Private Const Variables ...
    //==================================================//
    #region Private Variables ...
    #endregion Private Variables ...
    //==================================================//
    #region Private Properties ...
    #endregion Private Properties ...
    //==================================================//
    #region Public Variables ...
    #endregion Public Variables ...
    //==================================================//
    //==================================================//
    //==================================================//
    void Awake()
    {
        base.Awake();
        ZpGlobals.GlobalGUI.ActiveCollider(true);
        m_strDefaultStepName = "GARAGE_";

        // Starts as GARAGE so the first TUTORIAL_COMPLETE checks and reports the garage tutorial
        // type.
        m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_GARAGE;

        ZpGUITutorial_GARAGE guiGarage = m_guiControl.GetComponent<ZpGUITutorial_GARAGE>();
        if (guiGarage != null)
            guiGarage.SetMessageKey(m_strDefaultStepName);
    }

    #region Coroutine ...
    // =================================================
    protected override IEnumerator CoroutineStartSequence()
    {
        while (ZpGlobals.SceneM.MainMenuScene == null  || ZpGlobals.SceneM.MainMenuScene.Lobby == null)
            yield return null;

        ZpLobby lobby = ZpGlobals.SceneM.MainMenuScene.Lobby;

        // Unlike the store and decompose tutorials, there is no wait for the right menu here; only
        // the lobby has to exist.
        ZpGlobals.GlobalGUI.ActiveCollider(false);

        E_Step eTutoStep = E_Step.START;
        while (eTutoStep < E_Step.END)
        {
            if (IsConatinsStep(eTutoStep) == true)
            {
                // Post-increment: START is shown, then GO_LOBBY is checked, and the loop ends at
                // END.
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
        TUTORIAL_COMPLETE();

        // Completion is reported twice, first for GARAGE and then for PAINT. From here on
        // m_eTutorialType reads PAINT; the GARAGE reply that comes first is taken below.
        m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_PAINT;
        TUTORIAL_COMPLETE();
    }
    #endregion Coroutine ...
    //==================================================//

    // The GARAGE reply, which comes while the type reads PAINT, stores the garage's state; the
    // PAINT reply ends the tutorial.
    protected override void TutorialCompleted(eTutorialInorderProgressType _eType, bool _bCompleted)
    {
        if (_eType == eTutorialInorderProgressType.INORDER_PROGRESS_GARAGE && m_eTutorialType != _eType)
        {
            // Stores !_bCompleted, the same inversion the base uses, then returns so the tutorial
            // stays open for the PAINT reply.
            ZpGlobals.PlayerM.SetTutorialState(KMTutorialType.GARAGE_TUTORIAL, !_bCompleted);
            return;
        }
        // Every other reply, including a GARAGE reply that arrives while the type still reads
        // GARAGE, goes to the base, which stores the state and fades out.
        base.TutorialCompleted(_eType, _bCompleted);
    }

    protected override void DestroyTutorial()
    {
        base.DestroyTutorial();

        // Runs after the base has queued destruction; passes false, as the other tutorials in the
        // chain do.
        ZpGlobals.TutorialSystem.StartTutorial_PLAY(false);
    }
}
