/*
 * Right-hand panel of element composing. From a chosen result element it looks up the compose
 * recipe and totals the player's matching material in the ingredient or evolution-kit inventory.
 * The player then picks how many composes to run with the plus and minus buttons or the numpad.
 * The selection (compose_item_info) and the count (current_compose_count) are static, so every
 * instance shares them and other classes read them through GetCurrentSelectInfo and
 * GetComposeElementCount. Each count change refreshes the labels through SetTextComposeCount,
 * broadcasts the price through SetPrice and updates the buttons through SetButtonState.
 */
using UnityEngine;

using AldaRo;

/// <summary>
/// 엘리먼트 합성 우측 프레임
/// </summary>
public class ZpGarage_Compose_Element_Ingredient : MonoBehaviour
{
    public UILabel txt_item_name;

    public UITexture tex_result_item_icon;
    public UITexture tex_compose_element_icon;
    public UITexture tex_compose_result_icon;

    public UILabel txt_compose_element_count;
    public UILabel txt_compose_result_count;
    public UILabel txt_compose_count;
    public UIButton btnMinusCount;
    public UIButton btnPlusCount;

    public UIButton btnNumberPad;

    public ZpUIButton btnCompose;

    public Transform transform_root;

    public ZpGarage_Compose_Numpad obj_Numpad;
    //----------------------------------------------------- 
    static ElementComposeItemInfo compose_item_info;
    /// <summary>
    /// Recipe for the current result element. It is null after a failed lookup, and a blank
    /// instance after ResetInfo.
    /// </summary>
    tagElementComposeinfo m_tagelementcomposeinfo;
    /// <summary>
    /// Number of compose runs, not material units: the materials needed are compose_min_quantity
    /// times this value.
    /// </summary>
    static int current_compose_count;
    /// <summary>
    /// Set only by SetPrice as count times compose_price, and read by ConfirmCompose's money check.
    /// </summary>
    int element_compose_total_price;
    /// <summary>
    /// Total quantity of the material summed over every matching inventory stack. IsMaxComposeCount
    /// divides it to get the maximum count.
    /// </summary>
    int m_itemCount;
    //----------------------------------------------------- 

	void Awake ()
    {
        // The numpad starts hidden and the shared count is zeroed whenever a panel wakes.
        obj_Numpad.gameObject.SetActive(false);
        current_compose_count = 0;
        ZpEventListener.AddListener("ElementComposeSetUI", this);
        ZpEventListener.AddListener("SetComposeCountForNumpad", this);
	}

    public static ElementComposeItemInfo GetCurrentSelectInfo()
    {
        return compose_item_info;
    }

    public tagElementComposeinfo GetCurrentComposeInfo()
    {
        return m_tagelementcomposeinfo;
    }

    /// <summary>
    /// Compose is possible once at least one run is chosen, whether or not materials were checked
    /// again since.
    /// </summary>
    public bool GetPossibleComposeElement()
    {
        if (current_compose_count > 0)
            return true;
        return false;
    }

    public static int GetComposeElementCount()
    {
        return current_compose_count;
    }

    public int GetComposeElementPrice()
    {
        return element_compose_total_price;
    }

	/// <summary>
	/// Always zeroes the count and resets the labels to zero. When deactivating, it also clears the
	/// shared selection, disables the buttons and broadcasts a price of 0 so the start button and
	/// price label reset. When activating, the caller fills in the real values afterwards.
	/// </summary>
	void ElementComposeSetUI(bool is_active)
    {
        InitCount();
    
        if (is_active == false)
        {
            compose_item_info = null;
            SetButtonState();
        }
        tex_result_item_icon.gameObject.SetActive(is_active);
        tex_compose_element_icon.gameObject.SetActive(is_active);
        tex_compose_result_icon.gameObject.SetActive(is_active);        
        ZpUIHelper.AutoUILabelResize(txt_compose_element_count, "X0", true);
        ZpUIHelper.AutoUILabelResize( txt_compose_result_count, "X0", true);
        ZpUIHelper.AutoUILabelResize(txt_item_name, " ", true);
        ZpUIHelper.AutoUILabelResize(txt_compose_count, "0", true);


        if (false == is_active)
        {
            ZpEventListener.Broadcast("SetComposePrice", 0);
        }
        
    }

    /// <summary>
    /// The info is replaced by a fresh instance rather than null, so GetNowCheckedItemID returns
    /// that instance's result_element_id instead of the null branch's 0.
    /// </summary>
    public void ResetInfo()
    {
        m_tagelementcomposeinfo = new tagElementComposeinfo();
    }

