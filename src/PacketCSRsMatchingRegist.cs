/*
 * Response that writes a 32-bit result code and then hands off to the matching-data record's own
 * encoding. Decoding reads the code first, then fills a newly created record from the bytes that
 * follow.
 */
using System.IO;

public class PacketCSRsMatchingRegist{
	public int nRetCode;
	public AldaRo.TD_MATCHING_REGISTER_DATA tdMatchingData;

	public PacketCSRsMatchingRegist()
	{
	}

	public PacketCSRsMatchingRegist(int p_nRetCode, AldaRo.TD_MATCHING_REGISTER_DATA p_tdMatchingData)
	{
		nRetCode = p_nRetCode;
		// Copies the record through its copy constructor instead of keeping the caller's
		// reference.
		tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA(p_tdMatchingData);
	}

	public PacketCSRsMatchingRegist(PacketCSRsMatchingRegist p_PacketCSRsMatchingRegist)
	{
		nRetCode = p_PacketCSRsMatchingRegist.nRetCode;
		tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA(p_PacketCSRsMatchingRegist.tdMatchingData);
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(nRetCode);
		// A null record is defaulted so that encoding still writes the record's bytes after the
		// code, keeping the layout that decoding expects.
		if (tdMatchingData == null) { tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA(); }
		tdMatchingData.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
        nRetCode = src.ReadInt32();
		tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA();
		tdMatchingData.StreamDecoding(src);
    }
}
