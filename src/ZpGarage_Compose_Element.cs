/*
 * Drives the element compose screen through named events: Awake registers this object with
 * ZpEventListener, and each registered name matches a method of this class with the same name.
 * Pressing compose checks that a count has been chosen, builds a confirmation text from item DB
 * names and counts, and the yes/no dialog's "ConfirmCompose" reply sends the compose request over
 * TCP. SuccesCompose then plays an effect, applies the inventory changes, shows a result popup
 * and, once the popup is showing, refreshes the grids and re-initialises the ingredient panel. The
 * current selection and compose count are static fields of ZpGarage_Compose_Element_Ingredient,
 * read here through its static getters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRo;


public class ZpGarage_Compose_Element : MonoBehaviour
{
    public UILabel txt_compose_price;

    public ZpGarage_Compose_Element_Ingredient element_compose;

    public ZpGarage_Compose_Element_Inventory Compose_Element_Inventory;

    public ZpUIButton m_btnStart;
    /// <summary>
    /// Eight event names are registered here, and each has a method of the same name below; those
    /// methods have no other callers in this class, so a renamed method or event name must be
    /// changed on both sides.
    /// </summary>
    void Awake()
    {
        ZpEventListener.AddListener("ChangeRecipeTab", this);
        ZpEventListener.AddListener("ChangeElementTab", this);
        ZpEventListener.AddListener("SelectComposeItem", this);
        ZpEventListener.AddListener("SetComposePrice", this);
        ZpEventListener.AddListener("RefreshElementItem", this);
        ZpEventListener.AddListener("SuccesCompose", this);
        ZpEventListener.AddListener("ShowDisableComposeMessage", this);
        ZpEventListener.AddListener("ConfirmCompose", this);
    }
    
    /// <summary>
    /// The start button turns on only when the player's gold covers the price and the price is
    /// positive. For example, a price of 0 leaves it off however much gold the player has, while
    /// the price label is updated in every case.
    /// </summary>
    void SetComposePrice(int price)
    {
        bool isEnoughGold = ( ZpGlobals.PlayerM.GameMoneyGold >= price && price > 0 ) ? true : false ;
        m_btnStart.TransForSpriteAndLabel(isEnoughGold, "button_bg_on");

        ZpUIHelper.AutoUINumberResize(txt_compose_price, price);
    }
    /// <summary>
    /// The inventory is loaded for the given product type first. Button state is then refreshed
    /// before the compose info is blanked, so it reflects whatever selection the ingredient panel
    /// still holds.
    /// </summary>
    public void InitCompose(ZpInventory.ProductType _productType)
    {
        Compose_Element_Inventory.Init(_productType);
        element_compose.SetButtonState();
        element_compose.ResetInfo();
    }

    /// <summary>
    /// Shows the ingredient panel and blanks its compose info, so the next selection starts from an
    /// empty recipe.
    /// </summary>
    void ChangeElementTab()
    {
        Debug.LogError("ChangeElementTab");
        element_compose.gameObject.SetActive(true);
        element_compose.ResetInfo();
    }

    void ChangeRecipeTab()
    {
        Debug.LogError("ChangeRecipeTab");        
        element_compose.gameObject.SetActive(false);
    }
        
    /// <summary>
    /// Only ELEMENT maps to a text key. The key is looked up and shown in a TweetBox dialog.
    /// </summary>
    void ShowDisableComposeMessage(KMProductItemType _eProductType)
    {
        string sTransKeyString = string.Empty;

        switch (_eProductType)
        {
            case KMProductItemType.ELEMENT:
                sTransKeyString = "ComposeElementNotCount";
                break;
        }

        ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString(sTransKeyString) , string.Empty, string.Empty);
    }

    /// <summary>
    /// Handles the reply of the yes/no dialog opened by PressButtonCompose, which names
    /// "ConfirmCompose" as its callback.
    /// </summary>
    void ConfirmCompose()
    {
        // The confirmation event is ignored while this screen's object is inactive.
        if ( false == gameObject.active )
            return;

        // The money check uses the total price that the ingredient panel last computed, which is
        // count times compose_price.
        if (ZpItemUtil.CheckEnoughGameMoney(element_compose.GetComposeElementPrice(), true))
        {
            
            ElementComposeItemInfo info = ZpGarage_Compose_Element_Ingredient.GetCurrentSelectInfo();
            // The compose table row is looked up by the selected material's item ID and class, not
            // by the result element.
            tagElementComposeinfo tagelementcomposeinfo = ZpGlobals.s_ScriptCSVDataPool.IfElementComposeInfo.GetComposeInfo(info.itemInfo.ItemID, info.itemClass);
            int count = ZpGarage_Compose_Element_Ingredient.GetComposeElementCount();
            AldaRo.KMProductItem[] item = new AldaRo.KMProductItem[1];

            // This overwrites ItemType on the shared selection's own item object before it is sent
            // as the single-element array.
            info.itemInfo.ItemType = (byte)tagelementcomposeinfo.type;
            item[0] = info.itemInfo;
            ZpGlobals.Network.SendTCP_ComposeElement(item, count);
        }
    }


    /// <summary>
    /// Builds the six values for the "ElementCompose_Message" format, in this order: source class,
    /// source name, material needed, result class, result name and compose count. For example, a
    /// compose_min_quantity of 5 and a count of 3 gives 15 materials. Any type other than ELEMENT
    /// returns null.
    /// </summary>
    object[] GetConfirmMessageParams(KMProductItemType _eItemType)
    {
        switch (_eItemType)
        {
            case KMProductItemType.ELEMENT:
                {
                    ElementComposeItemInfo info = ZpGarage_Compose_Element_Ingredient.GetCurrentSelectInfo();
                    tagElementComposeinfo tagelementcomposeinfo = element_compose.GetCurrentComposeInfo();
                    int count = ZpGarage_Compose_Element_Ingredient.GetComposeElementCount();

                    ELEMENTCOMPOSS_TYPE eType = (ELEMENTCOMPOSS_TYPE)ZpGlobals.s_ScriptItemDB.GetItemDB(info.itemInfo.ItemID, CS_ELEMENT.i_ElementType.ToString());
                    string prev_name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(info.itemInfo.ItemID, KEY_ITEMDB.s_Name);
                    // For BIG elements the name loses everything before its first space, and the
                    // space itself stays at the start of the result.
                    if (eType == ELEMENTCOMPOSS_TYPE.BIG)
                    {
                        int space_index = prev_name.IndexOf(" ");
                        prev_name = prev_name.Substring(space_index, prev_name.Length - space_index);
                    }

                    eType = (ELEMENTCOMPOSS_TYPE)ZpGlobals.s_ScriptItemDB.GetItemDB(tagelementcomposeinfo.result_element_id, CS_ELEMENT.i_ElementType.ToString());
                    string post_name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(tagelementcomposeinfo.result_element_id, KEY_ITEMDB.s_Name);
                    if (eType == ELEMENTCOMPOSS_TYPE.BIG)
                    {
                        int space_index = post_name.IndexOf(" ");
                        post_name = post_name.Substring(space_index, post_name.Length - space_index);
                    }

                    return new object[] { ZpUtility.ConvertToString((object)info.itemClass),
                                          prev_name,
                                          tagelementcomposeinfo.compose_min_quantity*count,
                                          ZpUtility.ConvertToString((object)  (ItemClass)ZpGlobals.s_ScriptItemDB.GetItemDB(tagelementcomposeinfo.result_element_id, KEY_ITEMDB.i_Class)),
                                          post_name,
                                          count
                                        };
                }
        }
        return null;
    }

    /// <summary>
    /// Opens the confirmation only when the ingredient panel holds a count above zero; otherwise it
    /// shows the "not enough" message.
    /// </summary>
    void PressButtonCompose()
    {
        if (element_compose.GetPossibleComposeElement())
        {
            ZpPopupDialogBase.m_bForceStartClickPos = true;
            string strConfirmMessage =  string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString("ElementCompose_Message"), GetConfirmMessageParams(KMProductItemType.ELEMENT) );  

            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfirmCompose", null, strConfirmMessage, ZpGlobals.s_ScriptCSVGlobalText.GetString("Compose_Element_Title"));
        }
        else
        {
            ShowDisableComposeMessage(KMProductItemType.ELEMENT);
            return;
        }
    }


    /// <summary>
    /// Name of the result popup prefab, loaded from the message box path once a compose succeeds.
    /// </summary>
    string prefabName = "prefabMessageComposeResult";
    /// <summary>
    /// A null packet is ignored. The effect coroutine is started by name, so a second reply stops
    /// the one already running before it restarts.
    /// </summary>
    void SuccesCompose(PacketCSRsElementCompose _packetData)
    {
        if (_packetData == null)
            return;

        StopCoroutine("CoroutineMakingEffect");
        StartCoroutine("CoroutineMakingEffect", _packetData);
    }


    /// <summary>
    /// Waits until the making effect reaches half of its fade-out, then applies the result. If the
    /// effect prefab or its component is missing, it goes on at once.
    /// </summary>
    IEnumerator CoroutineMakingEffect( PacketCSRsElementCompose _packetData )
    {
        GameObject objEffect = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathEffect + "prefabMaking_Effect");
        if (null != objEffect)
        {
            ZpTuningShop_Making_Effect effect = objEffect.GetComponentInChildren<ZpTuningShop_Making_Effect>();
            while (null != effect && effect.IsFadeOutAnimHalfTime == false)
            {
                yield return null;
            }
        }

        // The result item is added, and the consumed material stack is updated from the reply. The
        // shared compose count then drops to 0, which matches the spent materials.
        ZpGlobals.s_ScriptInventoryM.AddProductItem(_packetData.ResultItem);
        ZpGlobals.s_ScriptInventoryM.UpdateProductItem(_packetData.ComposeItem);
        ZpGarage_Compose_Element_Ingredient.InitCount();



        // Loads the result popup and hands it the result item. The refresh below waits on this
        // popup.
        GameObject go = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathMessageBox + prefabName);
        ZpGarage_Composs_Element_Result handle = go.GetComponent<ZpGarage_Composs_Element_Result>();
        handle.Initialize(_packetData.ResultItem);

        StopCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
        StartCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());


        // The inventory refresh starts by name, so any earlier refresh that is still waiting is
        // stopped first.
        StopCoroutine("CoroutineRefreshComposeInventory");
        StartCoroutine("CoroutineRefreshComposeInventory", handle);



    }

    

   

    /// <summary>
    /// Waits until the popup reports it is showing, or has been destroyed. It then refreshes the
    /// INGREDIENT and EVOLUTION_KITS grids and re-runs the ingredient panel for the same result
    /// element, so material totals and the maximum count are recounted from the updated inventory.
    /// </summary>
    IEnumerator CoroutineRefreshComposeInventory(ZpGarage_Composs_Element_Result _resultPopup)
    {
        while (_resultPopup != null && _resultPopup.IsShowState() == false)
        {
            yield return null;
        }

        ElementComposeItemInfo info = ZpGarage_Compose_Element_Ingredient.GetCurrentSelectInfo();
        tagElementComposeinfo ResultInfo = element_compose.GetCurrentComposeInfo();
       
            ZpEventListener.Broadcast("RefreshGarageInventoryGridItem", 
                new ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB[] {
                ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.INGREDIENT,
                ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.EVOLUTION_KITS
                });
        
        if (null != info)
        {
            if (info.compose_type == KMProductItemType.ELEMENT)
            {
                // InIt(int) takes the result element ID, the same key that Get_Result_Element_DB
                // uses.
                element_compose.InIt(ResultInfo.result_element_id);
            }
        }

    }


    /// <summary>
    /// The panel is re-initialised only for ELEMENT entries whose ItemID differs from the current
    /// result element ID. Tapping the entry that is already shown keeps the chosen count.
    /// </summary>
    void SelectComposeItem(ElementComposeItemInfo iteminfo, bool _bSelect)
    {
        Debug.LogError("SelectComposeItem");

        if (iteminfo.compose_type == KMProductItemType.ELEMENT && iteminfo.itemInfo.ItemID != element_compose.GetNowCheckedItemID())
        {
            element_compose.InIt(iteminfo);
        }
    }
}
