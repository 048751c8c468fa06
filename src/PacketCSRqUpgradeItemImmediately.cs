/*
 * Holds a single Int64 item uid, encoded as 8 little-endian bytes and decoded from the next 8
 * bytes of the reader.
 */
using System;
using System.IO;

public class PacketCSRqUpgradeItemImmediately
{
    public Int64 itemUid;

    public PacketCSRqUpgradeItemImmediately()
    {
    }
    
    public PacketCSRqUpgradeItemImmediately(Int64 p_itemUid)
    {
        itemUid = p_itemUid;
    }
    
    public PacketCSRqUpgradeItemImmediately( PacketCSRqUpgradeItemImmediately p_PacketCSRqUpgradeItemImmediately )
    {
        itemUid = p_PacketCSRqUpgradeItemImmediately.itemUid;
    }
    
    public object Clone()
    {
        // The only field is a value, so the MemberwiseClone result shares nothing with the
        // original.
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
