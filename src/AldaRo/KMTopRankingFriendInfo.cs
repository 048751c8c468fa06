using System.IO;

namespace AldaRo
{
	/// <summary>
	/// A friend in the weekly ranking: user UID, weekly score and the car body the friend drives.
	/// </summary>
	public class KMTopRankingFriendInfo
	{
		public long userUID;
		public int score;
		public int carBodyItemID;

		public KMTopRankingFriendInfo()
		{
		}

		public KMTopRankingFriendInfo(KMTopRankingFriendInfo p_KMTopRankingFriendInfo)
		{
			this.userUID = p_KMTopRankingFriendInfo.userUID;
			this.score = p_KMTopRankingFriendInfo.score;
			this.carBodyItemID = p_KMTopRankingFriendInfo.carBodyItemID;
		}

		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(userUID);
			output.Write(score);
			output.Write(carBodyItemID);
		}

		public void StreamDecoding(BinaryReader src)
		{
			userUID = src.ReadInt64();
			score = src.ReadInt32();
			carBodyItemID = src.ReadInt32();
		}
	}
}
