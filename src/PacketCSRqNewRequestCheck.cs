/*
 * Asks whether there is a new request, with no payload: both stream methods are empty, so the body
 * is zero bytes.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 403

public class PacketCSRqNewRequestCheck
{
	public PacketCSRqNewRequestCheck()
	{
	}

	public PacketCSRqNewRequestCheck( PacketCSRqNewRequestCheck p_PacketCSRqNewRequestCheck)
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
