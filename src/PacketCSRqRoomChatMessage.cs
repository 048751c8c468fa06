/// <summary>
/// Holds a slot id and a text message. The payload is one slot byte, a 4-byte UTF-8 byte count and
/// the message bytes, so the message "hi" for slot 3 takes 1 + 4 + 2 = 7 bytes.
/// </summary>
public class PacketCSRqRoomChatMessage
{
	public byte	slotId;
	public string	Message;
	
	public	PacketCSRqRoomChatMessage()
	{
	}

	public	PacketCSRqRoomChatMessage( byte p_slotId, string p_Message )
	{
		slotId = p_slotId;
		Message = p_Message;
	}

	public	PacketCSRqRoomChatMessage( PacketCSRqRoomChatMessage p_PacketCSRqRoomChatMessage )
	{
		slotId = p_PacketCSRqRoomChatMessage.slotId;
		Message = p_PacketCSRqRoomChatMessage.Message;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( slotId );
		// A null message is normalized to empty, so the field has changed after the call.
		if ( Message == null )
			Message = string.Empty;
		byte[]	MessageBytes = System.Text.Encoding.UTF8.GetBytes(Message);
		output.Write( MessageBytes.Length );
		output.Write( MessageBytes );
	}
	
	private static int	ReadLength( System.IO.BinaryReader src )
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if ( count < 0 || ( stream.CanSeek && count > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return count;
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		slotId = src.ReadByte();
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		src.Read( Data1, 0, count1 );
		Message = System.Text.Encoding.UTF8.GetString(Data1);
	}
}
