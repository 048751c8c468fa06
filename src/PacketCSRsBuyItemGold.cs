/*
 * Carries the result of a gold purchase: result code, serial number, item ID, remaining gold, the
 * bought item records and the UIDs of equipped items. Both arrays are length-prefixed on the wire,
 * and each KMBuyItemInfo encodes itself in turn. Both constructors build fresh arrays, while Clone
 * shares them with the original.
 */
using System.IO;

public class PacketCSRsBuyItemGold
{
    public short retCode;
    public int SerialNumber;
    public int buyItemID;
    public int remainGold; //S->C 남은 보유 금화
    public AldaRo.KMBuyItemInfo[] items;
    public long[] EquipItemUids;
    public PacketCSRsBuyItemGold() { }

    /// <summary>
    /// Copies each item through the KMBuyItemInfo copy constructor and each UID by value. A null
    /// p_items or p_EquipItemUids throws NullReferenceException.
    /// </summary>
    public PacketCSRsBuyItemGold(short p_retCode, int p_SerialNumber, int p_buyItemID, int p_remainGold, AldaRo.KMBuyItemInfo[] p_items, long[] p_EquipItemUids) 
    {
        retCode = p_retCode;
        SerialNumber = p_SerialNumber;
        buyItemID = p_buyItemID;
        remainGold = p_remainGold;
        items = new AldaRo.KMBuyItemInfo[p_items.Length];

        for (int i = 0; i < p_items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo(p_items[i]);
        }

        EquipItemUids = new long[p_EquipItemUids.Length];

        for (int i = 0; i < p_EquipItemUids.Length; i++) 
        {
            EquipItemUids[i] = p_EquipItemUids[i];
        }
    
    }

    public PacketCSRsBuyItemGold(PacketCSRsBuyItemGold p_PacketCSRsBuyItemGold)
    {
        retCode = p_PacketCSRsBuyItemGold.retCode;
        SerialNumber = p_PacketCSRsBuyItemGold.SerialNumber;
        buyItemID = p_PacketCSRsBuyItemGold.buyItemID;
        remainGold = p_PacketCSRsBuyItemGold.remainGold;
        items = new AldaRo.KMBuyItemInfo[p_PacketCSRsBuyItemGold.items.Length];

        for (int i = 0; i < p_PacketCSRsBuyItemGold.items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsBuyItemGold.items[i]);
        }

        EquipItemUids = new long[p_PacketCSRsBuyItemGold.EquipItemUids.Length];

        for (int i = 0; i < p_PacketCSRsBuyItemGold.EquipItemUids.Length; i++)
        {
            EquipItemUids[i] = p_PacketCSRsBuyItemGold.EquipItemUids[i];
        }

    }

    /// <summary>
    /// MemberwiseClone copies references only, so the clone and the original share the items and
    /// EquipItemUids arrays. Use the copy constructor when the copy must change on its own.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Layout: 2-byte retCode, three 4-byte ints, the item count with each item's bytes, then the
    /// UID count and 8 bytes per UID. With no items and two UIDs that is 14 + 4 + 4 + 16 = 38
    /// bytes.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(SerialNumber);
        output.Write(buyItemID);
        output.Write(remainGold);
        output.Write(items.Length);
        
        for(int i = 0; i < items.Length; i++)
        {
            // A null element is replaced in the array by a default instance before writing, so
            // every counted item writes a record. This also changes the packet itself.
            if (items[i] == null)
            {
                items[i] = new AldaRo.KMBuyItemInfo();
            }

            items[i].StreamEncoding(output);
        }

        output.Write(EquipItemUids.Length);

        for (int i = 0; i < EquipItemUids.Length; i++)
        {
            output.Write(EquipItemUids[i]);
        }
    }

    /// <summary>
    /// Allocates each array from a count read off the stream; a negative count throws
    /// OverflowException at allocation.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        SerialNumber = src.ReadInt32();
        buyItemID = src.ReadInt32();
        remainGold = src.ReadInt32();
        int itemsLength = src.ReadInt32();
        items = new AldaRo.KMBuyItemInfo[itemsLength];
        
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo();
            items[i].StreamDecoding(src);

        }

        int EquipItemUidsLength = src.ReadInt32();
        EquipItemUids = new long[EquipItemUidsLength];

        for (int i = 0; i < EquipItemUids.Length; i++)
        {
            EquipItemUids[i] = src.ReadInt64();
        }
    }
}
