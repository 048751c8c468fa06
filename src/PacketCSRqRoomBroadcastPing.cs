/// <summary>
/// Carries two bytes, a slot id then a status, encoded as exactly two bytes in that order. Both
/// fields have the same width, so swapping the reads in StreamDecoding would silently exchange the
/// values.
/// </summary>
public class PacketCSRqRoomBroadcastPing
{
	public byte	slotId;
	public byte	status;
	
	public	PacketCSRqRoomBroadcastPing()
	{
	}

	public	PacketCSRqRoomBroadcastPing( byte p_slotId, byte p_status )
	{
		slotId = p_slotId;
		status = p_status;
	}

	public	PacketCSRqRoomBroadcastPing( PacketCSRqRoomBroadcastPing p_PacketCSRqRoomBroadcastPing )
	{
		slotId = p_PacketCSRqRoomBroadcastPing.slotId;
		status = p_PacketCSRqRoomBroadcastPing.status;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( slotId );
		output.Write( status );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		slotId = src.ReadByte();
		status = src.ReadByte();
	}
}
