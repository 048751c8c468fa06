/*
 * Holds a request to buy a period item: serial number, item ID, a one-byte periodType and a
 * purchase place code. It has matching binary encode and decode methods.
 */
using System.IO;
public class PacketCSRqBuyPeriodItem
{
    public int SerialNumber;
    public int buyItemID;
    /// <summary>
    /// Stored and sent as a single byte, so only values 0 to 255 fit.
    /// </summary>
    public byte periodType;
    public int PurchasingPlace;
    

    public PacketCSRqBuyPeriodItem() { }
    
    public PacketCSRqBuyPeriodItem(int p_SerialNumber, int p_buyItemID, byte p_periodType, int p_PurchasingPlace)
    {
        SerialNumber = p_SerialNumber;
        buyItemID = p_buyItemID;
        periodType = p_periodType;
        PurchasingPlace = p_PurchasingPlace;
    }

    public PacketCSRqBuyPeriodItem(PacketCSRqBuyPeriodItem p_PacketCSRqBuyPeriodItem) 
    {
        SerialNumber = p_PacketCSRqBuyPeriodItem.SerialNumber;
        buyItemID = p_PacketCSRqBuyPeriodItem.buyItemID;
        periodType = p_PacketCSRqBuyPeriodItem.periodType;
        PurchasingPlace = p_PacketCSRqBuyPeriodItem.PurchasingPlace;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Writes 13 bytes in the order int, int, byte, int. StreamDecoding reads the same sequence, so
    /// reordering one side shifts every later field.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(SerialNumber);
        output.Write(buyItemID);
        output.Write(periodType);
        output.Write(PurchasingPlace);
    }

    public void StreamDecoding(BinaryReader src)
    {
        SerialNumber = src.ReadInt32();
        buyItemID = src.ReadInt32();
        periodType = src.ReadByte();
        PurchasingPlace = src.ReadInt32();
    }
}
