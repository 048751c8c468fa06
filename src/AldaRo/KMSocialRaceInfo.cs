/*
 * Holds four race counters (wins, plays and the counts for two modes) and serializes them as four
 * int32 values, 16 bytes, in declaration order both ways.
 */
using System.IO;

namespace AldaRo
{
	public class KMSocialRaceInfo  
	{
		/// <summary>
		/// The counters are signed int32 and pass through without any check, so a negative value is
		/// encoded and decoded as is.
		/// </summary>
		public int WinCount;
		public int PlayCount;
		public int ItemModeCount;
		public int SpeedModeCount;

        public KMSocialRaceInfo()
        {
        }

        public KMSocialRaceInfo(int p_WinCount, int p_PlayCount, int p_ItemModeCount, int p_SpeedModeCount)
		{
			this.WinCount = p_WinCount;
			this.PlayCount = p_PlayCount;
			this.ItemModeCount = p_ItemModeCount;
			this.SpeedModeCount = p_SpeedModeCount;
		}

        public KMSocialRaceInfo(KMSocialRaceInfo p_KMSocialRaceInfo)
        {
            this.WinCount = p_KMSocialRaceInfo.WinCount;
            this.PlayCount = p_KMSocialRaceInfo.PlayCount;
            this.ItemModeCount = p_KMSocialRaceInfo.ItemModeCount;
            this.SpeedModeCount = p_KMSocialRaceInfo.SpeedModeCount;
        }

        /// <summary>
        /// All fields are value types, so the member-wise clone is independent of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (int)WinCount );
			output.Write( (int)PlayCount );
			output.Write( (int)ItemModeCount );
			output.Write( ( int)SpeedModeCount );
		}

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	WinCount = src.ReadInt32();
        	PlayCount = src.ReadInt32();
        	ItemModeCount = src.ReadInt32();
        	SpeedModeCount = src.ReadInt32();
        }
    }
}
