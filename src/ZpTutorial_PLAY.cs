using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 플레이 튜토리얼 - 첫번째 경주 튜토리얼
/// </summary>
public class ZpTutorial_PLAY : ZpTutorial_INORDER_PROGRESS<ZpTutorial_PLAY.E_Step>
{
	public enum E_Step
	{
		NONE = 0,
		START,				// 알림							<기획서 3p 20번>
		TOTAL_PLAY_ONE,		// 경주토탈1					<기획서 3p 21번>
		TOTAL_PLAY_TWO,		// 경주토탈2					<기획서 3p 24번>
		TOTAL_PLAY_RESULT,	// PLAY결과						<기획서 3p 29번>
		END
	}

	///////////////////////////////////////////////////////////////////////
	/////////////////////////// Member Method /////////////////////////////
	///////////////////////////////////////////////////////////////////////
	void Awake()
	{
		base.Awake();

		m_strDefaultStepName			= "PLAY_";
		
		m_eTutorialType					= eTutorialInorderProgressType.INORDER_PROGRESS_PLAY;

		ZpGUITutorial_PLAY component	= m_guiControl.GetComponent<ZpGUITutorial_PLAY>();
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
		{
			// Input is blocked only after the lobby exists and its right menu reports that it is
			// shown: started away from the lobby (the garage), the player taps on until it is back.
			while (ZpGlobals.SceneM.MainMenuScene == null || ZpGlobals.SceneM.MainMenuScene.Lobby == null)
			{
				yield return null;
			}
			
			// 로비 중앙메뉴가 표시될때 까지 대기
			ZpLobby_MenuRight lobbyMenu = ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu;
			while(lobbyMenu.IsShowState() == false)
			{
				yield return null;
			}
			
			// Global colliders stay off from here until every step has finished.
			ZpGlobals.GlobalGUI.ActiveCollider(false);

			// START ~ TOTAL_PLAY_RESULT
			for ( E_Step eStep = E_Step.START; eStep < E_Step.END; eStep+=1)
			{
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
			// Finishing this tutorial also stores 1 under the career mode progress key, and one
			// frame passes before completion.
			ZpPlayerPrefs.SetInt(eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE.ToString(), 1);
			yield return null;

			TUTORIAL_COMPLETE();
		}
	}
}
