/*
 * Runs the intro tutorial: START always, SELECT when present in the tutorial text data, then
 * MOVE_ACTION through INGAME_COMPLETE unless skip was pressed. At the end the reward screen is
 * shown and told whether the intro was skipped. A static flag marks the intro as running from
 * Awake until destruction, and destroying it starts the gacha store tutorial. Completion bypasses
 * the base's playability and network checks and resolves locally only in FORCE mode.
 */
using UnityEngine;
using System.Collections;

public class ZpTutorial_INTRO : ZpTutorial_INORDER_PROGRESS<ZpTutorial_INTRO.E_Step> 
{
    //==================================================//
    #region Enum ...
    //==================================================//

    public enum E_Step
    {
        NONE = 0
        , START
        , SELECT
        , MOVE_ACTION
        , DRIFT_ACTIVE
        , ITEM_GET
        , ITEM_USE
        , DRIFT_GAUGE
        , BOOST_ACTIVE
        , INGAME_COMPLETE
        , REWARD
        , REWARD_SKIP
        , END
    };

    #endregion Enum ...

    /// <summary>
    /// Set in Awake and cleared in DestroyTutorial; because it is static, it can be read without an
    /// instance.
    /// </summary>
    public static bool Is_Intro_Tutorial = false;
    //==================================================//
    #region Awake & Start ...
    //==================================================//

    void Awake()
    {
        base.Awake();
        m_strDefaultStepName = "INTRO_";
        Is_Intro_Tutorial = true;
    }

    #endregion Awake & Start ...

    #region Coroutine ...
    //==================================================//

    protected override IEnumerator CoroutineStartSequence()
    {
        NextSequence(E_Step.START);
        while (m_bDoneNextSequence == false)
            yield return null;
        
        if (IsConatinsStep(E_Step.SELECT))
        {
            NextSequence(E_Step.SELECT);
            while (m_bDoneNextSequence == false)
                yield return null;
        }

        // A skip received before this point bypasses all in-game steps and goes straight to the
        // reward.
        if (m_bForceSkiped == false)
        {
            E_Step eStep = E_Step.MOVE_ACTION;
            while (eStep <= E_Step.INGAME_COMPLETE)
            {
                // INGAME_COMPLETE runs even without a text entry, while other steps need one;
                // since the loop uses <=, INGAME_COMPLETE is the last step shown.
                if (IsConatinsStep(eStep) || eStep == ZpTutorial_INTRO.E_Step.INGAME_COMPLETE)
                {
                    NextSequence(eStep++);
                    while (m_bDoneNextSequence == false)
                        yield return null;
                }
                else
                {
                    ++eStep;
                }
            }
        }

        ZpGUITutorial_INTRO guiControl = m_guiControl.GetComponent<ZpGUITutorial_INTRO>();
        if (guiControl != null)
        {
            // The reward GUI is called directly rather than through NextSequence, so the sequence
            // ends here without waiting; REWARD and REWARD_SKIP are never walked by the loop.
            guiControl.GUI_REWARD_STATE(m_bForceSkiped);
        }
    }
    #endregion Coroutine ...
    //==================================================//

    protected override void DestroyTutorial()
    {
        Is_Intro_Tutorial = false;
        base.DestroyTutorial();
        ZpGlobals.TutorialSystem.StartTutorial_GACHASTORE(false);
    }

    protected override void TUTORIAL_COMPLETE()
    {
        Debug.Log(string.Format("[{0}] - TUTORIAL_COMPLETE()", m_eTutorialType));
        if (ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE)
        {
            TUTORIAL_COMPLETE_RESULT(m_eTutorialType, true);
        }
        else
        {
            // Unlike the base, no local tutorial state is stored before the request is sent.
            ZpGlobals.Network.SendTCP_REQ_TutorialComplete((KMTutorialType)(byte)m_eTutorialType, m_bForceSkiped);
        }
    }
}
