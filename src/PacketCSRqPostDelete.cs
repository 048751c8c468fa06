/*
 * Wraps a single long post UID, written and read as 8 bytes. The copy constructor and Clone both
 * copy it by value.
 */
using System.IO;

public class PacketCSRqPostDelete
{
public long postUid;


#region conststructor
public PacketCSRqPostDelete() {}

public PacketCSRqPostDelete( long p_postUid)
{
postUid = p_postUid;
}
#endregion

#region CopyConstructor
public PacketCSRqPostDelete(PacketCSRqPostDelete p_PacketCSRqPostDelete)
{
postUid = p_PacketCSRqPostDelete.postUid;
}
#endregion

public object Clone()
{
PacketCSRqPostDelete PacketCSRqPostDelete = (PacketCSRqPostDelete)this.MemberwiseClone();
return PacketCSRqPostDelete;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(postUid);
}

public void StreamDecoding(BinaryReader src)
{
postUid = src.ReadInt64();
}

}
