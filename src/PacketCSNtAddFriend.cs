/*
 * Carries a one-byte count of added friends. StreamEncoding writes that single byte and
 * StreamDecoding reads it back, so the encoded body is exactly one byte long.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 480

public class PacketCSNtAddFriend
{
	public byte FriendCount;               // 추가된 플레이어수
	
	public PacketCSNtAddFriend()
	{
	}

	public PacketCSNtAddFriend( byte p_FriendCount)
	{
		FriendCount = p_FriendCount;
	}
	
	public PacketCSNtAddFriend( PacketCSNtAddFriend p_PacketCSNtAddFriend)
	{
		FriendCount = p_PacketCSNtAddFriend.FriendCount;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(FriendCount);
	}

	public void StreamDecoding(BinaryReader src)
	{
		FriendCount = src.ReadByte();
	}
}
