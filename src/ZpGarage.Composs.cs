/*
 * Fills the compose grid with candidate result items read from CSV compose data. For ingredients,
 * the grid is built at once from the MULTI compose list. For evolution kits, Init only labels the
 * three part tabs, and the grid is built when a tab checkbox reports it is checked. A sort button
 * toggles ascending or descending item class and rotates an arrow sprite to match. Every grid
 * rebuild resets the sort state and arrow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ZpGarage_Compose_Element_Inventory : MonoBehaviour
{
    private const string kNameGridItem = "PrefabSynthesis_GridItem";

    public ZpGarage_Compose_Element_GridList item_grid_stuff;
    public UILabel[] mArrLabel_CheckTabTitle;
    public ZpUICheckbox[] mCheckBox_Tab;
    public UILabel mLabel_SortClass;
    public UISprite mSpr_SortClass;
    Vector3 mVec_UpOrder;
    Vector3 mVec_DownOrder;

    List<AldaRo.KMProductItem> element_list;

    int current_compose_price = 0;

    bool mb_Order = true;

    void Awake()
    {
        element_list = new List<AldaRo.KMProductItem>();
        if ( null != mLabel_SortClass )
        {
            mLabel_SortClass.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("CarParts_Sort_Class");
        }
        // Arrow rotations about z: 90 degrees marks the up order and 270 the down order.
        mVec_UpOrder = new Vector3( 0f, 0f, 90f );
        mVec_DownOrder = new Vector3( 0f, 0f, 270f );
    }

    public void Init(ZpInventory.ProductType _productType)
    {
        // Set Results
        RefreshGridItemForElement(_productType);

        // Active Tab Panel
        item_grid_stuff.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    private void GetComposeInventory()
    {
        element_list = ZpGlobals.s_ScriptInventoryM.GetIngredientList();
    }

    public int GetComposePrice()
    {
        return current_compose_price;
    }

    /// <summary>
    /// For EVOLUTION_KITS, the tab labels come from string IDs ending in 1 to 3, in the order body,
    /// spoiler, wheel, so mArrLabel_CheckTabTitle needs at least three entries. No grid is built
    /// here for this type.
    /// </summary>
    private void RefreshGridItemForElement(ZpInventory.ProductType _productType )
    {
        List<ElementComposeItemInfo> _elementList = new List<ElementComposeItemInfo>();
        List<tagElementComposeinfo> generation_option_list = null;
        switch (_productType)
        {
            case ZpInventory.ProductType.INGREDIENT:
                generation_option_list = ZpGlobals.s_ScriptCSVDataPool.IfElementComposeInfo.GetComposeInfo(ELEMENTCOMPOSS_TYPE.MULTI);
                RefreshGrid(generation_option_list);
                break;
            case ZpInventory.ProductType.EVOLUTION_KITS:
			{
                if ( mArrLabel_CheckTabTitle != null )
                {
					E_EVOLUTION_KITS_PARTS_TYPE[] arr_partsType = new E_EVOLUTION_KITS_PARTS_TYPE[]{ E_EVOLUTION_KITS_PARTS_TYPE.ePARTS_BODY, E_EVOLUTION_KITS_PARTS_TYPE.ePARTS_SPOILER, E_EVOLUTION_KITS_PARTS_TYPE.ePARTS_WHEEL };
					for ( int nI = 0; nI < arr_partsType.Length; ++nI )
					{
						string sStringID = "IllustratedBook_SerchSecondCarParts_" + ( nI + 1 );
						string desc = ZpGlobals.s_ScriptCSVGlobalText.GetString( sStringID );
						mArrLabel_CheckTabTitle[ nI ].text = desc;
					}
                }
                break;
            }
        }
    }

    /// <summary>
    /// Builds placeholder product items that carry only the result ItemID, with type, UID and
    /// quantity set to 0, plus the item class looked up from the item DB, which the sort uses.
    /// </summary>
    private void RefreshGrid( List<tagElementComposeinfo> _elementComposeInfoList )
    {
        List<ElementComposeItemInfo> _elementList = new List<ElementComposeItemInfo>();
        if ( _elementComposeInfoList.Count > 0 )
        {
            for ( int nI = 0; nI < _elementComposeInfoList.Count; ++nI )
            {
                ItemClass _class = (ItemClass)(int)ZpItemDB.Instance.GetItemDB(_elementComposeInfoList[ nI ].result_element_id, KEY_ITEMDB.i_Class );
                AldaRo.KMProductItem item = new AldaRo.KMProductItem();
                string name = (string)ZpItemDB.Instance.GetItemDB(_elementComposeInfoList[ nI ].result_element_id, KEY_ITEMDB.s_Name );
                item.ItemID = _elementComposeInfoList[ nI ].result_element_id;
                item.ItemType = 0;
                item.ItemUID = 0;
                item.Quantity = 0;
                ElementComposeItemInfo itemInfo = new ElementComposeItemInfo( item, _class );
                itemInfo.compose_type = KMProductItemType.ELEMENT;
                _elementList.Add( itemInfo );
            }
        }
		// Broadcasts "ElementComposeSetUI" with false before the grid is cleared and refilled.
		ZpEventListener.Broadcast( "ElementComposeSetUI", false );
        item_grid_stuff.ClearGrid();
        item_grid_stuff.InitGridItems(_elementList, false);
        // Resets the order flag to false and the arrow to up, although the list stays in CSV
        // order. The next sort press therefore flips the flag to true and sorts by descending
        // class.
        if( mSpr_SortClass )
        {
            Transform sprTrans = mSpr_SortClass.transform;
            mb_Order = false;
            sprTrans.localEulerAngles = mVec_UpOrder;
        }
	}

    /// <summary>
    /// Checkbox handlers receive the new checked state. Calls with false are ignored, so only a tab
    /// becoming checked rebuilds the grid.
    /// </summary>
    private void PressCheckButton_BodyTab(bool _bCheck)
    {
        if ( _bCheck )
        {
            List<tagElementComposeinfo> generation_option_list = ZpGlobals.s_ScriptCSVDataPool.IfElementComposeInfo.GetEvolutionKitsList_PartsType( E_EVOLUTION_KITS_PARTS_TYPE.ePARTS_BODY );
            RefreshGrid( generation_option_list );
        }
	}
	
	private void PressCheckButton_SpoilerTab( bool _bCheck )
    {
        if ( _bCheck )
        {
            List<tagElementComposeinfo> generation_option_list = ZpGlobals.s_ScriptCSVDataPool.IfElementComposeInfo.GetEvolutionKitsList_PartsType( E_EVOLUTION_KITS_PARTS_TYPE.ePARTS_SPOILER );
            RefreshGrid( generation_option_list );
        }
	}

	private void PressCheckButton_WheelTab(bool _bCheck)
    {
        if ( _bCheck )
        {
            List<tagElementComposeinfo> generation_option_list = ZpGlobals.s_ScriptCSVDataPool.IfElementComposeInfo.GetEvolutionKitsList_PartsType( E_EVOLUTION_KITS_PARTS_TYPE.ePARTS_WHEEL );
            RefreshGrid( generation_option_list );
        }
	}

    /// <summary>
    /// Flips the order flag first. Then false sorts by ascending class value and true by descending
    /// class value.
    /// </summary>
    private void PressButton_SortConsumeList()
    {
        mb_Order = ( false == mb_Order );
        List<ElementComposeItemInfo> item_list = item_grid_stuff.GetItemList();

        IEnumerable<ElementComposeItemInfo> itemList = null;
        if ( false == mb_Order )
        {
            itemList = item_list.OrderBy( itemInfo => (int)itemInfo.itemClass );
        }
        else
        {
            itemList = item_list.OrderByDescending( itemInfo => (int)itemInfo.itemClass );
        }

        // The sorted sequence is copied into a new list before ClearGrid runs, because OrderBy is
        // deferred and would otherwise read item_list only when enumerated.
        List<ElementComposeItemInfo> arrFinalItemList = new List<ElementComposeItemInfo>();
        foreach ( ElementComposeItemInfo item in itemList )
        {
            arrFinalItemList.Add( item );
        }

        if ( null == item_grid_stuff )
        {
            return;
        }

        item_grid_stuff.ClearGrid();
        item_grid_stuff.InitGridItems( arrFinalItemList, false );

        Transform sprTrans = mSpr_SortClass.transform;
        if ( mb_Order )
        {
            sprTrans.localEulerAngles = mVec_DownOrder;
        }
        else
        {
            sprTrans.localEulerAngles = mVec_UpOrder;
        }
    }
}
