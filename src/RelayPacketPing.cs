/*
 * Ping packet whose only payload is one Int32, four bytes on the wire, written and read back
 * unchanged.
 */
using System.IO;

public class RelayPacketPing
{
	public int reserved;

	public RelayPacketPing()
	{
	}

	public RelayPacketPing(int p_reserved)
	{
		reserved = p_reserved;
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(reserved);
	}

	public void StreamDecoding(BinaryReader src)
	{
		reserved = src.ReadInt32();
	}
}
