/*
 * Keeps a stack of the scenes the player came from and turns the back action into one of three
 * things: closing the top popup, showing an exit view, or returning to the previous scene. The
 * scene manager pushes the scene being left during its scene changes and clears the stack when
 * heading to the main menu. PopScene checks the current scene, the tutorial system and the global
 * GUI before it pops anything. Only the first instance to wake becomes mInst.
 */
using UnityEngine;
using System.Collections;
using System;

//! \ingroup grp_zp_etc
//! \brief Scene의 Stack을 관리하는 클래스.
public class ZpSceneStackManager : MonoBehaviour
{
    public bool UseEscape = true;
    private bool popCloseEscape = false;

    public delegate void PopWindowDelegate();

    private Stack sceneStack = new Stack();

    static public ZpSceneStackManager mInst = null;

    void Awake()
    {
        if (mInst == null) 
        {
            mInst = this;
        }

        // When a later instance wakes, its UseEscape value is copied onto the existing mInst.
        mInst.UseEscape = this.UseEscape;

        // This runs for every instance, including ones that did not become mInst.
        DontDestroyOnLoad(this);
    }

    public void CloseLastPopup()
    {
        ZpGlobals.GlobalGUI.CloseLastPopup(true);
    }

    public void PushScene(ZpSceneManager.RMScene Scene)
    {
        sceneStack.Push(Scene);
    }

    public void PopScene()
    {
        // On the logo, resolution, version check, title and loader scenes, back never pops the
        // stack. It only shows the exit view, and only when an ExitView URL is registered.
        if(ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.LOGO || ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.RESOLUTION || ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.VER_CHECK || ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.TITLE || ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.LOADER)
        {
            if (ZpGlobalURL.Instance.HasURL("ExitView"))
            {
                NMUiView.ShowExitView(ZpGlobalURL.Instance.GetURL("ExitView"));
            }
            return;
        }

        if (UseEscape == false) 
        {
            if (ZpGlobalURL.Instance.HasURL("ExitView"))
            {
                NMUiView.ShowExitView(ZpGlobalURL.Instance.GetURL("ExitView"));
            }
            return;
        }

        if (ZpGlobals.TutorialSystem.IsProgressingTutorialManual()) {
            return;
        }

        // An open popup takes priority: back closes only the last popup and leaves the stack
        // untouched.
        if (ZpGlobals.GlobalGUI != null && ZpGlobals.GlobalGUI.IsExistPopup()) {
            CloseLastPopup();
            return;
        }
        if (UseEscape == false) {
            if (ZpGlobalURL.Instance.HasURL("ExitView")) {
                NMUiView.ShowExitView(ZpGlobalURL.Instance.GetURL("ExitView"));
            }
            return;
        }

        if (sceneStack.Count <= 0)
        {
            if (ZpGlobalURL.Instance.HasURL("ExitView"))
            {
                NMUiView.ShowExitView(ZpGlobalURL.Instance.GetURL("ExitView"));
            }
            return;
        }

        // The non-generic Stack holds boxed RMScene values from PushScene, so the popped object
        // must be cast back.
        ZpSceneManager.RMScene Scene = (ZpSceneManager.RMScene)sceneStack.Pop();
        if (Scene == ZpSceneManager.RMScene.LOGO || Scene == ZpSceneManager.RMScene.RESOLUTION
            || Scene == ZpSceneManager.RMScene.VER_CHECK || Scene == ZpSceneManager.RMScene.TITLE
            || Scene == ZpSceneManager.RMScene.LOADER)
        {
            if (ZpGlobalURL.Instance.HasURL("ExitView"))
            {
                NMUiView.ShowExitView(ZpGlobalURL.Instance.GetURL("ExitView"));
            }
        }
        else if (ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.WAITING_ROOM)
        {
            // In the waiting room, the popped scene is discarded and a lobby event is broadcast
            // instead.
            ZpEventListener.Broadcast("PressButtonGoLobby");
        }
        else if (Scene == ZpSceneManager.RMScene.MAIN_GARAGE)
        {
            // Returning to the garage switches the main menu to its lobby state in place and
            // empties the stack, without loading a scene.
            ZpGlobals.SceneM.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.LOBBY);
            StackClear();
        }
        else if (ZpGlobals.SceneManagerIsNull() == false)
        {
            // ChangeScene usually pushes the scene being left, so going back also records it on
            // the stack.
            ZpGlobals.SceneM.EnterScene(Scene);
        }
    }

    public void StackClear()
    {
        sceneStack.Clear();
    }
}
