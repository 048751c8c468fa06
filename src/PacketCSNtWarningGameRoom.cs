/*
 * Carries no data. StreamEncoding writes nothing and StreamDecoding reads nothing, leaving the
 * stream position unchanged.
 */
using System.IO;

public class PacketCSNtWarningGameRoom
{	
	public PacketCSNtWarningGameRoom() {}
	public PacketCSNtWarningGameRoom(PacketCSNtWarningGameRoom p_PacketCSNtWarningGameRoom)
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
