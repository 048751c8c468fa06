/*
 * Holds the rows of the paint grid as child GameObjects made from the paint-item prefab, each a
 * ZpTuningShop_PaintItem whose ItemElementPare elements show one shop item each. ClearGridItem
 * destroys all rows, AddGridItem appends a filled row, and the refresh methods walk the elements
 * of every listed row and redraw them from a shop item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using AldaRo;

public class ZpTuningShop_Grid : MonoBehaviour
{
    private const string m_PrefabItemName = "prefabTuningShop_PaintItem";
	private List<ZpTuningShop_PaintItem> ListGridItem = new List<ZpTuningShop_PaintItem>();

	public void RefreshGridItemElementRadio( int itemSN )
	{
	}
	
	public void ClearGridItem()
	{
        ListGridItem.Clear();

        // Children are collected before DetachChildren because detaching empties the child list;
        // Destroy takes effect only at the end of the frame, so detaching removes the old rows
        // from the hierarchy at once.
        int nChildCount = gameObject.transform.GetChildCount();

        Transform[] parChild = new Transform[nChildCount];

        for (int i = 0; i < nChildCount; ++i)
        {
            parChild[i] = gameObject.transform.GetChild(i);
        }

        gameObject.transform.DetachChildren();
        
        foreach (Transform child in parChild)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
	}

    public void AddGridItem( tagShopItemInfo[] pareShopItemInfo )
	{
        // Adds one row of paints, one to each element; an element left without a paint is hidden.
        GameObject go = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathGridContents + m_PrefabItemName);

        ZpTuningShop_PaintItem paintItem = go.GetComponent<ZpTuningShop_PaintItem>();

        for (int i = 0; i < paintItem.ItemElementPare.Length; ++i)
        {
            if (i < pareShopItemInfo.Length)
                paintItem.ItemElementPare[i].RefreshElement(pareShopItemInfo[i]);
            else
                NGUITools.SetActive(paintItem.ItemElementPare[i].gameObject, false);
        }

        ListGridItem.Add(paintItem);
	}
    
    /// <summary>
    /// Adds a row whose elements are left as the prefab made them.
    /// </summary>
    public void AddGridItemGachapon(tagShopItemInfo _ShopItemInfo)
    {
        GameObject go = zpPrefabLoadUtil.PrefabLoad(gameObject, zpPrefabLoadUtil.kPathGridContents + m_PrefabItemName);

        ZpTuningShop_PaintItem paintItem = go.GetComponent<ZpTuningShop_PaintItem>();

        ListGridItem.Add(paintItem);
    }

	public void RefreshGridItems()
	{
		foreach( ZpTuningShop_PaintItem tuningShop_Paint in ListGridItem ){
			foreach( ZpTuningShop_PaintItemElement tuningShop_PaintItemElement in tuningShop_Paint.ItemElementPare ){
                    // Elements with no stored item, or with item id 0, are skipped.
                    if (tuningShop_PaintItemElement.getValue == null || tuningShop_PaintItemElement.getValue.ItemID == 0)
                    {
                        continue;
                    }

					tuningShop_PaintItemElement.RefreshElement( tuningShop_PaintItemElement.getValue );
			}
		}
	}
	
	public void RefreshGridItemElement( ZpInventory.VEHICLE_PARTS _Parts, tagShopItemInfo _Item  )
	{
		foreach( ZpTuningShop_PaintItem tuningShop_Paint in ListGridItem ){
				foreach( ZpTuningShop_PaintItemElement tuningShop_PaintItemElement in tuningShop_Paint.ItemElementPare ){
                    // Refreshes the first element holding the same item id and ticks its checkbox,
                    // then stops; when nothing matches, nothing changes.
                    if (tuningShop_PaintItemElement.getValue != null && tuningShop_PaintItemElement.getValue.ItemID == _Item.ItemID)
                    {
                        tuningShop_PaintItemElement.RefreshElement(_Item);
                        tuningShop_PaintItemElement.CheckBoxItem.isChecked = true;
                        return;
                    }
				}
		}
	}
	
	void Update()
	{
		transform.localPosition = transform.localPosition;
	}
}
