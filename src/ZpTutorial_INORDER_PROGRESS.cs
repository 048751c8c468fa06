/*
 * Base for tutorials that walk a step enum T in order, each step driving a matching GUI method on
 * m_guiControl. Awake registers the shared tutorial events, and Start launches the subclass's
 * CoroutineStartSequence by name. A subclass calls NextSequence(step) and polls
 * m_bDoneNextSequence. CoroutineNextSequence turns the step's GUI on, waits for touch-done or
 * skip, turns it off, pauses, then sets that flag. TUTORIAL_COMPLETE finishes locally or asks the
 * server, and TUTORIAL_COMPLETE_RESULT leads to TutorialCompleted, which stores the state, fades
 * the panels and destroys the object.
 */
using UnityEngine;
using System.Collections;

public abstract class ZpTutorial_INORDER_PROGRESS<T> : MonoBehaviour 
{
    //==================================================//
    #region Private Types ...
    delegate void DelegateGuiControl(bool isActive);
    #endregion Private Types ...
    //==================================================//
    #region Public Variables ...
    //==================================================//

    public MonoBehaviour m_guiControl;
    /// <summary>
    /// Seconds between hiding a step's GUI and telling the caller that the step is done.
    /// </summary>
    public float m_fChangeSequenceDelay;
    #endregion Public Variables ...
    //==================================================//
    #region Protected Variables ...
    //==================================================//

    protected T m_currentStep;
    /// <summary>
    /// Handshake with the subclass sequence: cleared by NextSequence, set at the end of
    /// CoroutineNextSequence.
    /// </summary>
    protected bool m_bDoneNextSequence = false;
    /// <summary>
    /// Set by a touch-done or skip event, and reset at the start of each step so earlier input does
    /// not end it.
    /// </summary>
    protected bool m_bDoneComplete = false;

    /// <summary>
    /// Stays true once a skip arrives; sent with the completion request and read by subclasses to
    /// cut steps short.
    /// </summary>
    protected bool m_bForceSkiped = false;

    /// <summary>
    /// Cast through byte to KMTutorialType for player state and network calls, so its numeric value
    /// must match that tutorial's KMTutorialType.
    /// </summary>
    protected eTutorialInorderProgressType m_eTutorialType;

    /// <summary>
    /// Static in a generic class, so there is one value per closed type T; all instances of a
    /// subclass share it, and TutorialName returns it.
    /// </summary>
    protected static string m_strDefaultStepName;

    DelegateGuiControl m_delegateGuiControl = null;
    #endregion Protected Variables ...
    //==================================================//
    #region Public Properties ...
    //==================================================//

    public static string TutorialName
    {
        get { return m_strDefaultStepName; }
    }

    #endregion Public Properties ...
    //==================================================//
    #region Abstract Methods ...
    //==================================================//

    abstract protected IEnumerator CoroutineStartSequence();

    #endregion Abstract Methods ...
    //==================================================//

