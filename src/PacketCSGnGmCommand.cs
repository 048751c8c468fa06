/// <summary>
/// Holds a command id and a text parameter. They are written as a 4-byte id, a 4-byte UTF-8 byte
/// count and those bytes, and decoded in the same order.
/// </summary>
public class PacketCSGnGmCommand
{
	public int	commandId;
	public string	paramString;
	
	public	PacketCSGnGmCommand()
	{
	}

	public	PacketCSGnGmCommand( int p_commandId, string p_paramString )
	{
		commandId = p_commandId;
		paramString = p_paramString;
	}

	public	PacketCSGnGmCommand( PacketCSGnGmCommand p_PacketCSGnGmCommand )
	{
		commandId = p_PacketCSGnGmCommand.commandId;
		paramString = p_PacketCSGnGmCommand.paramString;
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
		output.Write( paramStringBytes.Length );
		output.Write( paramStringBytes );
	}
	
	private static int	ReadLength( System.IO.BinaryReader src )
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		// Rejects a negative count before the caller allocates a buffer of that size. On a
		// seekable stream it also rejects any count larger than the bytes left: with Length 10 and
		// Position 6, a count of 5 exceeds 4 and throws EndOfStreamException. Non-seekable streams
		// get only the negative check.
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
