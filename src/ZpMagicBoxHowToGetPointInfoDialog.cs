/*
 * Info panel that hides itself on cancel; Show calls NGUITools.SetActive only when the requested
 * state differs from the current one.
 */
using UnityEngine;

public class ZpMagicBoxHowToGetPointInfoDialog : MonoBehaviour 
{
	public void Show( bool _show )
	{
		if( _show == ZpUtility.GetActive(gameObject) ) return;

		NGUITools.SetActive(gameObject, _show );
	}

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	#region ZpMagicBoxHowToGetPointInfoDialog Function
	private void Press_Cancel()
	{
		Show(false);
	}
	#endregion

}
