/*
 * Runs the play tutorial on the generic character-message base, keyed by ZpTutorial_PLAY.E_Step.
 * Awake subscribes to three tutorial events, sets the progress type, and shows the skip button
 * only when the CSV skip flag for the START step is set. Each GUI_*_STATE toggle starts or stops a
 * step coroutine that waits, sets the touch effect's event name and runs the shared message
 * coroutine. The matching TUTORIAL_PLAY_* handlers hide the skip button, broadcast the game select
 * show and press career mode. The result step also slides the touch effect and the character aside
 * and reveals the career mode button.
 */
using UnityEngine;
using System.Collections;

public class ZpGUITutorial_PLAY : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_PLAY.E_Step>
{
    private const int FIRST_ACHIEVE_VIEW_INDEX = 0;
    private const int SECOND_ACHIEVE_VIEW_INDEX = 21;
	private bool m_TitleSkipType;

	void Awake()
	{
		base.Awake();
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_PLAY_START.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_PLAY_TWO.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_PLAY_RESULT.ToString(), this);
		m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_PLAY;

		// The lookup key is the tutorial name followed by the START step name.
		if(ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetSkip(ZpTutorial_PLAY.TutorialName + ZpTutorial_PLAY.E_Step.START.ToString()) == false)
			NGUITools.SetActiveSelf(SkipObj, false);
		else
			NGUITools.SetActiveSelf(SkipObj, true);
		
