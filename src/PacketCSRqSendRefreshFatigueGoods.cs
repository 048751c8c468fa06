/*
 * Carries an array of 64-bit user UIDs, written as a 4-byte count then 8 bytes each. For example,
 * two UIDs encode to 4 + 16 = 20 bytes.
 */
using System.IO;

public class PacketCSRqSendRefreshFatigueGoods
{
public long[] UserUIDArray;


#region conststructor
public PacketCSRqSendRefreshFatigueGoods() {}

public PacketCSRqSendRefreshFatigueGoods( long[] p_UserUIDArray)
{
// Copies each value, so later changes to the caller's array do not affect the packet; a null
// argument throws on Length.
UserUIDArray = new long[p_UserUIDArray.Length];
for(int i=0; i<p_UserUIDArray.Length; ++i)
{
UserUIDArray[i] = p_UserUIDArray[i];
}
}
#endregion

#region CopyConstructor
public PacketCSRqSendRefreshFatigueGoods(PacketCSRqSendRefreshFatigueGoods p_PacketCSRqSendRefreshFatigueGoods)
{
UserUIDArray = new long[p_PacketCSRqSendRefreshFatigueGoods.UserUIDArray.Length];
for(int i=0; i<p_PacketCSRqSendRefreshFatigueGoods.UserUIDArray.Length; ++i)
{
UserUIDArray[i] = p_PacketCSRqSendRefreshFatigueGoods.UserUIDArray[i];
}
}
#endregion

public object Clone()
{
// Shallow copy: the clone and the original reference the same UserUIDArray.
PacketCSRqSendRefreshFatigueGoods PacketCSRqSendRefreshFatigueGoods = (PacketCSRqSendRefreshFatigueGoods)this.MemberwiseClone();
return PacketCSRqSendRefreshFatigueGoods;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(UserUIDArray.Length);
for(int i=0; i<UserUIDArray.Length; ++i)
{
output.Write(UserUIDArray[i]);
}
}

public void StreamDecoding(BinaryReader src)
{
int PACKET_ARRAY_SIZE = src.ReadInt32();
// The bound is in elements, not bytes: remaining bytes / 8. With 15 bytes left, 15 / 8 = 1, so any
// count above 1 throws.
if(PACKET_ARRAY_SIZE < 0 || (src.BaseStream.CanSeek && PACKET_ARRAY_SIZE > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(long)))
{
throw new EndOfStreamException();
}
UserUIDArray = new long[PACKET_ARRAY_SIZE];
for(int i=0; i<UserUIDArray.Length; ++i)
{
UserUIDArray[i] = src.ReadInt64();
}
}

}
