/// <summary>
/// Defines request and response packets for weekly ranks, the previous week's ranks and rank lists.
/// Each class has field-wise and copy constructors, a shallow Clone, and
/// StreamEncoding/StreamDecoding methods that write and read fields in one fixed order. Strings
/// travel as an Int32 UTF-8 byte count followed by the bytes, and long arrays as a count followed
/// by the elements. AldaRo arrays travel as a count followed by each element's own encoding.
/// Reordering a field on one side shifts every later read on the other.
/// </summary>
public class PacketCSRqWeeklyRankUpdate
{
    public long[] friendUIDs;

    public PacketCSRqWeeklyRankUpdate()
    {
    }

    /// <summary>
    /// Copies the UIDs into a new array, so the packet does not share the caller's array; a null
    /// argument throws when its Length is read.
    /// </summary>
    public PacketCSRqWeeklyRankUpdate( long[] p_friendUIDs )
    {
        friendUIDs = new long[p_friendUIDs.Length];
        for( int idx=0; idx<p_friendUIDs.Length; ++idx )
        {
            friendUIDs[idx] = p_friendUIDs[idx];
        }
    }

    public PacketCSRqWeeklyRankUpdate( PacketCSRqWeeklyRankUpdate p_PacketCSRqWeeklyRankUpdate )
    {
        friendUIDs = new long[p_PacketCSRqWeeklyRankUpdate.friendUIDs.Length];
        for( int idx=0; idx<p_PacketCSRqWeeklyRankUpdate.friendUIDs.Length; ++idx )
        {
            friendUIDs[idx] = p_PacketCSRqWeeklyRankUpdate.friendUIDs[idx];
        }
    }

    /// <summary>
    /// Shallow copy: the clone and this instance share the same friendUIDs array, whereas the copy
    /// constructor allocates its own.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        // friendUIDs must be set before encoding; the layout is an Int32 count, then 8 bytes per
        // UID, so three UIDs take 4 + 24 = 28 bytes.
        output.Write( friendUIDs.Length );
        for( int idx=0; idx<friendUIDs.Length; ++idx )
        {
            output.Write( friendUIDs[idx] );
        }
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        // On a seekable stream, ReadLength caps the count at the remaining bytes divided by 8, so
        // a count with no data behind it throws before the array is allocated.
        int friendUIDsCount = ReadLength( src, sizeof(long) );
        friendUIDs = new long[friendUIDsCount];
        for( int idx=0; idx<friendUIDs.Length; ++idx )
        {
            friendUIDs[idx] = src.ReadInt64();
        }
    }

    /// <summary>
    /// Reads the Int32 count that precedes an array or string and rejects a negative count. On a
    /// seekable stream, it also rejects a count whose elements cannot fit in the unread bytes.
    /// Comparing against remaining / elementSize, rather than multiplying count by elementSize,
    /// keeps the check free of integer overflow.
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

/// <summary>
/// Response with a return code, rank, score, next update date, friend count and an array of
/// AldaRo.KMTopRankingFriendInfo entries; no code here ties friendCount to the array length.
/// </summary>
public class PacketCSRsWeeklyRankUpdate
{
    public short retCode;
    public int rank;
    public int score;
    public long nextUpdateDate;
    public int friendCount;
    public AldaRo.KMTopRankingFriendInfo[] topRankingFriendInfo;

    public PacketCSRsWeeklyRankUpdate()
    {
    }

    public PacketCSRsWeeklyRankUpdate( short p_retCode, int p_rank, int p_score, long p_nextUpdateDate, int p_friendCount, AldaRo.KMTopRankingFriendInfo[] p_topRankingFriendInfo )
    {
        retCode = p_retCode;
        rank = p_rank;
        score = p_score;
        nextUpdateDate = p_nextUpdateDate;
        friendCount = p_friendCount;
        // Each entry goes through the KMTopRankingFriendInfo copy constructor into a new array;
        // p_topRankingFriendInfo must be non-null.
        topRankingFriendInfo = new AldaRo.KMTopRankingFriendInfo[p_topRankingFriendInfo.Length];
        for( int idx=0; idx<p_topRankingFriendInfo.Length; ++idx )
        {
            topRankingFriendInfo[idx] = new AldaRo.KMTopRankingFriendInfo( p_topRankingFriendInfo[idx] );
        }
    }

