/*
 * Builds the making screen's grid rows from prefabs: either one row per recipe or one row per pair
 * of ingredients. The created rows are kept in lists so check marks can be set by row number. Each
 * Refresh call clears every child first, adds the rows, then asks UIGrid to reposition them.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpTuningShop_Making_Grid : MonoBehaviour
{
    const string kRecipePrefabItemName = "prefabTuningShop_RecipeItem";
    const string kIngredientPrefabItemName = "prefabTuningShop_Ingredient";

    List<ZpTuningShop_Making_Grid_RecipeItem> ListRecipeGridItem = new List<ZpTuningShop_Making_Grid_RecipeItem>();
    List<ZpTuningShop_Making_Grid_IngredientItem> ListIngredientItem = new List<ZpTuningShop_Making_Grid_IngredientItem>();

    public void ClearGridItem()
    {
        ListRecipeGridItem.Clear();
        ListIngredientItem.Clear();

        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        // Destroy only takes effect at frame end, so detaching removes the old rows at once and
        // the Reposition in the same call lays out only the new ones.
        transform.DetachChildren();
    }

    public void AddRecipeGridItem(KMProductItem recipe_item)
    {
        // Recipes missing from the recipe table get no row and use up no number.
        if(!ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.IsRecipeItemIDIncludeTable(recipe_item.ItemID))
        {
            return;
        }
        
        GameObject loadedObject = zpPrefabLoadUtil.PrefabLoad(this.gameObject, zpPrefabLoadUtil.kPathGridContents + kRecipePrefabItemName);
        ZpTuningShop_Making_Grid_RecipeItem createdItem = loadedObject.GetComponent<ZpTuningShop_Making_Grid_RecipeItem>();
        // The row number is the count before adding, so the rows kept are numbered 0, 1, 2 in
        // order even when some recipes were skipped.
        createdItem.RefreshItemValue(recipe_item, ListRecipeGridItem.Count);
        ListRecipeGridItem.Add(createdItem);
    }

    public void AddIngredientGridItem(List<KMProductItem> pareShopItemInfo)
    {
        // load판
        GameObject loadedObject = zpPrefabLoadUtil.PrefabLoad(this.gameObject, zpPrefabLoadUtil.kPathGridContents + kIngredientPrefabItemName);

        // create item 
        ZpTuningShop_Making_Grid_IngredientItem createdItem
                = loadedObject.GetComponent<ZpTuningShop_Making_Grid_IngredientItem>();
        
        // set items
        createdItem.RefreshItemValue(pareShopItemInfo);

        // store item
        ListIngredientItem.Add(createdItem);
    }
    
    public void RefreshRecipeGridItems(List<KMProductItem> recipe_list)
    {
        ClearGridItem();
        
        foreach (KMProductItem recipe_item in recipe_list)
        {  
            AddRecipeGridItem(recipe_item);
        }

        this.gameObject.GetComponent<UIGrid>().Reposition();
    } 

    public void RefreshIngredientGridItems(List<KMProductItem> Ingredient_list)
    {
        ClearGridItem();

        int iter = 0;
        // Each row takes two items: five ingredients give rows [0,1], [2,3] and [4], with the last
        // row holding one.
        while(iter < Ingredient_list.Count)
        {
            List<KMProductItem> add_list = new List<KMProductItem>();
            add_list.Add(Ingredient_list[iter++]);
            if(iter < Ingredient_list.Count)
            {
                add_list.Add(Ingredient_list[iter++]);
            }

            AddIngredientGridItem(add_list);
            add_list.Clear();
        }

        this.gameObject.GetComponent<UIGrid>().Reposition();
    }

    public void RefreshGridCheckMark(int grid_number, bool is_recipe)
    {
        // Only recipe rows carry check marks, so is_recipe false does nothing.
        if(is_recipe)
        {
            foreach(ZpTuningShop_Making_Grid_RecipeItem item in ListRecipeGridItem)
            {
                // Works like a radio group: the matching row is checked and every other row is
                // cleared.
                if(item.GridItem_Number == grid_number)
                {
                    item.GetComponent<UICheckbox>().isChecked = true;
                }
                else
                {
                    item.GetComponent<UICheckbox>().isChecked = false;
                }
            }
        }
    }
}
