/*
 * Holds a single short result code. StreamEncoding writes its two bytes and StreamDecoding reads
 * them back with ReadInt16.
 */
using System.IO;

public class PacketCSRsReadyGameRoom
{	
	public short retCode;

	public PacketCSRsReadyGameRoom() {}
	public PacketCSRsReadyGameRoom(short p_retCode)
	{
		retCode = p_retCode;
	}

	public PacketCSRsReadyGameRoom(PacketCSRsReadyGameRoom p_PacketCSRsReadyGameRoom)
	{
		retCode = p_PacketCSRsReadyGameRoom.retCode;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);
	}
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();
	}
}
