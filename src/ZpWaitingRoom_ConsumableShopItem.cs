/*
 * Shows one shop item. Initialize stores the id, fills the price label with a comma-grouped price
 * from the item table when the label is assigned, and sets the icon sprite name from the table.
 */
using UnityEngine;

public class ZpWaitingRoom_ConsumableShopItem : MonoBehaviour
{
    public UILabel LabelPrice;
    public UISprite SpriteItemIcon;
    /// <summary>
    /// Stays -1 until Initialize runs.
    /// </summary>
    private int ItemID = -1;

    // 아이템ID.
    public int getItemID
    {
        get
        {
            return ItemID;
        }
    }

    public void Initialize(int itemID)
    {
        ItemID = itemID;

        int itemPrice = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemID, KEY_ITEMDB.i_ItemPrice.ToString());

        if (LabelPrice)
        {
            LabelPrice.text = ZpUIHelper.GetValueToCommaNumber(itemPrice);
        }

        SpriteItemIcon.spriteName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(ItemID,
            CS_CONSUMEITEMS.s_IconName.ToString());
    }
}
