/*
 * Holds a stage number and a remaining count, serialized as a two-byte short followed by a
 * four-byte int, six bytes in all, and read back in that order.
 */
using System.IO;

namespace AldaRo
{
	public class KMDailyStageInfo  
	{// 데일리 모드 스테이지
		public short StageNumber;
		public int RemainCount;

        public KMDailyStageInfo()
        {
        }

        public KMDailyStageInfo(short p_StageNumber, int p_RemainCount)
		{
			this.StageNumber = p_StageNumber;
			this.RemainCount = p_RemainCount;
		}

        public KMDailyStageInfo(KMDailyStageInfo p_KMDailyStageInfo)
        {
            this.StageNumber = p_KMDailyStageInfo.StageNumber;
            this.RemainCount = p_KMDailyStageInfo.RemainCount;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (short)StageNumber );
			output.Write( (int)RemainCount );
		}

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	// StageNumber is read with ReadInt16 to match the two-byte write. Reading four bytes
        	// would consume the start of RemainCount.
        	StageNumber = src.ReadInt16();
        	RemainCount = src.ReadInt32();
        }
    }
}
