/*
 * Carries the result of extending a period item: result code, the item's UID, its new expiration
 * tick, the remaining balance and the one-byte currency type. It is a fixed-size record with no
 * arrays or strings.
 */
using System.IO;
public class PacketCSRsUpdatePeriodItem
{
    public short retCode;
    public long ItemUID;
    public long UpdateExpirationTick;
    public int remainMoney;
    public byte cashType;

    public PacketCSRsUpdatePeriodItem() { }
    
    public PacketCSRsUpdatePeriodItem(short p_retCode, long p_ItemUID, long p_UpdateExpirationTick, int p_remainMoney, byte p_cashType) 
    {
        retCode = p_retCode;
        ItemUID = p_ItemUID;
        UpdateExpirationTick = p_UpdateExpirationTick;
        remainMoney = p_remainMoney;
        cashType = p_cashType;
    
    }

    public PacketCSRsUpdatePeriodItem(PacketCSRsUpdatePeriodItem p_PacketCSRsUpdatePeriodItem)
    {
        retCode = p_PacketCSRsUpdatePeriodItem.retCode;
        ItemUID = p_PacketCSRsUpdatePeriodItem.ItemUID;
        UpdateExpirationTick = p_PacketCSRsUpdatePeriodItem.UpdateExpirationTick;
        remainMoney = p_PacketCSRsUpdatePeriodItem.remainMoney;
        cashType = p_PacketCSRsUpdatePeriodItem.cashType;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Writes a fixed 23 bytes: a 2-byte retCode, two 8-byte longs, a 4-byte int and a 1-byte
    /// cashType.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(ItemUID);
        output.Write(UpdateExpirationTick);
        output.Write(remainMoney);
        output.Write(cashType);

    }

    /// <summary>
    /// Reads the five fields in write order; the two longs must stay ReadInt64 to match the 8-byte
    /// writes.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        ItemUID = src.ReadInt64();
        UpdateExpirationTick = src.ReadInt64();
        remainMoney = src.ReadInt32();
        cashType = src.ReadByte();
    }
}