    /// <summary>
    /// A null item clears the panel. Otherwise the item's ItemID is treated as the result element
    /// ID, and IsEvolutionKits chooses which inventory list holds the material.
    /// </summary>
    public void InIt(ElementComposeItemInfo iteminfo)
    {
        if (iteminfo == null)
        {
            ElementComposeSetUI(false);
        }

        else
        {
            System.Collections.Generic.List<KMProductItem> productList = null;

            ZpInventory.ProductType ePtoductType = ZpInventory.ProductType.INGREDIENT;
            
            
            if( ZpItemUtil.IsEvolutionKits( iteminfo.itemInfo.ItemID ))
            {
                productList = ZpGlobals.s_ScriptInventoryM.GetEvolutionKitsItemList();
                ePtoductType = ZpInventory.ProductType.EVOLUTION_KITS;
            }
            else
            {
                productList = ZpGlobals.s_ScriptInventoryM.GetIngredientList();
            
            }
            
            // The lookup result is stored before the null check. On a miss the method returns
            // early, leaving the previous selection, count and buttons as they were.
            tagElementComposeinfo info = ZpGlobals.s_ScriptCSVDataPool.IfElementComposeInfo.Get_Result_Element_DB(iteminfo.itemInfo.ItemID);

            m_tagelementcomposeinfo = info;
            if (info == null)
            {
                Debug.LogError("if( info == null)");
                return;
            }

            KMProductItem materialitem = new KMProductItem();
            m_itemCount = 0;
            // Quantities of every stack with the material ID are summed, and materialitem ends as
            // the last matching stack. For example, stacks of 3 and 4 give 7.
            foreach (KMProductItem item in productList)
            {
                if (item.ItemID == info.materialElemetid)
                {
                    materialitem = item;
                    m_itemCount += materialitem.Quantity;
                }
            }
            
            // With no material, a blank item gets the material ID so that its class and icon still
            // resolve. A notice is shown, and the panel still opens with a maximum count of 0.
            if (m_itemCount <= 0)
            {
                materialitem.ItemID = info.materialElemetid;
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("ComposeElementNotCount"), string.Empty, string.Empty);
            }

            compose_item_info = new ElementComposeItemInfo(materialitem, (ItemClass)ZpItemDB.Instance.GetItemDB(materialitem.ItemID, KEY_ITEMDB.i_Class));

            compose_item_info.compose_type = KMProductItemType.ELEMENT;

            // This resets the labels and count first, and SetComposeItem then fills the icons and
            // name.
            ElementComposeSetUI(true);

            SetComposeItem(compose_item_info);

            current_compose_count = 0;

            SetTextComposeCount(ePtoductType);
            SetPrice();
        }

