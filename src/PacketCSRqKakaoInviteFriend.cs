/*
 * Carries two 32-bit invite counts, the total first and then today's, each written as four
 * little-endian bytes. Decoding reads them in the same order, so the two fields cannot be
 * reordered on one side alone.
 */
using System.IO;

public class PacketCSRqKakaoInviteFriend{
	public int totalInviteCount;
	/// <summary>
	/// Unlike the one-byte daily count in the response packet, this one is a full 32-bit int.
	/// </summary>
	public int TodayInviteCount;

	public PacketCSRqKakaoInviteFriend()
	{
	}

	public PacketCSRqKakaoInviteFriend(int p_totalInviteCount, int p_TodayInviteCount)
	{
		totalInviteCount = p_totalInviteCount;
		TodayInviteCount = p_TodayInviteCount;
	}

	public PacketCSRqKakaoInviteFriend(PacketCSRqKakaoInviteFriend p_PacketCSRqKakaoInviteFriend)
	{
		totalInviteCount = p_PacketCSRqKakaoInviteFriend.totalInviteCount;
		TodayInviteCount = p_PacketCSRqKakaoInviteFriend.TodayInviteCount;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(totalInviteCount);
		output.Write(TodayInviteCount);
    }

    public void StreamDecoding(BinaryReader src)
    {
        totalInviteCount = src.ReadInt32();
        TodayInviteCount = src.ReadInt32();
    }
}
