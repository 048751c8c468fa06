using System.IO;
using System.Security.Cryptography;

// Packet No : 415

public class PacketCSRsRestoreAccount
{
	/// <summary>
	/// Restore response carrying only retCode: a fixed 2 bytes, little-endian.
	/// </summary>
	public short retCode;                  // 결과코드. (0:성공, 1:존재하지 않는 사용자, 2:인증실패, 3:DB실패, 4:프로토콜에러, 5:차단된 사용자, 6:이어하기 옵션 꺼짐, 7:보석부족, 8:NMID미입력, 9:닉네임중복, 10:존재하지 않는 아이템)
	
	public PacketCSRsRestoreAccount()
	{
	}

	public PacketCSRsRestoreAccount( short p_retCode)
	{
		retCode = p_retCode;
	}
	
	public PacketCSRsRestoreAccount( PacketCSRsRestoreAccount p_PacketCSRsRestoreAccount)
	{
		retCode = p_PacketCSRsRestoreAccount.retCode;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// ReadInt16 throws EndOfStreamException if fewer than 2 bytes remain.
		retCode = src.ReadInt16();
	}
}
