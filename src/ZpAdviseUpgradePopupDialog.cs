using UnityEngine;

public class ZpAdviseUpgradePopupDialog : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Press_Cancel()
	{
		Destroy_Self();
	}
		
	void Destroy_Self()
	{
		Destroy( this.gameObject );	
	}
	
	/// <summary>
	/// Asks listeners to open item upgrade, then removes the popup. Cancel only removes it.
	/// </summary>
	void Press_Comfirm()
	{		
		ZpEventListener.Broadcast( "ShowItemUpgrade" );		
		Destroy_Self();
	}
}
