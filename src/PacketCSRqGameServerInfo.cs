/*
 * Game server info request with no payload: both stream methods write and read nothing, so the
 * encoded body is zero bytes.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 201

public class PacketCSRqGameServerInfo
{
	public PacketCSRqGameServerInfo()
	{
	}

	public PacketCSRqGameServerInfo( PacketCSRqGameServerInfo p_PacketCSRqGameServerInfo)
	{
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding(BinaryWriter output)
	{
	}

	public void StreamDecoding(BinaryReader src)
	{
	}
}
