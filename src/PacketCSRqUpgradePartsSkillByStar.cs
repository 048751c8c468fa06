/*
 * Carries an item uid and a nested AldaRo.KMProductItem named elementItem, encoded as 8 bytes for
 * the uid followed by the element item's own bytes and decoded in the same order.
 */
using System;
using System.IO;

public class PacketCSRqUpgradePartsSkillByStar
{
    public Int64 ItemUID;
    public AldaRo.KMProductItem elementItem;

    public PacketCSRqUpgradePartsSkillByStar()
    {
    }

    public PacketCSRqUpgradePartsSkillByStar(Int64 p_ItemUID, AldaRo.KMProductItem p_elementItem)
    {
        ItemUID = p_ItemUID;
        // The field receives a new instance built from the argument rather than the caller's
        // reference.
        elementItem = new AldaRo.KMProductItem(p_elementItem);
    }

    public PacketCSRqUpgradePartsSkillByStar(PacketCSRqUpgradePartsSkillByStar p_PacketCSRqUpgradePartsSkillByStar)
    {
        ItemUID = p_PacketCSRqUpgradePartsSkillByStar.ItemUID;
        elementItem = new AldaRo.KMProductItem(p_PacketCSRqUpgradePartsSkillByStar.elementItem);
    }

    public object Clone()
    {
        // The shallow copy shares elementItem with the original.
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(ItemUID);

        // A null elementItem is replaced by a default instance and kept, so the stream always
        // contains one.
        if (elementItem == null)
        {
            elementItem = new AldaRo.KMProductItem();
        }

        elementItem.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
        ItemUID = src.ReadInt64();

        // Each decode creates a new instance rather than reusing the old one.
        elementItem = new AldaRo.KMProductItem();
        elementItem.StreamDecoding(src);
    }
}
