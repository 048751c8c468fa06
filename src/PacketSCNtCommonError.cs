/// <summary>
/// Error notice the server sends on its own: a 2-byte errorCode.
/// </summary>
public class PacketSCNtCommonError
{
	public short	errorCode;
	
	public	PacketSCNtCommonError()
	{
	}

	public	PacketSCNtCommonError( short p_errorCode )
	{
		errorCode = p_errorCode;
	}

	public	PacketSCNtCommonError( PacketSCNtCommonError p_PacketSCNtCommonError )
	{
		errorCode = p_PacketSCNtCommonError.errorCode;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( errorCode );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		errorCode = src.ReadInt16();
	}
}
