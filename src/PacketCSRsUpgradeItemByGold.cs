/*
 * Carries a response of a 16-bit return code, an item uid, an item id, a one-byte level,
 * remainGold, and an element item id and quantity. StreamEncoding writes them as 27 bytes (2 + 8 +
 * 4 + 1 + 4 + 4 + 4), and StreamDecoding reads them back in the same order.
 */
using System;
using System.IO;

public class PacketCSRsUpgradeItemByGold
{
    public Int16 retCode;
    public Int64 targetItemUid;
    public Int32 targetItemId;
    /// <summary>
    /// One byte on the wire, covering levels 0 to 255.
    /// </summary>
    public byte targetItemLevel;
    public Int32 remainGold;
    public Int32 useElementItemID;
    public Int32 useElementItemQty;

    public PacketCSRsUpgradeItemByGold()
    {
    }

    public PacketCSRsUpgradeItemByGold(Int16 p_retCode, Int64 p_targetItemUid, Int32 p_targetItemId, byte p_targetItemLevel, Int32 p_remainGold, Int32 p_useElementItemID, Int32 p_useElementItemQty)
    {
        retCode = p_retCode;
        targetItemUid = p_targetItemUid;
        targetItemId = p_targetItemId;
        targetItemLevel = p_targetItemLevel;
        remainGold = p_remainGold;
        useElementItemID = p_useElementItemID;
        useElementItemQty = p_useElementItemQty;
    }

    public PacketCSRsUpgradeItemByGold(PacketCSRsUpgradeItemByGold p_PacketCSRsUpgradeItemByGold)
    {
        retCode = p_PacketCSRsUpgradeItemByGold.retCode;
        targetItemUid = p_PacketCSRsUpgradeItemByGold.targetItemUid;
        targetItemId = p_PacketCSRsUpgradeItemByGold.targetItemId;
        targetItemLevel = p_PacketCSRsUpgradeItemByGold.targetItemLevel;
        remainGold = p_PacketCSRsUpgradeItemByGold.remainGold;
        useElementItemID = p_PacketCSRsUpgradeItemByGold.useElementItemID;
        useElementItemQty = p_PacketCSRsUpgradeItemByGold.useElementItemQty;
    }

    public object Clone()
    {
        // All seven fields are value types, so the shallow copy is complete.
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(targetItemUid);
        output.Write(targetItemId);
        output.Write(targetItemLevel);
        // The last three fields are all Int32, so remainGold sits at offset 15, the element id at
        // 19 and the quantity at 23.
        output.Write(remainGold);
        output.Write(useElementItemID);
        output.Write(useElementItemQty);
    }

    public void StreamDecoding(BinaryReader src)
    {
        // The stream carries no markers, so reading the three trailing Int32 values in another
        // order would swap their values without any error.
        retCode = src.ReadInt16();
        targetItemUid = src.ReadInt64();
        targetItemId = src.ReadInt32();
        targetItemLevel = src.ReadByte();
        remainGold = src.ReadInt32();
        useElementItemID = src.ReadInt32();
        useElementItemQty = src.ReadInt32();
    }
}
