/*
 * Carries the result of a silver purchase: result code, serial number, item ID, remaining silver,
 * the bought item records and the UIDs of items that were equipped. Both arrays travel as a 4-byte
 * count followed by their elements. The field order matches the gold purchase response, with
 * remainSilver in place of remainGold.
 */
using System.IO;

public class PacketCSRsBuyItemSilver
{
    public short retCode;
    public int SerialNumber;
    public int buyItemID;
    public int remainSilver; //s->C남은 보유 은화
    public AldaRo.KMBuyItemInfo[] items;
    public long[] EquipItemUids;

    public PacketCSRsBuyItemSilver() { }

    /// <summary>
    /// Builds new arrays and copies each KMBuyItemInfo through its copy constructor, so later
    /// changes to the caller's arrays do not reach this packet. Both array arguments must be
    /// non-null.
    /// </summary>
    public PacketCSRsBuyItemSilver(short p_retCode, int p_SerialNumber, int p_buyItemID, int p_remainSilver, AldaRo.KMBuyItemInfo[] p_items, long[] p_EquipItemUids) 
    {
        retCode = p_retCode;
        SerialNumber = p_SerialNumber;
        buyItemID = p_buyItemID;
        remainSilver = p_remainSilver;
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

    public PacketCSRsBuyItemSilver(PacketCSRsBuyItemSilver p_PacketCSRsBuyItemSilver)
    {
        retCode = p_PacketCSRsBuyItemSilver.retCode;
        SerialNumber = p_PacketCSRsBuyItemSilver.SerialNumber;
        buyItemID = p_PacketCSRsBuyItemSilver.buyItemID;
        remainSilver = p_PacketCSRsBuyItemSilver.remainSilver;
        items = new AldaRo.KMBuyItemInfo[p_PacketCSRsBuyItemSilver.items.Length];

        for (int i = 0; i < p_PacketCSRsBuyItemSilver.items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsBuyItemSilver.items[i]);
        }

        EquipItemUids = new long[p_PacketCSRsBuyItemSilver.EquipItemUids.Length];

        for (int i = 0; i < p_PacketCSRsBuyItemSilver.EquipItemUids.Length; i++)
        {
            EquipItemUids[i] = p_PacketCSRsBuyItemSilver.EquipItemUids[i];
        }

    }

    /// <summary>
    /// Shallow copy: the clone points at the same items and EquipItemUids arrays, so editing one
    /// packet's arrays is seen by the other.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(SerialNumber);
        output.Write(buyItemID);
        output.Write(remainSilver);
        output.Write(items.Length);
        
        // Empty slots are filled with a default KMBuyItemInfo and kept in the array, so every
        // counted item writes a record.
        for(int i = 0; i < items.Length; i++)
        {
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
    /// Reads the counts from the stream and allocates arrays of that size before decoding. A
    /// negative count throws OverflowException, and a stream that ends early throws
    /// EndOfStreamException.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        SerialNumber = src.ReadInt32();
        buyItemID = src.ReadInt32();
        remainSilver = src.ReadInt32();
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
