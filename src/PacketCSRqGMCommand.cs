/// <summary>
/// GM command typed by a tester: one length-prefixed UTF-8 string, the whole command line.
/// </summary>
public class PacketCSRqGMCommand
{
	public string	command;
	
	public	PacketCSRqGMCommand()
	{
	}

	public	PacketCSRqGMCommand( string p_command )
	{
		command = p_command;
	}

	public	PacketCSRqGMCommand( PacketCSRqGMCommand p_PacketCSRqGMCommand )
	{
		command = p_PacketCSRqGMCommand.command;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		// A null command is replaced on the object itself, so it encodes as a zero count with no
		// bytes.
		if ( command == null )
			command = string.Empty;
		byte[]	commandBytes = System.Text.Encoding.UTF8.GetBytes(command);
		output.Write( commandBytes.Length );
		output.Write( commandBytes );
	}
	
	/// <summary>
	/// Rejects a negative count, and on a seekable stream a count larger than the bytes left,
	/// before StreamDecoding allocates. E.g. a count of 50 with 10 bytes remaining throws
	/// EndOfStreamException.
	/// </summary>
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
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		src.Read( Data1, 0, count1 );
		command = System.Text.Encoding.UTF8.GetString(Data1);
	}
}
