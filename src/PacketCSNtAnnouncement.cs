/// <summary>
/// Carries an announcement: a 2-byte type, a UTF-8 message with a 4-byte length prefix, and a
/// nested extended-data object that serializes itself after the message. Both constructors that
/// take input build the nested object through its own copy constructor rather than keeping the
/// caller's instance.
/// </summary>
public class PacketCSNtAnnouncement
{
	public short	AnnounceType;
	public string	AnnounceMsg;
	public AldaRo.TD_ANNOUNCE_EXTEND_DATA	tdExtenedData;
	
	public	PacketCSNtAnnouncement()
	{
	}

	public	PacketCSNtAnnouncement( short p_AnnounceType, string p_AnnounceMsg, AldaRo.TD_ANNOUNCE_EXTEND_DATA p_tdExtenedData )
	{
		AnnounceType = p_AnnounceType;
		AnnounceMsg = p_AnnounceMsg;
		tdExtenedData = new AldaRo.TD_ANNOUNCE_EXTEND_DATA(p_tdExtenedData);
	}

	public	PacketCSNtAnnouncement( PacketCSNtAnnouncement p_PacketCSNtAnnouncement )
	{
		AnnounceType = p_PacketCSNtAnnouncement.AnnounceType;
		AnnounceMsg = p_PacketCSNtAnnouncement.AnnounceMsg;
		tdExtenedData = new AldaRo.TD_ANNOUNCE_EXTEND_DATA(p_PacketCSNtAnnouncement.tdExtenedData);
	}
	
	public object	Clone()
	{
		// Unlike the copy constructor, MemberwiseClone is shallow, so the clone and the original
		// share one tdExtenedData instance.
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( AnnounceType );
		if ( AnnounceMsg == null )
			AnnounceMsg = string.Empty;
		byte[]	AnnounceMsgBytes = System.Text.Encoding.UTF8.GetBytes(AnnounceMsg);
		output.Write( AnnounceMsgBytes.Length );
		output.Write( AnnounceMsgBytes );
		// A null extended-data object is replaced by a default-constructed one, so something is
		// always written in its place.
		if ( tdExtenedData == null )
			tdExtenedData = new AldaRo.TD_ANNOUNCE_EXTEND_DATA();
		tdExtenedData.StreamEncoding(output);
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
		AnnounceType = src.ReadInt16();
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		src.Read( Data1, 0, count1 );
		AnnounceMsg = System.Text.Encoding.UTF8.GetString(Data1);
		// A fresh instance is created before decoding, which replaces any previous one.
		tdExtenedData = new AldaRo.TD_ANNOUNCE_EXTEND_DATA();
		tdExtenedData.StreamDecoding(src);
	}
}
