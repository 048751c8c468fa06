/*
 * Holds an int result code and an array of post UIDs. It writes 4 bytes of code, a 4-byte count
 * and then 8 bytes per UID, and StreamDecoding reads them back in that order.
 */
using System.IO;

public class PacketCSRsAcceptAllGameMoney
{
public int retCode;
public long[] RemovePostUIDArray;


#region conststructor
public PacketCSRsAcceptAllGameMoney() {}

public PacketCSRsAcceptAllGameMoney( int p_retCode, long[] p_RemovePostUIDArray)
{
retCode = p_retCode;
// Element-wise copy, so later writes to the caller's array leave this packet's array unchanged.
RemovePostUIDArray = new long[p_RemovePostUIDArray.Length];
for(int i=0; i<p_RemovePostUIDArray.Length; ++i)
{
RemovePostUIDArray[i] = p_RemovePostUIDArray[i];
}
}
#endregion

#region CopyConstructor
public PacketCSRsAcceptAllGameMoney(PacketCSRsAcceptAllGameMoney p_PacketCSRsAcceptAllGameMoney)
{
retCode = p_PacketCSRsAcceptAllGameMoney.retCode;
RemovePostUIDArray = new long[p_PacketCSRsAcceptAllGameMoney.RemovePostUIDArray.Length];
for(int i=0; i<p_PacketCSRsAcceptAllGameMoney.RemovePostUIDArray.Length; ++i)
{
RemovePostUIDArray[i] = p_PacketCSRsAcceptAllGameMoney.RemovePostUIDArray[i];
}
}
#endregion

public object Clone()
{
// Shallow: the returned object refers to the same RemovePostUIDArray as this one.
PacketCSRsAcceptAllGameMoney PacketCSRsAcceptAllGameMoney = (PacketCSRsAcceptAllGameMoney)this.MemberwiseClone();
return PacketCSRsAcceptAllGameMoney;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
// The count is written before the values, so the decoder can size the array; an empty array
// encodes as just the 4-byte zero count.
output.Write(RemovePostUIDArray.Length);
for(int i=0; i<RemovePostUIDArray.Length; ++i)
{
output.Write(RemovePostUIDArray[i]);
}
}

public void StreamDecoding(BinaryReader src)
{
retCode = src.ReadInt32();
int PACKET_ARRAY_SIZE = src.ReadInt32();
// Rejects a negative count, or on a seekable stream one needing more than the remaining bytes at 8
// per UID, before allocating.
if(PACKET_ARRAY_SIZE < 0 || (src.BaseStream.CanSeek && PACKET_ARRAY_SIZE > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(long)))
{
throw new EndOfStreamException();
}
RemovePostUIDArray = new long[PACKET_ARRAY_SIZE];
for(int i=0; i<RemovePostUIDArray.Length; ++i)
{
RemovePostUIDArray[i] = src.ReadInt64();
}
}

}
