/*
 * Grid cell for one ElementComposeItemInfo. InitItems fills the check state, the quantity and the
 * labels through the ZpGridListItem base, and icon and name setup come through the overridden
 * hooks. A tap broadcasts SelectComposeItem, or DeselectComposeItem when the cell belongs to a
 * selected list, for the screen controllers to handle. The SetCheck override here is empty, so
 * this class changes the check state only through direct base.SetCheck calls.
 */
using UnityEngine;

using AldaRo;

public class ZpGarage_Compose_Element_GridItem : ZpGridListItem<ElementComposeItemInfo>
{
    //---------------------------------public 멤버변수--------------------------------

    public UISprite spr_spriteClass;

    public GameObject m_objRare;

    public UILabel txt_make;
    //현제 보유 갯수\수량
    public UILabel txt_quitity;

    public GameObject obj_CheckMark;

	public BoxCollider	boxcollider;
    //---------------------------------private 멤버변수--------------------------------
    KMProductItemType compose_type;
	
    /// <summary>
    /// Copied from itemInfo.ItemUID in InitItems.
    /// </summary>
    [HideInInspector]
	public  long 		item_UID;

	/// <summary>
	/// Written only through isSelectedList. When it is true, a tap broadcasts DeselectComposeItem
	/// instead of SelectComposeItem.
	/// </summary>
	bool				mSelectedList;
	
	public bool					isSelectedList
	{
		set {	mSelectedList = value; }
	}

    /// <summary>
    /// Removes this cell from every ZpEventListener event so that broadcasts no longer reach a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    #region ------------------------------상위 CLASS FUNCTION-----------------------------

    /// <summary>
    /// The check state comes from is_Selected before base initialisation, and a null item counts as
    /// unchecked. If the base rejects the item, the method returns false before anything else is
    /// set.
    /// </summary>
    public override bool InitItems(ElementComposeItemInfo _item)
    {
        base.SetCheck(null != _item ? _item.is_Selected : false);

        if (!base.InitItems(_item))
            return false;

        compose_type = _item.compose_type;
        item_UID = _item.itemInfo.ItemUID;

        // The quantity label is filled only for stacks above 1. A stack of 1 or less hides the
        // label.
        if (_item.itemInfo.Quantity > 1)
        {
            ZpUIHelper.AutoUILabelResize(txt_quitity, m_itemInfo.itemInfo.Quantity.ToString(), true);
        }

        else if (null != txt_quitity)
        {
            txt_quitity.gameObject.SetActive(false);
        }
        
        
        
        ZpUIHelper.AutoUILabelResize(txt_make, ZpGlobalText.Instance.GetString("Synthesis_GridItem_Make"), true);
        
        return true;
    }

    #endregion
         

    #region ------------------------------상위 CLASS VIRTUAL FUNCTION-----------------------------

    protected override void SetIcons()
    {
        SetIcons(m_itemInfo.itemInfo.ItemID);
    }

    protected override void SetItemName()
    {
        ZpUIHelper.AutoUILabelResize(m_labelItemName, (string)ZpItemDB.Instance.GetItemDB(m_itemInfo.itemInfo.ItemID, KEY_ITEMDB.s_Name.ToString()), true);
    }

    #endregion

    #region ------------------------------상위 CLASS PROTECTED FUNCTION-----------------------------

    /// <summary>
    /// The class and rare icons are set only after the base icon setup succeeds; on failure the
    /// method returns false and leaves them untouched.
    /// </summary>
    protected override bool SetIcons(int _nitemID)
    {
        if( false == base.SetIcons(_nitemID))
            return false;

        ZpItemUtil.SetItemClassIcon(ref spr_spriteClass, _nitemID, false);
        ZpItemUtil.SetRareItemIcon(m_objRare, _nitemID);

        return true;
    }


    /// <summary>
    /// Empty override: calls to SetCheck on this class do nothing, and check changes go through
    /// base.SetCheck instead.
    /// </summary>
    protected override void SetCheck(bool _bCheck)
    {

    }

    protected override void SetCheckSprite(bool _bCheck)
    {
        if (null != obj_CheckMark)
            NGUITools.SetActiveSelf(obj_CheckMark, _bCheck);
    }


    /// <summary>
    /// Returns true only when this cell is checked and holds an item with the given UID.
    /// </summary>
    public override bool DeselectItem( long _uID)
    {
        if( m_bChecked && null != m_itemInfo && null != m_itemInfo.itemInfo && m_itemInfo.itemInfo.ItemUID == _uID )
        {
            SetCheck(false);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true for any checked cell that has item data.
    /// </summary>
    public override bool DeselectItem()
    {
        if (m_bChecked && null != m_itemInfo)
        {
            SetCheck(false);
            return true;
        }

        return false;
    }
    #endregion

    #region ------------------------------ SELF FUNCTION-----------------------------

    /// <summary>
    /// Tap handler: every tap is treated as a request to check the cell.
    /// </summary>
    void PressCheckItem()
    {
        CheckItem(true);
    }
  
    void CheckItem(bool _bCheck)
    {
        // A recipe cell outside the selected list is refused when the recipe cannot take another
        // item. The cell shows the full-count dialog, is forced unchecked and its data flag is
        // cleared.
        if (!mSelectedList && _bCheck && compose_type == KMProductItemType.RECIPE && ZpGarage_Compose_Element_Recipe.is_Possible_Add_Item() == false)
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalText.Instance.GetString("Selected_FullCount"), string.Empty, string.Empty);
            base.SetCheck(false);
            m_itemInfo.is_Selected = false;
            return;
        }
        if (mSelectedList)
        {
            ZpEventListener.Broadcast("DeselectComposeItem", m_itemInfo);
        }
        else
        {
            // For recipe cells the flag sent is mSelectedList, which is always false in this
            // branch; other cells send the requested check value.
            ZpEventListener.Broadcast("SelectComposeItem", m_itemInfo, (compose_type == KMProductItemType.RECIPE) ? mSelectedList : _bCheck);
        }

    }

    void ReleaseRecipeItem()
    {

    }


    /// <summary>
    /// Toggles the check only on the cell whose item UID matches, and copies the new state into
    /// is_Selected so the list data keeps it.
    /// </summary>
    void SelectCancelItem( long _uID)
    {
        if (null != m_itemInfo && null != m_itemInfo.itemInfo && m_itemInfo.itemInfo.ItemUID == _uID)
        {
            base.SetCheck(!m_bChecked);
            m_itemInfo.is_Selected = m_bChecked;
        }
    }
    #endregion
}
