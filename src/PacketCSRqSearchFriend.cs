/*
 * Friend search request holding the nickname to look up, sent as an Int32 UTF-8 byte count
 * followed by the bytes. An empty or null NickName encodes as four bytes holding a zero count.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 489

public class PacketCSRqSearchFriend
{
	public string NickName;                // 검색하려는 플레이어의 닉네임
	
	public PacketCSRqSearchFriend()
	{
	}

	public PacketCSRqSearchFriend( string p_NickName)
	{
		NickName = p_NickName;
	}
	
	public PacketCSRqSearchFriend( PacketCSRqSearchFriend p_PacketCSRqSearchFriend)
	{
		NickName = p_PacketCSRqSearchFriend.NickName;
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
		// Writes string.Empty back into NickName when it is null, so the object is changed by
		// encoding.
		if(NickName == null) { NickName = string.Empty; }
		byte[] NickName_string = Encoding.UTF8.GetBytes(NickName);			
		output.Write(NickName_string.Length);
		output.Write(NickName_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		int NickName_len = ReadLength(src);
		byte[] NickName_stringBuf = new byte[ NickName_len ];				
		src.Read(NickName_stringBuf, 0, NickName_len);
		NickName = Encoding.UTF8.GetString(NickName_stringBuf);
	}
}
