using System.IO;

namespace AldaRo
{
	/// <summary>
	/// A friend's player info in the friend-info reply.
	/// The client reads no field of it, so its body is empty on the wire.
	/// </summary>
	public class KMFriendPlayerInfo
	{
		public KMFriendPlayerInfo()
		{
		}

		public KMFriendPlayerInfo(KMFriendPlayerInfo p_KMFriendPlayerInfo)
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
