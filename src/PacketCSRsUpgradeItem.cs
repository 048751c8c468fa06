/*
 * Carries a response of a 16-bit return code, an item uid, an item id, a one-byte level and a
 * remainGold value. It is encoded as 19 bytes at offsets 0, 2, 10, 14 and 15, and decoded from
 * those same offsets.
 */
using System;
using System.IO;

public class PacketCSRsUpgradeItem
{
    public Int16 retCode;
    public Int64 targetItemUid;
    public Int32 targetItemId;
    /// <summary>
    /// Stored and sent as a single byte, so only values 0 to 255 fit.
    /// </summary>
    public byte targetItemLevel;
    public Int32 remainGold;

    public PacketCSRsUpgradeItem()
    {
    }
    
    public PacketCSRsUpgradeItem(Int16 p_retCode, Int64 p_targetItemUid, Int32 p_targetItemId, byte p_targetItemLevel, Int32 p_remainGold)
    {
        retCode = p_retCode;
        targetItemUid = p_targetItemUid;
        targetItemId = p_targetItemId;
        targetItemLevel = p_targetItemLevel;
        remainGold = p_remainGold;
    }
    
    public PacketCSRsUpgradeItem( PacketCSRsUpgradeItem p_PacketCSRsUpgradeItem )
    {
        retCode = p_PacketCSRsUpgradeItem.retCode;
        targetItemUid = p_PacketCSRsUpgradeItem.targetItemUid;
        targetItemId = p_PacketCSRsUpgradeItem.targetItemId;
        targetItemLevel = p_PacketCSRsUpgradeItem.targetItemLevel;
        remainGold = p_PacketCSRsUpgradeItem.remainGold;
    }
    
    public object Clone()
    {
        // The fields are all values, so the clone is independent.
        return this.MemberwiseClone();
    }
    
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(targetItemUid);
        output.Write(targetItemId);
        // Write(byte) emits exactly one byte, which keeps remainGold at offset 15.
        output.Write(targetItemLevel);
        output.Write(remainGold);
    }
    
    public void StreamDecoding(BinaryReader src)
    {
        // The decode order must match StreamEncoding field for field, because the stream carries
        // no names or tags.
        retCode = src.ReadInt16();
        targetItemUid = src.ReadInt64();
        targetItemId = src.ReadInt32();
        targetItemLevel = src.ReadByte();
        remainGold = src.ReadInt32();
    }
}
