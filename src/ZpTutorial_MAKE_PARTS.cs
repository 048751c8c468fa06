using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 부품 제작관련 서비스 튜토리얼
/// </summary>
public class ZpTutorial_MAKE_PARTS : ZpTutorial_INORDER_PROGRESS<ZpTutorial_MAKE_PARTS.E_Step>
{
    public enum E_Step
    {
        NONE = 0,
        START,					// 알림							<기획서 2p 7번>
        PICK,					// 선택							<기획서 2p 9번>
        PICK2,					// 2단계 선택					<기획서 2p 9.5번 - 스킵가능>
        RESULT,					// 확인							<기획서 2p 10번>
        FINISH,					// 튜토리얼 완료 알림			<기획서 2p 11번>
        END,
    }

    ///////////////////////////////////////////////////////////////////////
    /////////////////////////// Member Method /////////////////////////////
    ///////////////////////////////////////////////////////////////////////

    void Awake()
    {
        base.Awake();

        // Global colliders stay off for the whole sequence and are switched back on only once
        // every step has finished.
        ZpGlobals.GlobalGUI.ActiveCollider(false);

        m_strDefaultStepName = "MAKE_PARTS_";

        // The GUI control may not carry this component, and then no message key prefix is set.
        ZpGUITutorial_MAKE_PARTS component = m_guiControl.GetComponent<ZpGUITutorial_MAKE_PARTS>();
        if( component != null )
        {
            component.SetMessageKey( m_strDefaultStepName );
        }
    }

    //-------------------------------------------------
    // Desc : 코루틴으로 튜토리얼을 컨트롤
    //-------------------------------------------------
    protected override IEnumerator CoroutineStartSequence()
    {                
		// 메인메뉴 씬이 초기화 된다음에 튜토리얼을 시작한다
		while( ZpGlobals.SceneM.MainMenuScene == null || ZpGlobals.SceneM.MainMenuScene.Lobby == null )
		{
			yield return null;
		}

        //-------------------------------------------------
        // 순차적으로 튜토리얼 시퀀스 진행
        for ( E_Step eStep = E_Step.START; eStep < E_Step.END; eStep+=1)
        {
            // Steps not configured for this tutorial are skipped, so a step such as PICK2 can be
            // left out.
            if ( false == IsConatinsStep( eStep ) )
                continue;

            NextSequence( eStep );

            // FinishTutorial() 가 호출되지 않는 경우
            // 외부로부터 튜토리얼을 종료시킬 수 있음
            while ( false == m_bDoneNextSequence )
            {
                // 외부에서 튜토리얼 진행중 종료를 시키고자 하는 경우 바로 종료하기 위해서
                yield return null;
            }
        }

        // [튜토리얼 완료]
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		// Colliders are re-enabled first, then 0.2 s pass before the tutorial completes.
		yield return new WaitForSeconds(0.2f);
		
        TUTORIAL_COMPLETE();
    }

    protected override void DestroyTutorial()
    {
        base.DestroyTutorial();
    }
}
