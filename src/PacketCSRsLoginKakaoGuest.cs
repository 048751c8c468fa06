using System.IO;
using System.Security.Cryptography;

// Packet No : 491

public class PacketCSRsLoginKakaoGuest
{
	/// <summary>
	/// Guest sign-in response with no strings: retCode 2 bytes, then authTicket 8. It is always a
	/// fixed 10 bytes, little-endian.
	/// </summary>
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템)

	public long authTicket;                // 생성된 인증키. 후에 GameServer에 접속하거나 네트워크로 통신할 때 Header에 넣어서 보내야된다.
	
	public PacketCSRsLoginKakaoGuest()
	{
	}

	public PacketCSRsLoginKakaoGuest( short p_retCode, long p_authTicket)
	{
		retCode = p_retCode;
		authTicket = p_authTicket;
	}
	
	public PacketCSRsLoginKakaoGuest( PacketCSRsLoginKakaoGuest p_PacketCSRsLoginKakaoGuest)
	{
		retCode = p_PacketCSRsLoginKakaoGuest.retCode;
		authTicket = p_PacketCSRsLoginKakaoGuest.authTicket;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);
		output.Write(authTicket);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// Reads must match the 2-then-8 byte order.
		retCode = src.ReadInt16();
		authTicket = src.ReadInt64();
	}
}
