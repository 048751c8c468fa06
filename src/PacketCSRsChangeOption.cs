/*
 * Holds a short result code plus an int option ID and a bool flag, encoded as 2 + 4 + 1 = 7 bytes
 * in that order.
 */
using System.IO;

public class PacketCSRsChangeOption
{
public short retCode;
public int optionID;
public bool enable;


#region conststructor
public PacketCSRsChangeOption() {}

public PacketCSRsChangeOption( short p_retCode,  int p_optionID,  bool p_enable)
{
retCode = p_retCode;
optionID = p_optionID;
enable = p_enable;
}
#endregion

#region CopyConstructor
public PacketCSRsChangeOption(PacketCSRsChangeOption p_PacketCSRsChangeOption)
{
retCode = p_PacketCSRsChangeOption.retCode;
optionID = p_PacketCSRsChangeOption.optionID;
enable = p_PacketCSRsChangeOption.enable;
}
#endregion

public object Clone()
{
PacketCSRsChangeOption PacketCSRsChangeOption = (PacketCSRsChangeOption)this.MemberwiseClone();
return PacketCSRsChangeOption;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(optionID);
output.Write(enable);
}

public void StreamDecoding(BinaryReader src)
{
// Reads must follow the encoder's order: 2, then 4, then 1 byte. ReadBoolean yields true for any
// nonzero byte.
retCode = src.ReadInt16();
optionID = src.ReadInt32();
enable = src.ReadBoolean();
}

}
