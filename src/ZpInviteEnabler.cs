/*
 * Shows or hides this object by the player manager's invite flag, read once in Awake and reapplied
 * whenever enabled.
 */
using UnityEngine;

public class ZpInviteEnabler : MonoBehaviour
{
	public bool m_ButtonShown = true;

	// Use this for initialization
	void Awake () {
		m_ButtonShown = ZpGlobals.PlayerM.isInviteEnable;
	}
	
	void Start () {
		NGUITools.SetActive( this.gameObject, m_ButtonShown);
	}
	
	void OnEnable(){
		NGUITools.SetActive( this.gameObject, m_ButtonShown);
		
	}

}
