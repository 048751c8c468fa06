/// <summary>
/// Carries an array of guerrilla data entries, serialized as a 4-byte count followed by each
/// entry's own encoding. Decoding reads the count through ReadLength, allocates the array and
/// decodes each entry into a new instance, so the element type's encode and decode must handle the
/// same bytes.
/// </summary>
public class PacketNtUpdateGuerrillaUserData
{
	public AldaRo.KMGuerrillaData[]	arrUpdateData;
	
	public	PacketNtUpdateGuerrillaUserData()
	{
	}

	public	PacketNtUpdateGuerrillaUserData( AldaRo.KMGuerrillaData[] p_arrUpdateData )
	{
		arrUpdateData = new AldaRo.KMGuerrillaData[p_arrUpdateData.Length];
		for ( int i=0; i<p_arrUpdateData.Length; ++i )
			arrUpdateData[i] = new AldaRo.KMGuerrillaData(p_arrUpdateData[i]);
	}

	public	PacketNtUpdateGuerrillaUserData( PacketNtUpdateGuerrillaUserData p_PacketNtUpdateGuerrillaUserData )
	{
		arrUpdateData = new AldaRo.KMGuerrillaData[p_PacketNtUpdateGuerrillaUserData.arrUpdateData.Length];
		for ( int i=0; i<p_PacketNtUpdateGuerrillaUserData.arrUpdateData.Length; ++i )
			arrUpdateData[i] = new AldaRo.KMGuerrillaData(p_PacketNtUpdateGuerrillaUserData.arrUpdateData[i]);
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( arrUpdateData.Length );
		for ( int i=0; i<arrUpdateData.Length; ++i )
		{
			// A null entry is replaced by a default one and stays in the array, so the written
			// count matches the number of encoded entries.
			if ( arrUpdateData[i] == null )
				arrUpdateData[i] = new AldaRo.KMGuerrillaData();
			arrUpdateData[i].StreamEncoding(output);
		}
	}
	
	private static int	ReadLength( System.IO.BinaryReader src )
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if ( count < 0 || ( stream.CanSeek && count > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return count;
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		// On seekable streams, ReadLength compares this element count with the remaining byte
		// count and throws EndOfStreamException if the count is larger.
		int count0 = ReadLength(src);
		arrUpdateData = new AldaRo.KMGuerrillaData[count0];
		for ( int i=0; i<arrUpdateData.Length; ++i )
		{
			arrUpdateData[i] = new AldaRo.KMGuerrillaData();
			arrUpdateData[i].StreamDecoding(src);
		}
	}
}
