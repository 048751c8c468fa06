/*
 * Carries one career-race reward as a type byte, an item ID and a quantity. It has constructors
 * for values or copying, and a fixed nine-byte binary form: one byte followed by two little-endian
 * int32 values.
 */
using System.IO;

namespace AldaRo
{
	public class KMCareerRaceReward  
	{
        public byte RewardType;	// 보상 타입
        public int RewardID;
        public int RewardQuantity;

        public KMCareerRaceReward()
        {
        }

        public KMCareerRaceReward(byte p_RewardType, int p_RewardID, int p_RewardQuantity)
		{
			this.RewardType = p_RewardType;
			this.RewardID = p_RewardID;
			this.RewardQuantity = p_RewardQuantity;
		}

        public KMCareerRaceReward(KMCareerRaceReward p_KMCareerRaceReward)
        {
            this.RewardType = p_KMCareerRaceReward.RewardType;
            this.RewardID = p_KMCareerRaceReward.RewardID;
            this.RewardQuantity = p_KMCareerRaceReward.RewardQuantity;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (byte)RewardType );
			output.Write( (int)RewardID );
			output.Write( (int)RewardQuantity );
		}

        /// <summary>
        /// Reads the three fields in the order StreamEncoding writes them. Because ID and quantity
        /// are both int32, reading them in another order would swap them silently.
        /// </summary>
        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	RewardType = src.ReadByte();
        	RewardID = src.ReadInt32();
        	RewardQuantity = src.ReadInt32();
        }
    }
}
