using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 414

public class PacketCSRsLoginRalletix
{
	/// <summary>
	/// Ralletix sign-in response. Its byte layout matches the Kakao and password responses exactly:
	/// 23 + n bytes for an n-byte block code.
	/// </summary>
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템, 11:기간만료)

	public long authTicket;                // 생성된 인증키. 후에 GameServer에 접속하거나 네트워크로 통신할 때 Header에 넣어서 보내야된다.

	public string blockTypeCd;             // 계정차단 코드

	public long blockExpireTicks;          // 계정차단 만료 시간

	public bool isCreate;                  // 생성된 계정인지 확인한다. (True:최초접속, False:기존계정)
	
	public PacketCSRsLoginRalletix()
	{
	}

	public PacketCSRsLoginRalletix( short p_retCode, long p_authTicket, string p_blockTypeCd, long p_blockExpireTicks, bool p_isCreate)
	{
		retCode = p_retCode;
		authTicket = p_authTicket;
		blockTypeCd = p_blockTypeCd;
		blockExpireTicks = p_blockExpireTicks;
		isCreate = p_isCreate;
	}
	
	public PacketCSRsLoginRalletix( PacketCSRsLoginRalletix p_PacketCSRsLoginRalletix)
	{
		retCode = p_PacketCSRsLoginRalletix.retCode;
		authTicket = p_PacketCSRsLoginRalletix.authTicket;
		blockTypeCd = p_PacketCSRsLoginRalletix.blockTypeCd;
		blockExpireTicks = p_PacketCSRsLoginRalletix.blockExpireTicks;
		isCreate = p_PacketCSRsLoginRalletix.isCreate;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// A length that fails the check throws before any buffer is allocated.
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
		
		// Null is sent as length 0 and left as the empty string.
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
		
		// The buffer is sized from the validated prefix; zero gives an empty array and an empty
		// string.
		int blockTypeCd_len = ReadLength(src);
		byte[] blockTypeCd_stringBuf = new byte[ blockTypeCd_len ];				
		src.Read(blockTypeCd_stringBuf, 0, blockTypeCd_len);
		blockTypeCd = Encoding.UTF8.GetString(blockTypeCd_stringBuf);
		
		// blockExpireTicks follows the string, so a wrong string length shifts every later field.
		blockExpireTicks = src.ReadInt64();
		isCreate = src.ReadBoolean();
	}
}
