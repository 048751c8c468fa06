/*
 * Wraps one 64-bit item uid that is encoded as exactly 8 bytes and decoded from the same 8 bytes
 * in order.
 */
using System;
using System.IO;

public class PacketCSRqUpgradeItemClass
{
    public Int64 itemUid;

    public PacketCSRqUpgradeItemClass()
    {
    }

    public PacketCSRqUpgradeItemClass(Int64 p_itemUid)
    {
        itemUid = p_itemUid;
    }

    public PacketCSRqUpgradeItemClass(PacketCSRqUpgradeItemClass p_PacketCSRqUpgradeItemClass)
    {
        itemUid = p_PacketCSRqUpgradeItemClass.itemUid;
    }

    public object Clone()
    {
        // With only a value-type field, this shallow copy is independent of the original.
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
