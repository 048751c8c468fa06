/*
 * Carries one 64-bit user id for an invitation. StreamEncoding writes it as eight little-endian
 * bytes, and StreamDecoding reads those same eight bytes back with ReadInt64.
 */
using System.IO;

public class PacketCSCnInviteFriendInGameRoom{
	public long friendUserUid;

	public PacketCSCnInviteFriendInGameRoom()
	{
	}

	public PacketCSCnInviteFriendInGameRoom(long p_friendUserUid)
	{
		friendUserUid = p_friendUserUid;
	}

	public PacketCSCnInviteFriendInGameRoom(PacketCSCnInviteFriendInGameRoom p_PacketCSCnInviteFriendInGameRoom)
	{
		friendUserUid = p_PacketCSCnInviteFriendInGameRoom.friendUserUid;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(friendUserUid);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUserUid = src.ReadInt64();
    }
}
