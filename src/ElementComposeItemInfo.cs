/*
 * Holds one compose entry for the grids and panels: the product item, its selection flag, its
 * compose category and its item class, filled by the constructors or by callers.
 */
using UnityEngine;

using AldaRo;

public class ElementComposeItemInfo
{
    public AldaRo.KMProductItem itemInfo;
    public bool is_Selected;
    public KMProductItemType compose_type;
    public ItemClass itemClass;

    public ElementComposeItemInfo(AldaRo.KMProductItem _itemInfo)
    {

        itemInfo = _itemInfo;
        is_Selected = false;
    }

    public ElementComposeItemInfo(KMProductItem _itemInfo, ItemClass _class)
    {
        itemInfo = _itemInfo;
        is_Selected = false;
        itemClass = _class;
    }

    public ElementComposeItemInfo()
    { 
    }
}
