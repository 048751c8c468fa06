/*
 * Account restore request: platformID as an Int32 UTF-8 byte count plus bytes, then platformType
 * as one byte. For platformID "abc" and platformType 1 the body is 4+3+1 = 8 bytes.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 414

public class PacketCSRqRestoreAccount
{
	public string platformID;              // 플랫폼 ID

	public byte platformType;              // 플랫폼 타입 (0 : NONE, 1 : RALLETIX, 2 : FENRETO, 3 : GOOGLE, 4 : APPLE, 5 : FACEBOOK, 6 : KAKAO)
	
	public PacketCSRqRestoreAccount()
	{
	}

	public PacketCSRqRestoreAccount( string p_platformID, byte p_platformType)
	{
		platformID = p_platformID;
		platformType = p_platformType;
	}
	
	public PacketCSRqRestoreAccount( PacketCSRqRestoreAccount p_PacketCSRqRestoreAccount)
	{
		platformID = p_PacketCSRqRestoreAccount.platformID;
		platformType = p_PacketCSRqRestoreAccount.platformType;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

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
		// Null becomes string.Empty on the field, encoding as a zero count.
		if(platformID == null) { platformID = string.Empty; }
		byte[] platformID_string = Encoding.UTF8.GetBytes(platformID);			
		output.Write(platformID_string.Length);
		output.Write(platformID_string);
		
		// The type byte follows the string, so a decoder must consume the string's length and
		// bytes before it can reach this byte.
		output.Write(platformType);
	}

	public void StreamDecoding(BinaryReader src)
	{
		int platformID_len = ReadLength(src);
		byte[] platformID_stringBuf = new byte[ platformID_len ];				
		src.Read(platformID_stringBuf, 0, platformID_len);
		platformID = Encoding.UTF8.GetString(platformID_stringBuf);
		
		// Read as a raw byte; values outside the listed types are not rejected here.
		platformType = src.ReadByte();
	}
}
