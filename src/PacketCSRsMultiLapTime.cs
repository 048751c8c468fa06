/*
 * Response carrying slot and lap bytes plus a boolean flag, three bytes in that order.
 * BinaryWriter writes the bool as 1 or 0, and ReadBoolean treats any nonzero byte as true.
 */
using System.IO;

public class PacketCSRsMultiLapTime{
	public byte slotID;
	public byte lapCount;
	public bool isFirstArrive;

	public PacketCSRsMultiLapTime()
	{
	}

	public PacketCSRsMultiLapTime(byte p_slotID, byte p_lapCount, bool p_isFirstArrive)
	{
		slotID = p_slotID;
		lapCount = p_lapCount;
		isFirstArrive = p_isFirstArrive;
	}

	public PacketCSRsMultiLapTime(PacketCSRsMultiLapTime p_PacketCSRsMultiLapTime)
	{
		slotID = p_PacketCSRsMultiLapTime.slotID;
		lapCount = p_PacketCSRsMultiLapTime.lapCount;
		isFirstArrive = p_PacketCSRsMultiLapTime.isFirstArrive;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(slotID);
		output.Write(lapCount);
		output.Write(isFirstArrive);
    }

    public void StreamDecoding(BinaryReader src)
    {
        slotID = src.ReadByte();
        lapCount = src.ReadByte();
        isFirstArrive = src.ReadBoolean();
    }
}
