/*
 * Carries a 64-bit item uid and a Boolean coupon flag, encoded as 9 bytes: 8 for the uid, then 1
 * for the flag.
 */
using System;
using System.IO;

public class PacketCSRqOpenHiddenSkill
{
    public Int64 itemUid;
    public Boolean IsUseCoupon;

    public PacketCSRqOpenHiddenSkill()
    {
    }

    public PacketCSRqOpenHiddenSkill(Int64 p_itemUid, Boolean p_IsUseCoupon)
    {
        itemUid = p_itemUid;
        IsUseCoupon = p_IsUseCoupon;
    }

    public PacketCSRqOpenHiddenSkill(PacketCSRqOpenHiddenSkill p_PacketCSRqOpenHiddenSkill)
    {
        itemUid = p_PacketCSRqOpenHiddenSkill.itemUid;
        IsUseCoupon = p_PacketCSRqOpenHiddenSkill.IsUseCoupon;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(itemUid);
        output.Write(IsUseCoupon);
    }

    public void StreamDecoding(BinaryReader src)
    {
        // The reads must keep the encoding's order and widths; swapping them would shift every
        // following byte.
        itemUid = src.ReadInt64();
        IsUseCoupon = src.ReadBoolean();
    }
}
