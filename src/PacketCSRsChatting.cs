/// <summary>
/// Carries a sender name, a 2-byte chat type and a message. Each string uses a 4-byte UTF-8 byte
/// count followed by its bytes, and the type sits between them. Decoding reads name, type and
/// message in that order, so a change to the order in one method must be made in the other.
/// </summary>
public class PacketCSRsChatting
{
	public string	SenderName;
	public short	Type;
	public string	ChattingMsg;
	
	public	PacketCSRsChatting()
	{
	}

	public	PacketCSRsChatting( string p_SenderName, short p_Type, string p_ChattingMsg )
	{
		SenderName = p_SenderName;
		Type = p_Type;
		ChattingMsg = p_ChattingMsg;
	}

	public	PacketCSRsChatting( PacketCSRsChatting p_PacketCSRsChatting )
	{
		SenderName = p_PacketCSRsChatting.SenderName;
		Type = p_PacketCSRsChatting.Type;
		ChattingMsg = p_PacketCSRsChatting.ChattingMsg;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		// Each null string is replaced with empty on its own. A null name with message "ok" writes
		// prefix 0, the type, then prefix 2 and the two message bytes.
		if ( SenderName == null )
			SenderName = string.Empty;
		byte[]	SenderNameBytes = System.Text.Encoding.UTF8.GetBytes(SenderName);
		output.Write( SenderNameBytes.Length );
		output.Write( SenderNameBytes );
		output.Write( Type );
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
		int count0 = ReadLength(src);
		byte[]	Data0 = new byte[count0];
		src.Read( Data0, 0, count0 );
		SenderName = System.Text.Encoding.UTF8.GetString(Data0);
		Type = src.ReadInt16();
		int count2 = ReadLength(src);
		byte[]	Data2 = new byte[count2];
		src.Read( Data2, 0, count2 );
		ChattingMsg = System.Text.Encoding.UTF8.GetString(Data2);
	}
}
