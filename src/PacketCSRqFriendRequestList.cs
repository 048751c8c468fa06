/*
 * Friend request list request holding just IsRefresh, sent as a single byte. ReadBoolean treats
 * any nonzero byte as true, so decoding 0x02 also gives true.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 485

public class PacketCSRqFriendRequestList
{
	public bool IsRefresh;                 // 즉시갱신 여부 (True:갱신, False:갱신불필요)
	
	public PacketCSRqFriendRequestList()
	{
	}

	public PacketCSRqFriendRequestList( bool p_IsRefresh)
	{
		IsRefresh = p_IsRefresh;
	}
	
	public PacketCSRqFriendRequestList( PacketCSRqFriendRequestList p_PacketCSRqFriendRequestList)
	{
		IsRefresh = p_PacketCSRqFriendRequestList.IsRefresh;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(IsRefresh);
	}

	public void StreamDecoding(BinaryReader src)
	{
		IsRefresh = src.ReadBoolean();
	}
}
