/*
 * Runs the achievement tutorial's message steps on the shared character message screen: it starts
 * from START without highlighted UI, and hides character 0 when it wakes.
 */
using UnityEngine;

/// <summary>
/// Achievement tutorial screen. Step values 1 to 5 map to position slots 0 to 4.
/// </summary>
public class ZpGUITutorial_ACHIEVEMENT : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_ACHIEVEMENT.E_Step>
{
	void Awake()
	{
		base.Awake();
		HideCharacter(0);
	}

	protected override void StartMessageCoroutine(ZpTutorial_ACHIEVEMENT.E_Step _eStep, bool _bEnableBG = false)
	{
		if (_eStep > 0 && _eStep < ZpTutorial_ACHIEVEMENT.E_Step.END)
		{
			// For example, step 1 shows at slot 0; steps at 0 or below, and END or later, show
			// nothing.
			StartMessageCoroutine(_eStep, (int)_eStep - 1, _bEnableBG);
		}
	}

	protected override void StartShowMessage()
	{
		StartStepStateCoroutineWithoutHighLightUI(m_strCoroutineShowMessage, ZpTutorial_ACHIEVEMENT.E_Step.START, 0, true);
	}
}
