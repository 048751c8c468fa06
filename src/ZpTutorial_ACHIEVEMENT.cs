/*
 * Runs the achievement tutorial as an ordered series of steps: once the main-menu lobby exists and
 * its right menu is shown, each step from START to FINISH that IsConatinsStep accepts goes to
 * NextSequence, and the loop waits for m_bDoneNextSequence before moving on. The global GUI
 * collider stays off from Awake until the steps end, and destroying the tutorial starts the PLAY
 * tutorial unforced.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 업적 튜토리얼입니다.
/// First : 업적에 들어가면 진행합니다.<para></para>
/// </summary>

public class ZpTutorial_ACHIEVEMENT : ZpTutorial_INORDER_PROGRESS< ZpTutorial_ACHIEVEMENT.E_Step >
{

	public enum E_Step
	{
		NONE,
		
		START,
		TOTAL_NORMALACHIEVEMENT_PICK,
		TOTAL_NORMALACHIEVEMENT_PICK2,
		TOTAL_NORMALACHIEVEMENT_RESULT,
		FINISH,
		END,
		
	}


	private void Awake()
	{
		base.Awake();

		ZpGlobals.GlobalGUI.ActiveCollider( false );

		m_strDefaultStepName = "ACHIEVEMENT_";


		ZpGUITutorial_ACHIEVEMENT _gui = m_guiControl.GetComponent<ZpGUITutorial_ACHIEVEMENT>();

		if( _gui != null )
		{
			_gui.SetMessageKey( m_strDefaultStepName );
		}
	}

	protected override IEnumerator CoroutineStartSequence()
	{

		while (ZpGlobals.SceneM.MainMenuScene == null || ZpGlobals.SceneM.MainMenuScene.Lobby == null)
		{
			yield return null;
		}


		ZpLobby_MenuRight _lobby = ZpGlobals.SceneM.MainMenuScene.Lobby.m_rightMenu;


		while(_lobby.IsShowState() == false)
		{
			yield return null;
		}


		// 스탭
		E_Step	eStep = E_Step.START;

		while ( eStep < E_Step.END )
		{
			if ( IsConatinsStep( eStep ) == false )
			{
				// Steps not in the set are skipped; e.g. without TOTAL_NORMALACHIEVEMENT_PICK2 the
				// run goes START, TOTAL_NORMALACHIEVEMENT_PICK, TOTAL_NORMALACHIEVEMENT_RESULT,
				// FINISH.
				eStep = ++eStep;

				continue;
			}

			// The current step is passed and eStep then advances, so END itself is never run.
			NextSequence( eStep++ );
			
			while( m_bDoneNextSequence == false )
			{				
				yield return null;
			}

		}


		ZpGlobals.GlobalGUI.ActiveCollider( true );


		// 여러 효과..fadeout 대기.
		yield return new WaitForSeconds( 0.2f );
		
		TUTORIAL_COMPLETE();
	}

	protected override void DestroyTutorial()
	{
		base.DestroyTutorial();
		
		// 드라이빙스쿨 튜토리얼 실행
		ZpGlobals.TutorialSystem.StartTutorial_PLAY(false);

	}
}
