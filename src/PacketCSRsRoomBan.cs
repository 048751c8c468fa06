/// <summary>
/// Carries one 2-byte return code, written with Write(short) and read with ReadInt16, a fixed
/// 2-byte payload.
/// </summary>
public class PacketCSRsRoomBan
{
	public short	retCode;
	
	public	PacketCSRsRoomBan()
	{
	}

	public	PacketCSRsRoomBan( short p_retCode )
	{
		retCode = p_retCode;
	}

	public	PacketCSRsRoomBan( PacketCSRsRoomBan p_PacketCSRsRoomBan )
	{
		retCode = p_PacketCSRsRoomBan.retCode;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( retCode );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
	}
}
