/*
 * Holds a single Int64 item uid; BinaryWriter writes it as 8 little-endian bytes, and
 * StreamDecoding restores it from the next 8 bytes.
 */
using System;
using System.IO;

public class PacketCSRqUpgradeItem
{
    public Int64 itemUid;

    public PacketCSRqUpgradeItem()
    {
    }
    
    public PacketCSRqUpgradeItem(Int64 p_itemUid)
    {
        itemUid = p_itemUid;
    }
    
    public PacketCSRqUpgradeItem( PacketCSRqUpgradeItem p_PacketCSRqUpgradeItem )
    {
        itemUid = p_PacketCSRqUpgradeItem.itemUid;
    }
    
    public object Clone()
    {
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
