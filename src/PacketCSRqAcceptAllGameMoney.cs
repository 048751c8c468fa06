/*
 * Has no fields. Encoding produces zero bytes and decoding reads zero bytes, so Clone and the copy
 * constructor only create another empty instance.
 */
using System.IO;

public class PacketCSRqAcceptAllGameMoney
{

#region conststructor
public PacketCSRqAcceptAllGameMoney() {}
#endregion

#region CopyConstructor
public PacketCSRqAcceptAllGameMoney(PacketCSRqAcceptAllGameMoney p_PacketCSRqAcceptAllGameMoney)
{
}
#endregion

public object Clone()
{
PacketCSRqAcceptAllGameMoney PacketCSRqAcceptAllGameMoney = (PacketCSRqAcceptAllGameMoney)this.MemberwiseClone();
return PacketCSRqAcceptAllGameMoney;
}

public void StreamEncoding(BinaryWriter output)
{
}

public void StreamDecoding(BinaryReader src)
{
}

}
