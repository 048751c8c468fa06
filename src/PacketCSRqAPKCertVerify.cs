/// <summary>
/// Carries a single string, paramMd5, encoded as a 4-byte UTF-8 byte count followed by those bytes
/// and decoded the same way. ReadLength bounds the count before the buffer is allocated.
/// </summary>
public class PacketCSRqAPKCertVerify
{
	public string	paramMd5;
	
	public	PacketCSRqAPKCertVerify()
	{
	}

	public	PacketCSRqAPKCertVerify( string p_paramMd5 )
	{
		paramMd5 = p_paramMd5;
	}

	public	PacketCSRqAPKCertVerify( PacketCSRqAPKCertVerify p_PacketCSRqAPKCertVerify )
	{
		paramMd5 = p_PacketCSRqAPKCertVerify.paramMd5;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		// A null value is written as an empty string with prefix 0, and the field holds the empty
		// string after the call.
		if ( paramMd5 == null )
			paramMd5 = string.Empty;
		byte[]	paramMd5Bytes = System.Text.Encoding.UTF8.GetBytes(paramMd5);
		output.Write( paramMd5Bytes.Length );
		output.Write( paramMd5Bytes );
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
		paramMd5 = System.Text.Encoding.UTF8.GetString(Data0);
	}
}
