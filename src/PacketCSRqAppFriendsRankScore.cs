/*
 * Carries an array of 64-bit platform IDs, written as a 4-byte count followed by 8 bytes per ID.
 * For example, three IDs take 4 + 24 = 28 bytes.
 */
using System.IO;

public class PacketCSRqAppFriendsRankScore
{
public long[] platformIDs;


#region conststructor
public PacketCSRqAppFriendsRankScore() {}

public PacketCSRqAppFriendsRankScore( long[] p_platformIDs)
{
// Copies element by element, so the packet owns its own array rather than the caller's.
platformIDs = new long[p_platformIDs.Length];
for(int i=0; i<p_platformIDs.Length; ++i)
{
platformIDs[i] = p_platformIDs[i];
}
}
#endregion

#region CopyConstructor
public PacketCSRqAppFriendsRankScore(PacketCSRqAppFriendsRankScore p_PacketCSRqAppFriendsRankScore)
{
platformIDs = new long[p_PacketCSRqAppFriendsRankScore.platformIDs.Length];
for(int i=0; i<p_PacketCSRqAppFriendsRankScore.platformIDs.Length; ++i)
{
platformIDs[i] = p_PacketCSRqAppFriendsRankScore.platformIDs[i];
}
}
#endregion

public object Clone()
{
// MemberwiseClone is shallow: the clone shares the platformIDs array with the original, unlike the
// copy constructor.
PacketCSRqAppFriendsRankScore PacketCSRqAppFriendsRankScore = (PacketCSRqAppFriendsRankScore)this.MemberwiseClone();
return PacketCSRqAppFriendsRankScore;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(platformIDs.Length);
for(int i=0; i<platformIDs.Length; ++i)
{
output.Write(platformIDs[i]);
}
}

public void StreamDecoding(BinaryReader src)
{
int PACKET_ARRAY_SIZE = src.ReadInt32();
// Divides the remaining bytes by sizeof(long) = 8. With 20 bytes left, at most 20 / 8 = 2 IDs fit,
// so a count of 3 throws before allocation.
if(PACKET_ARRAY_SIZE < 0 || (src.BaseStream.CanSeek && PACKET_ARRAY_SIZE > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(long)))
{
throw new EndOfStreamException();
}
platformIDs = new long[PACKET_ARRAY_SIZE];
for(int i=0; i<platformIDs.Length; ++i)
{
platformIDs[i] = src.ReadInt64();
}
}

}
