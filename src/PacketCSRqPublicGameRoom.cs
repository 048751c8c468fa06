/*
 * Empty message. Neither stream method reads or writes any bytes, so only the message type
 * matters.
 */
using System.IO;

public class PacketCSRqPublicGameRoom
{	
	public PacketCSRqPublicGameRoom() {}
	public PacketCSRqPublicGameRoom(PacketCSRqPublicGameRoom p_PacketCSRqPublicGameRoom)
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
