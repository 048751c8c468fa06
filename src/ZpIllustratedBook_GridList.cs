/*
 * Grid of illustrated-book entries built from the PrefabIllustratedBookGridItem prefab. Entries
 * load unselected, and CheckNewItemForItemList reports whether any row is still flagged new.
 */
using UnityEngine;

public class ZpIllustratedBook_GridList : ZpGridList<IllustratedBookItem>
{
    void Awake()
    {
        base.Awake();
        kNameObjectItem = "PrefabIllustratedBookGridItem";
    }

    protected override void LoadItemPrefab(int _nIndex, IllustratedBookItem _item)
    {
        _item.is_Selected = false;
        base.LoadItemPrefab(_nIndex, _item);
    }

    public bool CheckNewItemForItemList()
    {
        // Stops at the first new row; an empty grid returns false.
        foreach (ZpIllustratedBook_GridListItem m_gridItem in m_gridItemList)
        {
            if(m_gridItem.GetIsNew() == true)
            {
                return true;
            }
        }

        return false;
    }
}
