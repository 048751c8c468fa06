/// <summary>
/// Holds one boolean result, so the entire payload is the single byte produced by Write(bool) and
/// consumed by ReadBoolean.
/// </summary>
public class PacketCSRsCertVerify
{
	public bool	IsVerify;
	
	public	PacketCSRsCertVerify()
	{
	}

	public	PacketCSRsCertVerify( bool p_IsVerify )
	{
		IsVerify = p_IsVerify;
	}

	public	PacketCSRsCertVerify( PacketCSRsCertVerify p_PacketCSRsCertVerify )
	{
		IsVerify = p_PacketCSRsCertVerify.IsVerify;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( IsVerify );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		IsVerify = src.ReadBoolean();
	}
}
