/*
 * Grid list of compose entries that adds bulk deselection and deselection by UID on top of
 * ZpGridList, and exposes its backing data list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpGarage_Compose_Element_GridList : ZpGridList<ElementComposeItemInfo>
{
	// Use this for initialization
	void Awake ()
	{	
	    base.Awake();   

        // scrollview 화면을 벗어난 아이템들 처리
        ZpUIDraggablePanelEx _uiDrag = m_dragPanel.GetComponent<ZpUIDraggablePanelEx>();
        // When the drag panel carries ZpUIDraggablePanelEx, the cell prefab name is taken from it.
        if (null != _uiDrag)
        {
            kNameObjectItem = _uiDrag.m_prefebContentsName;
        }
	}

    protected override void ResetPanel()
    {
        m_dragPanel.ResetPositionAndDragAmount();
    }

    /// <summary>
    /// Every cell is asked to deselect itself, even after an earlier cell has reported a change.
    /// </summary>
    public void DeselectItemALL()
    {

        for (int i = 0; i < m_gridItemList.Count; ++i)
        {
            m_gridItemList[i].DeselectItem();
        }
    }

    /// <summary>
    /// Visible cells are asked first. If none holds the UID, is_Selected is cleared in the data
    /// list, so an entry without a cell renders unchecked later. Only the first match is cleared,
    /// and the method returns true if either pass found one.
    /// </summary>
    public bool DeselectItem(long _uID)
    {
        bool bCheck = false;
        for (int i = 0; i < m_gridItemList.Count; ++i)
        {
            if (m_gridItemList[i].DeselectItem(_uID))
            {
                bCheck = true;
                break;
            }
        }

        if (!bCheck)
        {
            if (null == m_itemList) return false;

            for (int i = 0; i < m_itemList.Count; ++i)
            {
                if (m_itemList[i].itemInfo.ItemUID == _uID)
                {
                    m_itemList[i].is_Selected = false;
                    bCheck = true;
                    break;
                }
            }

        }

        return bCheck;
    }

    public List<ElementComposeItemInfo> GetItemList()
    {
        return m_itemList;
    }
}
