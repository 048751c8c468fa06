/*
 * Carries a response of a 16-bit return code, an item uid, an item id, one-byte class and level
 * fields, and remainRara. These are encoded as 20 bytes (2 + 8 + 4 + 1 + 1 + 4) and decoded in the
 * same order.
 */
using System;
using System.IO;

public class PacketCSRsUpgradeItemClass
{
    public Int16 retCode;
    public Int64 targetItemUid;
    public Int32 targetItemId;
    /// <summary>
    /// One byte, holding 0 to 255, written just before the level.
    /// </summary>
    public byte targetItemClass;
    public byte targetItemLevel;
    public Int32 remainRara;

    public PacketCSRsUpgradeItemClass()
    {
    }

    public PacketCSRsUpgradeItemClass(Int16 p_retCode, Int64 p_targetItemUid, Int32 p_targetItemId, byte p_targetItemClass, byte p_targetItemLevel, Int32 p_remainRara)
    {
        retCode = p_retCode;
        targetItemUid = p_targetItemUid;
        targetItemId = p_targetItemId;
        targetItemClass = p_targetItemClass;
        targetItemLevel = p_targetItemLevel;
        remainRara = p_remainRara;
    }

    public PacketCSRsUpgradeItemClass(PacketCSRsUpgradeItemClass p_PacketCSRsUpgradeItemClass)
    {
        retCode = p_PacketCSRsUpgradeItemClass.retCode;
        targetItemUid = p_PacketCSRsUpgradeItemClass.targetItemUid;
        targetItemId = p_PacketCSRsUpgradeItemClass.targetItemId;
        targetItemClass = p_PacketCSRsUpgradeItemClass.targetItemClass;
        targetItemLevel = p_PacketCSRsUpgradeItemClass.targetItemLevel;
        remainRara = p_PacketCSRsUpgradeItemClass.remainRara;
    }

    public object Clone()
    {
        // Every field is a value, so the shallow copy is independent.
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(targetItemUid);
        output.Write(targetItemId);
        // The class byte is at offset 14 and the level byte at offset 15; both are single bytes,
        // so swapping them would go unnoticed by the reader.
        output.Write(targetItemClass);
        output.Write(targetItemLevel);
        output.Write(remainRara);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        targetItemUid = src.ReadInt64();
        targetItemId = src.ReadInt32();
        targetItemClass = src.ReadByte();
        targetItemLevel = src.ReadByte();
        // remainRara starts at offset 16, after the two single-byte fields.
        remainRara = src.ReadInt32();
    }
}
