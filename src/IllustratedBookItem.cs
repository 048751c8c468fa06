/*
 * Data record for one illustrated-book entry: its item ID and its owned, new and selected flags.
 */
using UnityEngine;

public class IllustratedBookItem
{
    public int itemID = 0;
    public bool Is_HadItem = false;
    public bool is_New = false;
    public bool is_Selected = false;
}
