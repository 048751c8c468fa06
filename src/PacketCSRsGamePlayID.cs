/*
 * Carries one unsigned 64-bit id, written as eight little-endian bytes and read back with
 * ReadUInt64, so the full unsigned range passes through unchanged.
 */
using System.IO;

public class PacketCSRsGamePlayID{
	public ulong playId;

	public PacketCSRsGamePlayID()
	{
	}

	public PacketCSRsGamePlayID(ulong p_playId)
	{
		playId = p_playId;
	}

	public PacketCSRsGamePlayID(PacketCSRsGamePlayID p_PacketCSRsGamePlayID)
	{
		playId = p_PacketCSRsGamePlayID.playId;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(playId);
    }

    public void StreamDecoding(BinaryReader src)
    {
        playId = src.ReadUInt64();
    }
}
