/*
 * Kakao login response: Int16 result code, Int64 authTicket, blockTypeCd as an Int32 UTF-8 byte
 * count plus bytes, Int64 blockExpireTicks and a one-byte isCreate flag. The fixed parts take
 * 2+8+4+8+1 = 23 bytes, so an empty block code gives 23 bytes and "AB" gives 25.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 405

public class PacketCSRsLoginKakao
{
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템)

	public long authTicket;                // 생성된 인증키. 후에 GameServer에 접속하거나 네트워크로 통신할 때 Header에 넣어서 보내야된다.

	public string blockTypeCd;             // 계정차단 코드

	public long blockExpireTicks;          // 계정차단 만료 시간

	public bool isCreate;                  // 생성된 계정인지 확인한다. (True:최초접속, False:기존계정)
	
	public PacketCSRsLoginKakao()
	{
	}

	public PacketCSRsLoginKakao( short p_retCode, long p_authTicket, string p_blockTypeCd, long p_blockExpireTicks, bool p_isCreate)
	{
		retCode = p_retCode;
		authTicket = p_authTicket;
		blockTypeCd = p_blockTypeCd;
		blockExpireTicks = p_blockExpireTicks;
		isCreate = p_isCreate;
	}
	
	public PacketCSRsLoginKakao( PacketCSRsLoginKakao p_PacketCSRsLoginKakao)
	{
		retCode = p_PacketCSRsLoginKakao.retCode;
		authTicket = p_PacketCSRsLoginKakao.authTicket;
		blockTypeCd = p_PacketCSRsLoginKakao.blockTypeCd;
		blockExpireTicks = p_PacketCSRsLoginKakao.blockExpireTicks;
		isCreate = p_PacketCSRsLoginKakao.isCreate;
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
		output.Write(authTicket);
		
		// A null blockTypeCd is replaced on the object with string.Empty before its bytes are
		// taken.
		if(blockTypeCd == null) { blockTypeCd = string.Empty; }
		byte[] blockTypeCd_string = Encoding.UTF8.GetBytes(blockTypeCd);			
		output.Write(blockTypeCd_string.Length);
		output.Write(blockTypeCd_string);
		
		output.Write(blockExpireTicks);
		output.Write(isCreate);
	}

	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();
		authTicket = src.ReadInt64();
		
		// Only this string has a variable length; ReadLength rejects a negative or, on a seekable
		// stream, too large count before the buffer is made, leaving retCode and authTicket
		// already set.
		int blockTypeCd_len = ReadLength(src);
		byte[] blockTypeCd_stringBuf = new byte[ blockTypeCd_len ];				
		src.Read(blockTypeCd_stringBuf, 0, blockTypeCd_len);
		blockTypeCd = Encoding.UTF8.GetString(blockTypeCd_stringBuf);
		
		blockExpireTicks = src.ReadInt64();
		// ReadBoolean returns true for any nonzero byte.
		isCreate = src.ReadBoolean();
	}
}
