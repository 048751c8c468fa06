/*
 * Friend list request whose only payload is the IsRefresh flag. BinaryWriter stores the bool as
 * one byte, 1 for true and 0 for false, and StreamDecoding reads it back with ReadBoolean.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 481

public class PacketCSRqFriendList
{
	public bool IsRefresh;                 // 즉시갱신 여부 (True:갱신, False:갱신불필요)
	
	public PacketCSRqFriendList()
	{
	}

	public PacketCSRqFriendList( bool p_IsRefresh)
	{
		IsRefresh = p_IsRefresh;
	}
	
	public PacketCSRqFriendList( PacketCSRqFriendList p_PacketCSRqFriendList)
	{
		IsRefresh = p_PacketCSRqFriendList.IsRefresh;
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
