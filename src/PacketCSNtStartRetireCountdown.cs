/*
 * Carries one 64-bit tick value, written as eight little-endian bytes and read back with
 * ReadInt64. The number passes through unchanged, with no conversion or unit handling in this
 * code.
 */
using System.IO;

public class PacketCSNtStartRetireCountdown{
	public long serverTick;

	public PacketCSNtStartRetireCountdown()
	{
	}

	public PacketCSNtStartRetireCountdown(long p_serverTick)
	{
		serverTick = p_serverTick;
	}

	public PacketCSNtStartRetireCountdown(PacketCSNtStartRetireCountdown p_PacketCSNtStartRetireCountdown)
	{
		serverTick = p_PacketCSNtStartRetireCountdown.serverTick;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(serverTick);
    }

    public void StreamDecoding(BinaryReader src)
    {
        serverTick = src.ReadInt64();
    }
}
