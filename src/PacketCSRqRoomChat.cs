/// <summary>
/// Carries a slot id byte and a 2-byte emoticon code, a fixed 3-byte payload. Decoding calls
/// ReadByte then ReadInt16 to mirror the write order.
/// </summary>
public class PacketCSRqRoomChat
{
	public byte	slotId;
	public short	emoticon;
	
	public	PacketCSRqRoomChat()
	{
	}

	public	PacketCSRqRoomChat( byte p_slotId, short p_emoticon )
	{
		slotId = p_slotId;
		emoticon = p_emoticon;
	}

	public	PacketCSRqRoomChat( PacketCSRqRoomChat p_PacketCSRqRoomChat )
	{
		slotId = p_PacketCSRqRoomChat.slotId;
		emoticon = p_PacketCSRqRoomChat.emoticon;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( slotId );
		output.Write( emoticon );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		slotId = src.ReadByte();
		emoticon = src.ReadInt16();
	}
}
