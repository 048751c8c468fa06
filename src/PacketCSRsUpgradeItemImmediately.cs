/*
 * Carries a response of a 16-bit return code, an item uid, an item id, a one-byte level and
 * remainGold. It is encoded as 19 bytes at offsets 0, 2, 10, 14 and 15, the same layout as
 * PacketCSRsUpgradeItem, and decoded in that order.
 */
using System;
using System.IO;

public class PacketCSRsUpgradeItemImmediately
{
    public Int16 retCode;
    public Int64 targetItemUid;
    public Int32 targetItemId;
    /// <summary>
    /// A single byte, holding 0 to 255, written as one byte.
    /// </summary>
    public byte targetItemLevel;
    public Int32 remainGold;

    public PacketCSRsUpgradeItemImmediately()
    {
    }
    
    public PacketCSRsUpgradeItemImmediately(Int16 p_retCode, Int64 p_targetItemUid, Int32 p_targetItemId, byte p_targetItemLevel, Int32 p_remainGold)
    {
        retCode = p_retCode;
        targetItemUid = p_targetItemUid;
        targetItemId = p_targetItemId;
        targetItemLevel = p_targetItemLevel;
        remainGold = p_remainGold;
    }
    
    public PacketCSRsUpgradeItemImmediately( PacketCSRsUpgradeItemImmediately p_PacketCSRsUpgradeItemImmediately )
    {
        retCode = p_PacketCSRsUpgradeItemImmediately.retCode;
        targetItemUid = p_PacketCSRsUpgradeItemImmediately.targetItemUid;
        targetItemId = p_PacketCSRsUpgradeItemImmediately.targetItemId;
        targetItemLevel = p_PacketCSRsUpgradeItemImmediately.targetItemLevel;
        remainGold = p_PacketCSRsUpgradeItemImmediately.remainGold;
    }
    
    public object Clone()
    {
        // All fields are value types, so the clone is a full copy.
        return this.MemberwiseClone();
    }
    
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(targetItemUid);
        output.Write(targetItemId);
        // Write(byte) emits one byte, which places remainGold at offset 15.
        output.Write(targetItemLevel);
        output.Write(remainGold);
    }
    
    public void StreamDecoding(BinaryReader src)
    {
        // The decode order and widths must match StreamEncoding, because nothing in the stream
        // marks where a field starts.
        retCode = src.ReadInt16();
        targetItemUid = src.ReadInt64();
        targetItemId = src.ReadInt32();
        targetItemLevel = src.ReadByte();
        remainGold = src.ReadInt32();
    }
}
