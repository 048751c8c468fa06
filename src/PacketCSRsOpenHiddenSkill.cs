/*
 * Carries a 16-bit return code, an item uid, a 32-bit skill id and a Boolean flag, encoded as 15
 * bytes: 2 + 8 + 4 + 1. StreamDecoding reads the same widths in the same order.
 */
using System;
using System.IO;

public class PacketCSRsOpenHiddenSkill
{
    /// <summary>
    /// Two bytes on the wire, because Write picks its overload from the Int16 field type; changing
    /// the type changes the layout for both sides.
    /// </summary>
    public Int16 retCode;
    public Int64 itemUid;
    public Int32 skillID;
    public Boolean bGacha;

    public PacketCSRsOpenHiddenSkill()
    {
    }

    public PacketCSRsOpenHiddenSkill(Int16 p_retCode, Int64 p_itemUid, Int32 p_skillID, Boolean p_bGacha)
    {
        retCode = p_retCode;
        itemUid = p_itemUid;
        skillID = p_skillID;
        bGacha = p_bGacha;
    }

    public PacketCSRsOpenHiddenSkill(PacketCSRsOpenHiddenSkill p_PacketCSRsOpenHiddenSkill)
    {
        retCode = p_PacketCSRsOpenHiddenSkill.retCode;
        itemUid = p_PacketCSRsOpenHiddenSkill.itemUid;
        skillID = p_PacketCSRsOpenHiddenSkill.skillID;
        bGacha = p_PacketCSRsOpenHiddenSkill.bGacha;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(itemUid);
        output.Write(skillID);
        output.Write(bGacha);
    }

    public void StreamDecoding(BinaryReader src)
    {
        // Each Read call must match the width of its Write; reading the return code as Int32 would
        // consume 2 bytes of the uid.
        retCode = src.ReadInt16();
        itemUid = src.ReadInt64();
        skillID = src.ReadInt32();
        bGacha = src.ReadBoolean();
    }
}
