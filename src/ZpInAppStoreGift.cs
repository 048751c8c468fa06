/*
 * Shows or hides the gift store panel for one friend, passes that friend to the gift store manager
 * when shown, and destroys the panel on close.
 */
using UnityEngine;

public class ZpInAppStoreGift : MonoBehaviour {

	public ZpInAppStoreGift_StoreManager GiftStoreManager;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Show( bool isShow, AldaRo.KMAppFriendInfo friendInfo = null ){

		// A null friend always hides the panel, so Initialize never gets null from here.
		if (friendInfo == null)
			isShow = false;

		NGUITools.SetActive( this.gameObject, isShow );

		if( isShow) { 
			Initialize( friendInfo ); 
		} else { 
		}	
	}	

	private void Initialize( AldaRo.KMAppFriendInfo friendInfo )
	{
		GiftStoreManager.Initialize ( friendInfo );
	}

	public void PressButton_Close()
	{
		ZpLog.Error(ZpLog.E_Category.None, "ZpInAppStore - close");
		Destroy(this.gameObject);
	}
}
