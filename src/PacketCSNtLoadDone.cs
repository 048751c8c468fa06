/*
 * Field-less message: encoding produces zero bytes and decoding reads none, leaving the stream
 * position unchanged.
 */
using System.IO;

public class PacketCSNtLoadDone{
	public PacketCSNtLoadDone()
	{
	}

	public PacketCSNtLoadDone(PacketCSNtLoadDone p_PacketCSNtLoadDone)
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
