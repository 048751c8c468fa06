using UnityEngine;

/// <summary>
/// Base for one pooled cell of ZpGridList. InitItems binds an item, hides the object on null, shows
/// the check sprite to match m_bChecked, then asks the subclass to draw name and icon. The check
/// state belongs to the cell rather than the item and is not reset by InitItems, so a reused cell
/// keeps it. Pressing toggles it through SetCheck and SetCheckSprite.
/// </summary>
public abstract class ZpGridListItem<T> : MonoBehaviour {

    public UILabel m_labelItemName;		// 그림 이름 보여주는 label
    public UITexture m_textureItem;		// 그림
    public UISprite m_spriteCheck;		// 그림체크시 보여지는 sprite
    protected bool m_bChecked;			// 체크가 되었는가

    protected T m_itemInfo;

    // 아이템의 아이콘 설정
    protected abstract void SetIcons();
    // 아이템의 이름 설정
    protected abstract void SetItemName();

    /**
     * 아이템 리스트 설정
     */
    public virtual bool InitItems( T _item )
    {
        m_itemInfo = _item;

        if( m_itemInfo == null )
        {
            // A null item hides the cell; this method does not reactivate it for a non-null item,
            // which the icon path through CheckItemID does for nonzero IDs.
            gameObject.SetActive(false);
            return false;
        }

        if (m_spriteCheck != null)
        {
            m_spriteCheck.gameObject.SetActive(m_bChecked);
        }

        SetItemName();
        SetIcons();
        return true;
    }

    /**
     * 사용하지 않는 항목 setActive(false)
     */
    public void DisableGridItem()
    {
        gameObject.SetActive(false);
    }

    /**
     * 아이템 위치 설정
     */
    public void SetLocalPosition(Vector3 _vPos)
    {
        transform.localPosition = _vPos;
    }

    /**
     * 그림의 icon 설정
     */
    protected virtual bool SetIcons(int _nitemID)
    {
        if(CheckItemID(_nitemID) == false || m_textureItem == null)
        {
            return false;
        }
        
        ItemType type = ZpItemUtil.GetItemType(_nitemID);
        string strIconPath = ZpItemUtil.GetItemResourcePath( type );
        string strIcon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB( _nitemID , KEY_ITEMDB.s_Icon.ToString() );
        strIconPath += strIcon;
        m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strIconPath);
            
            
        return true;
    }

    /**
     * 아이템 id 체크
     */
    private bool CheckItemID(int InItemID)
    {
        // ID 0 hides the cell and stops icon loading; any other ID makes the cell active.
        if(InItemID == 0)
        {
            gameObject.SetActive(false);
            return false;
        }
        else
        {
            gameObject.SetActive(true);
        }

        return true;
    }

    /**
     * 체크가 되어있으면 체크를 해제
     */
    public virtual bool DeselectItem()
    {
        if(m_bChecked == false || m_itemInfo == null)
        {
            return false;
        }

        m_bChecked = false;
        return true;
    }


    /// <summary>
    /// 선택된 항목 지우기
    /// </summary>
    public virtual bool DeselectItem(long _uID)
    {
        return false;
    }

    public virtual bool DeselectItem(T _itemInfo)
    {
        // The given item is ignored; the cell's own check state decides.
        return DeselectItem();
    }

    /**
     * grid의 아이템의 Press 처리
     */
    public virtual bool PressCheckItem()
    {
        // Returns the new state, so true means the cell is now checked.
        SetCheck( !m_bChecked );

        return m_bChecked;
    }

    protected virtual void SetCheck( bool _bCheck )
    {
        m_bChecked = _bCheck;
        SetCheckSprite( m_bChecked );
    }

    protected virtual void SetCheckSprite( bool _bCheck )
    {
        if (m_spriteCheck != null)
        {
            m_spriteCheck.gameObject.SetActive(_bCheck);
        }
    }
}
