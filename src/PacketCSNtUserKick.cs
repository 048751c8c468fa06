/*
 * Has no fields: both stream methods are empty, so the message carries nothing beyond its type.
 */
using System.IO;

public class PacketCSNtUserKick
{	
	public PacketCSNtUserKick() {}
	public PacketCSNtUserKick(PacketCSNtUserKick p_PacketCSNtUserKick)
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
