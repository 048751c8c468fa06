/*
 * Draws one recipe row: result icon, grade icon, name and four ingredient slots, whose results
 * combine into is_make_possible. A tap selects the row and broadcasts ShowMakingResultItemInfo so
 * the making screen opens the preview. A long press opens a confirm dialog to decompose the recipe
 * instead. Update times the press and cancels it on release or whenever the making screen reports
 * scrolling, and is_check_decompose stops the tap that follows from also selecting the row.
 */
using UnityEngine;
using AldaRo;

public class ZpTuningShop_Making_Grid_RecipeItem : MonoBehaviour
{
    enum ePriceType
    {
        icon_silver,
        Icon_gold,
    }

    KMProductItem Recipe_item;
    const string kNameClassIcon = "icon_itemgrade_slot_t";

    public UICheckbox CheckGridItem;
    public UITexture	tex_make_result_item;
    public UILabel	txt_name;

    public zpTuningShop_IngredientInfo[]  Ingredient_info_list;

    public tagRecipeItemInfo Recipe_Info = new tagRecipeItemInfo();
    ZpTweetBox m_TweetBox = null;
    /// <summary>
    /// True only when all four ingredient slots return true; it is sent with the tap broadcast.
    /// </summary>
    bool is_make_possible = false;

    /// <summary>
    /// Position among the grid's recipe rows; -1 until RefreshItemValue assigns it.
    /// </summary>
    public int GridItem_Number = -1;
    public UISprite spr_class_icon;

    /// <summary>
    /// press_time, is_press_btn and is_check_decompose carry the long-press state between
    /// OnPress_Recipe, Update and PressButtonItem.
    /// </summary>
    float press_time;
    bool is_press_btn;
    bool is_check_decompose;

	void Awake()
	{
        press_time = 0f;
        is_press_btn = false;
        is_check_decompose = false;
        // Rows under the same grid parent form one radio group of checkboxes.
        gameObject.GetComponent<UICheckbox>().radioButtonRoot = gameObject.transform.parent;
        ZpEventListener.AddListener("DecompseRecipeConfirm", this);
	}

    public void RefreshItemValue(KMProductItem recipe_item, int grid_number)
    {
        Recipe_item = recipe_item;
        GridItem_Number = grid_number;

        // The recipe info is looked up by item id; when it is null, RefreshElement returns without
        // filling the row.
        Recipe_Info = ZpGlobals.s_ScriptInventoryM.GetRecipeInfoForItemID(Recipe_item.ItemID);
        CheckGridItem.isChecked = false;
        NGUITools.SetActive(this.gameObject,false);

        // enabled 버퍼 넣기
        gameObject.SetActive(true);
        RefreshElement(Recipe_Info);
    }

    void SetIngredientInfo(tagRecipeItemInfo recipe_info)
    {
        // Each slot gets the ingredient id, the owned count and the required count;
        // Ingredient_info_list needs at least four entries.
        bool ingredient_1 = Ingredient_info_list[0].SetIngredientInfo(recipe_info.IngredientID_1, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(recipe_info.IngredientID_1), recipe_info.IngredientCount_1);
        bool ingredient_2 = Ingredient_info_list[1].SetIngredientInfo(recipe_info.IngredientID_2, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(recipe_info.IngredientID_2), recipe_info.IngredientCount_2);
        bool ingredient_3 = Ingredient_info_list[2].SetIngredientInfo(recipe_info.IngredientID_3, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(recipe_info.IngredientID_3), recipe_info.IngredientCount_3);
        bool ingredient_4 = Ingredient_info_list[3].SetIngredientInfo(recipe_info.IngredientID_4, ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(recipe_info.IngredientID_4), recipe_info.IngredientCount_4);

        if( ingredient_1 && ingredient_2 && ingredient_3 && ingredient_4 )
        {
            is_make_possible = true;
        }
        else
        {
            is_make_possible = false;
        }
    }

    public void RefreshElement(tagRecipeItemInfo recipe_info)
    {
        if(recipe_info == null)
            return;

        NGUITools.SetActive(this.gameObject,true);
        SetClassIcon(recipe_info.ItemClass);
        SetResultItemIcon(recipe_info.Icon);
        txt_name.text = recipe_info.Name;
        SetIngredientInfo(recipe_info);
    }

    void SetClassIcon(int item_class)
    {
        // For example, class 3 gives the sprite icon_itemgrade_slot_t3.
        string icon_name = kNameClassIcon + item_class;
        spr_class_icon.spriteName = icon_name;
    }

    void SetResultItemIcon(string icon_name)
    {
        string path = ZpItemUtil.GetItemResourcePath(ItemType.PRODUCT);
        path += icon_name;
        tex_make_result_item.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
    }

    public void PressButtonItem()
    {
        // After a long press opens the decompose dialog, the tap that follows is swallowed and the
        // row stays unchecked; the next press clears the flag.
        if(is_check_decompose)
        {
            GetComponent<UICheckbox>().isChecked = false;
            return;
        }

        // Sibling rows are unchecked by hand, and the broadcast then carries this row's check
        // state as the checkbox left it.
        RefreshCheckMark();
        ZpEventListener.Broadcast("ShowMakingResultItemInfo", Recipe_item, Recipe_Info, is_make_possible, CheckGridItem.isChecked);
    }

    void RefreshCheckMark()
    {
        // Every sibling under the parent must have a UICheckbox.
        foreach(Transform Item in transform.parent)
        {
            if(Item != transform)
            {
                Item.GetComponent<UICheckbox>().isChecked = false;
            }
        }
    }

    void OnPress_Recipe()
    {
        is_check_decompose = false;
        is_press_btn = true;
    }

    void OnOnRelease_Recipe()
    {
        if(is_press_btn)
        {
            is_press_btn = false;
            press_time = 0f;
        }
    }

    void Update()
    {
        // The hold counts only while pressed and the list is still; any scrolling frame cancels
        // the press and resets the timer to zero.
        if(is_press_btn && !ZpTuningShop_Making.is_Recipe_panel_move)
        {
            press_time += Time.deltaTime;
            // The threshold is in seconds, from the constant table's UiPopupInitTime entry; at 1.0
            // and 60 fps the dialog opens after about 60 still frames.
            if(press_time >= ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue("UiPopupInitTime"))
            {
                // Firing once clears the press, so the dialog does not reopen while the finger
                // stays down.
                is_press_btn = false;
                press_time = 0f;
                PopDecompseRecipe();
            }
        }
        else
        {
            is_press_btn = false;
            press_time = 0f;
        }
    }

    void PopDecompseRecipe()
    {
        is_check_decompose = true;
        // The static field hands this recipe's UID to the decompose confirm step.
        ZpTuningShop_PaintItemInfo.DecompseSelectRecipeUID = Recipe_item.ItemUID;
        ZpGlobals.GlobalGUI.CreateDialogYesOrNoWithSlot(
            NETEVENT.NET_DECOMPOSE_RECIPE_ITEM.ToString(),
            ZpGlobalGUI.MsgBoxTitleIcon.None,
            ZpGlobalText.Instance.GetString("DecomposeRecipePopupTitle"),
            Recipe_Info.RecipeItemID,
            ZpGlobalText.Instance.GetString("DecomposeRecipePopupDesc"));
    }
}
