/// <summary>
/// Has no fields. Encoding and decoding touch no bytes, so an instance carries no payload.
/// </summary>
public class PacketCSNtRoomBanned
{	
	public	PacketCSNtRoomBanned()
	{
	}

	public	PacketCSNtRoomBanned( PacketCSNtRoomBanned p_PacketCSNtRoomBanned )
	{
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
	}
}
