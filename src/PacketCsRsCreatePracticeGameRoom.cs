/*
 * Carries only a signed 16-bit result code. StreamEncoding writes it as two little-endian bytes
 * and StreamDecoding restores it with ReadInt16.
 */
using System.IO;

public class PacketCsRsCreatePracticeGameRoom
{	
	public short retCode;

	public PacketCsRsCreatePracticeGameRoom() {}
	public PacketCsRsCreatePracticeGameRoom(short p_retCode)
	{
		retCode = p_retCode;
	}

	public PacketCsRsCreatePracticeGameRoom(PacketCsRsCreatePracticeGameRoom p_PacketCsRsCreatePracticeGameRoom)
	{
		retCode = p_PacketCsRsCreatePracticeGameRoom.retCode;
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
