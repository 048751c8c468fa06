/*
 * Friend response list request with one bool field. Encoding writes one byte and decoding reads
 * one byte back, so the packet body is always 1 byte regardless of the flag's value.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 483

public class PacketCSRqFriendResponseList
{
	public bool IsRefresh;                 // 즉시갱신 여부 (True:갱신, False:갱신불필요)
	
	public PacketCSRqFriendResponseList()
	{
	}

	public PacketCSRqFriendResponseList( bool p_IsRefresh)
	{
		IsRefresh = p_IsRefresh;
	}
	
	public PacketCSRqFriendResponseList( PacketCSRqFriendResponseList p_PacketCSRqFriendResponseList)
	{
		IsRefresh = p_PacketCSRqFriendResponseList.IsRefresh;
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
