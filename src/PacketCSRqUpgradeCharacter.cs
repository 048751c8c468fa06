/*
 * Carries a 64-bit item uid and a 32-bit item id, encoded as 12 bytes with the uid first and
 * decoded in the same order.
 */
using System;
using System.IO;

public class PacketCSRqUpgradeCharacter
{
    public Int64 itemUid;
    public Int32 itemId;
    
    public PacketCSRqUpgradeCharacter()
    {
    }
    
    public PacketCSRqUpgradeCharacter(Int64 p_itemUid, Int32 p_itemId)
    {
        itemUid = p_itemUid;
        itemId = p_itemId;
    }
    
    public PacketCSRqUpgradeCharacter( PacketCSRqUpgradeCharacter p_PacketCSRqUpgradeCharacter )
    {
        itemUid = p_PacketCSRqUpgradeCharacter.itemUid;
        itemId = p_PacketCSRqUpgradeCharacter.itemId;
    }
    
    public object Clone()
    {
        // Both fields are value types, so this shallow copy does not depend on the original
        // afterwards.
        return this.MemberwiseClone();
    }
    
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(itemUid);
        output.Write(itemId);
    }
    
    public void StreamDecoding(BinaryReader src)
    {
        itemUid = src.ReadInt64();
        itemId = src.ReadInt32();
     }
}
