/*
 * Response made of a 16-bit result code, a one-byte daily count and a 32-bit total, seven bytes in
 * that order. StreamDecoding mirrors the order exactly, so any type change must be made on both
 * sides.
 */
using System.IO;

public class PacketCSRsKakaoInviteFriend{
	public short retCode;
	/// <summary>
	/// Only one byte wide, so a daily count above 255 cannot be carried here, unlike the 32-bit
	/// field in the request packet.
	/// </summary>
	public byte toDayInviteCount;
	public int totalInviteCount;

	public PacketCSRsKakaoInviteFriend()
	{
	}

	public PacketCSRsKakaoInviteFriend(short p_retCode, byte p_toDayInviteCount, int p_totalInviteCount)
	{
		retCode = p_retCode;
		toDayInviteCount = p_toDayInviteCount;
		totalInviteCount = p_totalInviteCount;
	}

	public PacketCSRsKakaoInviteFriend(PacketCSRsKakaoInviteFriend p_PacketCSRsKakaoInviteFriend)
	{
		retCode = p_PacketCSRsKakaoInviteFriend.retCode;
		toDayInviteCount = p_PacketCSRsKakaoInviteFriend.toDayInviteCount;
		totalInviteCount = p_PacketCSRsKakaoInviteFriend.totalInviteCount;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(retCode);
		output.Write(toDayInviteCount);
		output.Write(totalInviteCount);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        toDayInviteCount = src.ReadByte();
        totalInviteCount = src.ReadInt32();
    }
}
