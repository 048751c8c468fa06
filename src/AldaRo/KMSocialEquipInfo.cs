/*
 * Records a character's equipment as a character ID, three car part IDs each with an upgrade
 * level, a paint ID and a mastery level, and serializes them in declaration order. Each ID is four
 * bytes and each level one byte, so a record is 24 bytes on the wire: five int32 values and four
 * bytes. KMTimeAttackRecord embeds one of these after its time-attack result.
 */
using System.IO;

namespace AldaRo
{
	public class KMSocialEquipInfo  
	{
		public int CharacterID;
		public int CarBodyItemID;
		/// <summary>
		/// Upgrade levels are bytes, so they range from 0 to 255 and are written as a single byte
		/// each.
		/// </summary>
		public byte CarBodyUpgradeLevel;
		public int CarSpoilerItemID;
		public byte CarSpoilerUpgradeLevel;
		public int CarWheelItemID;
		public byte CarWheelUpgradeLevel;
        public int PaintID;
        public byte MasteryLevel;

        public KMSocialEquipInfo()
        {
        }

        public KMSocialEquipInfo(int p_CharacterID, int p_CarBodyItemID, byte p_CarBodyUpgradeLevel, int p_CarSpoilerItemID, byte p_CarSpoilerUpgradeLevel, int p_CarWheelItemID, byte p_CarWheelUpgradeLevel, int p_PaintID, byte p_MasteryLevel)
		{
			this.CharacterID = p_CharacterID;
			this.CarBodyItemID = p_CarBodyItemID;
			this.CarBodyUpgradeLevel = p_CarBodyUpgradeLevel;
			this.CarSpoilerItemID = p_CarSpoilerItemID;
			this.CarSpoilerUpgradeLevel = p_CarSpoilerUpgradeLevel;
			this.CarWheelItemID = p_CarWheelItemID;
			this.CarWheelUpgradeLevel = p_CarWheelUpgradeLevel;
			this.PaintID = p_PaintID;
			this.MasteryLevel = p_MasteryLevel;
		}

        public KMSocialEquipInfo(KMSocialEquipInfo p_KMSocialEquipInfo)
        {
            this.CharacterID = p_KMSocialEquipInfo.CharacterID;
            this.CarBodyItemID = p_KMSocialEquipInfo.CarBodyItemID;
            this.CarBodyUpgradeLevel = p_KMSocialEquipInfo.CarBodyUpgradeLevel;
            this.CarSpoilerItemID = p_KMSocialEquipInfo.CarSpoilerItemID;
            this.CarSpoilerUpgradeLevel = p_KMSocialEquipInfo.CarSpoilerUpgradeLevel;
            this.CarWheelItemID = p_KMSocialEquipInfo.CarWheelItemID;
            this.CarWheelUpgradeLevel = p_KMSocialEquipInfo.CarWheelUpgradeLevel;
            this.PaintID = p_KMSocialEquipInfo.PaintID;
            this.MasteryLevel = p_KMSocialEquipInfo.MasteryLevel;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        /// <summary>
        /// ID and level alternate on the wire, int32 then byte for each part, so a reader must
        /// follow this exact interleaving rather than read all IDs first.
        /// </summary>
        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (int)CharacterID );
			output.Write( (int)CarBodyItemID );
			output.Write( (byte)CarBodyUpgradeLevel );
			output.Write( (int)CarSpoilerItemID );
			output.Write( (byte)CarSpoilerUpgradeLevel );
			output.Write( (int)CarWheelItemID );
			output.Write( (byte)CarWheelUpgradeLevel );
			output.Write( (int)PaintID );
			output.Write( (byte)MasteryLevel );
		}

        /// <summary>
        /// Reads back the 24 bytes in the same interleaved order that StreamEncoding writes them.
        /// </summary>
        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	CharacterID = src.ReadInt32();
        	CarBodyItemID = src.ReadInt32();
        	CarBodyUpgradeLevel = src.ReadByte();
        	CarSpoilerItemID = src.ReadInt32();
        	CarSpoilerUpgradeLevel = src.ReadByte();
        	CarWheelItemID = src.ReadInt32();
        	CarWheelUpgradeLevel = src.ReadByte();
        	PaintID = src.ReadInt32();
        	MasteryLevel = src.ReadByte();
        }
    }
}
