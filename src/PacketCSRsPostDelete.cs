/*
 * Holds a short result code and a long post UID, encoded as 2 + 8 = 10 bytes.
 */
using System.IO;

public class PacketCSRsPostDelete
{
public short retCode;
public long postUid;


#region conststructor
public PacketCSRsPostDelete() {}

public PacketCSRsPostDelete( short p_retCode,  long p_postUid)
{
retCode = p_retCode;
postUid = p_postUid;
}
#endregion

#region CopyConstructor
public PacketCSRsPostDelete(PacketCSRsPostDelete p_PacketCSRsPostDelete)
{
retCode = p_PacketCSRsPostDelete.retCode;
postUid = p_PacketCSRsPostDelete.postUid;
}
#endregion

public object Clone()
{
PacketCSRsPostDelete PacketCSRsPostDelete = (PacketCSRsPostDelete)this.MemberwiseClone();
return PacketCSRsPostDelete;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(postUid);
}

public void StreamDecoding(BinaryReader src)
{
// Reads the 2-byte code before the 8-byte UID, matching StreamEncoding's write order.
retCode = src.ReadInt16();
postUid = src.ReadInt64();
}

}
