/*
 * Forwards two parameterless calls, hiding the skip button and starting the result effect, to the
 * result popup.
 */
using UnityEngine;

public class PartsEvolution_ResultEffect : MonoBehaviour
{
    public PartsEvolution_ResultPopup m_resultPopup;

    void HideSkipButton()
    {
        m_resultPopup.HideSkipButton();
    }

    void ShowResultEffect()
    {
        m_resultPopup.ShowResultEffect();
    }
}
