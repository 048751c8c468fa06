/*
 * Carries a slot id and a state byte, two bytes in total, with slotId always first. Swapping
 * either the writes or the reads would swap the two values on the receiving side.
 */
using System.IO;

public class PacketCSSnChangeReadyState
{	
	public byte slotId;
	public byte state;

	public PacketCSSnChangeReadyState() {}
	public PacketCSSnChangeReadyState(byte p_slotId, byte p_state)
	{
		slotId = p_slotId;
		state = p_state;
	}

	public PacketCSSnChangeReadyState(PacketCSSnChangeReadyState p_PacketCSSnChangeReadyState)
	{
		slotId = p_PacketCSSnChangeReadyState.slotId;
		state = p_PacketCSSnChangeReadyState.state;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(slotId);
		output.Write(state);
	}
	public void StreamDecoding(BinaryReader src)
	{
		slotId = src.ReadByte();
		state = src.ReadByte();
	}
}
