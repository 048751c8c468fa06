/*
 * Runs the two-step garage tutorial, START then GO_LOBBY. Awake registers for both events and
 * hides the skip object and the character. If the garage is not open yet, the START coroutine
 * switches the main menu to it. It then waits for the garage to exist, for the lobby to go
 * inactive and for the right menu to show, and only after that brings in the character and the
 * message. The GO_LOBBY handler switches back to the lobby with a shortened fade, and PressSkip
 * reuses it before broadcasting completion.
 */
using System.Collections;
using UnityEngine;

public class ZpGUITutorial_GARAGE : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_GARAGE.E_Step>
{
	/// <summary>
	/// Set only when the START coroutine has to open the garage itself; otherwise it stays null.
	/// </summary>
	private ZpGarage m_garage;

	private bool m_TitleSkipType;

	private void Awake()
	{
		base.Awake();
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_GARAGE_START.ToString(), this);
		ZpEventListener.AddListener(E_TutorialEvent.TUTORIAL_GARAGE_GO_LOBBY.ToString(), this);
		NGUITools.SetActiveSelf(base.SkipObj, false);
		HideCharacter(0);
	}

	private void PressSkip()
	{
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		// Goes back to the lobby only when the garage is open; completion is broadcast either way.
		if (ZpGlobals.SceneM.MainMenuScene.MyRoom != null)
		{
			TUTORIAL_GARAGE_GO_LOBBY();
		}
		ZpEventListener.Broadcast("TUTORIAL_COMPLETE");
	}

	protected override void StartMessageCoroutine(ZpTutorial_GARAGE.E_Step _eStep, bool _bEnableBG = false)
	{
		// Only step values 1 and 2 start a message, at index step value minus one.
		if ((int)_eStep > 0 && (int)_eStep < 3)
		{
			StartMessageCoroutine(_eStep, (int)_eStep - 1, _bEnableBG);
		}
	}

	private void StartStepStateCoroutine(string _strCoroutine, ZpTutorial_GARAGE.E_Step _eStep, bool _bEnableBG = false)
	{
		// No range guard here; the index passed on is the step value minus one for any value.
		StartStepStateCoroutine(_strCoroutine, _eStep, (int)_eStep - 1, _bEnableBG);
	}

	protected override void StartShowMessage()
	{
		// The first message is shown with the background enabled.
		StartMessageCoroutine(ZpTutorial_GARAGE.E_Step.START, true);
	}

	private void Go_Garage()
	{
		ZpGlobals.SceneM.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.MYROOM);
		if (NGUITools.GetActive(m_tutorialMessage.m_objMessageRoot))
		{
			// Sets the disappear time to 0.2 seconds around the three fade-out calls and then
			// restores it, so only the fades started between the two assignments use the shorter
			// time.
			float constStepDispearTime = m_ConstStepDispearTime;
			m_ConstStepDispearTime = 0.2f;
			DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
			DisableFadeOutAnimation(m_objCharacter);
			DisableFadeOutAnimation(m_objBG);
			m_ConstStepDispearTime = constStepDispearTime;
		}
	}

	private void GUI_START_STATE(bool _bActive)
	{
		if (_bActive)
		{
			StartStepStateCoroutine("CoroutineGarageSTARTState", ZpTutorial_GARAGE.E_Step.START);
		}
		else
		{
			StopCoroutine("CoroutineGarageSTARTState");
		}
	}

	private IEnumerator CoroutineGarageSTARTState(ZpParameter _param)
	{
		if (_param == null || _param.Length() < 2)
		{
			yield break;
		}
		// If the garage is already open, all the waits are skipped and m_garage stays unset.
		if (ZpGlobals.SceneM.MainMenuScene.MyRoom == null)
		{
			Go_Garage();
			while (ZpGlobals.SceneM.MainMenuScene.MyRoom == null)
			{
				yield return null;
			}
			ZpLobby zpLobby = ZpGlobals.SceneM.MainMenuScene.Lobby;
			// Waits for the lobby object to go inactive before checking the garage's right menu.
			while (NGUITools.GetActive(zpLobby.gameObject))
			{
				yield return null;
			}
			m_garage = ZpGlobals.SceneM.MainMenuScene.MyRoom;
			while (!m_garage.m_rightMenu.IsShowState())
			{
				yield return null;
			}
		}
		// Broadcasts a vehicle-body checkbox press, then fades the character in and waits the
		// scale-animation time.
		ZpEventListener.Broadcast("PressCheckBox_Vehicle_Body");
		EnableFadeInAnimation(m_objCharacter);
		yield return new WaitForSeconds(m_ConstScaleAniTime);
		// Entry 1 of the parameter, guaranteed by the length guard above, is read as the int
		// passed to ShowCharacter.
		int iStep = (int)_param[1];
		ShowCharacter(iStep, false);
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_GARAGE_START.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_GARAGE_START()
	{
		ZpEventListener.Broadcast("TutorialCarListCheck");
	}

	private void GUI_GO_LOBBY_STATE(bool _bActive)
	{
		if (_bActive)
		{
			StartStepStateCoroutine("CoroutineGarageGoLobbyState", ZpTutorial_GARAGE.E_Step.GO_LOBBY);
		}
		else
		{
			StopCoroutine("CoroutineGarageGoLobbyState");
		}
	}

	private IEnumerator CoroutineGarageGoLobbyState(ZpParameter _param)
	{
		if (_param == null || _param.Length() < 2)
		{
			yield break;
		}
		// Waits the step-wait time plus one frame before showing the last message.
		yield return new WaitForSeconds(m_ConstStepWaitTime);
		yield return null;
		m_touchEffect.SetTouchMessage(E_TutorialEvent.TUTORIAL_GARAGE_GO_LOBBY.ToString());
		yield return StartCoroutine(m_strCoroutineShowMessage, _param);
	}

	private void TUTORIAL_GARAGE_GO_LOBBY()
	{
		ZpGlobals.SceneM.MainMenuScene.SetMenuState(ZpMainMenuScene.MENU.LOBBY);
		if (NGUITools.GetActive(m_tutorialMessage.m_objMessageRoot))
		{
			// Same shortened fade as Go_Garage, except that the background is not faded.
			float constStepDispearTime = m_ConstStepDispearTime;
			m_ConstStepDispearTime = 0.2f;
			DisableFadeOutAnimation(m_tutorialMessage.m_objMessageRoot);
			DisableFadeOutAnimation(m_objCharacter);
			m_ConstStepDispearTime = constStepDispearTime;
		}
	}

	protected override void CopyHighLightUIlist(GameObject[] _arrayHighLightUI, float _fDelay = 0f)
	{
		// Only GO_LOBBY copies highlights, with a fixed 0.1 second delay; for a null array or the
		// START step nothing is copied.
		if (_arrayHighLightUI != null)
		{
			switch (m_eStep)
			{
			case ZpTutorial_GARAGE.E_Step.GO_LOBBY:
				base.CopyHighLightUIlist(_arrayHighLightUI, 0.1f);
				break;
			}
		}
	}
}
