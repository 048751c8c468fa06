/*
 * Relay header holding source and target slot bytes, a packet code and a body size. It is
 * serialized as 10 little-endian bytes: two single bytes, then two Int32 values. StreamEncoding
 * and StreamDecoding must keep this field order.
 */
using System.IO;

public class RelayPacketHeader
{
	public byte		fromSlotId;
	public byte		toSlotId;
	public int		packetCode;
	public int		bodySize;

	public RelayPacketHeader()
	{
	}

	public RelayPacketHeader(byte p_fromSlotId, byte p_toSlotId, int p_packetCode, int p_bodySize)
	{
		fromSlotId = p_fromSlotId;
		toSlotId = p_toSlotId;
		packetCode = p_packetCode;
		bodySize = p_bodySize;
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(fromSlotId);
		output.Write(toSlotId);
		output.Write(packetCode);
		output.Write(bodySize);
	}

	public void StreamDecoding(BinaryReader src)
	{
		fromSlotId	= src.ReadByte();
		toSlotId	= src.ReadByte();
		packetCode	= src.ReadInt32();
		bodySize	= src.ReadInt32();
	}
}
