/*
 * Carries a response of a 32-bit return code, a target item uid, a nested AldaRo.KMSkillInfo,
 * start ticks, and an element item id and quantity. StreamEncoding writes 12 bytes, then the skill
 * info's own encoding, then 16 more bytes, and StreamDecoding reads the same sequence. Because the
 * skill info's length is set by its own code, the trailing fields sit at a variable offset.
 */
using System;
using System.IO;

    public class PacketCSRsUpgradePartsSkillByGold
    {
        /// <summary>
        /// Four bytes on the wire, and StreamDecoding reads it with ReadInt32 to match.
        /// </summary>
        public Int32             retCode;
        public Int64             TargetItemUID;
        public AldaRo.KMSkillInfo SkillInfo;
        public Int64             UpgradeStartTicks;
	    public Int32             ElementItemID;
	    public Int32 ElementQty;

        public PacketCSRsUpgradePartsSkillByGold()
        {
        }

        public PacketCSRsUpgradePartsSkillByGold(Int32 p_retCode, Int64 p_TargetItemUID, AldaRo.KMSkillInfo p_SkillInfo, Int64 p_UpgradeStartTicks, Int32 p_ElementItemID, Int32 p_ElementQty)
        {
            retCode = p_retCode;
            TargetItemUID = p_TargetItemUID;
            // The field receives a new instance built from the argument rather than the caller's
            // reference.
            SkillInfo = new AldaRo.KMSkillInfo(p_SkillInfo);
            UpgradeStartTicks = p_UpgradeStartTicks;
            ElementItemID = p_ElementItemID;
            ElementQty = p_ElementQty;
        }

        public PacketCSRsUpgradePartsSkillByGold(PacketCSRsUpgradePartsSkillByGold p_PacketCSRsUpgradePartsSkillByGold)
        {
            retCode = p_PacketCSRsUpgradePartsSkillByGold.retCode;
            TargetItemUID = p_PacketCSRsUpgradePartsSkillByGold.TargetItemUID;
            SkillInfo = new AldaRo.KMSkillInfo(p_PacketCSRsUpgradePartsSkillByGold.SkillInfo);
            UpgradeStartTicks = p_PacketCSRsUpgradePartsSkillByGold.UpgradeStartTicks;
            ElementItemID = p_PacketCSRsUpgradePartsSkillByGold.ElementItemID;
            ElementQty = p_PacketCSRsUpgradePartsSkillByGold.ElementQty;
        }

        public object Clone()
        {
            // The shallow copy shares the SkillInfo instance, unlike the copy constructor, which
            // builds a new one.
            return this.MemberwiseClone();
        }

        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(retCode);
            output.Write(TargetItemUID);

            // A null skill info is encoded as a default instance, which stays assigned, so the
            // bytes after it are still read at the right place.
            if (SkillInfo == null)
            {
                SkillInfo = new AldaRo.KMSkillInfo();
            }

            SkillInfo.StreamEncoding(output);
            // The three trailing fields come after the nested skill info, so a change to
            // KMSkillInfo's encoding moves them too.
            output.Write(UpgradeStartTicks);
            output.Write(ElementItemID);
            output.Write(ElementQty);
        }

        public void StreamDecoding(BinaryReader src)
        {
            retCode = src.ReadInt32();
            TargetItemUID = src.ReadInt64();

            // A new instance decodes its own bytes and leaves the reader positioned at
            // UpgradeStartTicks for the next three reads.
            SkillInfo = new AldaRo.KMSkillInfo();
            SkillInfo.StreamDecoding(src);
            UpgradeStartTicks = src.ReadInt64();
            ElementItemID = src.ReadInt32();
            ElementQty = src.ReadInt32();
        }
    };
