/*
 * Holds a long friendUID and a byte msgID, written friendUID first as 8 + 1 = 9 bytes.
 */
using System.IO;

public class PacketCSRqKakaoMsgVerifyAppMsg
{
public long friendUID;
public byte msgID;


#region conststructor
public PacketCSRqKakaoMsgVerifyAppMsg() {}

public PacketCSRqKakaoMsgVerifyAppMsg( long p_friendUID,  byte p_msgID)
{
friendUID = p_friendUID;
msgID = p_msgID;
}
#endregion

#region CopyConstructor
public PacketCSRqKakaoMsgVerifyAppMsg(PacketCSRqKakaoMsgVerifyAppMsg p_PacketCSRqKakaoMsgVerifyAppMsg)
{
friendUID = p_PacketCSRqKakaoMsgVerifyAppMsg.friendUID;
msgID = p_PacketCSRqKakaoMsgVerifyAppMsg.msgID;
}
#endregion

public object Clone()
{
PacketCSRqKakaoMsgVerifyAppMsg PacketCSRqKakaoMsgVerifyAppMsg = (PacketCSRqKakaoMsgVerifyAppMsg)this.MemberwiseClone();
return PacketCSRqKakaoMsgVerifyAppMsg;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(friendUID);
output.Write(msgID);
}

public void StreamDecoding(BinaryReader src)
{
// The order must match StreamEncoding, or the 8-byte and 1-byte values are read from the wrong
// offsets.
friendUID = src.ReadInt64();
msgID = src.ReadByte();
}

}
