/*
 * Drives the main-menu guide: Awake registers for five tutorial events, and each handler carries
 * the same name as its event string and enables the tooltip for its step. The completion check
 * runs after Initialize and after every tooltip animation ends. Once every step from IN_GARAGE to
 * IN_WAITINGROOM is cleared, it broadcasts TUTORIAL_MAINMENU_ALL_COMPLETE. Because the check
 * repeats, that broadcast can go out more than once.
 */
using UnityEngine;

/// <summary>
/// 메인메뉴 안내 튜토리얼
/// </summary>
public class ZpTutorial_MAINMENU : ZpTutorial_CONVENIENCE
{
    #region Enums...
    public enum E_Step
    {
        IN_GARAGE,
        IN_RANKING,
        IN_SELECT_CHANNEL,
        IN_SELECT_MODE,
        IN_WAITINGROOM,
        END
    }
    #endregion

    ///////////////////////////////////////////////////////////////////////
    /////////////////////////// Member Method /////////////////////////////
    ///////////////////////////////////////////////////////////////////////

    public void Initialize()
    {
        // Set before the tooltips are initialized and before the first completion check.
        m_StepPreFix        = "MAINMENU_";

        foreach ( ZpGUITutorial_TOOLTIP toolTip in m_ToolTips )
        {
            toolTip.Initialize();
        }

        CheckTutorialComplete();
    }

    void Awake()
    {
        ZpEventListener.AddListener( E_TutorialEvent.TUTORIAL_MAINMENU_IN_GARAGE.ToString(),         this );
        ZpEventListener.AddListener( E_TutorialEvent.TUTORIAL_MAINMENU_IN_RANKING.ToString(),        this );
        ZpEventListener.AddListener( E_TutorialEvent.TUTORIAL_MAINMENU_IN_SELECT_CHANNEL.ToString(),  this );
        ZpEventListener.AddListener( E_TutorialEvent.TUTORIAL_MAINMENU_IN_SELECT_MODE.ToString(),    this );
        ZpEventListener.AddListener( E_TutorialEvent.TUTORIAL_MAINMENU_IN_WAITINGROOM.ToString(),    this );
    }

    void OnDestroy()
    {
        // Removes every registration made in Awake, so no handler is called on a destroyed object.
        ZpEventListener.RemoveListener( this );
    }

    void TUTORIAL_MAINMENU_IN_GARAGE()
    {
        ZpLog.Normal(ZpLog.E_Category.ixbeTor, "[MAINMENU] - TUTORIAL_MAINMENU_IN_GARAGE");

        // The index passed to EnableToolTip equals the step's E_Step value: 0 here, up to 4 for
        // IN_WAITINGROOM.
        EnableToolTip( E_Step.IN_GARAGE.ToString(), 0, true );
    }

    void TUTORIAL_MAINMENU_IN_RANKING()
    {
        ZpLog.Normal(ZpLog.E_Category.ixbeTor, "[MAINMENU] - TUTORIAL_MAINMENU_IN_RANKING");
        
        EnableToolTip( E_Step.IN_RANKING.ToString(), 1, true );
    }

    void TUTORIAL_MAINMENU_IN_SELECT_CHANNEL()
    {
        ZpLog.Normal(ZpLog.E_Category.ixbeTor, "[MAINMENU] - TUTORIAL_MAINMENU_IN_SELECT_CHANNEL");
        
        EnableToolTip( E_Step.IN_SELECT_CHANNEL.ToString(), 2, true );
    }

    void TUTORIAL_MAINMENU_IN_SELECT_MODE()
    {
        ZpLog.Normal(ZpLog.E_Category.ixbeTor, "[MAINMENU] - TUTORIAL_MAINMENU_IN_SELECT_MODE");
        
        EnableToolTip( E_Step.IN_SELECT_MODE.ToString(), 3, true );
    }

    void TUTORIAL_MAINMENU_IN_WAITINGROOM()
    {
        ZpLog.Normal(ZpLog.E_Category.ixbeTor, "[MAINMENU] - TUTORIAL_MAINMENU_IN_WAITINGROOM");
        
        EnableToolTip( E_Step.IN_WAITINGROOM.ToString(), 4, true );
    }

    protected override void OnCompleteToolTipAnimation()
    {
        base.OnCompleteToolTipAnimation();

        // Checks again after the base handling, so finishing the last step's tooltip is what can
        // trigger the all-complete broadcast.
        CheckTutorialComplete();
    }

    private void CheckTutorialComplete()
    {
        // END is excluded, so five steps are checked. If, for example, IN_SELECT_MODE is not
        // cleared, the method returns at that step and broadcasts nothing.
        for ( E_Step eStep = E_Step.IN_GARAGE; eStep < E_Step.END; eStep++ )
        {
            if ( false == IsClearStep( eStep.ToString() ) )
                return;
        }

        ZpEventListener.Broadcast( E_TutorialEvent.TUTORIAL_MAINMENU_ALL_COMPLETE.ToString() );
    }
}
