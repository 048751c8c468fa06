/*
 * Nickname registration response: Int16 result code, then the nickname as an Int32 UTF-8 byte
 * count plus bytes. For retCode 0 and NickName "ab" the body is 2+4+2 = 8 bytes.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 407

public class PacketCSRsRegistNickName
{
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템)

	public string NickName;                // 플레이어의 닉네임
	
	public PacketCSRsRegistNickName()
	{
	}

	public PacketCSRsRegistNickName( short p_retCode, string p_NickName)
	{
		retCode = p_retCode;
		NickName = p_NickName;
	}
	
	public PacketCSRsRegistNickName( PacketCSRsRegistNickName p_PacketCSRsRegistNickName)
	{
		retCode = p_PacketCSRsRegistNickName.retCode;
		NickName = p_PacketCSRsRegistNickName.NickName;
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
		output.Write(retCode);
		
		// Null is turned into string.Empty on the field itself, and goes out as a zero count with
		// no text bytes.
		if(NickName == null) { NickName = string.Empty; }
		byte[] NickName_string = Encoding.UTF8.GetBytes(NickName);			
		output.Write(NickName_string.Length);
		output.Write(NickName_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// Reads exactly two bytes to match the short written by StreamEncoding; the length prefix
		// starts right after them.
		retCode = src.ReadInt16();
		
		// ReadLength throws InvalidDataException for a negative or, on a seekable stream, an
		// oversized count, after retCode has already been set.
		int NickName_len = ReadLength(src);
		byte[] NickName_stringBuf = new byte[ NickName_len ];				
		src.Read(NickName_stringBuf, 0, NickName_len);
		NickName = Encoding.UTF8.GetString(NickName_stringBuf);
	}
}
