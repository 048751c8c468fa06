/*
 * Has no fields. StreamEncoding writes nothing and StreamDecoding consumes nothing, so the stream
 * position is unchanged by either.
 */
using System.IO;

public class PacketCSRqAcceptAllCash
{

#region conststructor
public PacketCSRqAcceptAllCash() {}
#endregion

#region CopyConstructor
public PacketCSRqAcceptAllCash(PacketCSRqAcceptAllCash p_PacketCSRqAcceptAllCash)
{
}
#endregion

public object Clone()
{
PacketCSRqAcceptAllCash PacketCSRqAcceptAllCash = (PacketCSRqAcceptAllCash)this.MemberwiseClone();
return PacketCSRqAcceptAllCash;
}

public void StreamEncoding(BinaryWriter output)
{
}

public void StreamDecoding(BinaryReader src)
{
}

}
