/// <summary>
/// Carries a 64-bit end time and an array of event info objects. Encoding writes the 8-byte value,
/// a 4-byte element count, and then each element through its own StreamEncoding. Decoding reads the
/// count, allocates the array and lets each new element decode itself.
/// </summary>
public class PacketNtGuerrillaEventInfo
{
	public long	EndEventTicks;
	public AldaRo.KMGuerrillaEventInfo[]	arrEventInfo;
	
	public	PacketNtGuerrillaEventInfo()
	{
	}

	public	PacketNtGuerrillaEventInfo( long p_EndEventTicks, AldaRo.KMGuerrillaEventInfo[] p_arrEventInfo )
	{
		EndEventTicks = p_EndEventTicks;
		// Each element is rebuilt through its own copy constructor, so this packet does not hold
		// the caller's element objects.
		arrEventInfo = new AldaRo.KMGuerrillaEventInfo[p_arrEventInfo.Length];
		for ( int i=0; i<p_arrEventInfo.Length; ++i )
			arrEventInfo[i] = new AldaRo.KMGuerrillaEventInfo(p_arrEventInfo[i]);
	}

	public	PacketNtGuerrillaEventInfo( PacketNtGuerrillaEventInfo p_PacketNtGuerrillaEventInfo )
	{
		EndEventTicks = p_PacketNtGuerrillaEventInfo.EndEventTicks;
		arrEventInfo = new AldaRo.KMGuerrillaEventInfo[p_PacketNtGuerrillaEventInfo.arrEventInfo.Length];
		for ( int i=0; i<p_PacketNtGuerrillaEventInfo.arrEventInfo.Length; ++i )
			arrEventInfo[i] = new AldaRo.KMGuerrillaEventInfo(p_PacketNtGuerrillaEventInfo.arrEventInfo[i]);
	}
	
	public object	Clone()
	{
		// MemberwiseClone is shallow, so the clone shares the same array object as the original.
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( EndEventTicks );
		output.Write( arrEventInfo.Length );
		for ( int i=0; i<arrEventInfo.Length; ++i )
		{
			// Null slots are filled with default elements so that every counted entry has bytes
			// written.
			if ( arrEventInfo[i] == null )
				arrEventInfo[i] = new AldaRo.KMGuerrillaEventInfo();
			arrEventInfo[i].StreamEncoding(output);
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
		EndEventTicks = src.ReadInt64();
		int count6 = ReadLength(src);
		arrEventInfo = new AldaRo.KMGuerrillaEventInfo[count6];
		for ( int i=0; i<arrEventInfo.Length; ++i )
		{
			arrEventInfo[i] = new AldaRo.KMGuerrillaEventInfo();
			arrEventInfo[i].StreamDecoding(src);
		}
	}
}