    public PacketCSRsWeeklyRankUpdate( PacketCSRsWeeklyRankUpdate p_PacketCSRsWeeklyRankUpdate )
    {
        retCode = p_PacketCSRsWeeklyRankUpdate.retCode;
        rank = p_PacketCSRsWeeklyRankUpdate.rank;
        score = p_PacketCSRsWeeklyRankUpdate.score;
        nextUpdateDate = p_PacketCSRsWeeklyRankUpdate.nextUpdateDate;
        friendCount = p_PacketCSRsWeeklyRankUpdate.friendCount;
        topRankingFriendInfo = new AldaRo.KMTopRankingFriendInfo[p_PacketCSRsWeeklyRankUpdate.topRankingFriendInfo.Length];
        for( int idx=0; idx<p_PacketCSRsWeeklyRankUpdate.topRankingFriendInfo.Length; ++idx )
        {
            topRankingFriendInfo[idx] = new AldaRo.KMTopRankingFriendInfo( p_PacketCSRsWeeklyRankUpdate.topRankingFriendInfo[idx] );
        }
    }

    /// <summary>
    /// MemberwiseClone shares the topRankingFriendInfo array and its entries with the original; use
    /// the copy constructor to get a separate array.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
        output.Write( rank );
        output.Write( score );
        output.Write( nextUpdateDate );
        output.Write( friendCount );
        // The array length goes out as an Int32 before the entries, and each entry then writes its
        // own bytes; the array itself must not be null.
        output.Write( topRankingFriendInfo.Length );
        for( int idx=0; idx<topRankingFriendInfo.Length; ++idx )
        {
            // A null entry is replaced in place with a default-constructed one, so the count
            // written above always matches the entries that follow, and the packet is left
            // changed.
            if( topRankingFriendInfo[idx] == null )
            {
                topRankingFriendInfo[idx] = new AldaRo.KMTopRankingFriendInfo();
            }
            topRankingFriendInfo[idx].StreamEncoding( output );
        }
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
        rank = src.ReadInt32();
        score = src.ReadInt32();
        nextUpdateDate = src.ReadInt64();
        friendCount = src.ReadInt32();
        // Only the sign of this count is checked; ReadLength is not applied, so the count is not
        // compared with the remaining stream length.
        int topRankingFriendInfoCount = src.ReadInt32();
        if( topRankingFriendInfoCount < 0 )
        {
            throw new System.IO.IOException( "Negative length in packet" );
        }
        // Entries are collected in a list that grows as each one is decoded, instead of an array
        // sized by the count up front, and are then copied to the field with ToArray.
        System.Collections.Generic.List<AldaRo.KMTopRankingFriendInfo> topRankingFriendInfoList = new System.Collections.Generic.List<AldaRo.KMTopRankingFriendInfo>();
        for( int idx=0; idx<topRankingFriendInfoCount; ++idx )
        {
            AldaRo.KMTopRankingFriendInfo item = new AldaRo.KMTopRankingFriendInfo();
            item.StreamDecoding( src );
            topRankingFriendInfoList.Add( item );
        }
        topRankingFriendInfo = topRankingFriendInfoList.ToArray();
    }
}

/// <summary>
/// Request with no fields: encoding writes zero bytes and decoding reads none.
/// </summary>
public class PacketCSRqPrevWeeklyRankInfo
{
    public PacketCSRqPrevWeeklyRankInfo()
    {
    }

    public PacketCSRqPrevWeeklyRankInfo( PacketCSRqPrevWeeklyRankInfo p_PacketCSRqPrevWeeklyRankInfo )
    {
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
    }
}

/// <summary>
/// Same layout as PacketCSRsWeeklyRankUpdate without nextUpdateDate: retCode, rank, score,
/// friendCount, then the counted KMTopRankingFriendInfo entries.
/// </summary>
public class PacketCSRsPrevWeeklyRankInfo
{
    public short retCode;
    public int rank;
    public int score;
    public int friendCount;
    public AldaRo.KMTopRankingFriendInfo[] topRankingFriendInfo;

    public PacketCSRsPrevWeeklyRankInfo()
    {
    }

    public PacketCSRsPrevWeeklyRankInfo( short p_retCode, int p_rank, int p_score, int p_friendCount, AldaRo.KMTopRankingFriendInfo[] p_topRankingFriendInfo )
    {
        retCode = p_retCode;
        rank = p_rank;
        score = p_score;
        friendCount = p_friendCount;
        topRankingFriendInfo = new AldaRo.KMTopRankingFriendInfo[p_topRankingFriendInfo.Length];
        for( int idx=0; idx<p_topRankingFriendInfo.Length; ++idx )
        {
            topRankingFriendInfo[idx] = new AldaRo.KMTopRankingFriendInfo( p_topRankingFriendInfo[idx] );
        }
    }

