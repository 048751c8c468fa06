/*
 * Holds inspector references to the level, experience, lock and slider widgets of the result
 * panel; Awake does nothing.
 */
using UnityEngine;

public class ZpGUIRaceResultExp : MonoBehaviour
{
	public UILabel	m_LabelLevel;
	public UILabel	m_LabelLevelValue;
	public UILabel	m_LabelExpValue;
	public UISprite m_SpriteSlider;

	public GameObject m_PropertyLock;
	public UISlider m_sliderEXP;

	// Use this for initialization
	void Awake ()
	{
	}
}
