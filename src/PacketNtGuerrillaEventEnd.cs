/// <summary>
/// Carries no fields. Both stream methods are empty, so the packet has a zero-byte payload.
/// </summary>
public class PacketNtGuerrillaEventEnd
{	
	public	PacketNtGuerrillaEventEnd()
	{
	}

	public	PacketNtGuerrillaEventEnd( PacketNtGuerrillaEventEnd p_PacketNtGuerrillaEventEnd )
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
