/*
 * Holds a sender UID, an option ID and an on/off flag. StreamEncoding writes them as a fixed
 * 13-byte record (8 + 4 + 1), and StreamDecoding must read them back in that same order.
 */
using System.IO;

public class PacketCSNotiChangeOption
{
public long senderUID;
public int optionID;
public bool enable;


#region conststructor
public PacketCSNotiChangeOption() {}

public PacketCSNotiChangeOption( long p_senderUID,  int p_optionID,  bool p_enable)
{
senderUID = p_senderUID;
optionID = p_optionID;
enable = p_enable;
}
#endregion

#region CopyConstructor
public PacketCSNotiChangeOption(PacketCSNotiChangeOption p_PacketCSNotiChangeOption)
{
senderUID = p_PacketCSNotiChangeOption.senderUID;
optionID = p_PacketCSNotiChangeOption.optionID;
enable = p_PacketCSNotiChangeOption.enable;
}
#endregion

public object Clone()
{
// MemberwiseClone copies all three value fields, so the clone shares no state with the original.
PacketCSNotiChangeOption PacketCSNotiChangeOption = (PacketCSNotiChangeOption)this.MemberwiseClone();
return PacketCSNotiChangeOption;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(senderUID);
output.Write(optionID);
output.Write(enable);
}

public void StreamDecoding(BinaryReader src)
{
senderUID = src.ReadInt64();
optionID = src.ReadInt32();
enable = src.ReadBoolean();
}

}
