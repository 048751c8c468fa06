/*
 * Converts a sign-in request with two string identifiers to and from a binary stream.
 * StreamEncoding writes each string as its UTF-8 byte count followed by the bytes. StreamDecoding
 * reads them back in the same order, calling ReadLength to check each count before a buffer is
 * allocated.
 */
using System.IO;
using System.Text;

public class PacketCSRqLoginKakao
{
	/// <summary>
	/// Kakao sign-in request: two strings, kakaoID first, each an Int32 UTF-8 byte count and then
	/// the bytes.
	/// </summary>
	public string kakaoID;                 // Kakao user ID

	public string playerID;                // game player ID
	
	public PacketCSRqLoginKakao()
	{
	}

	public PacketCSRqLoginKakao( string p_kakaoID, string p_playerID)
	{
		kakaoID = p_kakaoID;
		playerID = p_playerID;
	}
	
	public PacketCSRqLoginKakao( PacketCSRqLoginKakao p_PacketCSRqLoginKakao)
	{
		kakaoID = p_PacketCSRqLoginKakao.kakaoID;
		playerID = p_PacketCSRqLoginKakao.playerID;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Throws InvalidDataException for a negative count. On a seekable stream it also throws for a
	/// count larger than the bytes left, so a corrupt prefix fails before the buffer is sized.
	/// </summary>
	private static int ReadLength(BinaryReader src)
	{
		int len = src.ReadInt32();
		Stream stream = src.BaseStream;
		if(len < 0 || (stream.CanSeek && len > stream.Length - stream.Position))
		{
			throw new InvalidDataException("Invalid length: " + len);
		}
		return len;
	}

	public void StreamEncoding(BinaryWriter output)
	{
		// A null field is replaced with an empty string on the object itself, so it goes out as a
		// zero count with no bytes.
		if(kakaoID == null) { kakaoID = string.Empty; }
		byte[] kakaoID_string = Encoding.UTF8.GetBytes(kakaoID);			
		output.Write(kakaoID_string.Length);
		output.Write(kakaoID_string);
		
		if(playerID == null) { playerID = string.Empty; }
		byte[] playerID_string = Encoding.UTF8.GetBytes(playerID);			
		output.Write(playerID_string.Length);
		output.Write(playerID_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		int kakaoID_len = ReadLength(src);
		byte[] kakaoID_stringBuf = new byte[ kakaoID_len ];				
		src.Read(kakaoID_stringBuf, 0, kakaoID_len);
		kakaoID = Encoding.UTF8.GetString(kakaoID_stringBuf);
		
		int playerID_len = ReadLength(src);
		byte[] playerID_stringBuf = new byte[ playerID_len ];				
		src.Read(playerID_stringBuf, 0, playerID_len);
		playerID = Encoding.UTF8.GetString(playerID_stringBuf);
	}
}
