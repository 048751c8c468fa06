using System.IO;

namespace AldaRo
{
	/// <summary>
	/// An app friend's rank score in the app-friends rank reply, found by the platform ID the
	/// request sent: Int64 platformID then Int32 score.
	/// </summary>
	public class KMAppFriendRankScoreInfo
	{
		public long platformID;
		public int score;

		public KMAppFriendRankScoreInfo()
		{
		}

		public KMAppFriendRankScoreInfo(KMAppFriendRankScoreInfo p_KMAppFriendRankScoreInfo)
		{
			this.platformID = p_KMAppFriendRankScoreInfo.platformID;
			this.score = p_KMAppFriendRankScoreInfo.score;
		}

		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(platformID);
			output.Write(score);
		}

		public void StreamDecoding(BinaryReader src)
		{
			platformID = src.ReadInt64();
			score = src.ReadInt32();
		}
	}
}
