/// <summary>
/// Holds a slot id byte and a 2-byte emoticon value, a fixed 3-byte payload written and read in
/// slot-then-emoticon order. Clone copies both values, since neither field is a reference.
/// </summary>
public class PacketCSRsRoomChat
{
	public byte	slotId;
	public short	emoticon;
	
	public	PacketCSRsRoomChat()
	{
	}

	public	PacketCSRsRoomChat( byte p_slotId, short p_emoticon )
	{
		slotId = p_slotId;
		emoticon = p_emoticon;
	}

	public	PacketCSRsRoomChat( PacketCSRsRoomChat p_PacketCSRsRoomChat )
	{
		slotId = p_PacketCSRsRoomChat.slotId;
		emoticon = p_PacketCSRsRoomChat.emoticon;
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
