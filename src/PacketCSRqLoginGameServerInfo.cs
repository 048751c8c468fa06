/// <summary>
/// Has no fields, so both stream methods are empty and the request adds no payload bytes. The copy
/// constructor likewise copies nothing.
/// </summary>
public class PacketCSRqLoginGameServerInfo
{	
	public	PacketCSRqLoginGameServerInfo()
	{
	}

	public	PacketCSRqLoginGameServerInfo( PacketCSRqLoginGameServerInfo p_PacketCSRqLoginGameServerInfo )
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
