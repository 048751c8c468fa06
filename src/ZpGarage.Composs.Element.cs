/*
 * Tracks the ingredients chosen for a composition recipe and shows the chosen ones in a scrollable
 * set of slots. The choices live in a static list, so static callers and every instance share one
 * selection. The required count arrives through an event and is compared with the selection size
 * to gate adding, enable buttons and update the count label. A second popup class shows the
 * composed result item and hides its intro animation shortly after it appears.
 */
using UnityEngine;
using System.Linq ;
using System.Collections.Generic;

public class ZpGarage_Compose_Element_Recipe : MonoBehaviour
{
    const int MAX_HORIZONTAL_COUNT = 3;
	public UILabel txt_check_count;
    public UIDraggablePanel m_dragPanel;
    public int m_nItemListHeight;
    public UIButton btnAllDeselect;
    public ZpUIButton btnCompose;
    public ZpGarage_Compose_Element_GridItem[] check_item_list;
	public static List<ElementComposeItemInfo> selected_item_list;
    public static int satisfy_count;

    /// <summary>
    /// Registers for two event names that match the SetComposeSatisfyCount and DeselectComposeItem
    /// methods. It also replaces the shared static list, so each new instance's Awake starts every
    /// user of it on an empty list.
    /// </summary>
    void Awake()
    {
       ZpEventListener.AddListener( "SetComposeSatisfyCount", this );
       ZpEventListener.AddListener( "DeselectComposeItem", this );
       selected_item_list = new List<ElementComposeItemInfo>();
	}

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

	/// <summary>
	/// Copies the selection into a new array, so later list changes don't alter the caller's array;
	/// the elements themselves are the same objects.
	/// </summary>
	public ElementComposeItemInfo[] GetCheckRecipeItemList()
	{
		ElementComposeItemInfo[] arrElementItemList = new ElementComposeItemInfo[ selected_item_list.Count ];

		for( int i = 0 ; i < selected_item_list.Count ; i++)
		{
			arrElementItemList[ i ] = selected_item_list[ i ];
		}

		return arrElementItemList;
	}

