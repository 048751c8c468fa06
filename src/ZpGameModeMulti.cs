/*
 * Shows either the normal or the league item and speed multiplayer entries, depending on the mode:
 * NONE shows the normal ones, both league modes show the league ones, and any other mode logs an
 * error and leaves all four unchanged.
 */
using UnityEngine;

public class ZpGameModeMulti : MonoBehaviour {

	public GameObject	_MultiItemNormal;
	public GameObject	_MultiItemLeague;
	public GameObject	_MultilSpeedNormal;
	public GameObject	_MultiISpeedLeague;


	public void SetMultiMode (SolleNixMode InGameType) {

		switch(InGameType)
		{
		case SolleNixMode.NONE:
			_MultiItemNormal.SetActive (true);
			_MultilSpeedNormal.SetActive (true);
		
			_MultiItemLeague.SetActive (false);
			_MultiISpeedLeague.SetActive (false);
			break;

		case SolleNixMode.LEAGUE_ITEM:
		case SolleNixMode.LEAGUE_SPEED:
			_MultiItemNormal.SetActive (false);
			_MultilSpeedNormal.SetActive (false);
			
			_MultiItemLeague.SetActive (true);
			_MultiISpeedLeague.SetActive (true);
			break;
		default:
			Debug.LogError("게임모드 선택 오류!");
			break;
		}
	}
}
