/// <summary>
/// Carries three arrays of return codes, user UIDs and times, and writes them to a stream as three
/// length-prefixed blocks: an Int32 count followed by 2-byte shorts, then two blocks of a count
/// followed by 8-byte longs. Each array carries its own count, so nothing here forces the three
/// lengths to match. Decoding reads the blocks back in the same order and checks each count with
/// ReadLength before allocating the array.
/// </summary>
public class PacketCSRsSendRefreshFatigueGoods
{
    public short[] retCodeArray;
    public long[] UserUIDArray;
    public long[] SendToNextTimeArray;

    public PacketCSRsSendRefreshFatigueGoods()
    {

    }

    /// <summary>
    /// Copies each argument array element by element, so later changes to the caller's arrays do
    /// not reach this packet; a null argument throws when its Length is read.
    /// </summary>
    public PacketCSRsSendRefreshFatigueGoods( short[] p_retCodeArray, long[] p_UserUIDArray, long[] p_SendToNextTimeArray )
    {
        retCodeArray = new short[p_retCodeArray.Length];
        for( int idx=0; idx<p_retCodeArray.Length; ++idx )
        {
            retCodeArray[idx] = p_retCodeArray[idx];
        }
        UserUIDArray = new long[p_UserUIDArray.Length];
        for( int idx=0; idx<p_UserUIDArray.Length; ++idx )
        {
            UserUIDArray[idx] = p_UserUIDArray[idx];
        }
        SendToNextTimeArray = new long[p_SendToNextTimeArray.Length];
        for( int idx=0; idx<p_SendToNextTimeArray.Length; ++idx )
        {
            SendToNextTimeArray[idx] = p_SendToNextTimeArray[idx];
        }
    }

    public PacketCSRsSendRefreshFatigueGoods( PacketCSRsSendRefreshFatigueGoods p_PacketCSRsSendRefreshFatigueGoods )
    {
        retCodeArray = new short[p_PacketCSRsSendRefreshFatigueGoods.retCodeArray.Length];
        for( int idx=0; idx<p_PacketCSRsSendRefreshFatigueGoods.retCodeArray.Length; ++idx )
        {
            retCodeArray[idx] = p_PacketCSRsSendRefreshFatigueGoods.retCodeArray[idx];
        }
        UserUIDArray = new long[p_PacketCSRsSendRefreshFatigueGoods.UserUIDArray.Length];
        for( int idx=0; idx<p_PacketCSRsSendRefreshFatigueGoods.UserUIDArray.Length; ++idx )
        {
            UserUIDArray[idx] = p_PacketCSRsSendRefreshFatigueGoods.UserUIDArray[idx];
        }
        SendToNextTimeArray = new long[p_PacketCSRsSendRefreshFatigueGoods.SendToNextTimeArray.Length];
        for( int idx=0; idx<p_PacketCSRsSendRefreshFatigueGoods.SendToNextTimeArray.Length; ++idx )
        {
            SendToNextTimeArray[idx] = p_PacketCSRsSendRefreshFatigueGoods.SendToNextTimeArray[idx];
        }
    }

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares all three arrays with this instance, unlike the
    /// copy constructor, which allocates new ones.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        // All three arrays must be non-null here; an empty array is written as a count of 0 with
        // no elements after it.
        output.Write( retCodeArray.Length );
        for( int idx=0; idx<retCodeArray.Length; ++idx )
        {
            output.Write( retCodeArray[idx] );
        }
        output.Write( UserUIDArray.Length );
        for( int idx=0; idx<UserUIDArray.Length; ++idx )
        {
            output.Write( UserUIDArray[idx] );
        }
        output.Write( SendToNextTimeArray.Length );
        for( int idx=0; idx<SendToNextTimeArray.Length; ++idx )
        {
            output.Write( SendToNextTimeArray[idx] );
        }
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        // The element size lets ReadLength bound the count by the remaining bytes: with 9 bytes
        // left and 2-byte shorts, at most 9 / 2 = 4 elements are accepted.
        int retCodeArrayCount = ReadLength( src, sizeof(short) );
        retCodeArray = new short[retCodeArrayCount];
        for( int idx=0; idx<retCodeArray.Length; ++idx )
        {
            retCodeArray[idx] = src.ReadInt16();
        }
        int UserUIDArrayCount = ReadLength( src, sizeof(long) );
        UserUIDArray = new long[UserUIDArrayCount];
        for( int idx=0; idx<UserUIDArray.Length; ++idx )
        {
            UserUIDArray[idx] = src.ReadInt64();
        }
        int SendToNextTimeArrayCount = ReadLength( src, sizeof(long) );
        SendToNextTimeArray = new long[SendToNextTimeArrayCount];
        for( int idx=0; idx<SendToNextTimeArray.Length; ++idx )
        {
            SendToNextTimeArray[idx] = src.ReadInt64();
        }
    }

    /// <summary>
    /// Reads an Int32 count and throws IOException when it is negative. When the stream can seek,
    /// it also throws EndOfStreamException if count elements of elementSize bytes cannot fit in the
    /// bytes after the current position. On a non-seekable stream only the sign check applies.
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
