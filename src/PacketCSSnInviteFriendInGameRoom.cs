/*
 * Carries an invitation made of a 64-bit user id, a sender name, an unsigned 64-bit room id and a
 * 32-bit group number. The name sits between the two ids as length-prefixed UTF-8. Decoding
 * therefore reads the prefix, validates it with CheckDataLength and reads that many bytes before
 * continuing with roomID and roomGroup. Clone and the copy constructor both copy the name by
 * reference, which is harmless because strings are immutable.
 */
using System.IO;

public class PacketCSSnInviteFriendInGameRoom{
	public long friendUserUID;
	public string fromUserName;
	public ulong roomID;
	public int roomGroup;

	public PacketCSSnInviteFriendInGameRoom()
	{
	}

	public PacketCSSnInviteFriendInGameRoom(long p_friendUserUID, string p_fromUserName, ulong p_roomID, int p_roomGroup)
	{
		friendUserUID = p_friendUserUID;
		fromUserName = p_fromUserName;
		roomID = p_roomID;
		roomGroup = p_roomGroup;
	}

	public PacketCSSnInviteFriendInGameRoom(PacketCSSnInviteFriendInGameRoom p_PacketCSSnInviteFriendInGameRoom)
	{
		friendUserUID = p_PacketCSSnInviteFriendInGameRoom.friendUserUID;
		fromUserName = p_PacketCSSnInviteFriendInGameRoom.fromUserName;
		roomID = p_PacketCSSnInviteFriendInGameRoom.roomID;
		roomGroup = p_PacketCSSnInviteFriendInGameRoom.roomGroup;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(friendUserUID);
		// A null name goes out as a zero length with no bytes following, and the field itself is
		// set to empty.
		if (fromUserName == null) { fromUserName = ""; }
		byte[] utfData_fromUserName = System.Text.Encoding.UTF8.GetBytes(fromUserName);
		output.Write(utfData_fromUserName.Length);
		output.Write(utfData_fromUserName);
		output.Write(roomID);
		output.Write(roomGroup);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUserUID = src.ReadInt64();
        int dataLen_fromUserName = src.ReadInt32();
        CheckDataLength(src, dataLen_fromUserName);
        byte[] utfData_fromUserName = new byte[dataLen_fromUserName];
        src.Read(utfData_fromUserName, 0, dataLen_fromUserName);
        fromUserName = System.Text.Encoding.UTF8.GetString(utfData_fromUserName);
        roomID = src.ReadUInt64();
        roomGroup = src.ReadInt32();
    }

    /// <summary>
    /// Throws for a negative length, or on a seekable stream for a length past the remaining bytes.
    /// For example, a prefix of 10 with only 4 bytes left is rejected before any buffer is
    /// allocated.
    /// </summary>
    private static void CheckDataLength(BinaryReader src, int dataLen)
    {
        Stream stream = src.BaseStream;
        if (dataLen < 0 || (stream.CanSeek && dataLen > stream.Length - stream.Position))
        {
            throw new EndOfStreamException();
        }
    }
}
