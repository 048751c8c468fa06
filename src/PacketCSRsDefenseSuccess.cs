/*
 * Response carrying one slot id byte. Encoding writes that byte and decoding reads it back, so the
 * payload is always one byte long.
 */
using System.IO;

public class PacketCSRsDefenseSuccess{
	public byte slotId;

	public PacketCSRsDefenseSuccess()
	{
	}

	public PacketCSRsDefenseSuccess(byte p_slotId)
	{
		slotId = p_slotId;
	}

	public PacketCSRsDefenseSuccess(PacketCSRsDefenseSuccess p_PacketCSRsDefenseSuccess)
	{
		slotId = p_PacketCSRsDefenseSuccess.slotId;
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
