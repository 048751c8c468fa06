/*
 * Message with no payload; both stream methods are no-ops, so encoding yields zero bytes and
 * decoding consumes none.
 */
using System.IO;

public class PacketCSNtRewardDone{
	public PacketCSNtRewardDone()
	{
	}

	public PacketCSNtRewardDone(PacketCSNtRewardDone p_PacketCSNtRewardDone)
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
