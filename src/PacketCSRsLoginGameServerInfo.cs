/// <summary>
/// Carries a game server address string and an integer port. They are encoded as a 4-byte UTF-8
/// byte count, the address bytes, then 4 bytes of port, and decoded in that order.
/// </summary>
public class PacketCSRsLoginGameServerInfo
{
	public string	gameServerIp;
	public int	gameServerPort;
	
	public	PacketCSRsLoginGameServerInfo()
	{
	}

	public	PacketCSRsLoginGameServerInfo( string p_gameServerIp, int p_gameServerPort )
	{
		gameServerIp = p_gameServerIp;
		gameServerPort = p_gameServerPort;
	}

	public	PacketCSRsLoginGameServerInfo( PacketCSRsLoginGameServerInfo p_PacketCSRsLoginGameServerInfo )
	{
		gameServerIp = p_PacketCSRsLoginGameServerInfo.gameServerIp;
		gameServerPort = p_PacketCSRsLoginGameServerInfo.gameServerPort;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		// A null address goes out as prefix 0, and the receiving side decodes it as an empty
		// string.
		if ( gameServerIp == null )
			gameServerIp = string.Empty;
		byte[]	gameServerIpBytes = System.Text.Encoding.UTF8.GetBytes(gameServerIp);
		output.Write( gameServerIpBytes.Length );
		output.Write( gameServerIpBytes );
		output.Write( gameServerPort );
	}
	
	private static int	ReadLength( System.IO.BinaryReader src )
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if ( count < 0 || ( stream.CanSeek && count > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return count;
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		int count0 = ReadLength(src);
		byte[]	Data0 = new byte[count0];
		src.Read( Data0, 0, count0 );
		gameServerIp = System.Text.Encoding.UTF8.GetString(Data0);
		// The port follows the address bytes, so it is read only after the whole address has been
		// read.
		gameServerPort = src.ReadInt32();
	}
}
