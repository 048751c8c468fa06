using System.IO;

namespace AldaRo
{
	/// <summary>
	/// An app friend's rank score in the app-friends rank reply.
	/// The client reads no field of it, so its body is empty on the wire.
	/// </summary>
	public class KMAppFriendRankScoreInfo
	{
		public KMAppFriendRankScoreInfo()
		{
		}

		public KMAppFriendRankScoreInfo(KMAppFriendRankScoreInfo p_KMAppFriendRankScoreInfo)
		{
		}

		public void StreamEncoding(BinaryWriter output)
		{
		}

		public void StreamDecoding(BinaryReader src)
		{
		}
	}
}
