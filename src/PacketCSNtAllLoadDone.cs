/*
 * Marker message with no fields: encoding writes no bytes and decoding reads none, so the stream
 * is left untouched.
 */
using System.IO;

public class PacketCSNtAllLoadDone{
	public PacketCSNtAllLoadDone()
	{
	}

	public PacketCSNtAllLoadDone(PacketCSNtAllLoadDone p_PacketCSNtAllLoadDone)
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
