/*
 * Builds the gift store grid: ClearGridItem empties it, and each AddGridItem call adds one row
 * made from the prefab and keeps its component in ListGridItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpInAppStoreGift_Grid : MonoBehaviour {

	public GameObject prefebInAppStoreGift_Grid_Item;
	List<ZpInAppStoreGift_Grid_Item> ListGridItem = new List<ZpInAppStoreGift_Grid_Item>();

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void ClearGridItem()
	{
		ListGridItem.Clear();

		// Children are copied out first because DetachChildren removes them from the transform.
		// Destroy only takes effect at the end of the frame, so detaching makes the grid childless
		// at once for rows added or repositioned in the same frame.
		int nChildCount = gameObject.transform.GetChildCount();
		Transform[] children = new Transform[nChildCount];
		for (int i = 0; i < nChildCount; ++i)
			children[i] = gameObject.transform.GetChild(i);
		gameObject.transform.DetachChildren();
		foreach (Transform item in children)
			Destroy(item.gameObject);
	}

	public void AddGridItem( tagInAppStoreInfo[] pairInAppStoreInfo )
	{
		GameObject gridItem = NGUITools.AddChild( gameObject, prefebInAppStoreGift_Grid_Item );
		ZpInAppStoreGift_Grid_Item gridItemElement = gridItem.GetComponent<ZpInAppStoreGift_Grid_Item>();
		gridItemElement.Initialize( pairInAppStoreInfo );

		ListGridItem.Add( gridItemElement );
	}

}
