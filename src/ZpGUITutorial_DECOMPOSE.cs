/*
 * Runs the decompose tutorial on the shared base, mapping step values 1 to 7 to position indices 0
 * to 6. Its first message skips the highlight request and turns the background on.
 */
using UnityEngine;

public class ZpGUITutorial_DECOMPOSE : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_DECOMPOSE.E_Step>
{
	void Awake()
	{
		base.Awake();
		HideCharacter(0);
	}
	
	
	protected override void StartMessageCoroutine(ZpTutorial_DECOMPOSE.E_Step _eStep, bool _bEnableBG = false)
	{
		if((int)_eStep > 0 && (int)_eStep < 8)
		{
			StartMessageCoroutine(_eStep, (int)_eStep-1, _bEnableBG);
		}
	}
	private void StartStepStateCoroutine(string _strCoroutine, ZpTutorial_DECOMPOSE.E_Step _eStep, bool _bEnableBG = false)
	{
		if((int)_eStep > 0 && (int)_eStep < 8)
		{
			StartStepStateCoroutine(_strCoroutine, _eStep, (int)_eStep-1, _bEnableBG);
		}
	}
	
	
	protected override void StartShowMessage()
	{
		StartStepStateCoroutineWithoutHighLightUI(m_strCoroutineShowMessage, ZpTutorial_DECOMPOSE.E_Step.START, 0, true);
	}
}
