/// <summary>
/// Holds a one-byte index and a text parameter. Encoding writes the index as a single byte, then
/// the parameter as a 4-byte UTF-8 byte count followed by its bytes; decoding reads them back in
/// that order.
/// </summary>
public class PacketCSNtAchievementSuccess
{
	public byte	index;
	public string	paramString;
	
	public	PacketCSNtAchievementSuccess()
	{
	}

	public	PacketCSNtAchievementSuccess( byte p_index, string p_paramString )
	{
		index = p_index;
		paramString = p_paramString;
	}

	public	PacketCSNtAchievementSuccess( PacketCSNtAchievementSuccess p_PacketCSNtAchievementSuccess )
	{
		index = p_PacketCSNtAchievementSuccess.index;
		paramString = p_PacketCSNtAchievementSuccess.paramString;
	}
	
	public object	Clone()
	{
		// MemberwiseClone copies field values, so the clone holds the same string reference.
		// Strings are immutable, so neither copy can change the other's text.
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( index );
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
		if ( count < 0 || ( stream.CanSeek && count > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return count;
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		// The index is read first so the stream stays aligned with StreamEncoding's field order.
		index = src.ReadByte();
		int count1 = ReadLength(src);
		byte[]	Data1 = new byte[count1];
		src.Read( Data1, 0, count1 );
		paramString = System.Text.Encoding.UTF8.GetString(Data1);
	}
}
