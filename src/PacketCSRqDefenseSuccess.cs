/*
 * Request carrying one slot id byte. Encoding writes that single byte and decoding reads it back,
 * so the encoded form is always exactly one byte.
 */
using System.IO;

public class PacketCSRqDefenseSuccess{
	public byte slotId;

	public PacketCSRqDefenseSuccess()
	{
	}

	public PacketCSRqDefenseSuccess(byte p_slotId)
	{
		slotId = p_slotId;
	}

	public PacketCSRqDefenseSuccess(PacketCSRqDefenseSuccess p_PacketCSRqDefenseSuccess)
	{
		slotId = p_PacketCSRqDefenseSuccess.slotId;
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
