/*
 * Carries only a 2-byte signed result code, written with Write(short) and read back with
 * ReadInt16, so the message body is two bytes.
 */
using System.IO;

public class PacketCSRsPublicGameRoom
{	
	public short retCode;

	public PacketCSRsPublicGameRoom() {}
	public PacketCSRsPublicGameRoom(short p_retCode)
	{
		retCode = p_retCode;
	}

	public PacketCSRsPublicGameRoom(PacketCSRsPublicGameRoom p_PacketCSRsPublicGameRoom)
	{
		retCode = p_PacketCSRsPublicGameRoom.retCode;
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
