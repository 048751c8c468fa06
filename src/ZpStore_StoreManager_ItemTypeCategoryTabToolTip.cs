/*
 * Shows a tooltip for the vehicle or avatar store tab, either when the event of the same name is
 * received or when the method is called directly, and then hides the whole object after waitTime
 * (3 seconds). Initilize hides it at once.
 */
using UnityEngine;
using System.Collections;

public class ZpStore_StoreManager_ItemTypeCategoryTabToolTip : MonoBehaviour
{
	public GameObject VehicleToolTip;
	public GameObject AvatarToolTip;

	private float waitTime = 3.0f;

	private IEnumerator OnWaitCloseCount_Store() 
	{		
		StopCoroutine("OnWaitCloseCount_Store");
		
		yield return new WaitForSeconds( waitTime);

		NGUITools.SetActive(this.gameObject, false);
	}

	public void ShowStore_ItemTypeTab_TweetToolTip(ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB _TabType)
	{
		NGUITools.SetActive(this.gameObject, true);
		ShowSelectedTabToolTip(_TabType);	
		// Starts the countdown by string name, so it can be stopped by that name.
		StartCoroutine("OnWaitCloseCount_Store");
	}

	/// <summary>
	/// Both tooltips are hidden first so that at most one is shown. Any tab other than AVATAR or
	/// VEHICLE leaves both hidden.
	/// </summary>
	private void ShowSelectedTabToolTip(ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB _TabType)
	{
		NGUITools.SetActive(VehicleToolTip, false);
		NGUITools.SetActive(AvatarToolTip, false);
		
		if (ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.AVATAR == _TabType)
		{
			NGUITools.SetActive(AvatarToolTip, true);
		}
		else if (ZpStore_StoreManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE == _TabType)
		{
			NGUITools.SetActive(VehicleToolTip, true);
		}

	}


	void Awake()
	{
		ZpEventListener.AddListener("ShowStore_ItemTypeTab_TweetToolTip", this);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Hides the tooltip object right away without waiting.
	/// </summary>
	public void Initilize()
	{
		NGUITools.SetActive(this.gameObject, false);
	}	
}