        SetButtonState();
    }


  

  

    /// <summary>
    /// Same flow as the item overload but keyed directly by a result element ID, with no null path.
    /// CoroutineRefreshComposeInventory calls it after a compose to recount materials.
    /// </summary>
    public void InIt(int _nItemID)
    {
        System.Collections.Generic.List<KMProductItem> productList = null;

        ZpInventory.ProductType ePtoductType = ZpInventory.ProductType.NONE;

        if (ZpItemUtil.IsEvolutionKits(_nItemID))
        {
            productList = ZpGlobals.s_ScriptInventoryM.GetEvolutionKitsItemList();
            ePtoductType = ZpInventory.ProductType.EVOLUTION_KITS;
        }
        else
        {
            productList = ZpGlobals.s_ScriptInventoryM.GetIngredientList();
            ePtoductType = ZpInventory.ProductType.INGREDIENT;
        }
        
        tagElementComposeinfo info = ZpGlobals.s_ScriptCSVDataPool.IfElementComposeInfo.Get_Result_Element_DB(_nItemID);

        m_tagelementcomposeinfo = info;
        if (info == null)
        {
            Debug.LogError("if( info == null)");
            return;
        }

        KMProductItem materialitem = new KMProductItem();
        m_itemCount= 0;
        foreach (KMProductItem item in productList)
        {
            if (item.ItemID == info.materialElemetid)
            {
                materialitem = item;
                m_itemCount += materialitem.Quantity;
            }
        }

        if (m_itemCount <=0)
        {
            materialitem.ItemID = info.materialElemetid;
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("ComposeElementNotCount"), string.Empty, string.Empty);
        }

        compose_item_info = new ElementComposeItemInfo(materialitem, (ItemClass)ZpItemDB.Instance.GetItemDB(materialitem.ItemID, KEY_ITEMDB.i_Class));

        compose_item_info.compose_type = KMProductItemType.ELEMENT;

        ElementComposeSetUI(true);

        SetComposeItem(compose_item_info);

        current_compose_count = 0;

        SetTextComposeCount(ePtoductType);
        SetPrice();
        SetButtonState();
    }

    /// <summary>
    /// Needs a non-null recipe. For example, a count of 3 with a compose_price of 200 stores and
    /// broadcasts 600 to SetComposePrice.
    /// </summary>
    void SetPrice()
    {
        element_compose_total_price = current_compose_count * m_tagelementcomposeinfo.compose_price;
        ZpEventListener.Broadcast("SetComposePrice", element_compose_total_price);
    }
   
	/// <summary>
	/// Both result textures show the result element, the element texture shows the material, and
	/// the name label shows the result's name. A null recipe stops the method before any texture is
	/// set.
	/// </summary>
	void SetComposeItem( ElementComposeItemInfo iteminfo)
    {
        Debug.LogError((int)ZpItemDB.Instance.GetItemDB(iteminfo.itemInfo.ItemID, ZpUtility.ConvertToString(KEY_ITEMDB.i_Class)));

        if (m_tagelementcomposeinfo == null)
            return;
        tex_result_item_icon.mainTexture = GetIconTexture(m_tagelementcomposeinfo.result_element_id);
        tex_compose_result_icon.mainTexture = GetIconTexture(m_tagelementcomposeinfo.result_element_id);
        tex_compose_element_icon.mainTexture = GetIconTexture(iteminfo.itemInfo.ItemID);

        ZpUIHelper.AutoUILabelResize(txt_item_name, (string)ZpItemDB.Instance.GetItemDB(m_tagelementcomposeinfo.result_element_id, ZpUtility.ConvertToString(KEY_ITEMDB.s_Name)), true);
    }

    /// <summary>
    /// Needed equals compose_min_quantity times count. Owned comes from the inventory that matches
    /// the product type, and NONE leaves it at 0. For example, a minimum of 5, a count of 2 and 12
    /// owned gives needed 10 and owned 12 in the "Count_TotalCount" text, with "X2" on the result
    /// label.
    /// </summary>
    void SetTextComposeCount(ZpInventory.ProductType _productItemType)
    {
        ZpUIHelper.AutoUILabelResize(txt_compose_count, ZpUtility.ConvertToString(current_compose_count), true);
        int nNeedElementCount = m_tagelementcomposeinfo.compose_min_quantity * current_compose_count;
        int nTotalElementCount = 0;

        
        if (_productItemType == ZpInventory.ProductType.EVOLUTION_KITS )
        {
            nTotalElementCount = ZpGlobals.s_ScriptInventoryM.GetEvolutionKitsCountByItemID(compose_item_info.itemInfo.ItemID);
        }
        else if (_productItemType == ZpInventory.ProductType.INGREDIENT )
        {
            nTotalElementCount = ZpGlobals.s_ScriptInventoryM.GetIngredientCountByItemID(compose_item_info.itemInfo.ItemID);
        }

        ZpUIHelper.AutoUILabelResize(txt_compose_element_count, string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Count_TotalCount"),
            ZpUtility.ConvertToString(nNeedElementCount), nTotalElementCount), true);

        ZpUIHelper.AutoUILabelResize(txt_compose_result_count, "X" + ZpUtility.ConvertToString(current_compose_count), true);
    }

    /// <summary>
    /// The icon path is the resource folder for the item's type followed by the icon name from the
    /// item DB.
    /// </summary>
    Texture2D GetIconTexture(int itemID)
    {
        ItemType type = ZpItemUtil.GetItemType(itemID);
        string itemIconPath = ZpItemUtil.GetItemResourcePath(type);
        string item_icon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, ZpUtility.ConvertToString(KEY_ITEMDB.s_Icon));
        itemIconPath += item_icon;
        Texture2D CurrentCarIcon = ZpGlobals.AssetM.LoadIconTexture(itemIconPath);
        return CurrentCarIcon;
    }

    /// <summary>
    /// Returns the most runs the materials allow, using integer division: 12 owned with a minimum
    /// of 5 gives 2. Without a selection it returns the current count, so the plus button cannot go
    /// higher.
    /// </summary>
    int IsMaxComposeCount()
    {
        if (null != compose_item_info)
        {
            return m_itemCount / m_tagelementcomposeinfo.compose_min_quantity;
        }
        return current_compose_count;
    }

    /// <summary>
    /// UID of the selected material stack, or 0 when nothing is selected.
    /// </summary>
    public long GetNowCheckedItemUID()
    {
        if (compose_item_info != null)
        {
            return compose_item_info.itemInfo.ItemUID;
        }
        return 0;
    }

    /// <summary>
    /// Returns the current result element ID, which SelectComposeItem compares with a tapped cell's
    /// ItemID.
    /// </summary>
    public int GetNowCheckedItemID()
    {
        if (m_tagelementcomposeinfo != null)
        {
            return m_tagelementcomposeinfo.result_element_id;
        }
        return 0;
    }

    /// <summary>
    /// Compose is enabled only with a selection and at least one run. Plus, minus and numpad depend
    /// on the selection alone.
    /// </summary>
    public void SetButtonState()
    {
        bool bEnabled = (compose_item_info == null) ? false : true;

        if (null != btnCompose)
        {
            btnCompose.useDisabledColor = (current_compose_count < 1) ? true : false;
            btnCompose.isEnabled = (bEnabled && (current_compose_count > 0));
        }

        if ( null != btnMinusCount )
        {
            btnMinusCount.useDisableColor = !bEnabled;
            btnMinusCount.isEnabled = bEnabled;
        }

        if( null != btnPlusCount )
        {
            btnPlusCount.useDisableColor = !bEnabled;
            btnPlusCount.isEnabled = bEnabled;
        }
        
        if( null != btnNumberPad )
        {
            btnNumberPad.useDisableColor = !bEnabled;
            btnNumberPad.isEnabled = bEnabled;
        }
    }

    /// <summary>
    /// The count rises only while it is below the maximum. At the maximum, a count of 0 broadcasts
    /// the "not enough" message, and otherwise the full-count dialog appears; for example, a
    /// maximum of 2 with the count already at 2.
    /// </summary>
    void PressButtonPlusCount()
    {
        if (compose_item_info != null)
        {
            if(IsMaxComposeCount() > current_compose_count)
            {
                current_compose_count++;
                ZpInventory.ProductType ePtoductType = ZpInventory.ProductType.NONE;
                
                if (ZpItemUtil.IsEvolutionKits(compose_item_info.itemInfo.ItemID))
                {
                    ePtoductType = ZpInventory.ProductType.EVOLUTION_KITS;
                }
                else
                {
                    ePtoductType = ZpInventory.ProductType.INGREDIENT;
                }

                SetTextComposeCount(ePtoductType);
                SetPrice();
            }
            else
            {
                if (null != compose_item_info)
                {
                    if (current_compose_count < 1)
                    {
                        ZpEventListener.Broadcast("ShowDisableComposeMessage", KMProductItemType.ELEMENT);
                    }
                    else
                    {
                        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Selected_FullCount"), string.Empty, string.Empty);
                    }
                }
            }
        }
        SetButtonState();
    }
      
    /// <summary>
    /// The count never goes below 0, and pressing minus at 0 only refreshes the buttons.
    /// </summary>
    void PressButtonMinusCount()
    {
        if (compose_item_info != null)
        {
            if (current_compose_count != 0 )
            {
                current_compose_count--;

                ZpInventory.ProductType ePtoductType = ZpInventory.ProductType.NONE;

                if (ZpItemUtil.IsEvolutionKits(compose_item_info.itemInfo.ItemID))
                {
                    ePtoductType = ZpInventory.ProductType.EVOLUTION_KITS;
                }
                else
                {
                    ePtoductType = ZpInventory.ProductType.INGREDIENT;
                }

                SetTextComposeCount(ePtoductType);
                SetPrice();
            }
        }
        SetButtonState();
    }

    /// <summary>
    /// The numpad gets the current count and the maximum, and the button's position converted into
    /// transform_root's local space, so it opens next to the pressed button.
    /// </summary>
    void PressButtonNumpad( GameObject _objBtn )
    {
        if (compose_item_info != null)
        {
            obj_Numpad.Init(current_compose_count, IsMaxComposeCount(), transform_root.InverseTransformPoint(_objBtn.transform.position));
        }
    }

    /// <summary>
    /// Event sent by the numpad. The numpad is closed first, then the given count is applied
    /// without being checked again against IsMaxComposeCount. A selection must exist, because its
    /// ItemID is read here.
    /// </summary>
    void SetComposeCountForNumpad(int compose_count)
    {
        obj_Numpad.PressButton_Close();

        current_compose_count = compose_count;

        ZpInventory.ProductType ePtoductType = ZpInventory.ProductType.NONE;

        if (ZpItemUtil.IsEvolutionKits(compose_item_info.itemInfo.ItemID))
        {
            ePtoductType = ZpInventory.ProductType.EVOLUTION_KITS;
        }
        else
        {
            ePtoductType = ZpInventory.ProductType.INGREDIENT;
        }


        SetTextComposeCount(ePtoductType);
        SetPrice();
        SetButtonState();
    }

    /// <summary>
    /// Only zeroes the shared count; labels, price and buttons keep their old values until the next
    /// refresh.
    /// </summary>
    public static void InitCount()
    {
        current_compose_count = 0;
    }

}
