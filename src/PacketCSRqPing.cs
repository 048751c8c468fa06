/// <summary>
/// Ping request, sent by either side: a 4-byte time that the sender fills and the reply ignores.
/// </summary>
public class PacketCSRqPing
{
	public int	time;
	
	public	PacketCSRqPing()
	{
	}

	public	PacketCSRqPing( int p_time )
	{
		time = p_time;
	}

	public	PacketCSRqPing( PacketCSRqPing p_PacketCSRqPing )
	{
		time = p_PacketCSRqPing.time;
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
