/*
 * Each time this object is enabled, it turns its collider on and shows the normal sprite when the
 * game master reports ON_GAME. Otherwise it turns the collider off and shows the disabled sprite.
 * Game state changes while it stays enabled do not update it.
 */
using UnityEngine;

public class ZpResetButton : MonoBehaviour {

	public Transform BackGroundBTN;

	void OnEnable()
	{
		if( !ZpGameGlobals.m_ScriptGM.IsGameState( ZpGameMaster.GameState.ON_GAME ) )
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
			BackGroundBTN.GetComponent<UISprite>().spriteName = "Btn_IN_Menu_Disable";
		}
		else
		{
			gameObject.GetComponent<BoxCollider>().enabled = true;
			BackGroundBTN.GetComponent<UISprite>().spriteName = "Btn_IN_Menu_Normal";
		}
	}
}
