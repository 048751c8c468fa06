/*
 * Nickname change response: Int16 result code, Int32 remainGold, then the nickname as an Int32
 * UTF-8 byte count plus bytes. For NickName "abc" the body is 2+4+4+3 = 13 bytes.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 478

public class PacketCSRsUpdateNickName
{
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템)

	public int remainGold;                 // 보유 보석 정보

	public string NickName;                // 변경할 닉네임
	
	public PacketCSRsUpdateNickName()
	{
	}

	public PacketCSRsUpdateNickName( short p_retCode, int p_remainGold, string p_NickName)
	{
		retCode = p_retCode;
		remainGold = p_remainGold;
		NickName = p_NickName;
	}
	
	public PacketCSRsUpdateNickName( PacketCSRsUpdateNickName p_PacketCSRsUpdateNickName)
	{
		retCode = p_PacketCSRsUpdateNickName.retCode;
		remainGold = p_PacketCSRsUpdateNickName.remainGold;
		NickName = p_PacketCSRsUpdateNickName.NickName;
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
		// remainGold is written as a plain Int32 with no range check; negative values pass through
		// encoding and decoding unchanged.
		output.Write(remainGold);
		
		// A null nickname is stored back as string.Empty, so it is sent as a zero count.
		if(NickName == null) { NickName = string.Empty; }
		byte[] NickName_string = Encoding.UTF8.GetBytes(NickName);			
		output.Write(NickName_string.Length);
		output.Write(NickName_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();
		remainGold = src.ReadInt32();
		
		// The length is read only after both fixed-width fields; ReadLength rejects a bad count
		// before the buffer is allocated, leaving retCode and remainGold already set.
		int NickName_len = ReadLength(src);
		byte[] NickName_stringBuf = new byte[ NickName_len ];				
		src.Read(NickName_stringBuf, 0, NickName_len);
		NickName = Encoding.UTF8.GetString(NickName_stringBuf);
	}
}
