/*
 * Request without fields: it encodes to zero bytes, and decoding reads nothing from the stream.
 */
using System.IO;

public class PacketCSRqGamePlayID{
	public PacketCSRqGamePlayID()
	{
	}

	public PacketCSRqGamePlayID(PacketCSRqGamePlayID p_PacketCSRqGamePlayID)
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
