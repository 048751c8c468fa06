/*
 * Stores a stage number with an array of completion flags and serializes it as a short, an int32
 * count, then one byte per flag. The array constructor and the copy constructor both copy the
 * flags element by element, so the new object owns its own array.
 */
using System.IO;

namespace AldaRo
{
	public class KMCareerStageInfo  
	{// 커리어 모드 스테이지
		public short StageNumber;
		public bool[] Complete;

        public KMCareerStageInfo()
        {
        }

        public KMCareerStageInfo(short p_StageNumber, bool[] p_Complete)
		{
			this.StageNumber = p_StageNumber;
			Complete = new bool[p_Complete.Length];
			for (int i = 0; i < p_Complete.Length; i++)
			{
				Complete[i] = p_Complete[i];
			}
		}

        public KMCareerStageInfo(KMCareerStageInfo p_KMCareerStageInfo)
        {
            this.StageNumber = p_KMCareerStageInfo.StageNumber;
            Complete = new bool[p_KMCareerStageInfo.Complete.Length];
            for (int i = 0; i < p_KMCareerStageInfo.Complete.Length; i++)
            {
                Complete[i] = p_KMCareerStageInfo.Complete[i];
            }
        }

        /// <summary>
        /// MemberwiseClone copies the reference to Complete, so the clone and the original share
        /// one flag array, unlike with the copy constructor.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (short)StageNumber );
			output.Write( (int)Complete.Length );
			for(int l_i = 0; l_i < Complete.Length; l_i++)
			{
				output.Write( (bool)Complete[l_i] );
			}
		}

        private static int ReadLength(BinaryReader src)
        {
            int length = src.ReadInt32();
            Stream stream = src.BaseStream;
            if (length < 0 || (stream.CanSeek && length > stream.Length - stream.Position))
                throw new EndOfStreamException();
            return length;
        }

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	StageNumber = src.ReadInt16();
        	// Each flag is one byte on the wire, so ReadLength's count check matches the data
        	// exactly. With 3 bytes left, a count of 4 is rejected before the array is allocated.
        	int l_sizeComplete = ReadLength(src);
        	Complete = new bool[l_sizeComplete];
        	for (int l_i = 0; l_i < Complete.Length; l_i++)
        	{
        		Complete[l_i] = src.ReadBoolean();
        	}
        }
    }
}
