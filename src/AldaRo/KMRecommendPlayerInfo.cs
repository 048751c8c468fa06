/*
 * Carries one recommended player's summary, including two variable-length strings, and converts it
 * to and from a binary stream. Each string is written as a 4-byte byte count plus UTF-8 data,
 * interleaved with the fixed fields. The decoder therefore has to read every field in the exact
 * order the encoder wrote it. Each length read back is checked against the rest of the stream
 * before a buffer is allocated.
 */
namespace AldaRo
{

public class KMRecommendPlayerInfo  {
	public long		   UserUID;
	public string      Nickname;
	public byte		   Level;
	public string      ProfileImageURL;
	public byte		   ProfileImageIndex;
	public long		   LogoutTick;
	public short	   CurrentState;
	
	public KMRecommendPlayerInfo( )
	{
	}
	
	public KMRecommendPlayerInfo(
			 long		  p_UserUID,
			 string       p_Nickname,
			 byte		  p_Level,
			 string       p_ProfileImageURL,
			 byte		  p_ProfileImageIndex,
			 long		  p_LogoutTick,
			 short		  p_CurrentState)
	{
		UserUID = p_UserUID;
		Nickname = p_Nickname;
		Level = p_Level;
		ProfileImageURL = p_ProfileImageURL;
		ProfileImageIndex = p_ProfileImageIndex;
		LogoutTick = p_LogoutTick;
		CurrentState = p_CurrentState;
	}
	
	public KMRecommendPlayerInfo(KMRecommendPlayerInfo p_KMRecommendPlayerInfo)
	{
		UserUID = p_KMRecommendPlayerInfo.UserUID;
		Nickname = p_KMRecommendPlayerInfo.Nickname;
		Level = p_KMRecommendPlayerInfo.Level;
		ProfileImageURL = p_KMRecommendPlayerInfo.ProfileImageURL;
		ProfileImageIndex = p_KMRecommendPlayerInfo.ProfileImageIndex;
		LogoutTick = p_KMRecommendPlayerInfo.LogoutTick;
		CurrentState = p_KMRecommendPlayerInfo.CurrentState;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Layout: 8-byte UserUID, Nickname, 1-byte Level, ProfileImageURL, 1-byte ProfileImageIndex,
	/// 8-byte LogoutTick, 2-byte CurrentState. With both strings empty that is 8+4+1+4+1+8+2 = 28
	/// bytes.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((long)UserUID);
		// Null strings are replaced in the fields themselves, so encoding leaves them as
		// string.Empty.
		if( Nickname == null ) Nickname = string.Empty;
		byte[] NicknameByte = System.Text.Encoding.UTF8.GetBytes( Nickname );
		output.Write( (int)NicknameByte.Length );
		output.Write( (byte[])NicknameByte );
		output.Write((byte)Level);
		if( ProfileImageURL == null ) ProfileImageURL = string.Empty;
		byte[] ProfileImageURLByte = System.Text.Encoding.UTF8.GetBytes( ProfileImageURL );
		output.Write( (int)ProfileImageURLByte.Length );
		output.Write( (byte[])ProfileImageURLByte );
		output.Write((byte)ProfileImageIndex);
		output.Write((long)LogoutTick);
		output.Write((short)CurrentState);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		UserUID = (long)src.ReadInt64();
		// The string length decides where Level and every later field are read from.
		int length1  = ReadLength( src );
		byte[] src_byte1 = new byte[length1];
		src.Read( src_byte1, 0, length1 );
		Nickname = System.Text.Encoding.UTF8.GetString(src_byte1);
		Level = (byte)src.ReadByte();
		int length2  = ReadLength( src );
		byte[] src_byte2 = new byte[length2];
		src.Read( src_byte2, 0, length2 );
		ProfileImageURL = System.Text.Encoding.UTF8.GetString(src_byte2);
		ProfileImageIndex = (byte)src.ReadByte();
		LogoutTick = (long)src.ReadInt64();
		CurrentState = (short)src.ReadInt16();
	}
	
	/// <summary>
	/// Throws EndOfStreamException for a negative length, or, on a seekable stream, for a length
	/// beyond the unread bytes.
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

}
