/*
 * Wraps a single 64-bit item uid, which is encoded as exactly 8 bytes and decoded from the next 8
 * bytes of the reader.
 */
using System;
using System.IO;

public class PacketCSRqUpgradeConfirm
{
    public Int64 itemUid;

    public PacketCSRqUpgradeConfirm()
    {
    }
    
    public PacketCSRqUpgradeConfirm(Int64 p_itemUid)
    {
        itemUid = p_itemUid;
    }
    
    public PacketCSRqUpgradeConfirm( PacketCSRqUpgradeConfirm p_PacketCSRqUpgradeConfirm )
    {
        itemUid = p_PacketCSRqUpgradeConfirm.itemUid;
    }
    
    public object Clone()
    {
        // The only field is a value type, so the shallow copy is a full copy.
        return this.MemberwiseClone();
    }
    
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(itemUid);
    }
    
    public void StreamDecoding(BinaryReader src)
    {
        itemUid = src.ReadInt64();
    }
}
