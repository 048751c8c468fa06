/*
 * Fills one recipe ingredient slot with the icon, owned count and needed count, and reports
 * whether the owned count covers the need. Awake hides both views, and SetIngredientInfo turns on
 * either the filled or the empty one.
 */
using UnityEngine;

public class zpTuningShop_IngredientInfo : MonoBehaviour
{
    public GameObject obj_info;

    public GameObject obj_Empty_info;

    public UITexture tex_icon;

    public UILabel txt_name;

    public UILabel txt_total_count;

    public UILabel txt_need_count;

    private void Awake()
    {
        this.obj_info.SetActive(false);
        this.obj_Empty_info.SetActive(false);
    }
    /// <summary>
    /// For example, 3 owned against 5 needed shows a red "[3]" and returns false. An item ID of 0
    /// or less shows the empty slot and counts as enough.
    /// </summary>
    public bool SetIngredientInfo(int item_id, int item_count, int item_need_count)
    {
        bool isEnough = false;
        if (item_id > 0)
        {
            this.obj_info.SetActive(true);
            string itemResourcePath = ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT);
            string iconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(item_id, KEY_ITEMDB.s_Icon.ToString());
            itemResourcePath += iconName;
            this.tex_icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(itemResourcePath);
            this.txt_need_count.text = ZpUIHelper.GetValueToCommaNumber((long)item_need_count);
            this.txt_total_count.text = "[" + ZpUIHelper.GetValueToCommaNumber((long)item_count) + "]";
            this.txt_total_count.color = ((item_count < item_need_count) ? Color.red : Color.green);
            isEnough = (item_count >= item_need_count);
        }
        else
        {
            isEnough = true;
            this.obj_Empty_info.SetActive(true);
        }
        return isEnough;
    }
}
