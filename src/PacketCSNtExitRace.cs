/*
 * Message without fields; StreamEncoding and StreamDecoding both leave the stream untouched, so it
 * encodes to zero bytes.
 */
using System.IO;

public class PacketCSNtExitRace{
	public PacketCSNtExitRace()
	{
	}

	public PacketCSNtExitRace(PacketCSNtExitRace p_PacketCSNtExitRace)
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
