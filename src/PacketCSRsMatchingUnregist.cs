/*
 * Response holding one 32-bit result code. StreamEncoding writes it as four little-endian bytes
 * and StreamDecoding reads it back with ReadInt32.
 */
using System.IO;

public class PacketCSRsMatchingUnregist{
	public int nRetCode;

	public PacketCSRsMatchingUnregist()
	{
	}

	public PacketCSRsMatchingUnregist(int p_nRetCode)
	{
		nRetCode = p_nRetCode;
	}

	public PacketCSRsMatchingUnregist(PacketCSRsMatchingUnregist p_PacketCSRsMatchingUnregist)
	{
		nRetCode = p_PacketCSRsMatchingUnregist.nRetCode;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(nRetCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        nRetCode = src.ReadInt32();
    }
}
