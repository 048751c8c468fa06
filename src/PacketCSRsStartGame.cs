/*
 * Carries just a 16-bit result code, encoded as two little-endian bytes and decoded with
 * ReadInt16.
 */
using System.IO;

public class PacketCSRsStartGame
{	
	public short retCode;

	public PacketCSRsStartGame() {}
	public PacketCSRsStartGame(short p_retCode)
	{
		retCode = p_retCode;
	}

	public PacketCSRsStartGame(PacketCSRsStartGame p_PacketCSRsStartGame)
	{
		retCode = p_PacketCSRsStartGame.retCode;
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
