/*
 * Carries an item uid and a nested AldaRo.KMProductItem named ElementItem, written as 8 bytes for
 * the uid followed by the element item's own encoding. StreamDecoding mirrors that order and
 * always ends with a new ElementItem.
 */
using System;
using System.IO;
    public class PacketCSRqUpgradePartsSkillByGold
    {
        public Int64 ItemUID;
        public AldaRo.KMProductItem ElementItem;

        public PacketCSRqUpgradePartsSkillByGold()
        {
        }

        public PacketCSRqUpgradePartsSkillByGold(Int64 p_ItemUID, AldaRo.KMProductItem p_ElementItem)
        {
            ItemUID = p_ItemUID;
            // The field receives a new instance built from the argument, not the caller's
            // reference.
            ElementItem = new AldaRo.KMProductItem(p_ElementItem);
        }

        public PacketCSRqUpgradePartsSkillByGold(PacketCSRqUpgradePartsSkillByGold p_PacketCSRqUpgradePartsSkillByGold)
        {
            ItemUID = p_PacketCSRqUpgradePartsSkillByGold.ItemUID;
            ElementItem = new AldaRo.KMProductItem(p_PacketCSRqUpgradePartsSkillByGold.ElementItem);
        }

        public object Clone()
        {
            // The shallow copy shares the ElementItem instance, unlike the copy constructor, which
            // builds a new one.
            return this.MemberwiseClone();
        }

        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(ItemUID);

            // A null element item is encoded as a default instance, which stays assigned to the
            // field.
            if (ElementItem == null)
            {
                ElementItem = new AldaRo.KMProductItem();
            }

            ElementItem.StreamEncoding(output);
        }

        public void StreamDecoding(BinaryReader src)
        {
            ItemUID = src.ReadInt64();

            // A new instance is created before its fields are decoded, so an object that other
            // code still holds is not changed.
            ElementItem = new AldaRo.KMProductItem();
            ElementItem.StreamDecoding(src);
        }
    };
