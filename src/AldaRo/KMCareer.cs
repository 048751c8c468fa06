/*
 * Defines two friend records that write themselves to a BinaryWriter and read themselves back from
 * a BinaryReader in a fixed field order. The profile record stores each string as a 4-byte length
 * followed by UTF-8 bytes, and it checks each length before allocating a buffer. The stage record
 * writes an id and then hands the stream to the nested stage object's encoder, so its bytes
 * continue straight into the nested layout. Decoding must read fields in exactly the order and
 * widths that encoding wrote them.
 */
namespace AldaRo
{

public class KMCareerFriendProfileInfo  {
	public long		   lUserUID;
	public byte		   byProfileIndex;
	public string      strProfileURL;
	public string      strNickName;
	
	public KMCareerFriendProfileInfo( )
	{
	}
	
	public KMCareerFriendProfileInfo(
			 long		  p_lUserUID,
			 byte		  p_byProfileIndex,
			 string       p_strProfileURL,
			 string       p_strNickName)
	{
		lUserUID = p_lUserUID;
		byProfileIndex = p_byProfileIndex;
		strProfileURL = p_strProfileURL;
		strNickName = p_strNickName;
	}
	
	public KMCareerFriendProfileInfo(KMCareerFriendProfileInfo p_KMCareerFriendProfileInfo)
	{
		lUserUID = p_KMCareerFriendProfileInfo.lUserUID;
		byProfileIndex = p_KMCareerFriendProfileInfo.byProfileIndex;
		strProfileURL = p_KMCareerFriendProfileInfo.strProfileURL;
		strNickName = p_KMCareerFriendProfileInfo.strNickName;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((long)lUserUID);
		output.Write((byte)byProfileIndex);
		// The null string is replaced in the field itself, so after encoding the object holds
		// string.Empty and a decoded copy never sees null.
		if( strProfileURL == null ) strProfileURL = string.Empty;
		byte[] strProfileURLByte = System.Text.Encoding.UTF8.GetBytes( strProfileURL );
		// The prefix counts UTF-8 bytes, not characters: "ab" is written as 02 00 00 00 61 62, and
		// a single "é" gets a prefix of 2.
		output.Write( (int)strProfileURLByte.Length );
		output.Write( (byte[])strProfileURLByte );
		if( strNickName == null ) strNickName = string.Empty;
		byte[] strNickNameByte = System.Text.Encoding.UTF8.GetBytes( strNickName );
		output.Write( (int)strNickNameByte.Length );
		output.Write( (byte[])strNickNameByte );
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		lUserUID = (long)src.ReadInt64();
		byProfileIndex = (byte)src.ReadByte();
		int length1  = ReadLength( src );
		byte[] src_byte1 = new byte[length1];
		src.Read( src_byte1, 0, length1 );
		strProfileURL = System.Text.Encoding.UTF8.GetString(src_byte1);
		int length2  = ReadLength( src );
		byte[] src_byte2 = new byte[length2];
		src.Read( src_byte2, 0, length2 );
		strNickName = System.Text.Encoding.UTF8.GetString(src_byte2);
	}
	
	/// <summary>
	/// Throws EndOfStreamException before any buffer is allocated if the length is negative, or if
	/// the stream can seek and the length exceeds the bytes left. With Length 10 and Position 6, a
	/// length of 5 fails and 4 passes. A stream that cannot seek gets only the negative check.
	/// </summary>
	private static int ReadLength( System.IO.BinaryReader src )
	{
		int length = (int)src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if( length < 0 || ( stream.CanSeek && length > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return length;
	}
	
};



public class KMCareerFriendStageInfo  {
	public long		   lUserUID;
	public KMCareerStageInfo stageInfo;
	
	public KMCareerFriendStageInfo( )
	{
	}
	
	public KMCareerFriendStageInfo(
			 long		  p_lUserUID,
			 KMCareerStageInfo p_stageInfo)
	{
		lUserUID = p_lUserUID;
		stageInfo = new KMCareerStageInfo(p_stageInfo);
	}
	
	public KMCareerFriendStageInfo(KMCareerFriendStageInfo p_KMCareerFriendStageInfo)
	{
		lUserUID = p_KMCareerFriendStageInfo.lUserUID;
		stageInfo = new KMCareerStageInfo(p_KMCareerFriendStageInfo.stageInfo);
	}
	
	/// <summary>
	/// MemberwiseClone shares the same stageInfo reference, whereas the copy constructor builds a
	/// new KMCareerStageInfo.
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((long)lUserUID);
		// A default stage is substituted so the nested record is always written, and the field
		// keeps that new object afterwards.
		if(stageInfo == null) stageInfo = new KMCareerStageInfo();
		stageInfo.StreamEncoding( output );
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		lUserUID = (long)src.ReadInt64();
		// A fresh stage object is created on each decode, so a reference previously taken from
		// stageInfo does not see the decoded values.
		stageInfo = new KMCareerStageInfo();
		stageInfo.StreamDecoding( src );
	}
	
};

}