    public PacketCSRsPrevWeeklyRankInfo( PacketCSRsPrevWeeklyRankInfo p_PacketCSRsPrevWeeklyRankInfo )
    {
        retCode = p_PacketCSRsPrevWeeklyRankInfo.retCode;
        rank = p_PacketCSRsPrevWeeklyRankInfo.rank;
        score = p_PacketCSRsPrevWeeklyRankInfo.score;
        friendCount = p_PacketCSRsPrevWeeklyRankInfo.friendCount;
        topRankingFriendInfo = new AldaRo.KMTopRankingFriendInfo[p_PacketCSRsPrevWeeklyRankInfo.topRankingFriendInfo.Length];
        for( int idx=0; idx<p_PacketCSRsPrevWeeklyRankInfo.topRankingFriendInfo.Length; ++idx )
        {
            topRankingFriendInfo[idx] = new AldaRo.KMTopRankingFriendInfo( p_PacketCSRsPrevWeeklyRankInfo.topRankingFriendInfo[idx] );
        }
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// This write order is the read order in StreamDecoding below, so the two must change together.
    /// </summary>
    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
        output.Write( rank );
        output.Write( score );
        output.Write( friendCount );
        output.Write( topRankingFriendInfo.Length );
        for( int idx=0; idx<topRankingFriendInfo.Length; ++idx )
        {
            // As in the weekly response, a null entry is swapped for a default instance before
            // encoding, so the written count stays accurate.
            if( topRankingFriendInfo[idx] == null )
            {
                topRankingFriendInfo[idx] = new AldaRo.KMTopRankingFriendInfo();
            }
            topRankingFriendInfo[idx].StreamEncoding( output );
        }
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
        rank = src.ReadInt32();
        score = src.ReadInt32();
        friendCount = src.ReadInt32();
        // A negative count throws; a non-negative count is not checked against the stream length.
        int topRankingFriendInfoCount = src.ReadInt32();
        if( topRankingFriendInfoCount < 0 )
        {
            throw new System.IO.IOException( "Negative length in packet" );
        }
        System.Collections.Generic.List<AldaRo.KMTopRankingFriendInfo> topRankingFriendInfoList = new System.Collections.Generic.List<AldaRo.KMTopRankingFriendInfo>();
        for( int idx=0; idx<topRankingFriendInfoCount; ++idx )
        {
            AldaRo.KMTopRankingFriendInfo item = new AldaRo.KMTopRankingFriendInfo();
            item.StreamDecoding( src );
            topRankingFriendInfoList.Add( item );
        }
        topRankingFriendInfo = topRankingFriendInfoList.ToArray();
    }
}

/// <summary>
/// Request made of four fixed-size fields, 13 bytes on the wire: three Int32 values, then one
/// SearchType byte.
/// </summary>
public class PacketCSRqRankListInfo
{
    public int middleRanking;
    public int rankPeriod;
    public int rankType;
    public byte SearchType;

    public PacketCSRqRankListInfo()
    {
    }

    public PacketCSRqRankListInfo( int p_middleRanking, int p_rankPeriod, int p_rankType, byte p_SearchType )
    {
        middleRanking = p_middleRanking;
        rankPeriod = p_rankPeriod;
        rankType = p_rankType;
        SearchType = p_SearchType;
    }

    public PacketCSRqRankListInfo( PacketCSRqRankListInfo p_PacketCSRqRankListInfo )
    {
        middleRanking = p_PacketCSRqRankListInfo.middleRanking;
        rankPeriod = p_PacketCSRqRankListInfo.rankPeriod;
        rankType = p_PacketCSRqRankListInfo.rankType;
        SearchType = p_PacketCSRqRankListInfo.SearchType;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( middleRanking );
        output.Write( rankPeriod );
        output.Write( rankType );
        output.Write( SearchType );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        middleRanking = src.ReadInt32();
        rankPeriod = src.ReadInt32();
        rankType = src.ReadInt32();
        SearchType = src.ReadByte();
    }
}

