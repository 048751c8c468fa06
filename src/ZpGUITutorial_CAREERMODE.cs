/*
 * Runs the career-mode tutorial as a chain of steps. Each GUI_*_STATE(bool) method starts or stops
 * a named step coroutine, and Awake registers a handler for each step's event name. Each coroutine
 * opens a career-mode window or popup and polls every frame until it is shown. It then stores the
 * step's event name on the touch effect and shows the step's message through the shared message
 * coroutine. A tap on a highlighted copy broadcasts that stored name, and the matching
 * TUTORIAL_CAREERMODE_* handler closes the window and fades the message out. Step values 1 to 4
 * map to position indices 0 to 3.
 */
using UnityEngine;
using System.Collections;

public class ZpGUITutorial_CAREERMODE : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_CAREERMODE.E_Step>
{
	void Awake()
	{
		// base.Awake must run first because it creates m_highLightUIlist, which every step start
		// clears and refills.
		base.Awake();
		
		// The handler methods below carry the same names as these registered events.
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_CAREERMODE_START.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_CAREERMODE_FORCED_OPEN_STAGE.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_CAREERMODE_FAVOR.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_CAREERMODE_STAGE.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_CAREERMODE_FINISH.ToString(), this);

		// Sent with every highlight request, and also used as the PlayerPrefs key that the FAVOR
		// handler writes.
		m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE;
		// Parks the character just off the left of position 0, ready to slide in.
		HideCharacter(0);
	}


	protected override void StartMessageCoroutine(ZpTutorial_CAREERMODE.E_Step _eStep, bool _bEnableBG = false)
	{
		// The step value minus one selects the position index, so a step of value 3 uses index 2
		// in the character and message arrays. Values 0 and 5 or more start nothing.
		if((int)_eStep > 0 && (int)_eStep < 5)
		{
			StartMessageCoroutine(_eStep, (int)_eStep-1, _bEnableBG);
		}
	}
	/// <summary>
	/// Has the same range guard as above, but starts a named step coroutine. Calls with a string
	/// and a step resolve here, not to the base overload that takes an index.
	/// </summary>
	private void StartStepStateCoroutine(string _strCoroutine, ZpTutorial_CAREERMODE.E_Step _eStep, bool _bEnableBG = false)
	{
		if((int)_eStep > 0 && (int)_eStep < 5)
		{
			StartStepStateCoroutine(_strCoroutine, _eStep, (int)_eStep-1, _bEnableBG);
		}
	}


	protected override void StartShowMessage()
	{
		// Fires when the character's slide-in tween ends, so the START text appears only after the
		// character arrives.
		StartMessageCoroutine(ZpTutorial_CAREERMODE.E_Step.START);
	}
	/// <summary>
	/// false stops the coroutine by name, which works because StartStepStateCoroutine starts it
	/// with the string form.
	/// </summary>
	void GUI_START_STATE(bool _bActive)
	{
		if (_bActive == true)
		{
			StartStepStateCoroutine("CoroutineCareerStartState", ZpTutorial_CAREERMODE.E_Step.START);
		}
		else
		{
			StopCoroutine("CoroutineCareerStartState");
		}
	}
	IEnumerator CoroutineCareerStartState(ZpParameter _param)
	{
		// The parameter holds [text, position index, BG flag], built by the base class.
		if(_param == null || _param.Length() < 2)
		{
			yield break;
		}

		
		ZpGlobals.SceneM.CareerMode.ShowStageWindow( ZpCareerManager.GetEpisodStageWithIndex(1,1) );
		
		ZpCareerMode_MenuUI careerUI = ZpGlobals.SceneM.CareerMode.m_CareerUI;
		// Polls every frame until the stage window exists and reports it can be active.
		while( careerUI.StageWindow == null || careerUI.StageWindow.IsPossibleActive()==false  )
		{
			yield return null;
		}
		
		// Cleared as soon as the window is ready; FINISH clears it again at its end.
		ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation = false;
		// CallTutorialFunction broadcasts this stored name when a highlighted copy is tapped,
		// which routes the tap to TUTORIAL_CAREERMODE_START.
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_CAREERMODE_START.ToString());
		int nStep = (int)_param[1];
		// Unlike the other steps, this one slides the character in with the finish callback.
		// StartShowMessage then runs the START message, which also refreshes the highlight copies.
		ShowCharacter(nStep);
	}
	void TUTORIAL_CAREERMODE_START()
	{
		// Runs on the tap: closes the stage window and fades the message out if it is showing.
		ZpGlobals.SceneM.CareerMode.PressButton_CloseStageWindow();
		
		if( NGUITools.GetActive(m_tutorialMessage.m_objMessageRoot) == true )
		{
			DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		}
	}

	void GUI_FORCED_OPEN_STAGE_STATE(bool _bActive)
	{
		if (_bActive == true)
		{
			StartStepStateCoroutine("CoroutineCareerForcedOpenStageState", ZpTutorial_CAREERMODE.E_Step.FORCED_OPEN_STAGE);
		}
		else
		{
			StopCoroutine("CoroutineCareerForcedOpenStageState");
		}
	}
	IEnumerator CoroutineCareerForcedOpenStageState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
		{
			yield break;
		}

		ZpGlobals.SceneM.CareerMode.ShowForcedOpenStagePopup(ZpCareerManager.GetEpisodStageWithIndex(1,2),false);

		ZpCareerMode_MenuUI careerUI = ZpGlobals.SceneM.CareerMode.m_CareerUI;
		// Waits every frame until the popup exists and reports it is showing.
		while( careerUI.ForcedOpenStagePopup == null || careerUI.ForcedOpenStagePopup.IsShowState()==false )
		{
			yield return null;
		}
		
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_CAREERMODE_FORCED_OPEN_STAGE.ToString());
		// Waits while the shared coroutine types the message and enables touch.
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}
	void TUTORIAL_CAREERMODE_FORCED_OPEN_STAGE()
	{
		ZpGlobals.SceneM.CareerMode.CloseForcedOpenStagePopup();

		if( NGUITools.GetActive(m_tutorialMessage.m_objMessageRoot) == true )
		{
			DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		}
	}

	
	void GUI_FAVOR_STATE(bool _bActive)
	{
		if (_bActive == true)
		{
			StartStepStateCoroutine("CoroutineCareerFavorState", ZpTutorial_CAREERMODE.E_Step.FAVOR);
		}
		else
		{
			StopCoroutine("CoroutineCareerFavorState");
		}
	}
	IEnumerator CoroutineCareerFavorState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
		{
			yield break;
		}

		ZpGlobals.SceneM.CareerMode.SetSelectedStage(ZpCareerManager.GetEpisodStageWithIndex(1,1));

		// The dialog gets the current time plus one day in ticks, that is now + 864,000,000,000
		// ticks (10,000,000 per second).
		System.DateTime nextDate = new System.DateTime(ZpRealTime.NowRealTime().Ticks);
		nextDate = nextDate.AddDays(1);
		// The first value is null and the second is the ticks; the loop below then waits for the
		// favor window to show.
		ZpEventListener.Broadcast(
			NETEVENT.NET_CAREER_SHOW_FAVOR_DIALOG.ToString(),
			new ZpParameter(null, nextDate.Ticks)
			);

		ZpCareerMode_MenuUI careerUI = ZpGlobals.SceneM.CareerMode.m_CareerUI;
		while( careerUI.FavorWindow == null || careerUI.FavorWindow.IsShowState()==false )
		{
			yield return null;
		}
		
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_CAREERMODE_FAVOR.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}
	
	void TUTORIAL_CAREERMODE_FAVOR()
	{
		// Closes the favor window only if it exists.
		if(ZpGlobals.SceneM.CareerMode.m_CareerUI.FavorWindow != null)
		{
			ZpGlobals.SceneM.CareerMode.m_CareerUI.FavorWindow.PressButton_Close();
		}

		DisableFadeOutAnimation(m_objCharacter);
		DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		// Stores 2 under the tutorial type's name, i.e. the key "INORDER_PROGRESS_CAREERMODE".
		ZpPlayerPrefs.SetInt(m_eTutorialType.ToString(), 2);

	}



	void GUI_FINISH_STATE(bool _bActive)
	{
		if (_bActive == true)
		{
			StartStepStateCoroutine("CoroutineCareerFINISHState", ZpTutorial_CAREERMODE.E_Step.FINISH);
		}
		else
		{
			StopCoroutine("CoroutineCareerFINISHState");
		}
	}
	IEnumerator CoroutineCareerFINISHState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
		{
			yield break;
		}


		// Waits one frame before starting the boss guide, then another before polling
		// IsTutorialCheck until it turns false.
		yield return null;
		StartCoroutine(ZpGlobals.SceneM.CareerMode.CoroutineGuideBoss());

		yield return null;
		while(ZpGlobals.SceneM.CareerMode.IsTutorialCheck == true)
		{
			yield return null;
		}

		// After the step wait, the stage window opens and gets 1.5 seconds before highlights are
		// requested for FINISH.
		yield return new WaitForSeconds(m_ConstStepWaitTime);

		ZpGlobals.SceneM.CareerMode.ShowStageWindow( ZpCareerManager.GetEpisodStageWithIndex(1,0) );

		yield return new WaitForSeconds(1.5f);
		// Requests highlights again now that the window is open. Copies from the reply are added
		// to m_highLightUIlist next to any made at step start.
		ZpEventListener.Broadcast("REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST", eTutorialInorderProgressType.INORDER_PROGRESS_CAREERMODE, ZpTutorial_CAREERMODE.E_Step.FINISH);

		yield return null;

		// The FAVOR handler faded both out, so they are faded back in before the message runs.
		EnableFadeInAnimation(m_objCharacter);
		EnableFadeInAnimation(m_tutorialMessage.m_objMessageRoot);

		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_CAREERMODE_FINISH.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);

		// Cleared only after the message coroutine completes.
		ZpGlobals.SceneM.CareerMode.m_bPlayStageAnimation = false;
	}
	void TUTORIAL_CAREERMODE_FINISH()
	{
		DisableFadeOutAnimation(m_objCharacter);
		DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		ZpEventListener.Broadcast("PressButton_Start");
	}
}
