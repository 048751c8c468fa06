/*
 * Wraps one matching-data record and hands its entire encoding and decoding to that record's own
 * StreamEncoding and StreamDecoding.
 */
using System.IO;

public class PacketCSRqMatchingRegist{
	public AldaRo.TD_MATCHING_REGISTER_DATA tdMatchingData;

	public PacketCSRqMatchingRegist()
	{
	}

	public PacketCSRqMatchingRegist(AldaRo.TD_MATCHING_REGISTER_DATA p_tdMatchingData)
	{
		tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA(p_tdMatchingData);
	}

	public PacketCSRqMatchingRegist(PacketCSRqMatchingRegist p_PacketCSRqMatchingRegist)
	{
		tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA(p_PacketCSRqMatchingRegist.tdMatchingData);
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		// A null record is replaced by a default one before encoding, so a packet built with the
		// parameterless constructor still serializes.
		if (tdMatchingData == null) { tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA(); }
		tdMatchingData.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
		// Decoding always creates a fresh record rather than reusing the previous one, so an
		// earlier reference to tdMatchingData is left unchanged.
		tdMatchingData = new AldaRo.TD_MATCHING_REGISTER_DATA();
		tdMatchingData.StreamDecoding(src);
    }
}
