/*
 * Shows one grid row of store buttons. Initialize hides every element and then shows and fills one
 * element per entry in pairData, so pairData must not be longer than ButtonElement. The help
 * button and the banner open the friendship-star info popup; the banner does so only while the
 * friendship event is active.
 */
using UnityEngine;

public class ZpInAppStore_Grid_Item : MonoBehaviour
{
    public ZpInAppStore_Grid_Item_Element[] ButtonElement;
    private const string kNamePrefabFriendShipStar = "prefabFriendShipInfo";

    public void Initialize(tagInAppStoreInfo[] pairData)
    {
        foreach(ZpInAppStore_Grid_Item_Element element in ButtonElement)
        {
            NGUITools.SetActive(element.gameObject, false);
        }

        for(int i = 0; i < pairData.Length; ++i)
        {
            NGUITools.SetActive(ButtonElement[i].gameObject, true);
            ButtonElement[i].Initialize(pairData[i]);
        }
    }
	void PressButtonHelp()
	{
		LoadFriendShipStarpopup(false);
	}

	void PressButtonBanner()
	{
		if(false == ZpGlobals.PlayerM.isEventFriendShip)
			return;

		LoadFriendShipStarpopup(true);
	}

	void LoadFriendShipStarpopup(bool is_event)
	{	
		// Loads the popup with no parent. is_event_page_ is set before Initialize, which reads it
		// to choose the image URL.
		GameObject _obj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNamePrefabFriendShipStar);
		ZpFriendShip_Star_Info _info = _obj.GetComponent<ZpFriendShip_Star_Info>();
		_info.is_event_page_ = is_event;
		_info.Initialize();
	}
}
