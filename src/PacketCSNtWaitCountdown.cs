/*
 * Field-less message whose encoding is empty; decoding likewise reads nothing and never advances
 * the stream.
 */
using System.IO;

public class PacketCSNtWaitCountdown{
	public PacketCSNtWaitCountdown()
	{
	}

	public PacketCSNtWaitCountdown(PacketCSNtWaitCountdown p_PacketCSNtWaitCountdown)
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
