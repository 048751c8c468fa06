/*
 * Writes and reads the player's ranking card as a fixed 33-byte record: six Int32 values, one
 * Int64 total score and one level byte, with no length prefixes.
 */
using System.IO;

namespace AldaRo
{
	/// <summary>
	/// The player's own weekly ranking card: scores, level and experience, plays, wins and gold.
	/// </summary>
	public class KMMyPlayerInfo
	{
		public int currScore;
		public int highScore;
		public long totalScore;
		public byte level;
		public int exp;
		public int playCount;
		public int winCount;
		public int totalGold;

		public KMMyPlayerInfo()
		{
		}

		public KMMyPlayerInfo(KMMyPlayerInfo p_KMMyPlayerInfo)
		{
			this.currScore = p_KMMyPlayerInfo.currScore;
			this.highScore = p_KMMyPlayerInfo.highScore;
			this.totalScore = p_KMMyPlayerInfo.totalScore;
			this.level = p_KMMyPlayerInfo.level;
			this.exp = p_KMMyPlayerInfo.exp;
			this.playCount = p_KMMyPlayerInfo.playCount;
			this.winCount = p_KMMyPlayerInfo.winCount;
			this.totalGold = p_KMMyPlayerInfo.totalGold;
		}

		/// <summary>
		/// The order is currScore, highScore, totalScore, level, exp, playCount, winCount,
		/// totalGold; StreamDecoding must read the same types in the same order, or every field
		/// after a mismatch is shifted.
		/// </summary>
		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(currScore);
			output.Write(highScore);
			output.Write(totalScore);
			output.Write(level);
			output.Write(exp);
			output.Write(playCount);
			output.Write(winCount);
			output.Write(totalGold);
		}

		/// <summary>
		/// Needs at least 33 bytes left in the stream; with fewer, BinaryReader throws
		/// EndOfStreamException partway through, and the fields read before that point are already
		/// set.
		/// </summary>
		public void StreamDecoding(BinaryReader src)
		{
			currScore = src.ReadInt32();
			highScore = src.ReadInt32();
			totalScore = src.ReadInt64();
			level = src.ReadByte();
			exp = src.ReadInt32();
			playCount = src.ReadInt32();
			winCount = src.ReadInt32();
			totalGold = src.ReadInt32();
		}
	}
}
