/*
 * Carries a single one-byte state value that StreamEncoding writes and StreamDecoding restores.
 * The value range is 0 to 255 and the encoding is one byte long.
 */
using System.IO;

public class PacketCSRqEnterWaitRoom{
	public byte state;

	public PacketCSRqEnterWaitRoom()
	{
	}

	public PacketCSRqEnterWaitRoom(byte p_state)
	{
		state = p_state;
	}

	public PacketCSRqEnterWaitRoom(PacketCSRqEnterWaitRoom p_PacketCSRqEnterWaitRoom)
	{
		state = p_PacketCSRqEnterWaitRoom.state;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(state);
    }

    public void StreamDecoding(BinaryReader src)
    {
        state = src.ReadByte();
    }
}
