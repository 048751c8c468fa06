/*
 * Carries the slot id of one player as a single byte, written and read with no other framing, so
 * the message body is one byte.
 */
using System.IO;

public class PacketCSSnGoalinUser
{	
	public byte slotId;

	public PacketCSSnGoalinUser() {}
	public PacketCSSnGoalinUser(byte p_slotId)
	{
		slotId = p_slotId;
	}

	public PacketCSSnGoalinUser(PacketCSSnGoalinUser p_PacketCSSnGoalinUser)
	{
		slotId = p_PacketCSSnGoalinUser.slotId;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(slotId);
	}
	public void StreamDecoding(BinaryReader src)
	{
		slotId = src.ReadByte();
	}
}
