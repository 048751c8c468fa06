/*
 * Has no payload: StreamEncoding and StreamDecoding are both no-ops that leave the stream
 * untouched.
 */
using System.IO;

public class PacketCSRqReStartGame
{	
	public PacketCSRqReStartGame() {}
	public PacketCSRqReStartGame(PacketCSRqReStartGame p_PacketCSRqReStartGame)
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
