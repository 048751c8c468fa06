/*
 * Runs the gacha store tutorial once the lobby's right menu is showing. It walks INFO through
 * RESULT, showing only steps present in the tutorial text data, then reports completion.
 * Destroying it starts the garage tutorial, so completion leads straight into that one.
 */
using UnityEngine;
using System.Collections;

public class ZpTutorial_GACHASTORE : ZpTutorial_INORDER_PROGRESS<ZpTutorial_GACHASTORE.E_Step> 
{
    //==================================================//
    //==================================================//
    #region Enum ...
    //==================================================//

    public enum E_Step { NONE = 0,INFO, START, PICK, RESULT, END };

    #endregion Enum ...
    //==================================================//
    //==================================================//
    //==================================================//
    void Awake()
    {
        base.Awake();

        ZpGlobals.GlobalGUI.ActiveCollider(true);

        // Clears the stored career-mode progress value that ZpTutorial_CAREERMODE reads to decide
        // whether to start at FINISH.
        ZpPlayerPrefs.DeleteKey(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString());

        m_strDefaultStepName = "GACHASTORE_";

        m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_GACHASTORE;

        ZpGUITutorial_GACHASTORE guiGacha = m_guiControl.GetComponent<ZpGUITutorial_GACHASTORE>();
        if (guiGacha != null)
            guiGacha.SetMessageKey(m_strDefaultStepName);
    }

    #region Coroutine ...
    // =================================================
    protected override IEnumerator CoroutineStartSequence()
    {
        while (ZpGlobals.SceneM.MainMenuScene == null || ZpGlobals.SceneM.MainMenuScene.Lobby == null)
            yield return null;

        ZpLobby_MenuRight lobbyMenu = ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu;
        while (lobbyMenu.IsShowState() == false)
            yield return null;

        // Colliders stay on from Awake until the right menu reports its show state.
        ZpGlobals.GlobalGUI.ActiveCollider(false);

        // Starts at INFO, the first value after NONE, so every listed step before END is
        // considered.
        E_Step eTutoStep = E_Step.INFO;
        while (eTutoStep < E_Step.END)
        {
            if (IsConatinsStep(eTutoStep) == true)
            {
                NextSequence(eTutoStep++);
                while (m_bDoneNextSequence == false)
                    yield return null;
            }
            else
            {
                ++eTutoStep;
            }
        }

        yield return null;
        TUTORIAL_COMPLETE();
    }
    #endregion Coroutine ...
    //==================================================//

    protected override void DestroyTutorial()
    {
        base.DestroyTutorial();
        // Runs after the base has queued this object's destruction and turned colliders off.
        ZpGlobals.TutorialSystem.StartTutorial_GARAGE(false);
    }
}
