/*
 * Holds an int option ID and a bool flag, encoded as 4 + 1 = 5 bytes in that order.
 */
using System.IO;

public class PacketCSRqChangeOption
{
public int optionID;
public bool enable;


#region conststructor
public PacketCSRqChangeOption() {}

public PacketCSRqChangeOption( int p_optionID,  bool p_enable)
{
optionID = p_optionID;
enable = p_enable;
}
#endregion

#region CopyConstructor
public PacketCSRqChangeOption(PacketCSRqChangeOption p_PacketCSRqChangeOption)
{
optionID = p_PacketCSRqChangeOption.optionID;
enable = p_PacketCSRqChangeOption.enable;
}
#endregion

public object Clone()
{
PacketCSRqChangeOption PacketCSRqChangeOption = (PacketCSRqChangeOption)this.MemberwiseClone();
return PacketCSRqChangeOption;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(optionID);
output.Write(enable);
}

public void StreamDecoding(BinaryReader src)
{
// Must read in the same order StreamEncoding writes. ReadBoolean returns true for any nonzero
// byte.
optionID = src.ReadInt32();
enable = src.ReadBoolean();
}

}
