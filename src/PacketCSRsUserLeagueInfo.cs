/// <summary>
/// Returns a user's profile: a result code, nickname, profile image URL, profile index, level and
/// two KMLeagueInfo records. Each string goes on the wire as a 32-bit UTF-8 byte count followed by
/// the raw bytes, not in BinaryWriter's own string format. The decoder must therefore read the
/// count with ReadInt32 and decode the bytes as UTF-8. Both stream methods share one fixed field
/// order.
/// </summary>
public class PacketCSRsUserLeagueInfo {
	public int retCode;
	public string NickName;
	public string ProfileImageURL;
	public int ProfileIndex;
	public byte Level;
	public AldaRo.KMLeagueInfo ItemLeagueInfo;
	public AldaRo.KMLeagueInfo SpeedLeagueInfo;

	public PacketCSRsUserLeagueInfo() {
	}
	public PacketCSRsUserLeagueInfo( int p_retCode, string p_NickName, string p_ProfileImageURL, int p_ProfileIndex, byte p_Level, AldaRo.KMLeagueInfo p_ItemLeagueInfo, AldaRo.KMLeagueInfo p_SpeedLeagueInfo ) {
		retCode = p_retCode;
		NickName = p_NickName;
		ProfileImageURL = p_ProfileImageURL;
		ProfileIndex = p_ProfileIndex;
		Level = p_Level;
		// Each league record is copied through KMLeagueInfo's copy constructor. Strings are
		// immutable, so sharing them with the source needs no copy.
		ItemLeagueInfo = new AldaRo.KMLeagueInfo( p_ItemLeagueInfo );
		SpeedLeagueInfo = new AldaRo.KMLeagueInfo( p_SpeedLeagueInfo );
	}
	public PacketCSRsUserLeagueInfo( PacketCSRsUserLeagueInfo p_PacketCSRsUserLeagueInfo ) {
		retCode = p_PacketCSRsUserLeagueInfo.retCode;
		NickName = p_PacketCSRsUserLeagueInfo.NickName;
		ProfileImageURL = p_PacketCSRsUserLeagueInfo.ProfileImageURL;
		ProfileIndex = p_PacketCSRsUserLeagueInfo.ProfileIndex;
		Level = p_PacketCSRsUserLeagueInfo.Level;
		ItemLeagueInfo = new AldaRo.KMLeagueInfo( p_PacketCSRsUserLeagueInfo.ItemLeagueInfo );
		SpeedLeagueInfo = new AldaRo.KMLeagueInfo( p_PacketCSRsUserLeagueInfo.SpeedLeagueInfo );
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( retCode );
		// A null nickname is stored back as empty, so it encodes as a zero count with no bytes.
		if ( NickName == null ) {
			NickName = string.Empty;
		}
		// The prefix is the byte count, not the character count: "abc" gives 3, while characters
		// outside ASCII take two or more bytes each.
		byte[] NickName_Array = System.Text.Encoding.UTF8.GetBytes( NickName );
		output.Write( NickName_Array.Length );
		output.Write( NickName_Array );
		if ( ProfileImageURL == null ) {
			ProfileImageURL = string.Empty;
		}
		byte[] ProfileImageURL_Array = System.Text.Encoding.UTF8.GetBytes( ProfileImageURL );
		output.Write( ProfileImageURL_Array.Length );
		output.Write( ProfileImageURL_Array );
		output.Write( ProfileIndex );
		output.Write( Level );
		// Missing league records are replaced by defaults, so the decoder always finds two records
		// after Level.
		if ( ItemLeagueInfo == null ) {
			ItemLeagueInfo = new AldaRo.KMLeagueInfo();
		}
		ItemLeagueInfo.StreamEncoding( output ); // KMLeagueInfo
		if ( SpeedLeagueInfo == null ) {
			SpeedLeagueInfo = new AldaRo.KMLeagueInfo();
		}
		SpeedLeagueInfo.StreamEncoding( output ); // KMLeagueInfo
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		retCode = src.ReadInt32();
		// Each string's count is checked against the remaining bytes before its buffer is
		// allocated.
		int NickName_Length = ReadLength( src, 1 );
		byte[] NickName_Array = new byte[ NickName_Length ];
		src.Read( NickName_Array, 0, NickName_Length );
		NickName = System.Text.Encoding.UTF8.GetString( NickName_Array );
		int ProfileImageURL_Length = ReadLength( src, 1 );
		byte[] ProfileImageURL_Array = new byte[ ProfileImageURL_Length ];
		src.Read( ProfileImageURL_Array, 0, ProfileImageURL_Length );
		ProfileImageURL = System.Text.Encoding.UTF8.GetString( ProfileImageURL_Array );
		ProfileIndex = src.ReadInt32();
		Level = src.ReadByte();
		ItemLeagueInfo = new AldaRo.KMLeagueInfo();
		ItemLeagueInfo.StreamDecoding( src ); // KMLeagueInfo
		SpeedLeagueInfo = new AldaRo.KMLeagueInfo();
		SpeedLeagueInfo.StreamDecoding( src ); // KMLeagueInfo
	}

	private static int ReadLength( System.IO.BinaryReader src, int elementSize ) {
		int length = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if ( length < 0 || ( stream.CanSeek && length > ( stream.Length - stream.Position ) / elementSize ) ) {
			throw new System.IO.InvalidDataException();
		}
		return length;
	}
}
