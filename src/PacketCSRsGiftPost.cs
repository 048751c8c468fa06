/*
 * Wraps a single short result code, which is written and read as exactly 2 bytes.
 */
using System.IO;

public class PacketCSRsGiftPost
{
public short retCode;


#region conststructor
public PacketCSRsGiftPost() {}

public PacketCSRsGiftPost( short p_retCode)
{
retCode = p_retCode;
}
#endregion

#region CopyConstructor
public PacketCSRsGiftPost(PacketCSRsGiftPost p_PacketCSRsGiftPost)
{
retCode = p_PacketCSRsGiftPost.retCode;
}
#endregion

public object Clone()
{
PacketCSRsGiftPost PacketCSRsGiftPost = (PacketCSRsGiftPost)this.MemberwiseClone();
return PacketCSRsGiftPost;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
}

public void StreamDecoding(BinaryReader src)
{
// Reads 2 bytes; BinaryReader throws EndOfStreamException if fewer remain.
retCode = src.ReadInt16();
}

}
