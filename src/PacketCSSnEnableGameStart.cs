/*
 * Carries one boolean that BinaryWriter stores as a single byte. ReadBoolean turns any nonzero
 * byte back into true, so 0 is the only false value.
 */
using System.IO;

public class PacketCSSnEnableGameStart
{	
	public bool enableStart;

	public PacketCSSnEnableGameStart() {}
	public PacketCSSnEnableGameStart(bool p_enableStart)
	{
		enableStart = p_enableStart;
	}

	public PacketCSSnEnableGameStart(PacketCSSnEnableGameStart p_PacketCSSnEnableGameStart)
	{
		enableStart = p_PacketCSSnEnableGameStart.enableStart;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(enableStart);
	}
	public void StreamDecoding(BinaryReader src)
	{
		enableStart = src.ReadBoolean();
	}
}
