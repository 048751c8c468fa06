/// <summary>
/// Carries two strings, paramMd5 then asyncKey, each as a 4-byte UTF-8 byte count followed by its
/// bytes. Decoding must take them in the same order, because only each prefix marks where a field
/// ends.
/// </summary>
public class PacketCSRqCertVerify
{
	public string	paramMd5;
	public string	asyncKey;
	
	public	PacketCSRqCertVerify()
	{
	}

	public	PacketCSRqCertVerify( string p_paramMd5, string p_asyncKey )
	{
		paramMd5 = p_paramMd5;
		asyncKey = p_asyncKey;
	}

	public	PacketCSRqCertVerify( PacketCSRqCertVerify p_PacketCSRqCertVerify )
	{
		paramMd5 = p_PacketCSRqCertVerify.paramMd5;
		asyncKey = p_PacketCSRqCertVerify.asyncKey;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		if ( paramMd5 == null )
			paramMd5 = string.Empty;
		byte[]	paramMd5Bytes = System.Text.Encoding.UTF8.GetBytes(paramMd5);
		output.Write( paramMd5Bytes.Length );
		output.Write( paramMd5Bytes );
		if ( asyncKey == null )
			asyncKey = string.Empty;
		// Each string is measured in bytes after encoding. An asyncKey of "ab" writes prefix 2,
		// and the single character "é" also writes prefix 2.
		byte[]	asyncKeyBytes = System.Text.Encoding.UTF8.GetBytes(asyncKey);
		output.Write( asyncKeyBytes.Length );
		output.Write( asyncKeyBytes );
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
		// The second prefix is read only after the first string's bytes have been read.
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		src.Read( Data1, 0, count1 );
		asyncKey = System.Text.Encoding.UTF8.GetString(Data1);
	}
}
