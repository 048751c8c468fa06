/// <summary>
/// Has no fields, so it adds no bytes to the stream. Its copy constructor and Clone have nothing to
/// copy.
/// </summary>
public class PacketCSNtPause
{	
	public	PacketCSNtPause()
	{
	}

	public	PacketCSNtPause( PacketCSNtPause p_PacketCSNtPause )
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
