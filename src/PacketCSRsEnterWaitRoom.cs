/*
 * Response carrying a 16-bit result code followed by a one-byte state, three bytes in all.
 * StreamDecoding reads the short and then the byte, matching the order in StreamEncoding.
 */
using System.IO;

public class PacketCSRsEnterWaitRoom{
	public short retCode;
	public byte state;

	public PacketCSRsEnterWaitRoom()
	{
	}

	public PacketCSRsEnterWaitRoom(short p_retCode, byte p_state)
	{
		retCode = p_retCode;
		state = p_state;
	}

	public PacketCSRsEnterWaitRoom(PacketCSRsEnterWaitRoom p_PacketCSRsEnterWaitRoom)
	{
		retCode = p_PacketCSRsEnterWaitRoom.retCode;
		state = p_PacketCSRsEnterWaitRoom.state;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(retCode);
		output.Write(state);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        state = src.ReadByte();
    }
}
