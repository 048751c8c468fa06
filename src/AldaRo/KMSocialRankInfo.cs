/*
 * Holds a current score and a high score and serializes them as two int32 values, eight bytes, in
 * the same order both ways.
 */
using UnityEngine;
using System.IO;

namespace AldaRo
{
    public class KMSocialRankInfo
    {
        public int CurrentScore;
        public int HighScore;

        public KMSocialRankInfo()
        {
        }

        public KMSocialRankInfo(int p_CurrentScore, int p_HighScore)
		{
			this.CurrentScore = p_CurrentScore;
			this.HighScore = p_HighScore;
		}

        /// <summary>
        /// Copies both scores. No relation between them, such as the high score being at least the
        /// current one, is enforced here.
        /// </summary>
        public KMSocialRankInfo(KMSocialRankInfo p_KMSocialRankInfo)
        {
            this.CurrentScore = p_KMSocialRankInfo.CurrentScore;
            this.HighScore = p_KMSocialRankInfo.HighScore;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (int)CurrentScore );
			output.Write( (int)HighScore );
		}

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	CurrentScore = src.ReadInt32();
        	HighScore = src.ReadInt32();
        }
    }
}
