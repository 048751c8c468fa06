/*
 * Holds an int result code and an array of post UIDs. The encoding is 4 bytes of code, a 4-byte
 * count, then 8 bytes per UID, so two UIDs give 4 + 4 + 16 = 24 bytes.
 */
using System.IO;

public class PacketCSRsAcceptAllCash
{
public int retCode;
public long[] RemovePostUIDArray;


#region conststructor
public PacketCSRsAcceptAllCash() {}

public PacketCSRsAcceptAllCash( int p_retCode, long[] p_RemovePostUIDArray)
{
retCode = p_retCode;
// Allocates a new array and copies values, so the packet does not alias the caller's array.
RemovePostUIDArray = new long[p_RemovePostUIDArray.Length];
for(int i=0; i<p_RemovePostUIDArray.Length; ++i)
{
RemovePostUIDArray[i] = p_RemovePostUIDArray[i];
}
}
#endregion

#region CopyConstructor
public PacketCSRsAcceptAllCash(PacketCSRsAcceptAllCash p_PacketCSRsAcceptAllCash)
{
retCode = p_PacketCSRsAcceptAllCash.retCode;
RemovePostUIDArray = new long[p_PacketCSRsAcceptAllCash.RemovePostUIDArray.Length];
for(int i=0; i<p_PacketCSRsAcceptAllCash.RemovePostUIDArray.Length; ++i)
{
RemovePostUIDArray[i] = p_PacketCSRsAcceptAllCash.RemovePostUIDArray[i];
}
}
#endregion

public object Clone()
{
// MemberwiseClone shares RemovePostUIDArray with the original; only the copy constructor
// duplicates it.
PacketCSRsAcceptAllCash PacketCSRsAcceptAllCash = (PacketCSRsAcceptAllCash)this.MemberwiseClone();
return PacketCSRsAcceptAllCash;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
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
// Checked after retCode is consumed, so remaining bytes exclude it. With 16 bytes left, up to 16 /
// 8 = 2 UIDs pass and 3 throws EndOfStreamException.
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
