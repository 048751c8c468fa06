/*
 * Carries one slot id byte. StreamEncoding writes it and StreamDecoding reads it, so the whole
 * message is a single byte.
 */
using System.IO;

public class PacketCSRqTeamChange
{	
	public byte slotId;

	public PacketCSRqTeamChange() {}
	public PacketCSRqTeamChange(byte p_slotId)
	{
		slotId = p_slotId;
	}

	public PacketCSRqTeamChange(PacketCSRqTeamChange p_PacketCSRqTeamChange)
	{
		slotId = p_PacketCSRqTeamChange.slotId;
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
