/*
 * Carries a 2-byte result code followed by a slot id byte and a team type byte, 4 bytes in all.
 * Decoding reads them back in that same order.
 */
using System.IO;

public class PacketCSRsTeamChange
{	
	public short retCode;
	public byte slotId;
	public byte teamType;

	public PacketCSRsTeamChange() {}
	public PacketCSRsTeamChange(short p_retCode, byte p_slotId, byte p_teamType)
	{
		retCode = p_retCode;
		slotId = p_slotId;
		teamType = p_teamType;
	}

	public PacketCSRsTeamChange(PacketCSRsTeamChange p_PacketCSRsTeamChange)
	{
		retCode = p_PacketCSRsTeamChange.retCode;
		slotId = p_PacketCSRsTeamChange.slotId;
		teamType = p_PacketCSRsTeamChange.teamType;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);
		output.Write(slotId);
		output.Write(teamType);
	}
	public void StreamDecoding(BinaryReader src)
	{
		// retCode is read as 16 bits so that slotId starts at the third byte.
		retCode = src.ReadInt16();
		slotId = src.ReadByte();
		teamType = src.ReadByte();
	}
}