		HideCharacter(0);
	}

	private void PressSkip()
	{
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		// Stopping first means repeated presses restart the sequence rather than run it twice.
		StopCoroutine("Skip");
		StartCoroutine("Skip");
	}

    private IEnumerator Skip()
	{
		// Follows the normal step order: show game select, wait for it to exist, press career
		// mode, then broadcast completion, with a step wait between each.
		ZpEventListener.Broadcast("TutorialGameSelectShow");
		while (ZpGlobals.SceneM.MainMenuScene.GameModeSelect == null)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		ZpEventListener.Broadcast("PressButton_CareerMode");
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_COMPLETE.ToString());
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
	}
	
	protected override void StartMessageCoroutine (ZpTutorial_PLAY.E_Step _eStep, bool _bEnableBG = false)
	{
		if(_eStep > 0 && _eStep < ZpTutorial_PLAY.E_Step.END)
		{
			StartMessageCoroutine(_eStep, (int)_eStep - 1, _bEnableBG);
		}
	}

	private void StartStepStateCoroutine(string _strCoroutine, ZpTutorial_PLAY.E_Step _eStep, bool _bEnableBG = false)
	{
		if(_eStep > 0 && _eStep < ZpTutorial_PLAY.E_Step.END)
		{
			StartStepStateCoroutine(_strCoroutine, _eStep, (int)_eStep - 1, _bEnableBG);
		}
	}
	
	protected override void StartShowMessage()
	{
		StartStepStateCoroutineWithoutHighLightUI(m_strCoroutineShowMessage, ZpTutorial_PLAY.E_Step.START, 0, true);
	}

	private void GUI_START_STATE(bool _bActive)
	{
		if(_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalPlayStartState", ZpTutorial_PLAY.E_Step.START, true);	
		}
		else
		{
			StopCoroutine("CoroutineTotalPlayStartState");			
		}
	}
	
	private IEnumerator CoroutineTotalPlayStartState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
			yield break;

		// Index 1 of the parameter is the step index given to ShowCharacter.
		int nStep = (int)_param[1];
		ShowCharacter(nStep, true);		
		yield return new WaitForSeconds(m_ConstStepWaitTime);

		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_PLAY_START.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_PLAY_START()
	{
		NGUITools.SetActiveSelf(SkipObj, false);
	}
	
	private void GUI_TOTAL_PLAY_ONE_STATE(bool _bActive)
	{
		if(_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalPlayONEState", ZpTutorial_PLAY.E_Step.TOTAL_PLAY_ONE, true);	
		}
		else
		{
			StopCoroutine("CoroutineTotalPlayONEState");			
		}
	}
	
	private IEnumerator CoroutineTotalPlayONEState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
			yield break;

		yield return new WaitForSeconds(m_ConstStepWaitTime);

		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_PLAY_ONE.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
		// Runs only after the message coroutine finishes.
		m_touchEffect.SetImgTextLeftPosition();
	}
	
	private void GUI_TOTAL_PLAY_TWO_STATE(bool _bActive)
	{
		if(_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalPlayTWOState", ZpTutorial_PLAY.E_Step.TOTAL_PLAY_TWO, true);		
		}
		else
		{
			StopCoroutine("CoroutineTotalPlayTWOState");			
		}
	}

	private IEnumerator CoroutineTotalPlayTWOState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
			yield break;

		yield return new WaitForSeconds(m_ConstStepWaitTime);
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_PLAY_TWO.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}
	
	private void TUTORIAL_PLAY_TWO()
	{
		ZpEventListener.Broadcast("TutorialGameSelectShow");
	}

	private void GUI_TOTAL_PLAY_RESULT_STATE(bool _bActive)
	{
		if(_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalPlayResultState", ZpTutorial_PLAY.E_Step.TOTAL_PLAY_RESULT, true);			
		}
		else
		{
			StopCoroutine("CoroutineTotalPlayResultState");			
		}
	}

	private IEnumerator CoroutineTotalPlayResultState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
			yield break;

		while (ZpGlobals.SceneM.MainMenuScene.GameModeSelect == null)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_PLAY_RESULT.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);

        // The touch effect is moved 700 units left (an x of 100 becomes -600), and the fade
        // coroutine puts it back at the saved origin when it ends.
        Vector2 origin = m_touchEffect.transform.localPosition;
        Vector2 vec = origin;
        vec.x -= 700f;
        m_touchEffect.transform.localPosition = vec;
		// Started without waiting, so this coroutine finishes while the fade goes on.
		StartCoroutine(CoroutineTotalPlayResultState_Fade(origin));
	}
	private IEnumerator CoroutineTotalPlayResultState_Fade(Vector2 origin)
	{
		// Waits until a highlight has been copied; the first entry is the one that is hidden and
		// later faded back in.
		while (m_highLightUIlist.Count == 0)
		{
			yield return null;
		}
		
		GameObject obj = m_highLightUIlist [0];
		NGUITools.SetActiveSelf(obj, false);
		DisableFadeOutAnimation(m_tutorialMessage.gameObject);
		{
			Vector2 vec = m_objCharacter.transform.localPosition;
			vec.x -= 700f;
			// The character springs 700 units left, matching the touch effect shift.
			SpringPosition.Begin(m_objCharacter, vec, 14);
		}
        yield return new WaitForSeconds(0.5f);
		EnableFadeInAnimation(obj);
		// Children are found by name: the time attack mode is hidden, and the career mode is shown
		// with its z reduced by 5.
		NGUITools.SetActive(obj.transform.FindChild("Mode - timeattack").gameObject, false);
        obj = obj.transform.FindChild("Mode - career").gameObject;
		NGUITools.SetActive(obj, true);
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 5f);        
		yield return new WaitForSeconds(0.375f); // Pop-Up Deley.
        // After the 0.375 second delay, the career button's collider is enabled so it can be
        // pressed.
        obj = obj.transform.FindChild("Button (career)").gameObject;
        obj.GetComponentInChildren<BoxCollider>().enabled = true;

        m_touchEffect.transform.localPosition = origin;
	}
	
	private void TUTORIAL_PLAY_RESULT()
	{
		ZpEventListener.Broadcast("PressButton_CareerMode");
		// Turns the global GUI colliders back on after career mode is pressed.
		ZpGlobals.GlobalGUI.ActiveCollider(true);
	}
    
    protected override void CopyHighLightUIlist(GameObject[] _arrayHighLightUI, float _fDelay = 0f)
    {
		if(_arrayHighLightUI != null)
		{
			// The first three steps copy highlights after 0.1 seconds and the result step after
			// 1.6; any other step copies none.
			switch(m_eStep)
			{
			case ZpTutorial_PLAY.E_Step.START:
				base.CopyHighLightUIlist(_arrayHighLightUI, 0.1f);
				break;
			case ZpTutorial_PLAY.E_Step.TOTAL_PLAY_ONE:
				base.CopyHighLightUIlist(_arrayHighLightUI, 0.1f);
				break;
			case ZpTutorial_PLAY.E_Step.TOTAL_PLAY_TWO:
				base.CopyHighLightUIlist(_arrayHighLightUI, 0.1f);
				break;
			case ZpTutorial_PLAY.E_Step.TOTAL_PLAY_RESULT:
				base.CopyHighLightUIlist(_arrayHighLightUI, 1.6f);
				break;
			}
		}
    }
}
