/*
 * Fills one grid row by showing as many button elements as there are entries and passing each
 * element its entry.
 */
using UnityEngine;

public class ZpInAppStoreGift_Grid_Item : MonoBehaviour {

	public ZpInAppStoreGift_Grid_Item_Element[] ButtonElement;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Initialize( tagInAppStoreInfo[] pairData )
	{
		foreach( ZpInAppStoreGift_Grid_Item_Element _Item in ButtonElement ) {
			NGUITools.SetActive( _Item.gameObject, false );
		}
		
		// pairData must not be longer than ButtonElement, or the index runs past the array.
		for( int i = 0; i < pairData.Length; i++) {
			
			NGUITools.SetActive( ButtonElement[i].gameObject, true );
			ButtonElement[i].Initialize( pairData[i] );
		}
	}
}
