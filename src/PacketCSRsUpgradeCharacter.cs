/*
 * Carries a response of a 16-bit return code, an item uid, an item id, a one-byte level and a
 * 32-bit remainRara value. It encodes them as 19 bytes at offsets 0, 2, 10, 14 and 15, and decodes
 * them from the same offsets.
 */
using System;
using System.IO;

public class PacketCSRsUpgradeCharacter
{
    public Int16 retCode;
    public Int64 targetItemUid;
    public Int32 targetItemId;
    /// <summary>
    /// A single byte holds levels from 0 to 255, and it takes one byte in the stream.
    /// </summary>
    public byte targetItemLevel;
    public Int32 remainRara;

    public PacketCSRsUpgradeCharacter()
    {
    }
    
    public PacketCSRsUpgradeCharacter(Int16 p_retCode, Int64 p_targetItemUid, Int32 p_targetItemId, byte p_targetItemLevel, Int32 p_remainRara)
    {
        retCode = p_retCode;
        targetItemUid = p_targetItemUid;
        targetItemId = p_targetItemId;
        targetItemLevel = p_targetItemLevel;
        remainRara = p_remainRara;
    }
    
    public PacketCSRsUpgradeCharacter( PacketCSRsUpgradeCharacter p_PacketCSRsUpgradeCharacter )
    {
        retCode = p_PacketCSRsUpgradeCharacter.retCode;
        targetItemUid = p_PacketCSRsUpgradeCharacter.targetItemUid;
        targetItemId = p_PacketCSRsUpgradeCharacter.targetItemId;
        targetItemLevel = p_PacketCSRsUpgradeCharacter.targetItemLevel;
        remainRara = p_PacketCSRsUpgradeCharacter.remainRara;
    }
    
    public object Clone()
    {
        // All fields are value types, so this shallow copy is a full copy.
        return this.MemberwiseClone();
    }
    
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(targetItemUid);
        output.Write(targetItemId);
        // Write(byte) emits one byte, which places remainRara at offset 15 of the 19-byte record.
        output.Write(targetItemLevel);
        output.Write(remainRara);
    }
    
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        targetItemUid = src.ReadInt64();
        targetItemId = src.ReadInt32();
        // ReadByte must pair with the single byte written for the level; any wider read would
        // misalign remainRara.
        targetItemLevel = src.ReadByte();
        remainRara = src.ReadInt32();
    }
}
