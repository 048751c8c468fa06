using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 412

public class PacketCSRsLoginPW
{
	/// <summary>
	/// Password sign-in response, with the same layout as the Kakao one: retCode 2 bytes,
	/// authTicket 8, length-prefixed UTF-8 blockTypeCd, blockExpireTicks 8, isCreate 1.
	/// </summary>
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템, 11:기간만료)

	public long authTicket;                // 생성된 인증키. 후에 GameServer에 접속하거나 네트워크로 통신할 때 Header에 넣어서 보내야된다.

	public string blockTypeCd;             // 계정차단 코드

	public long blockExpireTicks;          // 계정차단 만료 시간

	public bool isCreate;                  // 생성된 계정인지 확인한다. (True:최초접속, False:기존계정)
	
	public PacketCSRsLoginPW()
	{
	}

	public PacketCSRsLoginPW( short p_retCode, long p_authTicket, string p_blockTypeCd, long p_blockExpireTicks, bool p_isCreate)
	{
		retCode = p_retCode;
		authTicket = p_authTicket;
		blockTypeCd = p_blockTypeCd;
		blockExpireTicks = p_blockExpireTicks;
		isCreate = p_isCreate;
	}
	
	public PacketCSRsLoginPW( PacketCSRsLoginPW p_PacketCSRsLoginPW)
	{
		retCode = p_PacketCSRsLoginPW.retCode;
		authTicket = p_PacketCSRsLoginPW.authTicket;
		blockTypeCd = p_PacketCSRsLoginPW.blockTypeCd;
		blockExpireTicks = p_PacketCSRsLoginPW.blockExpireTicks;
		isCreate = p_PacketCSRsLoginPW.isCreate;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Throws InvalidDataException for a negative length. On a seekable stream it also throws for a
	/// length past the remaining bytes.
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
		output.Write(retCode);
		output.Write(authTicket);
		
		// Null becomes the empty string, so the prefix is 0 and the field is changed.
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
		
		int blockTypeCd_len = ReadLength(src);
		byte[] blockTypeCd_stringBuf = new byte[ blockTypeCd_len ];				
		src.Read(blockTypeCd_stringBuf, 0, blockTypeCd_len);
		blockTypeCd = Encoding.UTF8.GetString(blockTypeCd_stringBuf);
		
		blockExpireTicks = src.ReadInt64();
		// ReadBoolean treats any nonzero byte as true.
		isCreate = src.ReadBoolean();
	}
}
