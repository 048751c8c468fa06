/*
 * A grid cell that holds either a user-item element (m_itemElement) or a product element
 * (m_makingItemElement), and routes fill, check and query calls to whichever one is present. Where
 * both could apply, m_itemElement is tried first and the product element only in the else branch.
 * The cell stores no item data itself; each answer is read from the element's getValue and its
 * checkbox.
 */
using UnityEngine;

public class ZpGarage_GarageManager_Grid_Item : MonoBehaviour 
{
    public ZpGarage_Grid_Item_Element m_itemElement = null;
    public ZpGarage_Grid_Item_MakingElement m_makingItemElement = null;

    public void RefreshItemValue(AldaRo.KMUserItem[] pareItemInfoValue)
    {

    }

    /// <summary>
    /// Only ever sets a checkbox to true, and reports whether this cell held itemUID. The product
    /// branch is also reached when m_itemElement exists but has no value yet.
    /// </summary>
    public bool SetCheckItemByItemUID(long itemUID)
    {
        bool bRes = false;
        if (m_itemElement != null && m_itemElement.getValue != null)
        {
            if (m_itemElement.getValue.itemUid == itemUID)
            {
                m_itemElement.CheckBoxItem.isChecked = true;
                bRes = true;
            }
        }
        else if (m_makingItemElement != null && m_makingItemElement.getValue != null)
        {
            if (m_makingItemElement.getValue.ItemUID == itemUID)
            {
                m_makingItemElement.m_checkBtn.isChecked = true;
                bRes = true;
            }
        }
        return bRes;
    }

    public bool IsCheckedRadioElementItem(out AldaRo.KMUserItem ElementItem)
    {
        ElementItem = new AldaRo.KMUserItem();
        
        return false;;
    }

    #region 페트 아이템 데이타 리프레쉬
    /// <summary>
    /// A cell built from a prefab without m_itemElement ignores the call.
    /// </summary>
    public void RefreshElementValue(AldaRo.KMUserItem _itemInfoValue)
    {
        if (m_itemElement != null)
        {
            m_itemElement.Initialize(new ZpParameter(new object[1] { _itemInfoValue }));
        }
    }

    /// <summary>
    /// Gives the element's user item only when its box is checked; _elementItem is null whenever
    /// the result is false.
    /// </summary>
    public bool IsCheckedElementItem(out AldaRo.KMUserItem _elementItem)
    {
        _elementItem = null;

        if (m_itemElement == null)
        {
            return false;
        }

        if (m_itemElement.CheckBoxItem.isChecked == true)
        {
            _elementItem = m_itemElement.getValue;
            return true;
        }

        return false;
    }
    #endregion

    #region 제작 아이템 데이타 리프레쉬
    /// <summary>
    /// A cell without m_makingItemElement ignores the call. The product item is wrapped in a
    /// one-element ZpParameter, the same way as for user items.
    /// </summary>
    public void RefreshProductElementValue(AldaRo.KMProductItem _itemInfoValue)
    {
        if (m_makingItemElement != null)
        {
            m_makingItemElement.Initialize(new ZpParameter(new object[1] { _itemInfoValue }));
        }
    }

    /// <summary>
    /// Product counterpart of the overload above, with the same rule that _elementItem is null
    /// whenever the result is false.
    /// </summary>
    public bool IsCheckedElementItem(out AldaRo.KMProductItem _elementItem)
    {
        _elementItem = null;

        if (m_makingItemElement == null)
        {
            return false;
        }

        if (m_makingItemElement.m_checkBtn.isChecked == true)
        {
            _elementItem = m_makingItemElement.getValue;
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Unlike SetCheckItemByItemUID, this also unticks: the box ends checked exactly when the UID
    /// matches. getValue is read without a null check, so the element must already be initialized.
    /// </summary>
    public void SetCheckElementByItemUID(long _itemUID)
    {
        if (m_itemElement != null)
        {
            m_itemElement.CheckBoxItem.isChecked = m_itemElement.getValue.itemUid == _itemUID;
        }
        else if (m_makingItemElement != null) 
        {
            m_makingItemElement.m_checkBtn.isChecked = m_makingItemElement.getValue.ItemUID == _itemUID;
        }
    }

    /// <summary>
    /// Returns the checkbox state only for the cell holding _itemUID; any other cell, or one with
    /// no element, gives false. The element must already be initialized, as in
    /// SetCheckElementByItemUID.
    /// </summary>
    public bool IsCheckedElementItem(long _itemUID)
    {
        if (m_itemElement != null)
        {
            if (m_itemElement.getValue.itemUid == _itemUID)
            {
                return m_itemElement.CheckBoxItem.isChecked;
            }
        }
        else if (m_makingItemElement != null)
        {
            if (m_makingItemElement.getValue.ItemUID == _itemUID)
            {
                return m_makingItemElement.m_checkBtn.isChecked;
            }
        }

        return false;
    }
}
