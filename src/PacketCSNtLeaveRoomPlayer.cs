/*
 * Carries a single slot number byte. The two stream methods must stay symmetric: the one byte
 * StreamEncoding writes is exactly what StreamDecoding consumes.
 */
using System.IO;

public class PacketCSNtLeaveRoomPlayer
{	
	public byte slotId;

	public PacketCSNtLeaveRoomPlayer() {}
	public PacketCSNtLeaveRoomPlayer(byte p_slotId)
	{
		slotId = p_slotId;
	}

	public PacketCSNtLeaveRoomPlayer(PacketCSNtLeaveRoomPlayer p_PacketCSNtLeaveRoomPlayer)
	{
		slotId = p_PacketCSNtLeaveRoomPlayer.slotId;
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
