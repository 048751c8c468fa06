/*
 * Runs the paint tutorial on top of the generic character-message base, keyed by
 * ZpTutorial_PAINT.E_Step. Each GUI_*_STATE toggle starts or stops a named step coroutine. That
 * coroutine waits for the item gacha store popup or its result popup, shows the character and sets
 * the touch effect's event name before running the shared message coroutine. TUTORIAL_PAINT_START
 * either sends a completion request, or closes the popups and broadcasts TUTORIAL_COMPLETE.
 * m_gachaPopup is the popup shared by the start step, the result step, highlight copying and
 * closing.
 */
using UnityEngine;
using System.Collections;

public class ZpGUITutorial_PAINT : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_PAINT.E_Step>
{
	private const int FIRST_ACHIEVE_VIEW_INDEX = 0;
	private const int SECOND_ACHIEVE_VIEW_INDEX = 21;
	private ZpItemGachaInappStorePopup m_gachaPopup;
	private bool m_TitleSkipType;
	
	void Awake()
	{
		NGUITools.SetActiveSelf(gameObject, false);
	}

	void PressSkip()
	{
		if(ZpGlobals.GlobalGUI.ItemGachaInappStorePopup != null) TUTORIAL_PAINT_RESULT();
		ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_COMPLETE.ToString());
	}

	protected override void StartMessageCoroutine (ZpTutorial_PAINT.E_Step _eStep, bool _bEnableBG = false)
	{
		if(_eStep > 0 && _eStep < ZpTutorial_PAINT.E_Step.END)
		{
			StartMessageCoroutine(_eStep, (int)_eStep - 1, _bEnableBG);
		}
	}
	
	private void StartStepStateCoroutine(string _strCoroutine, ZpTutorial_PAINT.E_Step _eStep, bool _bEnableBG = false)
	{
		if(_eStep > 0 && _eStep < ZpTutorial_PAINT.E_Step.END)
		{
			StartStepStateCoroutine(_strCoroutine, _eStep, (int)_eStep - 1, _bEnableBG);
		}
	}
	
	protected override void StartShowMessage()
	{
		StartStepStateCoroutineWithoutHighLightUI(m_strCoroutineShowMessage, ZpTutorial_PAINT.E_Step.START, 0, true);
	}
	
	private void GUI_START_STATE(bool _bActive)
	{
		if(_bActive)
		{
			m_gachaPopup = ZpGlobals.GlobalGUI.ItemGachaInappStorePopup;
			StartStepStateCoroutine("CoroutineTotalPAINTStartState", ZpTutorial_PAINT.E_Step.START, true);
		}
		else
		{
			StopCoroutine("CoroutineTotalPAINTStartState");			
		}
	}
	
	private IEnumerator CoroutineTotalPAINTStartState(ZpParameter _param)
	{
		// Index 1 of the parameter holds the step index given to ShowCharacter, so fewer than two
		// entries ends the coroutine.
		if(_param == null || _param.Length() < 2)
			yield break;

		while (ZpGlobals.GlobalGUI.ItemGachaInappStorePopup == null)
		{
			yield return null;
		}
		m_gachaPopup = ZpGlobals.GlobalGUI.ItemGachaInappStorePopup;

		int nStep = (int)_param[1];
		ShowCharacter(nStep, true);
		
		// One frame passes after the character is shown before the global colliders are turned
		// off.
		yield return null;

		ZpGlobals.GlobalGUI.ActiveCollider(false);
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_PAINT_START.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_PAINT_START()
	{
		// Skip type holds when the scene manager forces the tutorial or the player can no longer
		// play it; in that case no request is sent and the popups are closed at once.
		m_TitleSkipType = (ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE || ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.PAINT_TUTORIAL) == false);
		if(!m_TitleSkipType) ZpGlobals.Network.SendTCP_RqCompletePaintTutorial();
		else {
			TUTORIAL_PAINT_RESULT();
			ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_COMPLETE.ToString());
		}
	}

	private void GUI_TOTAL_PAINT_RESULT_STATE(bool _bActive)
	{
		if(_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalPAINTResultState", ZpTutorial_PAINT.E_Step.TOTAL_PAINT_RESULT);			
		}
		else
		{
			StopCoroutine("CoroutineTotalPAINTResultState");			
		}
	}

	private IEnumerator CoroutineTotalPAINTResultState(ZpParameter _param)
	{
		if(_param == null || _param.Length() < 2)
			yield break;

		NGUITools.SetActiveSelf(SkipObj, false);
		DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		DisableFadeOutAnimation(m_objCharacter);
		DisableFadeOutAnimation(m_objBG);
		// Waits out the fade-outs just started, plus 0.1 seconds.
		yield return new WaitForSeconds(m_ConstStepDispearTime + 0.1f);
		
		if(m_gachaPopup != null && !m_TitleSkipType)
		{
			SetEnableBGcollider(false);
			// A missing result popup keeps both loops waiting; the first loop waits for the gacha
			// result to start, the second for it to end.
			while (m_gachaPopup.ResultPopup == null || m_gachaPopup.ResultPopup.IsGachaResultStart() == false)
			{
				yield return null;
			}
			
			while (m_gachaPopup.ResultPopup == null || m_gachaPopup.ResultPopup.IsGachaResultEnd() == false)
			{
				yield return null;
			}
			
			yield return new WaitForSeconds(m_ConstStepWaitTime);
		}

		EnableFadeInAnimation(m_objCharacter);
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_PAINT_RESULT.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}
	
	private void TUTORIAL_PAINT_RESULT()
	{
        DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);

		if(m_gachaPopup != null)
		{
			if(m_gachaPopup.ResultPopup != null)
			{
				m_gachaPopup.ResultPopup.PressButton_Close();
			}
			m_gachaPopup.PressButton_Close();
		}
	}
	
	protected override void CopyHighLightUIlist(GameObject[] _arrayHighLightUI, float _fDelay = 0f)
	{
		if(_arrayHighLightUI == null)
			return;

		// Only the START step copies highlights, through the popup coroutine given the store popup
		// and the array; other steps copy none.
		switch(m_eStep)
		{
		case ZpTutorial_PAINT.E_Step.START:
			StartCoroutine(m_strCoroutineCopyPopupHighLightUIlist, new ZpParameter(m_gachaPopup, _arrayHighLightUI));
			break;
		}
	}
}