/// <summary>
/// Response holding a return code, a counted array of AldaRo.KMRankList, a remaining-time string
/// and three ints. The array and the string are length-prefixed, so the offset of every later field
/// depends on them.
/// </summary>
public class PacketCSRsRankListInfo
{
    public short retCode;
    public AldaRo.KMRankList[] rankList;
    public string resetRemainTime;
    public int rankingTop;
    public int rankingBottom;
    public int rankingClass;

    public PacketCSRsRankListInfo()
    {
    }

    public PacketCSRsRankListInfo( short p_retCode, AldaRo.KMRankList[] p_rankList, string p_resetRemainTime, int p_rankingTop, int p_rankingBottom, int p_rankingClass )
    {
        retCode = p_retCode;
        // Builds a new array and copies each entry through the KMRankList copy constructor;
        // p_rankList must be non-null.
        rankList = new AldaRo.KMRankList[p_rankList.Length];
        for( int idx=0; idx<p_rankList.Length; ++idx )
        {
            rankList[idx] = new AldaRo.KMRankList( p_rankList[idx] );
        }
        resetRemainTime = p_resetRemainTime;
        rankingTop = p_rankingTop;
        rankingBottom = p_rankingBottom;
        rankingClass = p_rankingClass;
    }

    public PacketCSRsRankListInfo( PacketCSRsRankListInfo p_PacketCSRsRankListInfo )
    {
        retCode = p_PacketCSRsRankListInfo.retCode;
        rankList = new AldaRo.KMRankList[p_PacketCSRsRankListInfo.rankList.Length];
        for( int idx=0; idx<p_PacketCSRsRankListInfo.rankList.Length; ++idx )
        {
            rankList[idx] = new AldaRo.KMRankList( p_PacketCSRsRankListInfo.rankList[idx] );
        }
        resetRemainTime = p_PacketCSRsRankListInfo.resetRemainTime;
        rankingTop = p_PacketCSRsRankListInfo.rankingTop;
        rankingBottom = p_PacketCSRsRankListInfo.rankingBottom;
        rankingClass = p_PacketCSRsRankListInfo.rankingClass;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
        output.Write( rankList.Length );
        for( int idx=0; idx<rankList.Length; ++idx )
        {
            // Null list entries become default KMRankList instances in place before they are
            // written.
            if( rankList[idx] == null )
            {
                rankList[idx] = new AldaRo.KMRankList();
            }
            rankList[idx].StreamEncoding( output );
        }
        // A null resetRemainTime is stored back as empty, so it encodes as a zero byte count.
        if( resetRemainTime == null ) resetRemainTime = string.Empty;
        // The count written is the UTF-8 byte length, not the character count, so "é" writes a
        // count of 2.
        byte[] resetRemainTimeBytes = System.Text.Encoding.UTF8.GetBytes( resetRemainTime );
        output.Write( resetRemainTimeBytes.Length );
        output.Write( resetRemainTimeBytes );
        output.Write( rankingTop );
        output.Write( rankingBottom );
        output.Write( rankingClass );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
        // The rank list count is only checked for sign, while the string count further down goes
        // through ReadLength.
        int rankListCount = src.ReadInt32();
        if( rankListCount < 0 )
        {
            throw new System.IO.IOException( "Negative length in packet" );
        }
        System.Collections.Generic.List<AldaRo.KMRankList> rankListItems = new System.Collections.Generic.List<AldaRo.KMRankList>();
        for( int idx=0; idx<rankListCount; ++idx )
        {
            AldaRo.KMRankList item = new AldaRo.KMRankList();
            item.StreamDecoding( src );
            rankListItems.Add( item );
        }
        rankList = rankListItems.ToArray();
        // This count is read after all rank list entries, so it lines up only if
        // KMRankList.StreamDecoding consumes exactly the bytes its encoder wrote.
        int resetRemainTimeBytesCount = ReadLength( src, 1 );
        byte[] resetRemainTimeBytes = new byte[resetRemainTimeBytesCount];
        src.Read( resetRemainTimeBytes, 0,  resetRemainTimeBytesCount);
        resetRemainTime = System.Text.Encoding.UTF8.GetString(resetRemainTimeBytes);
        rankingTop = src.ReadInt32();
        rankingBottom = src.ReadInt32();
        rankingClass = src.ReadInt32();
    }

    /// <summary>
    /// Performs the same count check as in PacketCSRqWeeklyRankUpdate; in this class it is used
    /// only for the resetRemainTime byte count, with elementSize 1.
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
