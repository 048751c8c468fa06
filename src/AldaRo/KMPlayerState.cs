using System.IO;

namespace AldaRo
{
	/// <summary>
	/// A room player's state in the room user-state notice.
	/// The client reads no field of it, so its body is empty on the wire.
	/// </summary>
	public class KMPlayerState
	{
		public KMPlayerState()
		{
		}

		public KMPlayerState(KMPlayerState p_KMPlayerState)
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
