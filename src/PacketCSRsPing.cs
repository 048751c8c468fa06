/// <summary>
/// Ping reply: the same 4-byte time as the request.
/// </summary>
public class PacketCSRsPing
{
	public int	time;
	
	public	PacketCSRsPing()
	{
	}

	public	PacketCSRsPing( int p_time )
	{
		time = p_time;
	}

	public	PacketCSRsPing( PacketCSRsPing p_PacketCSRsPing )
	{
		time = p_PacketCSRsPing.time;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( time );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		time = src.ReadInt32();
	}
}
