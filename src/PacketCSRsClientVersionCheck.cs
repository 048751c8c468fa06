/// <summary>
/// Version check reply: one byte, the AldaRo.VersionType the server found for the client's
/// numbers.
/// </summary>
public class PacketCSRsClientVersionCheck
{
	public byte	versionType;
	
	public	PacketCSRsClientVersionCheck()
	{
	}

	public	PacketCSRsClientVersionCheck( byte p_versionType )
	{
		versionType = p_versionType;
	}

	public	PacketCSRsClientVersionCheck( PacketCSRsClientVersionCheck p_PacketCSRsClientVersionCheck )
	{
		versionType = p_PacketCSRsClientVersionCheck.versionType;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( versionType );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		versionType = src.ReadByte();
	}
}
