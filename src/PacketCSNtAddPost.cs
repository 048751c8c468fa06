/*
 * Has no fields: StreamEncoding writes zero bytes and StreamDecoding reads none, so every instance
 * carries the same, empty, content.
 */
using System.IO;

public class PacketCSNtAddPost
{

#region conststructor
public PacketCSNtAddPost() {}
#endregion

#region CopyConstructor
public PacketCSNtAddPost(PacketCSNtAddPost p_PacketCSNtAddPost)
{
}
#endregion

public object Clone()
{
PacketCSNtAddPost PacketCSNtAddPost = (PacketCSNtAddPost)this.MemberwiseClone();
return PacketCSNtAddPost;
}

public void StreamEncoding(BinaryWriter output)
{
}

public void StreamDecoding(BinaryReader src)
{
}

}
