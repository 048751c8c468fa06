/*
 * Has no fields. StreamEncoding writes nothing and StreamDecoding reads nothing, so instances
 * carry no data, and the copy constructor ignores its argument.
 */
using System.IO;

public class PacketCSRqAcceptAllPostFlower
{

#region conststructor
public PacketCSRqAcceptAllPostFlower() {}
#endregion

#region CopyConstructor
public PacketCSRqAcceptAllPostFlower(PacketCSRqAcceptAllPostFlower p_PacketCSRqAcceptAllPostFlower)
{
}
#endregion

public object Clone()
{
PacketCSRqAcceptAllPostFlower PacketCSRqAcceptAllPostFlower = (PacketCSRqAcceptAllPostFlower)this.MemberwiseClone();
return PacketCSRqAcceptAllPostFlower;
}

public void StreamEncoding(BinaryWriter output)
{
}

public void StreamDecoding(BinaryReader src)
{
}

}
