/*
 * Runs the decompose tutorial once the main menu lobby exists and its right-hand menu is showing.
 * It walks the steps from START to FINISH in enum order and shows only those present in the
 * tutorial text data. Input colliders are switched off in Awake and back on after the last step.
 * After a short pause it reports completion through the base TUTORIAL_COMPLETE, which ends in a
 * fade-out and DestroyTutorial.
 */
using UnityEngine;
using System.Collections;

public class ZpTutorial_DECOMPOSE : ZpTutorial_INORDER_PROGRESS<ZpTutorial_DECOMPOSE.E_Step> 
{
    //==================================================//
    //==================================================//
    #region Enum ...
    //==================================================//

    public enum E_Step { NONE = 0, START, PICK, PICK1, PICK2, PICK3, RESULT, FINISH, END };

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

        // Unlike the other in-order tutorials, colliders go off here in Awake rather than after
        // the lobby wait.
        ZpGlobals.GlobalGUI.ActiveCollider(false);

        m_strDefaultStepName = "DECOMPOSE_";

        ZpGUITutorial_DECOMPOSE guiComponent = m_guiControl.GetComponent<ZpGUITutorial_DECOMPOSE>();
        if (guiComponent != null)
            guiComponent.SetMessageKey(m_strDefaultStepName);
    }

    #region Coroutine ...
    // =================================================
    protected override IEnumerator CoroutineStartSequence()
    {
        while (ZpGlobals.SceneM.MainMenuScene == null || ZpGlobals.SceneM.MainMenuScene.Lobby == null)
            yield return null;

        ZpLobby_MenuRight lobbyMenu = ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu;
        // The first step starts only after IsShowState turns true; until then the coroutine keeps
        // polling every frame.
        while(lobbyMenu.IsShowState() == false)
            yield return null;

        E_Step eTutoStep = E_Step.START;
        while (eTutoStep < E_Step.END)
        {
            if (IsConatinsStep(eTutoStep) == true)
            {
                // Each present step is shown and waited on; an absent one, e.g. PICK2 with no
                // DECOMPOSE_PICK2 text entry, is skipped without any GUI call.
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
        yield return new WaitForSeconds(0.2f);
        TUTORIAL_COMPLETE();
    }
    #endregion Coroutine ...
    // =================================================
    //==================================================//

    protected override void DestroyTutorial()
    {
        base.DestroyTutorial();
    }
}
