using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 202

public class PacketCSRsGameServerInfo
{
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템)

	public string gameServerIp;            // GameServer IP주소

	public int gameServerPort;             // GameServer Port
	
	public PacketCSRsGameServerInfo()
	{
	}

	public PacketCSRsGameServerInfo( short p_retCode, string p_gameServerIp, int p_gameServerPort)
	{
		retCode = p_retCode;
		gameServerIp = p_gameServerIp;
		gameServerPort = p_gameServerPort;
	}
	
	public PacketCSRsGameServerInfo( PacketCSRsGameServerInfo p_PacketCSRsGameServerInfo)
	{
		retCode = p_PacketCSRsGameServerInfo.retCode;
		gameServerIp = p_PacketCSRsGameServerInfo.gameServerIp;
		gameServerPort = p_PacketCSRsGameServerInfo.gameServerPort;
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
		
		// A null IP is stored back as string.Empty and sent as a zero count.
		if(gameServerIp == null) { gameServerIp = string.Empty; }
		byte[] gameServerIp_string = Encoding.UTF8.GetBytes(gameServerIp);			
		output.Write(gameServerIp_string.Length);
		output.Write(gameServerIp_string);
		
		output.Write(gameServerPort);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// ReadInt16 matches the short written by StreamEncoding; reading any other width here
		// would shift every later field.
		retCode = src.ReadInt16();
		
		int gameServerIp_len = ReadLength(src);
		byte[] gameServerIp_stringBuf = new byte[ gameServerIp_len ];				
		src.Read(gameServerIp_stringBuf, 0, gameServerIp_len);
		gameServerIp = Encoding.UTF8.GetString(gameServerIp_stringBuf);
		
		// The port is a full Int32 with no range check, so values above 65535 decode unchanged.
		gameServerPort = src.ReadInt32();
	}
}
