/*
 * Holds a short result code, a byte msgID, a long nextUpdateDate and a bool flag. They are encoded
 * as a fixed 2 + 1 + 8 + 1 = 12 bytes in declaration order.
 */
using System.IO;

public class PacketCSRsKakaoMsgConfirmAppMsg
{
public short retCode;
public byte msgID;
public long nextUpdateDate;
public bool ReceiveMsgAlarm;


#region conststructor
public PacketCSRsKakaoMsgConfirmAppMsg() {}

public PacketCSRsKakaoMsgConfirmAppMsg( short p_retCode,  byte p_msgID,  long p_nextUpdateDate,  bool p_ReceiveMsgAlarm)
{
retCode = p_retCode;
msgID = p_msgID;
nextUpdateDate = p_nextUpdateDate;
ReceiveMsgAlarm = p_ReceiveMsgAlarm;
}
#endregion

#region CopyConstructor
public PacketCSRsKakaoMsgConfirmAppMsg(PacketCSRsKakaoMsgConfirmAppMsg p_PacketCSRsKakaoMsgConfirmAppMsg)
{
retCode = p_PacketCSRsKakaoMsgConfirmAppMsg.retCode;
msgID = p_PacketCSRsKakaoMsgConfirmAppMsg.msgID;
nextUpdateDate = p_PacketCSRsKakaoMsgConfirmAppMsg.nextUpdateDate;
ReceiveMsgAlarm = p_PacketCSRsKakaoMsgConfirmAppMsg.ReceiveMsgAlarm;
}
#endregion

public object Clone()
{
// Every field is a value type, so the shallow clone is fully independent.
PacketCSRsKakaoMsgConfirmAppMsg PacketCSRsKakaoMsgConfirmAppMsg = (PacketCSRsKakaoMsgConfirmAppMsg)this.MemberwiseClone();
return PacketCSRsKakaoMsgConfirmAppMsg;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(retCode);
output.Write(msgID);
output.Write(nextUpdateDate);
output.Write(ReceiveMsgAlarm);
}

public void StreamDecoding(BinaryReader src)
{
// The order must mirror StreamEncoding exactly; a misplaced 1-byte read would shift the 8-byte
// nextUpdateDate and corrupt it.
retCode = src.ReadInt16();
msgID = src.ReadByte();
nextUpdateDate = src.ReadInt64();
ReceiveMsgAlarm = src.ReadBoolean();
}

}
