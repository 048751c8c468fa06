using System.IO;
using System.Security.Cryptography;

// Packet No : 404

public class PacketCSRsNewRequestCheck
{
	/// <summary>
	/// Refresh check response: retCode 2 bytes, then IsNewReqeust 1 byte, a fixed 3 bytes.
	/// </summary>
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템)

	public bool IsNewReqeust;              // 기차트 데이터 갱신 요청 여부 (True:갱신필요, False:갱신불필요)
	
	public PacketCSRsNewRequestCheck()
	{
	}

	public PacketCSRsNewRequestCheck( short p_retCode, bool p_IsNewReqeust)
	{
		retCode = p_retCode;
		IsNewReqeust = p_IsNewReqeust;
	}
	
	public PacketCSRsNewRequestCheck( PacketCSRsNewRequestCheck p_PacketCSRsNewRequestCheck)
	{
		retCode = p_PacketCSRsNewRequestCheck.retCode;
		IsNewReqeust = p_PacketCSRsNewRequestCheck.IsNewReqeust;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);
		output.Write(IsNewReqeust);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// The order must match StreamEncoding.
		retCode = src.ReadInt16();
		// ReadBoolean gives true for any nonzero byte.
		IsNewReqeust = src.ReadBoolean();
	}
}
