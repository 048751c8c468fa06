/// <summary>
/// Carries a push ID and a target platform string and converts them to and from a binary stream.
/// StreamEncoding writes the Int32 pushID, then the string as an Int32 UTF-8 byte count followed by
/// its bytes. StreamDecoding reads the same fields in the same order and checks the count with
/// ReadLength before allocating.
/// </summary>
public class PacketCSNtPushMessage
{
    public int pushID;
    public string toPlatformID;

    public PacketCSNtPushMessage()
    {
    }

    public PacketCSNtPushMessage( int p_pushID, string p_toPlatformID )
    {
        pushID = p_pushID;
        toPlatformID = p_toPlatformID;
    }

    public PacketCSNtPushMessage( PacketCSNtPushMessage p_PacketCSNtPushMessage )
    {
        pushID = p_PacketCSNtPushMessage.pushID;
        toPlatformID = p_PacketCSNtPushMessage.toPlatformID;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( pushID );
        // A null string is replaced in the field itself, so it goes out as a zero count and
        // decodes as an empty string.
        if( toPlatformID == null ) toPlatformID = string.Empty;
        byte[] toPlatformIDBytes = System.Text.Encoding.UTF8.GetBytes( toPlatformID );
        output.Write( toPlatformIDBytes.Length );
        output.Write( toPlatformIDBytes );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        pushID = src.ReadInt32();
        int toPlatformIDBytesCount = ReadLength( src, 1 );
        byte[] toPlatformIDBytes = new byte[toPlatformIDBytesCount];
        src.Read( toPlatformIDBytes, 0,  toPlatformIDBytesCount);
        toPlatformID = System.Text.Encoding.UTF8.GetString(toPlatformIDBytes);
    }

    /// <summary>
    /// Throws IOException on a negative count and, when the stream can seek, EndOfStreamException
    /// if the count exceeds the bytes left after the current position.
    /// </summary>
    private static int ReadLength( System.IO.BinaryReader src, int elementSize )
    {
        int count = src.ReadInt32();
        if( count < 0 )
        {
            throw new System.IO.IOException( "Negative length in packet" );
        }
        System.IO.Stream stream = src.BaseStream;
        if( stream.CanSeek && count > ( stream.Length - stream.Position ) / elementSize )
        {
            throw new System.IO.EndOfStreamException();
        }
        return count;
    }
}
