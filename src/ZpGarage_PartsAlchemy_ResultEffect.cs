/*
 * Forwards HideSkipButton and ShowResultEffect calls to the assigned result popup.
 */
using UnityEngine;

public class ZpGarage_PartsAlchemy_ResultEffect : MonoBehaviour
{
	public ZpGarage_PartsAlchemy_ResultPopup m_resultPopup;

	void HideSkipButton()
	{
		m_resultPopup.HideSkipButton();
	}

	void ShowResultEffect()
	{
		m_resultPopup.ShowResultEffect();
	}
}
