/// <summary>
/// Holds a 2-byte chat type and a message. Encoding writes the type, then a length-prefixed UTF-8
/// message; decoding calls ReadInt16 first and then reads the message, in that order.
/// </summary>
public class PacketCSRqChatting
{
	public short	Type;
	public string	ChattingMsg;
	
	public	PacketCSRqChatting()
	{
	}

	public	PacketCSRqChatting( short p_Type, string p_ChattingMsg )
	{
		Type = p_Type;
		ChattingMsg = p_ChattingMsg;
	}

	public	PacketCSRqChatting( PacketCSRqChatting p_PacketCSRqChatting )
	{
		Type = p_PacketCSRqChatting.Type;
		ChattingMsg = p_PacketCSRqChatting.ChattingMsg;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( Type );
		// A null message becomes empty and is sent as prefix 0 with no bytes following. The field
		// stays empty after encoding.
		if ( ChattingMsg == null )
			ChattingMsg = string.Empty;
		byte[]	ChattingMsgBytes = System.Text.Encoding.UTF8.GetBytes(ChattingMsg);
		output.Write( ChattingMsgBytes.Length );
		output.Write( ChattingMsgBytes );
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
		Type = src.ReadInt16();
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		// Only count1 bytes are requested, matching the prefix just read.
		src.Read( Data1, 0, count1 );
		ChattingMsg = System.Text.Encoding.UTF8.GetString(Data1);
	}
}
