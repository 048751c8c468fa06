/*
 * Response holding a single 32-bit result code. It is written as four little-endian bytes and
 * restored with ReadInt32 in StreamDecoding.
 */
using System.IO;

public class PacketCSRsNotifySeason1Friend{
	public int retCode;

	public PacketCSRsNotifySeason1Friend()
	{
	}

	public PacketCSRsNotifySeason1Friend(int p_retCode)
	{
		retCode = p_retCode;
	}

	public PacketCSRsNotifySeason1Friend(PacketCSRsNotifySeason1Friend p_PacketCSRsNotifySeason1Friend)
	{
		retCode = p_PacketCSRsNotifySeason1Friend.retCode;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(retCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
    }
}
