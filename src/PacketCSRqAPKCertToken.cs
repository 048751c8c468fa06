/// <summary>
/// A packet with no payload: both stream methods are empty, so it contributes zero bytes and every
/// instance is identical.
/// </summary>
public class PacketCSRqAPKCertToken
{	
	public	PacketCSRqAPKCertToken()
	{
	}

	public	PacketCSRqAPKCertToken( PacketCSRqAPKCertToken p_PacketCSRqAPKCertToken )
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
