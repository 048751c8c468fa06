/*
 * Field-less request; both stream methods are empty, so it encodes to zero bytes and decodes
 * without reading.
 */
using System.IO;

public class PacketCSRqStartCountdown{
	public PacketCSRqStartCountdown()
	{
	}

	public PacketCSRqStartCountdown(PacketCSRqStartCountdown p_PacketCSRqStartCountdown)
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
