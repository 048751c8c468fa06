/*
 * Request with no fields; StreamEncoding and StreamDecoding do nothing, so it travels as an empty
 * payload.
 */
using System.IO;

public class PacketCSRqMatchingUnregist{
	public PacketCSRqMatchingUnregist()
	{
	}

	public PacketCSRqMatchingUnregist(PacketCSRqMatchingUnregist p_PacketCSRqMatchingUnregist)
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