    #region Methods ...
    //==================================================//
    protected void Awake()
    {
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_INTRO_SKIP.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_TOUCH_DONE.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_COMPLETE_RESULT.ToString(), this);
        ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_COMPLETE.ToString(), this);
        ZpEventListener.AddListener("CoroutineNextSequence", this);

        m_bForceSkiped = false;
    }
    //==================================================//
    protected void Start()
    {
        // Started by name; the subclass override supplies the body, and StopAllCoroutines ends it
        // on completion.
        StartCoroutine("CoroutineStartSequence");
    }
    //==================================================//
    protected void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }
    //==================================================//
    virtual protected void DestroyTutorial()
    {
        // Unity destroys the object at end of frame, so the collider call and any subclass code
        // after the base call still run.
        Destroy(gameObject);
        ZpGlobals.GlobalGUI.ActiveCollider(false);
    }
    //==================================================//
    #region Coroutine ...
    //==================================================//

    IEnumerator CoroutineNextSequence()
    {
        Debug.Log(string.Format("[TUTORIAL_STEP] - {0}", m_delegateGuiControl.ToString()));
        m_delegateGuiControl(true);

        m_bDoneComplete = false;
        while (m_bDoneComplete == false)
            yield return null;

        m_delegateGuiControl(false);

        yield return new WaitForSeconds(m_fChangeSequenceDelay);

        m_bDoneNextSequence = true;
    }

    #endregion Coroutine ...
    //==================================================//

    protected void NextSequence(T _eStep)
    {
        m_currentStep = _eStep;

        CreateDelegateByGuiControl(m_guiControl);
        // Cleared before the step starts, so the caller's wait loop blocks until this step's cycle
        // finishes.
        m_bDoneNextSequence = false;

        if (m_delegateGuiControl != null)
        {
            // Because the coroutine is started by name, this string StopCoroutine can cancel a
            // previous step that is still running.
            StopCoroutine("CoroutineNextSequence");
            StartCoroutine("CoroutineNextSequence");
        }
    }
    protected void CreateDelegateByGuiControl(object _target)
    {
        string strMethodName = m_currentStep.ToString();

        // Binds a method named GUI_<step>_STATE that takes a bool on the target, e.g. step PICK
        // binds GUI_PICK_STATE(bool); the name must match exactly.
        m_delegateGuiControl = (DelegateGuiControl)System.Delegate.CreateDelegate(
            typeof(DelegateGuiControl)
            , _target
            , "GUI_" + strMethodName + "_STATE"
            );

        if (m_delegateGuiControl == null)
        {
            Debug.LogError(string.Format("## CreateGuiDelegate Fail : " + strMethodName));
        }
    }
    protected bool IsConatinsStep(T _step)
    {
        // A step exists when the tutorial text data has a key made of the prefix plus the step
        // name, e.g. DECOMPOSE_PICK2.
        return ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.IsContainsTutorialStep(m_strDefaultStepName + _step.ToString());
    }
    protected virtual void TutorialTouchDone()
    {
        m_bDoneComplete = true;
    }

    protected virtual void TutorialSkip()
    {
        m_bForceSkiped = true;
        m_bDoneComplete = true;
    }

    protected virtual void TutorialCompleted(eTutorialInorderProgressType _eType, bool _bCompleted)
    {
        // A mismatch or failure is only logged; the tutorial closes either way.
        if (_eType != m_eTutorialType || _bCompleted == false)
        {
            Debug.LogError(string.Format("[{0}] - Tutorial not completed", m_eTutorialType));
        }
        if (_eType == m_eTutorialType)
        {
            // Stores the inverse of _bCompleted, so a successful reply records false, the same
            // value SendPacketCompleteTutorial stores.
            ZpGlobals.PlayerM.SetTutorialState((KMTutorialType)(byte)m_eTutorialType, !_bCompleted);
        }

        StopAllCoroutines();

        // Fades each child UIPanel to alpha 0 over 0.4 s; only the first tween calls
        // DestroyTutorial, so it runs once, and with no panels the object is destroyed at once.
        UIPanel[] panels = GetComponentsInChildren<UIPanel>();
        if (panels != null && panels.Length > 0)
        {
            TweenAlpha tween;
            for (int i = 0; i < panels.Length; ++i)
            {
                tween = TweenAlpha.Begin(panels[i].gameObject, 0.4f, 0f);
                tween.method = UITweener.Method.EaseOut;
                if (i == 0)
                {
                    tween.eventReceiver = gameObject;
                    tween.callWhenFinished = "DestroyTutorial";
                }
            }
        }
        else
            DestroyTutorial();
    }

    protected void TutorialOnlyClose()
    {
        // Same fade-out as TutorialCompleted, but without storing any tutorial state.
        StopAllCoroutines();

        UIPanel[] panels = GetComponentsInChildren<UIPanel>();
        if (panels != null && panels.Length > 0)
        {
            TweenAlpha tween;
            for (int i = 0; i < panels.Length; ++i)
            {
                tween = TweenAlpha.Begin(panels[i].gameObject, 0.4f, 0f);
                tween.method = UITweener.Method.EaseOut;
                if (i == 0)
                {
                    tween.eventReceiver = gameObject;
                    tween.callWhenFinished = "DestroyTutorial";
                }
            }
        }
    }

    /// <summary>
    /// These handlers are named after the events registered in Awake; the virtual methods they call
    /// let subclasses change the reaction.
    /// </summary>
    protected void TUTORIAL_TOUCH_DONE()
    {
        Debug.Log(string.Format("[{0}] - TUTORIAL_TOUCH_DONE()", m_eTutorialType));
        TutorialTouchDone();
    }
    //==================================================//
    protected void TUTORIAL_INTRO_SKIP()
    {
        Debug.Log(string.Format("[{0}] - TUTORIAL_INTRO_SKIP()", m_eTutorialType));
        TutorialSkip();
    }
    //==================================================//
    protected virtual void TUTORIAL_COMPLETE()
    {
        Debug.Log(string.Format("[{0}] - TUTORIAL_COMPLETE()", m_eTutorialType));

        // Finished locally as success when the player can no longer play this tutorial, tutorials
        // are forced or there is no server (offline). Otherwise it closes when
        // TUTORIAL_COMPLETE_RESULT arrives.
        if (ZpGlobals.PlayerM.IsAblePlayTutorial((KMTutorialType)(byte)m_eTutorialType) == false
            ||ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE || !ZpGlobals.UsingNetwork )
        {
            TUTORIAL_COMPLETE_RESULT(m_eTutorialType, true);
        }
        else
        {
            SendPacketCompleteTutorial();

        }
    }

    //==================================================//
    protected void TUTORIAL_COMPLETE_RESULT(eTutorialInorderProgressType _eType, bool _bCompleted)
    {
        Debug.Log(string.Format("[{0}] - TUTORIAL_COMPLETE_RESULT()", m_eTutorialType));
        // Reached both from the server reply and from the local path in TUTORIAL_COMPLETE.
        TutorialCompleted(_eType, _bCompleted);
    }
    //==================================================//
    protected void SendPacketCompleteTutorial()
    {
        // Records false locally before the request, the same value a successful reply stores, and
        // sends whether skip was used.
        ZpGlobals.PlayerM.SetTutorialState((KMTutorialType)(byte)m_eTutorialType, false);
        ZpGlobals.Network.SendTCP_REQ_TutorialComplete((KMTutorialType)(byte)m_eTutorialType, m_bForceSkiped);
    }
    #endregion Methods ...
    //==================================================//
}
