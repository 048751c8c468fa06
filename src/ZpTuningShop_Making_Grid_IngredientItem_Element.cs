/*
 * Shows one ingredient's icon, name and owned quantity.
 */
using UnityEngine;
using AldaRo;

public class ZpTuningShop_Making_Grid_IngredientItem_Element : MonoBehaviour
{
    public UITexture tex_icon;
    public UILabel txt_count;
    public UILabel txt_name;
    
    void Awake()
    {
    }

    public void RefreshElement(KMProductItem item)
    {
        // The icon path is the product resource folder followed by the item's icon name from the
        // item DB.
        string path = ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT);
        string icon_name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(item.ItemID, KEY_ITEMDB.s_Icon.ToString());
        path += icon_name;
        tex_icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);

        txt_name.text = (string)ZpItemDB.Instance.GetItemDB(item.ItemID, KEY_ITEMDB.s_Name.ToString());

        // The quantity is shown with comma grouping.
        txt_count.text = ZpUIHelper.GetValueToCommaNumber(item.Quantity);
    }
}
