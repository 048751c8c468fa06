/*
 * Fills one ingredient row with its items in slot order and hides the slots left over.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpTuningShop_Making_Grid_IngredientItem : MonoBehaviour
{
    public ZpTuningShop_Making_Grid_IngredientItem_Element[] ItemElementPare;

    public void RefreshItemValue(List<KMProductItem> pareItemInfoValue)
    {
        foreach(ZpTuningShop_Making_Grid_IngredientItem_Element element in ItemElementPare)
        {
            NGUITools.SetActive(element.gameObject, false);
        }

        // A list longer than ItemElementPare would index past the array; the grid passes at most
        // two items.
        for(int iter = 0; iter < pareItemInfoValue.Count; ++iter)
        {
            NGUITools.SetActive(ItemElementPare[iter].gameObject, true);
            ItemElementPare[iter].RefreshElement(pareItemInfoValue[iter]);
        }
    }
}