    /// <summary>
    /// Stores the required count and refreshes the label, with the selected count as format
    /// argument 0 and the required count as argument 1.
    /// </summary>
    void SetComposeSatisfyCount(int count)
    {
        satisfy_count = count;
        ZpUIHelper.AutoUILabelResize(txt_check_count, string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString( "Select_Count_TotalCount" ),selected_item_list.Count, satisfy_count), true );
    }

    /// <summary>
    /// Returns true only on exact equality, so selecting fewer or more than required both give
    /// false.
    /// </summary>
    public bool GetSatisfyCountComposeRecipe()
    {
        if(satisfy_count == selected_item_list.Count)
            return true;

        return false;
    }
    /// <summary>
    /// Static, so other classes can ask before selecting. For example, with satisfy_count 3, a
    /// third selection makes it return false; with satisfy_count 0 it is always false.
    /// </summary>
    public static bool is_Possible_Add_Item()
    {
        if(selected_item_list.Count >= satisfy_count)
            return false;

        return true;
    }
    /// <summary>
    /// Clears each info's is_Selected flag before emptying the list, because those objects are
    /// shared with the grid and would otherwise still read as selected. With the list empty,
    /// SetButtonState then disables both buttons.
    /// </summary>
    public void InIt()
    {
        foreach (ZpGarage_Compose_Element_GridItem item in check_item_list)
        {
            item.gameObject.SetActive(false);
            item.isSelectedList = true;
        }

        for ( int nI = 0; nI < selected_item_list.Count; ++nI )
        {
            selected_item_list[ nI ].is_Selected = false;
        }
        selected_item_list.Clear();
        SetButtonState();
        ResetDragPanel();
    }

    /// <summary>
    /// The caller sets item_info.is_Selected before calling. A false flag removes the item if
    /// present, and a true flag adds it. nIndex is looked up by ItemUID before the list changes,
    /// and is -1 when nothing matches or itemInfo is null.
    /// </summary>
    public void SelectItemInfo( ElementComposeItemInfo item_info, bool _bSelecteInGridList )
	{
        int nIndex = -1;
        if ( null != item_info && null != item_info.itemInfo )
        {
            nIndex = selected_item_list.FindIndex( _find => _find.itemInfo.ItemUID == item_info.itemInfo.ItemUID );
        }
        
        if ( false == item_info.is_Selected && true == selected_item_list.Contains( item_info ) )
		{
			selected_item_list.Remove( item_info );
		}
		else if ( true == item_info.is_Selected )
		{
            selected_item_list.Add( item_info );
		}
        ZpUIHelper.AutoUILabelResize(txt_check_count, string.Format( ZpGlobals.s_ScriptCSVGlobalText.GetString( "Select_Count_TotalCount" ), selected_item_list.Count, satisfy_count ), true );

        SetButtonState();
        RefreshItemList();

        MoveDragPanelPosition( nIndex, _bSelecteInGridList );
    }

    /// <summary>
    /// Slot i shows the i-th selection and gets null when there are fewer selections than slots.
    /// Selections beyond the slot count get no slot.
    /// </summary>
    private void RefreshItemList()
    {
        for (int i = 0; i < check_item_list.Length; ++i)
        {
            check_item_list[i].InitItems(i < selected_item_list.Count ? selected_item_list[i] : null);
        }
    }

    /// <summary>
    /// Passes true so the scroll targets the row of the last selection instead of the deselected
    /// item's row.
    /// </summary>
    private void DeselectComposeItem( ElementComposeItemInfo item_info )
    {
        SelectItemInfo( item_info, true );
    }

    /// <summary>
    /// Both buttons are enabled only while at least one item is selected, and they use their
    /// disabled colour otherwise. Each is null-checked, so either reference may be left unassigned.
    /// </summary>
    private void SetButtonState()
    {
        bool bIsActive = ( 0 < selected_item_list.Count ) ? true : false;
        if ( null != btnAllDeselect )
        {
            btnAllDeselect.useDisableColor = bIsActive ? false : true;
            btnAllDeselect.isEnabled = bIsActive;
        }

        if ( null != btnCompose )
        {
            btnCompose.useDisabledColor = bIsActive ? false : true;
            btnCompose.isEnabled = bIsActive;
        }
    }

    private void ResetDragPanel()
    {
        m_dragPanel.ResetPositionAndDragAmount();
    }

    /// <summary>
    /// nHeightRange is the number of rows that fit in the clip height. For example, a clip height
    /// of 300 with a row height of 100 gives 3.
    /// </summary>
    private void MoveDragPanelPosition( int _nIndex, bool _bSelecteInGridList )
    {
        int nHeightRange = (int)( m_dragPanel.panel.clipRange.w / m_nItemListHeight );
        // Three items share a row. With 10 selections from the grid, the row is (10-1)/3 = 3; with
        // a found index of 4, it is (4+3)/3 = 2.
        int nListCheckTransformIndex = ( ( _nIndex < 0 || true == _bSelecteInGridList ) ? selected_item_list.Count - 1 : _nIndex + MAX_HORIZONTAL_COUNT ) / MAX_HORIZONTAL_COUNT;
        
        Vector3 vEndPosition = Vector3.zero;
        // Rows that already fit give -1 and the target stays at zero, the top. For row 3 with 3
        // visible rows, this gives 3-3+1 = 1, so the target y is 100.
        int nScrolHeight = ( nListCheckTransformIndex >= nHeightRange ) ? nListCheckTransformIndex - nHeightRange + 1 : -1;
        if ( 0<= nScrolHeight )
        {
            vEndPosition.y = m_nItemListHeight * nScrolHeight;
            
            // Trial move: the panel is shifted to the target, its bounds are forced to
            // recalculate, and the constrain offset is measured before the panel is moved back.
            // This keeps the spring target inside the content bounds.
            Vector3 vMoveRange = vEndPosition - m_dragPanel.transform.localPosition;
            m_dragPanel.MoveRelative( vMoveRange );
            
            m_dragPanel.isCalculatedBounds = false;
            Vector3 vElementCountMoveOffset = m_dragPanel.panel.CalculateConstrainOffset( (Vector2)m_dragPanel.bounds.min, (Vector2)m_dragPanel.bounds.max );
            
            m_dragPanel.MoveRelative( -vMoveRange );
            if ( vElementCountMoveOffset.magnitude > 0.001f )
            {
                vEndPosition += vElementCountMoveOffset;
            }
        }
        
        // Animates toward the target with spring strength 10 instead of jumping there.
        SpringPanel.Begin( m_dragPanel.gameObject, vEndPosition, 10f );
    }
}

public class ZpGarage_Composs_Element_Result : ZpPopupDialogBase
{
    public UILabel txt_desc;
    public UITexture tex_item_icon;
    public UILabel txt_item_name;
    public UILabel txt_btn_confirm;
    public UILabel tex_item_cnt;
    public UISprite spr_Class;
    public GameObject m_objRare;
    public GameObject mObj_Anim;

    void Awake() 
    {
        base.Initialize( true );
        SetIsStartCenterPosition( true );
        m_LabelTitle.text = ZpGlobalText.Instance.GetString("Compose_Tilte");
        txt_desc.text = ZpGlobalText.Instance.GetString("Compose_Des");
        txt_btn_confirm.text = ZpGlobalText.Instance.GetString("Confirm");
        // StopAnimation hides mObj_Anim 0.3 seconds after Awake, and does nothing if no animation
        // object is assigned.
        Invoke("StopAnimation", 0.3f);
    }

    /// <summary>
    /// The icon path joins the resource folder for the item's type with the icon name from the item
    /// DB. The quantity is shown with comma grouping.
    /// </summary>
    public void Initialize(AldaRo.KMProductItem _item ) {
        txt_item_name.text = (string)ZpItemDB.Instance.GetItemDB(_item.ItemID, KEY_ITEMDB.s_Name.ToString());
        tex_item_cnt.text = ZpUIHelper.GetValueToCommaNumber( _item.Quantity );
        ItemType iType = ZpItemUtil.GetItemType(_item.ItemID);
        string path = ZpItemUtil.GetItemResourcePath(iType);
        string name = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_item.ItemID, KEY_ITEMDB.s_Icon.ToString());
        path = path + name;

        tex_item_icon.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
        ZpItemUtil.SetItemClassIcon( ref spr_Class, _item.ItemID );
        ZpItemUtil.SetRareItemIcon( m_objRare, _item.ItemID );
    }
    
    private void StopAnimation()
    {
        if ( null == mObj_Anim )
        {
            return;
        }
        NGUITools.SetActive(mObj_Anim, false );
    }
}
