/// <summary>
/// Carries a slot id and a message as one byte, a 4-byte UTF-8 byte count and the message bytes.
/// Decoding reads the byte, checks the count through ReadLength and then reads that many bytes.
/// </summary>
public class PacketCSRsRoomChatMessage
{
	public byte	slotid;
	public string	Message;
	
	public	PacketCSRsRoomChatMessage()
	{
	}

	public	PacketCSRsRoomChatMessage( byte p_slotid, string p_Message )
	{
		slotid = p_slotid;
		Message = p_Message;
	}

	public	PacketCSRsRoomChatMessage( PacketCSRsRoomChatMessage p_PacketCSRsRoomChatMessage )
	{
		slotid = p_PacketCSRsRoomChatMessage.slotid;
		Message = p_PacketCSRsRoomChatMessage.Message;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( slotid );
		// A null message is replaced by empty, so the prefix is 0 and the field no longer holds
		// null after encoding.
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
		slotid = src.ReadByte();
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		src.Read( Data1, 0, count1 );
		Message = System.Text.Encoding.UTF8.GetString(Data1);
	}
}
