/// <summary>
/// Carries one slot id, written and read as a single byte, so slot values range from 0 to 255.
/// </summary>
public class PacketCSRqRoomBan
{
	public byte	slotId;
	
	public	PacketCSRqRoomBan()
	{
	}

	public	PacketCSRqRoomBan( byte p_slotId )
	{
		slotId = p_slotId;
	}

	public	PacketCSRqRoomBan( PacketCSRqRoomBan p_PacketCSRqRoomBan )
	{
		slotId = p_PacketCSRqRoomBan.slotId;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( slotId );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		slotId = src.ReadByte();
	}
}
