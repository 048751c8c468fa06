/*
 * Carries a response of a 16-bit return code, an item uid, remainSilver, two 64-bit tick fields,
 * and an element item id and quantity. It is encoded as 38 bytes (2 + 8 + 4 + 8 + 8 + 4 + 4) and
 * decoded in the same order.
 */
using System;
using System.IO;

public class PacketCSRsUpgradeItemBySilver
{
    public Int16 retCode;
    public Int64 targetItemUid;
    public Int32 remainSilver;
    /// <summary>
    /// Written before UpgradeStartTicks in both the constructor and the stream.
    /// </summary>
    public Int64 UpgradeComleteTicks;
    public Int64 UpgradeStartTicks;
    public Int32 useElementItemID;
    public Int32 useElementItemQty;

    public PacketCSRsUpgradeItemBySilver()
    {
    }

    public PacketCSRsUpgradeItemBySilver(Int16 p_retCode, Int64 p_targetItemUid, Int32 p_remainSilver, Int64 p_UpgradeComleteTicks, Int64 p_UpgradeStartTicks, Int32 p_useElementItemID, Int32 p_useElementItemQty)
    {
        retCode = p_retCode;
        targetItemUid = p_targetItemUid;
        remainSilver = p_remainSilver;
        UpgradeComleteTicks = p_UpgradeComleteTicks;
        UpgradeStartTicks = p_UpgradeStartTicks;
        useElementItemID = p_useElementItemID;
        useElementItemQty = p_useElementItemQty;
    }

    public PacketCSRsUpgradeItemBySilver(PacketCSRsUpgradeItemBySilver p_PacketCSRsUpgradeItemBySilver)
    {
        retCode = p_PacketCSRsUpgradeItemBySilver.retCode;
        targetItemUid = p_PacketCSRsUpgradeItemBySilver.targetItemUid;
        remainSilver = p_PacketCSRsUpgradeItemBySilver.remainSilver;
        UpgradeComleteTicks = p_PacketCSRsUpgradeItemBySilver.UpgradeComleteTicks;
        UpgradeStartTicks = p_PacketCSRsUpgradeItemBySilver.UpgradeStartTicks;
        useElementItemID = p_PacketCSRsUpgradeItemBySilver.useElementItemID;
        useElementItemQty = p_PacketCSRsUpgradeItemBySilver.useElementItemQty;
    }

    public object Clone()
    {
        // Every field is a value type, so the clone shares nothing with the original.
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(targetItemUid);
        output.Write(remainSilver);
        // Complete ticks go at offset 14 and start ticks at offset 22; both are Int64, so a reader
        // that swaps them gets exchanged values without any error.
        output.Write(UpgradeComleteTicks);
        output.Write(UpgradeStartTicks);
        output.Write(useElementItemID);
        output.Write(useElementItemQty);
    }

    public void StreamDecoding(BinaryReader src)
    {
        // The reads mirror the encoding widths 2, 8, 4, 8, 8, 4 and 4; a mismatch in any of them
        // shifts every later field.
        retCode = src.ReadInt16();
        targetItemUid = src.ReadInt64();
        remainSilver = src.ReadInt32();
        UpgradeComleteTicks = src.ReadInt64();
        UpgradeStartTicks = src.ReadInt64();
        useElementItemID = src.ReadInt32();
        useElementItemQty = src.ReadInt32();
    }
}
