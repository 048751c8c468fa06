/*
 * Manages the in-app store grid rows. AddGridItem loads a row prefab under this object and
 * initialises it with an array of store entries. ClearGridItem forgets and destroys every child.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpInAppStore_Grid : MonoBehaviour
{
    const string m_PrefabItemName = "prefabInAppStore_Grid_Item";

    private List<ZpInAppStore_Grid_Item> ListGridItem = new List<ZpInAppStore_Grid_Item>();

    public void ClearGridItem()
    {
        ListGridItem.Clear();
        int childCount = gameObject.transform.GetChildCount();
        // Children are collected before DetachChildren, because they can no longer be reached
        // through GetChild afterwards. Detaching removes them from the grid at once, while Unity's
        // Destroy only takes effect at the end of the frame.
        Transform[] temp = new Transform[childCount];
        for(int i = 0; i < childCount; ++i)
        {
            temp[i] = gameObject.transform.GetChild(i);
        }
        gameObject.transform.DetachChildren();
        
        foreach(Transform obj in temp)
        {
            Destroy(obj.gameObject);
        }
    }

    public void AddGridItem(tagInAppStoreInfo[] pairInAppStoreInfo)
    {
        GameObject obj = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathGridContents + m_PrefabItemName);

        ZpInAppStore_Grid_Item item = obj.GetComponent<ZpInAppStore_Grid_Item>();
        
        item.Initialize(pairInAppStoreInfo);

        ListGridItem.Add(item);
    }
}
