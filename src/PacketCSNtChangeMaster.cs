/*
 * Carries one slot number as a single byte. StreamEncoding writes it and StreamDecoding reads it
 * back, so the message body is always exactly one byte.
 */
using System.IO;

public class PacketCSNtChangeMaster
{	
	public byte slotId;

	public PacketCSNtChangeMaster() {}
	public PacketCSNtChangeMaster(byte p_slotId)
	{
		slotId = p_slotId;
	}

	public PacketCSNtChangeMaster(PacketCSNtChangeMaster p_PacketCSNtChangeMaster)
	{
		slotId = p_PacketCSNtChangeMaster.slotId;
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
