/*
 * Carries one career-race condition as a type byte and an int value, serialized as five bytes in
 * that order by StreamEncoding and read back in the same order by StreamDecoding.
 */
using System.IO;

namespace AldaRo
{
	public class KMCareerRaceCondition  
	{// 커리어 레이스 조건
        public byte ConditionType;	// 조건 타입
        public int ConditionValue;

        public KMCareerRaceCondition()
        {
        }

        public KMCareerRaceCondition(byte p_ConditionType, int p_ConditionValue)
		{
			this.ConditionType = p_ConditionType;
			this.ConditionValue = p_ConditionValue;
		}

        public KMCareerRaceCondition(KMCareerRaceCondition p_KMCareerRaceCondition)
        {
            this.ConditionType = p_KMCareerRaceCondition.ConditionType;
            this.ConditionValue = p_KMCareerRaceCondition.ConditionValue;
        }

        /// <summary>
        /// MemberwiseClone is enough here because both fields are value types, so the copy shares
        /// nothing with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (byte)ConditionType );
			output.Write( (int)ConditionValue );
		}

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	ConditionType = src.ReadByte();
        	ConditionValue = src.ReadInt32();
        }
    }
}
