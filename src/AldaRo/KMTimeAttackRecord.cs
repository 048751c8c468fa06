/*
 * Combines a time-attack result with the equipment used for it. It serializes the result block
 * followed by the equipment block, each through its own StreamEncoding and StreamDecoding. The
 * value and copy constructors build new inner objects through their copy constructors, while Clone
 * shares them.
 */
using System.IO;

namespace AldaRo
{
	public class KMTimeAttackRecord  
	{
		public KMTimeAttackResult TimeAttackInfo;
		public KMSocialEquipInfo EquipInfo;
        public KMTimeAttackRecord()
        {
        }

		public KMTimeAttackRecord( KMTimeAttackResult p_TimeAttackInfo, KMSocialEquipInfo p_EquipInfo )
		{
			this.TimeAttackInfo = new KMTimeAttackResult( p_TimeAttackInfo );
			this.EquipInfo = new KMSocialEquipInfo( p_EquipInfo );
		}

		public KMTimeAttackRecord( KMTimeAttackRecord p_KMTimeAttackRecord )
		{
			this.TimeAttackInfo = new KMTimeAttackResult( p_KMTimeAttackRecord.TimeAttackInfo );
			this.EquipInfo = new KMSocialEquipInfo( p_KMTimeAttackRecord.EquipInfo );
		}

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
            // Null parts are replaced with defaults before writing, so both blocks are always
            // present for StreamDecoding.
            if (TimeAttackInfo == null) TimeAttackInfo = new KMTimeAttackResult();
			TimeAttackInfo.StreamEncoding( output );
            if (EquipInfo == null) EquipInfo = new KMSocialEquipInfo();
			EquipInfo.StreamEncoding( output );
		}

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	TimeAttackInfo = new KMTimeAttackResult();
        	TimeAttackInfo.StreamDecoding( src );
        	EquipInfo = new KMSocialEquipInfo();
        	EquipInfo.StreamDecoding( src );
        }
    }
}
