/// <summary>
/// Holds an integer command id and a text parameter and converts them to and from bytes.
/// StreamDecoding must read the fields in the same order that StreamEncoding writes them: a 4-byte
/// id, a 4-byte byte count, then the UTF-8 bytes.
/// </summary>
public class PacketCSCnGmCommand
{
	public int	commandId;
	public string	paramString;
	
	public	PacketCSCnGmCommand()
	{
	}

	public	PacketCSCnGmCommand( int p_commandId, string p_paramString )
	{
		commandId = p_commandId;
		paramString = p_paramString;
	}

	public	PacketCSCnGmCommand( PacketCSCnGmCommand p_PacketCSCnGmCommand )
	{
		commandId = p_PacketCSCnGmCommand.commandId;
		paramString = p_PacketCSCnGmCommand.paramString;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( commandId );
		if ( paramString == null )
			paramString = string.Empty;
		byte[]	paramStringBytes = System.Text.Encoding.UTF8.GetBytes(paramString);
		// The prefix counts UTF-8 bytes, not characters. For example, "hé" writes a prefix of 3,
		// followed by 3 bytes.
		output.Write( paramStringBytes.Length );
		output.Write( paramStringBytes );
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
		commandId = src.ReadInt32();
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		src.Read( Data1, 0, count1 );
		paramString = System.Text.Encoding.UTF8.GetString(Data1);
	}
}
