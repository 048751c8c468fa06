/*
 * Response without fields; encoding writes nothing and decoding consumes nothing, so the payload
 * is empty.
 */
using System.IO;

public class PacketCSRsStartCountdown{
	public PacketCSRsStartCountdown()
	{
	}

	public PacketCSRsStartCountdown(PacketCSRsStartCountdown p_PacketCSRsStartCountdown)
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
