/// <summary>
/// GM command reply: a 2-byte retCode (0 when the command ran).
/// </summary>
public class PacketCSRsGMCommand
{
	public short	retCode;
	
	public	PacketCSRsGMCommand()
	{
	}

	public	PacketCSRsGMCommand( short p_retCode )
	{
		retCode = p_retCode;
	}

	public	PacketCSRsGMCommand( PacketCSRsGMCommand p_PacketCSRsGMCommand )
	{
		retCode = p_PacketCSRsGMCommand.retCode;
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
