/*
 * Shows a level-up popup with the new magic point and the point bonus before and after. It listens
 * for two events. The first fills the three labels and starts a five-second timer that destroys
 * the object; the second destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIRaceResultLevelup : MonoBehaviour 
{
	//==========================================================================
	// 필드 이미지
	//==========================================================================
	public UILabel m_LabelMagicPoint;      //UI_Label
	public UILabel m_LabelPointBonusPREV;   //UI_Label
	public UILabel m_LabelPointBonusNEXT;  //UI_Label

	//==========================================================================
	// 메소드 (event function)
	//==========================================================================
	void Awake() 
	{
		ZpEventListener.AddListener("EVNET_GUI_RACERESULT_LEVELUP", this);
		ZpEventListener.AddListener("EVNET_GUI_RACERESULT_LEVELUP_END", this);
	}

	void OnDestroy()
	{
		// Removes this object's registrations, which runs on either destroy path.
		ZpEventListener.RemoveListener(this);
	}

	void EVNET_GUI_RACERESULT_LEVELUP(int InMagicPoint, int InPointBonusPREV, int InPointBonusNEXT)
	{
		m_LabelMagicPoint.text = InMagicPoint.ToString();
		m_LabelPointBonusPREV.text = InPointBonusPREV.ToString();
		m_LabelPointBonusNEXT.text = InPointBonusNEXT.ToString();

		// Started by name, so the popup closes after 5 s unless the END event destroys it first.
		StartCoroutine("CoroutineDisplay");
	}

	void EVNET_GUI_RACERESULT_LEVELUP_END()
	{
		Destroy(gameObject);
	}

	//==========================================================================
	// 메소드 (inline)
	//==========================================================================
	IEnumerator CoroutineDisplay()
	{
		yield return new WaitForSeconds(5f);

		Destroy(gameObject);
	}
}
