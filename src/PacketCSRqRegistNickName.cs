/*
 * Nickname registration request holding one string, written as an Int32 UTF-8 byte count and the
 * bytes; a null NickName is sent as an empty string. "ab" encodes to 6 bytes, 4 for the count and
 * 2 for the text.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 406

public class PacketCSRqRegistNickName
{
	public string NickName;                // 플레이어의 닉네임
	
	public PacketCSRqRegistNickName()
	{
	}

	public PacketCSRqRegistNickName( string p_NickName)
	{
		NickName = p_NickName;
	}
	
	public PacketCSRqRegistNickName( PacketCSRqRegistNickName p_PacketCSRqRegistNickName)
	{
		NickName = p_PacketCSRqRegistNickName.NickName;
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
		if(NickName == null) { NickName = string.Empty; }
		byte[] NickName_string = Encoding.UTF8.GetBytes(NickName);			
		output.Write(NickName_string.Length);
		output.Write(NickName_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// ReadLength validates the count, so a negative or oversized prefix throws before the
		// buffer is allocated.
		int NickName_len = ReadLength(src);
		byte[] NickName_stringBuf = new byte[ NickName_len ];				
		src.Read(NickName_stringBuf, 0, NickName_len);
		NickName = Encoding.UTF8.GetString(NickName_stringBuf);
	}
}
