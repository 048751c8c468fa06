/*
 * Holds a byte msgID and two longs, transactionID and foreginID, encoded as a fixed 1 + 8 + 8 = 17
 * bytes in declaration order.
 */
using System.IO;

public class PacketCSRqKakaoMsgConfirmAppMsg
{
public byte msgID;
public long transactionID;
public long foreginID;


#region conststructor
public PacketCSRqKakaoMsgConfirmAppMsg() {}

public PacketCSRqKakaoMsgConfirmAppMsg( byte p_msgID,  long p_transactionID,  long p_foreginID)
{
msgID = p_msgID;
transactionID = p_transactionID;
foreginID = p_foreginID;
}
#endregion

#region CopyConstructor
public PacketCSRqKakaoMsgConfirmAppMsg(PacketCSRqKakaoMsgConfirmAppMsg p_PacketCSRqKakaoMsgConfirmAppMsg)
{
msgID = p_PacketCSRqKakaoMsgConfirmAppMsg.msgID;
transactionID = p_PacketCSRqKakaoMsgConfirmAppMsg.transactionID;
foreginID = p_PacketCSRqKakaoMsgConfirmAppMsg.foreginID;
}
#endregion

public object Clone()
{
// All fields are value types, so this shallow clone is a full, independent copy.
PacketCSRqKakaoMsgConfirmAppMsg PacketCSRqKakaoMsgConfirmAppMsg = (PacketCSRqKakaoMsgConfirmAppMsg)this.MemberwiseClone();
return PacketCSRqKakaoMsgConfirmAppMsg;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(msgID);
output.Write(transactionID);
output.Write(foreginID);
}

public void StreamDecoding(BinaryReader src)
{
// Reads in the same order the encoder writes; swapping the two ReadInt64 calls would silently
// exchange the IDs.
msgID = src.ReadByte();
transactionID = src.ReadInt64();
foreginID = src.ReadInt64();
}

}
