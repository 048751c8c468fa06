/*
 * Runs the gacha-store tutorial. Awake registers for the four gacha tutorial events and hides the
 * character. Each step has a GUI_*_STATE toggle that starts or stops a coroutine by name, plus a
 * handler named after the step's event. The coroutines wait for the store popup to reach the right
 * state, then show the step's message through the shared show-message coroutine. The START handler
 * opens the item-gacha store popup and keeps it in m_gachaPopup. Later steps read that field, and
 * the RESULT step reads the flag set by the PICK handler, so the steps depend on running in order.
 */
using System.Collections;
using UnityEngine;

public class ZpGUITutorial_GACHASTORE : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_GACHASTORE.E_Step>
{
	/// <summary>
	/// Store popup opened by the START handler; it is null until then, and later steps check it for
	/// null before use.
	/// </summary>
	private ZpItemGachaInappStorePopup m_gachaPopup;

	private bool m_TitleSkipType;

	private void Awake()
	{
		base.Awake();
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_INFO.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_START.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_PICK.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_RESULT.ToString(), this);
		m_eTutorialType = eTutorialInorderProgressType.INORDER_PROGRESS_GACHASTORE;
		HideCharacter(0);
	}

	protected override void StartMessageCoroutine(ZpTutorial_GACHASTORE.E_Step _eStep, bool _bEnableBG = false)
	{
		// Only step values 1 to 4 start a message, at index step value minus one, so a step valued
		// 2 shows message 1; any other value does nothing.
		if ((int)_eStep > 0 && (int)_eStep < 5)
		{
			StartMessageCoroutine(_eStep, (int)_eStep - 1, _bEnableBG);
		}
	}

	private void StartStepStateCoroutine(string _strCoroutine, ZpTutorial_GACHASTORE.E_Step _eStep, bool _bEnableBG = false)
	{
		// Same 1-to-4 guard and minus-one index as the message start above.
		if ((int)_eStep > 0 && (int)_eStep < 5)
		{
			StartStepStateCoroutine(_strCoroutine, _eStep, (int)_eStep - 1, _bEnableBG);
		}
	}

	protected override void StartShowMessage()
	{
		// Shows the START step's message at index 1 with the background enabled and no UI
		// highlight.
		StartStepStateCoroutineWithoutHighLightUI(m_strCoroutineShowMessage, ZpTutorial_GACHASTORE.E_Step.START, 1, true);
	}

	private void GUI_INFO_STATE(bool _bActive)
	{
		if (_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalGachaINFOState", ZpTutorial_GACHASTORE.E_Step.INFO, true);
		}
		else
		{
			StopCoroutine("CoroutineTotalGachaINFOState");
		}
	}

	private IEnumerator CoroutineTotalGachaINFOState(ZpParameter _param)
	{
		// Stops unless the parameter holds at least two entries; every step coroutine in this
		// class opens with this guard.
		if (_param == null || _param.Length() < 2)
		{
			yield break;
		}
		yield return null;
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_INFO.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_GACHASTORE_GACHA_INFO()
	{
	}

	private void GUI_START_STATE(bool _bActive)
	{
		if (_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalGachaStartState", ZpTutorial_GACHASTORE.E_Step.START, true);
		}
		else
		{
			StopCoroutine("CoroutineTotalGachaStartState");
		}
	}

	private IEnumerator CoroutineTotalGachaStartState(ZpParameter _param)
	{
		if (_param == null || _param.Length() < 2)
		{
			yield break;
		}
		yield return null;
		m_touchEffect.SetImgTextLeftPosition();
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_START.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_GACHASTORE_GACHA_START()
	{
		// Enables the global GUI collider while the popup loads; the PICK coroutine turns it off
		// again once the popup is shown.
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		m_gachaPopup = ZpTaskBar.TaskBar().LoadItemGachaInappStorePopup(ZpItemGachaInappStorePopup.eStoreInappTabMenuType.ItemGacha, false);
		// The gacha type to feature is a constant from the CSV data pool, converted to int and
		// then cast to the enum.
		eGachaTypeInfo iIndex = (eGachaTypeInfo)(int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("TUTORIAL_ITEMGACHA_TYPE_INDEX");
		if (m_gachaPopup != null)
		{
			m_gachaPopup.SetTutorialMode(iIndex);
		}
		if (ZpGlobals.GlobalGUI.ItemGachaInappStorePopup != null)
		{
			// The popup's tween scale is set to one while the drag coroutine starts, then
			// restored; StartCoroutine runs the coroutine up to its first yield before returning,
			// so that part sees full scale.
			Vector3 one = Vector3.one;
			if (m_gachaPopup.m_TweenScale != null)
			{
				one = m_gachaPopup.m_TweenScale.transform.localScale;
				m_gachaPopup.m_TweenScale.transform.localScale = Vector3.one;
			}
			// Scrolls the item-gacha drag panel to the grid slot of the tutorial gacha type, with
			// a move time of 0.001 seconds.
			StartCoroutine(m_gachaPopup.m_tabMenuItemGacha.GetDragPanelEx(0).DragMovingForIndex(m_gachaPopup.m_tabMenuItemGacha.GetIndexInGridItemForTutorial(iIndex), 0.001f));
			if (m_gachaPopup.m_TweenScale != null)
			{
				m_gachaPopup.m_TweenScale.transform.localScale = one;
			}
		}
	}

	private void GUI_PICK_STATE(bool _bActive)
	{
		if (_bActive)
		{
			StartStepStateCoroutine("CoroutineTotalNormalGachaPickState", ZpTutorial_GACHASTORE.E_Step.PICK, true);
		}
		else
		{
			StopCoroutine("CoroutineTotalNormalGachaPickState");
		}
	}

	private IEnumerator CoroutineTotalNormalGachaPickState(ZpParameter _param)
	{
		if (_param == null || _param.Length() < 2)
		{
			yield break;
		}
		// Fades out the message, then waits the step-disappear time before checking the popup.
		DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		yield return new WaitForSeconds(m_ConstStepDispearTime);
		// If the START step produced no popup, nothing more is shown for this step.
		if (!(m_gachaPopup != null))
		{
			yield break;
		}
		// Polls every frame until the popup reports its show state, then waits one more frame
		// before showing the message.
		while (!m_gachaPopup.IsShowState())
		{
			yield return null;
		}
		yield return null;
		// Turns off the collider that the START handler enabled.
		ZpGlobals.GlobalGUI.ActiveCollider(false);
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_PICK.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_GACHASTORE_GACHA_PICK()
	{
		// When the tutorial is forced, the player is no longer eligible or there is no server
		// (offline), no completion is sent. The flag also makes the result step skip waiting for
		// the draw animation.
		m_TitleSkipType = (ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE || !ZpGlobals.PlayerM.IsAblePlayTutorial(KMTutorialType.GACHA_TUTORIAL) || !ZpGlobals.UsingNetwork);
		if (!m_TitleSkipType)
		{
			ZpGlobals.Network.SendTCP_RqCompleteGachaTutorial();
		}
	}

	private void GUI_RESULT_STATE(bool _bActive)
	{
		if (_bActive)
		{
			// This is the only step that starts without enabling the background.
			StartStepStateCoroutine("CoroutineTotalNormalGachaResultState", ZpTutorial_GACHASTORE.E_Step.RESULT);
		}
		else
		{
			StopCoroutine("CoroutineTotalNormalGachaResultState");
		}
	}

	private IEnumerator CoroutineTotalNormalGachaResultState(ZpParameter _param)
	{
		if (_param == null || _param.Length() < 2)
		{
			yield break;
		}
		// Hides the message, character and background, then waits the scale-animation time.
		DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		DisableFadeOutAnimation(m_objCharacter);
		DisableFadeOutAnimation(m_objBG);
		yield return new WaitForSeconds(m_ConstScaleAniTime);
		// In skip mode, or with no popup, the draw is not awaited and the message shows straight
		// away.
		if (m_gachaPopup != null && !m_TitleSkipType)
		{
			SetEnableBGcollider(false);
			// Waits for the result popup to exist and report that the draw started, then that it
			// ended; while the result popup is null, both loops keep waiting.
			while (m_gachaPopup.ResultPopup == null || !m_gachaPopup.ResultPopup.IsGachaResultStart())
			{
				yield return null;
			}
			while (m_gachaPopup.ResultPopup == null || !m_gachaPopup.ResultPopup.IsGachaResultEnd())
			{
				yield return null;
			}
			yield return null;
		}
		EnableFadeInAnimation(m_objCharacter);
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_GACHASTORE_GACHA_RESULT.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_GACHASTORE_GACHA_RESULT()
	{
		DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
		// Closes the result popup only when both the popup and its result popup exist.
		if (m_gachaPopup != null && m_gachaPopup.ResultPopup != null)
		{
			m_gachaPopup.ResultPopup.PressButton_Close();
		}
	}

	protected override void CopyHighLightUIlist(GameObject[] _arrayHighLightUI, float _fDelay = 0f)
	{
		// A null array is ignored. START uses a fixed 0.1 second delay in place of _fDelay, PICK
		// copies highlights through the popup coroutine with the popup and the array as
		// parameters, and other steps copy nothing.
		if (_arrayHighLightUI != null)
		{
			switch (m_eStep)
			{
			case ZpTutorial_GACHASTORE.E_Step.START:
				base.CopyHighLightUIlist(_arrayHighLightUI, 0.1f);
				break;
			case ZpTutorial_GACHASTORE.E_Step.PICK:
				StartCoroutine(m_strCoroutineCopyPopupHighLightUIlist, new ZpParameter(m_gachaPopup, _arrayHighLightUI));
				break;
			}
		}
	}
}
