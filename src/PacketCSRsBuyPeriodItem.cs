/*
 * Carries the result of buying a period item: result code, serial number, item ID, the remaining
 * balance of the currency named by cashType, the bought items and the UIDs of equipped items.
 * Fixed fields come first, then two length-prefixed arrays. The constructors copy both arrays,
 * while Clone shares them.
 */
using System.IO;
public class PacketCSRsBuyPeriodItem
{
    public short retCode;
    public int SerialNumber;
    public int buyItemID;
    public int remainMoney; //S->C 남은 보유 재화
    /// <summary>
    /// One byte on the wire, written right after remainMoney and before the item count.
    /// </summary>
    public byte cashType; // S->C
    public AldaRo.KMBuyItemInfo[] items;
    public long[] EquipItemUids;
    public PacketCSRsBuyPeriodItem() { }

    /// <summary>
    /// Scalar fields are set first, then each array is copied element by element into a new array.
    /// A null array argument throws at that point.
    /// </summary>
    public PacketCSRsBuyPeriodItem(short p_retCode, int p_SerialNumber, int p_buyItemID, int p_remainMoney, byte p_cashType, AldaRo.KMBuyItemInfo[] p_items, long[] p_EquipItemUids) 
    {
        retCode = p_retCode;
        SerialNumber = p_SerialNumber;
        buyItemID = p_buyItemID;
        remainMoney = p_remainMoney;
        cashType = p_cashType;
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

    public PacketCSRsBuyPeriodItem(PacketCSRsBuyPeriodItem p_PacketCSRsBuyPeriodItem)
    {
        retCode = p_PacketCSRsBuyPeriodItem.retCode;
        SerialNumber = p_PacketCSRsBuyPeriodItem.SerialNumber;
        buyItemID = p_PacketCSRsBuyPeriodItem.buyItemID;
        remainMoney = p_PacketCSRsBuyPeriodItem.remainMoney;
        cashType = p_PacketCSRsBuyPeriodItem.cashType;
        items = new AldaRo.KMBuyItemInfo[p_PacketCSRsBuyPeriodItem.items.Length];

        for (int i = 0; i < p_PacketCSRsBuyPeriodItem.items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsBuyPeriodItem.items[i]);
        }

        EquipItemUids = new long[p_PacketCSRsBuyPeriodItem.EquipItemUids.Length];

        for (int i = 0; i < p_PacketCSRsBuyPeriodItem.EquipItemUids.Length; i++)
        {
            EquipItemUids[i] = p_PacketCSRsBuyPeriodItem.EquipItemUids[i];
        }

    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// The header is 2 + 4 + 4 + 4 + 1 = 15 bytes, followed by a 4-byte item count with the items,
    /// then a 4-byte UID count and 8 bytes per UID. One UID and no items gives 15 + 4 + 4 + 8 = 31
    /// bytes.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(SerialNumber);
        output.Write(buyItemID);
        output.Write(remainMoney);
        output.Write(cashType);

        output.Write(items.Length);
        
        for(int i = 0; i < items.Length; i++)
        {
            // A null slot becomes a default instance stored back into items, keeping the count and
            // the written records in step.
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
    /// Reads in the encoder's order, including the byte-sized cashType before the item count. Array
    /// sizes come from the stream, so a negative count throws OverflowException at allocation.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        SerialNumber = src.ReadInt32();
        buyItemID = src.ReadInt32();
        remainMoney = src.ReadInt32();
        cashType = src.ReadByte();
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
