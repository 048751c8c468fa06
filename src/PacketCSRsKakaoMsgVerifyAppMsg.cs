/*
 * Holds a short result code, a byte msgID and three longs, encoded as a fixed 2 + 1 + 8 + 8 + 8 =
 * 27 bytes. Here msgID precedes friendUID, the reverse of PacketCSRqKakaoMsgVerifyAppMsg's layout.
 */
using System.IO;

public class PacketCSRsKakaoMsgVerifyAppMsg
{
public short retCode;
public byte msgID;
public long friendUID;
public long transactionID;
public long foreginID;


#region conststructor
public PacketCSRsKakaoMsgVerifyAppMsg() {}

public PacketCSRsKakaoMsgVerifyAppMsg( short p_retCode,  byte p_msgID,  long p_friendUID,  long p_transactionID,  long p_foreginID)
{
retCode = p_retCode;
msgID = p_msgID;
friendUID = p_friendUID;
transactionID = p_transactionID;
foreginID = p_foreginID;
}
#endregion

#region CopyConstructor
public PacketCSRsKakaoMsgVerifyAppMsg(PacketCSRsKakaoMsgVerifyAppMsg p_PacketCSRsKakaoMsgVerifyAppMsg)
{
retCode = p_PacketCSRsKakaoMsgVerifyAppMsg.retCode;
msgID = p_PacketCSRsKakaoMsgVerifyAppMsg.msgID;
friendUID = p_PacketCSRsKakaoMsgVerifyAppMsg.friendUID;
transactionID = p_PacketCSRsKakaoMsgVerifyAppMsg.transactionID;
foreginID = p_PacketCSRsKakaoMsgVerifyAppMsg.foreginID;
}
#endregion

public object Clone()
{
// All five fields are value types, so MemberwiseClone produces a complete copy.
PacketCSRsKakaoMsgVerifyAppMsg PacketCSRsKakaoMsgVerifyAppMsg = (PacketCSRsKakaoMsgVerifyAppMsg)this.MemberwiseClone();
return PacketCSRsKakaoMsgVerifyAppMsg;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(msgID);
output.Write(friendUID);
output.Write(transactionID);
output.Write(foreginID);
}

public void StreamDecoding(BinaryReader src)
{
// Must read in the encoder's order; the three longs are indistinguishable on the wire, so only
// position identifies each one.
retCode = src.ReadInt16();
msgID = src.ReadByte();
friendUID = src.ReadInt64();
transactionID = src.ReadInt64();
foreginID = src.ReadInt64();
}

}
