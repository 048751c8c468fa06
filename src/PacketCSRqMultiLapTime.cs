/*
 * Reports a lap event with four fields in a fixed order: a slot byte, a lap byte, a 32-bit float
 * tick, then a 32-bit bonus value, ten bytes in all. StreamDecoding reads the same sequence, so
 * any change to field order or types must be made in both methods.
 */
using System.IO;

public class PacketCSRqMultiLapTime{
	public byte slotID;
	public byte lapCount;
    /// <summary>
    /// Single-precision float, written as four bytes by BinaryWriter's float overload and read back
    /// with ReadSingle.
    /// </summary>
    public float clientTick;
    public int cubeBonusGold;

	public PacketCSRqMultiLapTime()
	{
	}

    public PacketCSRqMultiLapTime(byte p_slotID, byte p_lapCount, float p_clientTick, int p_cubeBonusGold)
	{
		slotID = p_slotID;
		lapCount = p_lapCount;
        clientTick = p_clientTick;
        cubeBonusGold = p_cubeBonusGold;
    }

    public PacketCSRqMultiLapTime(PacketCSRqMultiLapTime p_PacketCSRqMultiLapTime)
	{
		slotID = p_PacketCSRqMultiLapTime.slotID;
		lapCount = p_PacketCSRqMultiLapTime.lapCount;
        clientTick = p_PacketCSRqMultiLapTime.clientTick;
        cubeBonusGold = p_PacketCSRqMultiLapTime.cubeBonusGold;
    }

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(slotID);
		output.Write(lapCount);
        output.Write(clientTick);
        output.Write(cubeBonusGold);
    }

    public void StreamDecoding(BinaryReader src)
    {
        slotID = src.ReadByte();
        lapCount = src.ReadByte();
        clientTick = src.ReadSingle();
        cubeBonusGold = src.ReadInt32();
    }
}
