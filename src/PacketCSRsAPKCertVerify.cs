/// <summary>
/// Carries a single verification flag, written as one byte (0 or 1) and read with ReadBoolean,
/// which returns true for any nonzero byte.
/// </summary>
public class PacketCSRsAPKCertVerify
{
	public bool	IsVerify;
	
	public	PacketCSRsAPKCertVerify()
	{
	}

	public	PacketCSRsAPKCertVerify( bool p_IsVerify )
	{
		IsVerify = p_IsVerify;
	}

	public	PacketCSRsAPKCertVerify( PacketCSRsAPKCertVerify p_PacketCSRsAPKCertVerify )
	{
		IsVerify = p_PacketCSRsAPKCertVerify.IsVerify;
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
