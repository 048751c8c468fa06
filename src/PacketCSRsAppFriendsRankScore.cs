/*
 * Holds a short result code and an array of friend rank-score entries. They are encoded as 2 bytes
 * of code, a 4-byte count, then each entry's own encoding, and decoding mirrors that order.
 * Constructors copy each entry, while Clone is shallow and shares the array.
 */
using System.IO;

public class PacketCSRsAppFriendsRankScore
{
public short retCode;
public AldaRo.KMAppFriendRankScoreInfo[] rankScores;


#region conststructor
public PacketCSRsAppFriendsRankScore() {}

public PacketCSRsAppFriendsRankScore( short p_retCode, AldaRo.KMAppFriendRankScoreInfo[] p_rankScores)
{
retCode = p_retCode;
// Copies each entry through its copy constructor; a null array argument throws when Length is
// read.
rankScores = new AldaRo.KMAppFriendRankScoreInfo[p_rankScores.Length];
for(int i=0; i<p_rankScores.Length; ++i)
{
rankScores[i] = new AldaRo.KMAppFriendRankScoreInfo(p_rankScores[i]);
}
}
#endregion

#region CopyConstructor
public PacketCSRsAppFriendsRankScore(PacketCSRsAppFriendsRankScore p_PacketCSRsAppFriendsRankScore)
{
retCode = p_PacketCSRsAppFriendsRankScore.retCode;
rankScores = new AldaRo.KMAppFriendRankScoreInfo[p_PacketCSRsAppFriendsRankScore.rankScores.Length];
for(int i=0; i<p_PacketCSRsAppFriendsRankScore.rankScores.Length; ++i)
{
rankScores[i] = new AldaRo.KMAppFriendRankScoreInfo(p_PacketCSRsAppFriendsRankScore.rankScores[i]);
}
}
#endregion

public object Clone()
{
PacketCSRsAppFriendsRankScore PacketCSRsAppFriendsRankScore = (PacketCSRsAppFriendsRankScore)this.MemberwiseClone();
return PacketCSRsAppFriendsRankScore;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(rankScores.Length);
for(int i=0; i<rankScores.Length; ++i)
{
// A null entry is replaced in place by a default one, so the count written above still matches the
// entries encoded. This changes the packet's array as a side effect.
if(rankScores[i] == null)
{
rankScores[i] = new AldaRo.KMAppFriendRankScoreInfo();
}
rankScores[i].StreamEncoding(output);
}
}

public void StreamDecoding(BinaryReader src)
{
// retCode is a short here, so exactly 2 bytes are read before the 4-byte count.
retCode = src.ReadInt16();
int PACKET_ARRAY_SIZE = src.ReadInt32();
// Fails fast with EndOfStreamException on a negative count, or on a seekable stream a count above
// the bytes left, before any array is allocated.
if(PACKET_ARRAY_SIZE < 0 || (src.BaseStream.CanSeek && PACKET_ARRAY_SIZE > src.BaseStream.Length - src.BaseStream.Position))
{
throw new EndOfStreamException();
}
rankScores = new AldaRo.KMAppFriendRankScoreInfo[PACKET_ARRAY_SIZE];
for(int i=0; i<rankScores.Length; ++i)
{
rankScores[i] = new AldaRo.KMAppFriendRankScoreInfo();
rankScores[i].StreamDecoding(src);
}
}

}
