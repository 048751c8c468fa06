/// <summary>
/// Carries a single token string, serialized as a 4-byte UTF-8 byte count followed by the bytes.
/// Decoding allocates exactly that many bytes once ReadLength has checked the count.
/// </summary>
public class PacketCSRsAPKCertToken
{
	public string	token;
	
	public	PacketCSRsAPKCertToken()
	{
	}

	public	PacketCSRsAPKCertToken( string p_token )
	{
		token = p_token;
	}

	public	PacketCSRsAPKCertToken( PacketCSRsAPKCertToken p_PacketCSRsAPKCertToken )
	{
		token = p_PacketCSRsAPKCertToken.token;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		// A null token is coerced to empty, so the prefix is 0 and no token bytes follow.
		if ( token == null )
			token = string.Empty;
		byte[]	tokenBytes = System.Text.Encoding.UTF8.GetBytes(token);
		output.Write( tokenBytes.Length );
		output.Write( tokenBytes );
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
		// An empty buffer decodes to an empty string, not null.
		token = System.Text.Encoding.UTF8.GetString(Data0);
	}
}
