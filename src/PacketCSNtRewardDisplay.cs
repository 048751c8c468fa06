/*
 * Empty message: StreamEncoding writes nothing and StreamDecoding reads nothing, so an instance
 * encodes to zero bytes.
 */
using System.IO;

public class PacketCSNtRewardDisplay{
	public PacketCSNtRewardDisplay()
	{
	}

	public PacketCSNtRewardDisplay(PacketCSNtRewardDisplay p_PacketCSNtRewardDisplay)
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
