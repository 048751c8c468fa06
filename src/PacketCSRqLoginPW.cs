/*
 * Login request with userID then Token, each sent as an Int32 UTF-8 byte count plus the bytes, and
 * StreamDecoding must read them in that same order. For userID "ab" and Token "xyz" the body is
 * 4+2+4+3 = 13 bytes.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 411

public class PacketCSRqLoginPW
{
	public string userID;                  // 유저 ID

	public string Token;                   // 인증토큰
	
	public PacketCSRqLoginPW()
	{
	}

	public PacketCSRqLoginPW( string p_userID, string p_Token)
	{
		userID = p_userID;
		Token = p_Token;
	}
	
	public PacketCSRqLoginPW( PacketCSRqLoginPW p_PacketCSRqLoginPW)
	{
		userID = p_PacketCSRqLoginPW.userID;
		Token = p_PacketCSRqLoginPW.Token;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Throws InvalidDataException for a negative count or, when the stream can seek, a count past
	/// its end.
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
		// A null field is replaced in place with the empty string, so encoding changes the object
		// and a null goes out as length 0.
		if(userID == null) { userID = string.Empty; }
		byte[] userID_string = Encoding.UTF8.GetBytes(userID);			
		output.Write(userID_string.Length);
		output.Write(userID_string);
		
		if(Token == null) { Token = string.Empty; }
		byte[] Token_string = Encoding.UTF8.GetBytes(Token);			
		output.Write(Token_string.Length);
		output.Write(Token_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// If ReadLength throws for Token, userID has already been overwritten with the newly
		// decoded value.
		int userID_len = ReadLength(src);
		byte[] userID_stringBuf = new byte[ userID_len ];				
		src.Read(userID_stringBuf, 0, userID_len);
		userID = Encoding.UTF8.GetString(userID_stringBuf);
		
		int Token_len = ReadLength(src);
		byte[] Token_stringBuf = new byte[ Token_len ];				
		src.Read(Token_stringBuf, 0, Token_len);
		Token = Encoding.UTF8.GetString(Token_stringBuf);
	}
}
