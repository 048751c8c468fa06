using UnityEngine;
/**
* @brief class - ZpGUITutorial_MAKE_PARTS.
*/
public class ZpGUITutorial_MAKE_PARTS : ZpGUITutorial_CHARACTER_MESSAGETYPE_BASE<ZpTutorial_MAKE_PARTS.E_Step>
{
    void Awake()
    {
        base.Awake();
        HideCharacter(0);
    }
    protected override void StartMessageCoroutine(ZpTutorial_MAKE_PARTS.E_Step _eStep, bool _bEnableBG = false)
    {
        // Only steps strictly between 0 and END run; the step before it is passed as the previous
        // step, so a step of 0 is never started here.
        if (_eStep > 0 && _eStep < ZpTutorial_MAKE_PARTS.E_Step.END)
        {
            StartMessageCoroutine(_eStep, (int)_eStep - 1, _bEnableBG);
        }
    }
    private void StartStepStateCoroutine(string _strCoroutine, ZpTutorial_MAKE_PARTS.E_Step _eStep, bool _bEnableBG = false)
    {
        if (_eStep > 0 && _eStep < ZpTutorial_MAKE_PARTS.E_Step.END)
        {
            StartStepStateCoroutine(_strCoroutine, _eStep, (int)_eStep - 1, _bEnableBG);
        }
    }
    protected override void StartShowMessage()
    {
        // START goes through the no-highlight path with 0 as its previous step.
        StartStepStateCoroutineWithoutHighLightUI(m_strCoroutineShowMessage, ZpTutorial_MAKE_PARTS.E_Step.START, 0, true);
    }
}
