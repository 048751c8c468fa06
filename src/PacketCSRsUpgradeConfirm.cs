/*
 * Carries a response of a 32-bit return code, a 64-bit value named UpgradeComleteTicks, an item
 * id, a one-byte level and an item uid. These are encoded as 25 bytes (4 + 8 + 4 + 1 + 8) and
 * decoded in the same order.
 */
using System;
using System.IO;

public class PacketCSRsUpgradeConfirm
{
    /// <summary>
    /// This return code is four bytes wide, unlike the Int16 codes of several sibling responses,
    /// and StreamDecoding reads it with ReadInt32 to match.
    /// </summary>
    public Int32 retCode;
    public Int64 UpgradeComleteTicks;
    public Int32 targetItemId;
    public byte targetItemLevel;
    public Int64 targetItemUid;

    public PacketCSRsUpgradeConfirm()
    {
    }
    
    public PacketCSRsUpgradeConfirm(Int32 p_retCode, Int64 p_UpgradeComleteTicks, Int32 p_targetItemId, byte p_targetItemLevel, Int64 p_targetItemUid)
    {
        retCode = p_retCode;
        UpgradeComleteTicks = p_UpgradeComleteTicks;
        targetItemId = p_targetItemId;
        targetItemLevel = p_targetItemLevel;
        targetItemUid = p_targetItemUid;
    }
    
    public PacketCSRsUpgradeConfirm( PacketCSRsUpgradeConfirm p_PacketCSRsUpgradeConfirm )
    {
        retCode = p_PacketCSRsUpgradeConfirm.retCode;
        UpgradeComleteTicks = p_PacketCSRsUpgradeConfirm.UpgradeComleteTicks;
        targetItemId = p_PacketCSRsUpgradeConfirm.targetItemId;
        targetItemLevel = p_PacketCSRsUpgradeConfirm.targetItemLevel;
        targetItemUid = p_PacketCSRsUpgradeConfirm.targetItemUid;
    }
    
    public object Clone()
    {
        // Every field is a value type, so the shallow copy does not share state.
        return this.MemberwiseClone();
    }
    
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(UpgradeComleteTicks);
        output.Write(targetItemId);
        // The one-byte level comes before the item uid here, so the uid starts at offset 17.
        output.Write(targetItemLevel);
        output.Write(targetItemUid);
    }
    
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
        UpgradeComleteTicks = src.ReadInt64();
        targetItemId = src.ReadInt32();
        // The reads follow the encoding exactly; an extra or missing byte here would misread the
        // uid that follows.
        targetItemLevel = src.ReadByte();
        targetItemUid = src.ReadInt64();
    }
}
