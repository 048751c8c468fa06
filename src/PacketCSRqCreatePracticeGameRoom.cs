/*
 * Carries a single game mode byte. Encoding and decoding move exactly that one byte with no range
 * check, so any value from 0 to 255 passes through unchanged.
 */
using System.IO;

public class PacketCSRqCreatePracticeGameRoom
{	
	public byte gameMode;

	public PacketCSRqCreatePracticeGameRoom() {}
	public PacketCSRqCreatePracticeGameRoom(byte p_gameMode)
	{
		gameMode = p_gameMode;
	}

	public PacketCSRqCreatePracticeGameRoom(PacketCSRqCreatePracticeGameRoom p_PacketCSRqCreatePracticeGameRoom)
	{
		gameMode = p_PacketCSRqCreatePracticeGameRoom.gameMode;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(gameMode);
	}
	public void StreamDecoding(BinaryReader src)
	{
		gameMode = src.ReadByte();
	}
}
