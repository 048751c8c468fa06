/// <summary>
/// Defines request, response and notify packets for the profile image option, the player's own and
/// a friend's player info, profile image changes and profile notice changes. Each class pairs
/// field-wise and copy constructors with a shallow Clone and with StreamEncoding/StreamDecoding
/// methods that must read fields in exactly the order they were written. Strings go out as an Int32
/// UTF-8 byte count followed by the bytes and are read back through ReadLength. Nested AldaRo
/// player-info objects encode and decode themselves in line, after the fields before them.
/// </summary>
public class PacketCSRqSetProfileImageOption
{
    public bool IsProfileImageOpen;

    public PacketCSRqSetProfileImageOption()
    {
    }

    public PacketCSRqSetProfileImageOption( bool p_IsProfileImageOpen )
    {
        IsProfileImageOpen = p_IsProfileImageOpen;
    }

    public PacketCSRqSetProfileImageOption( PacketCSRqSetProfileImageOption p_PacketCSRqSetProfileImageOption )
    {
        IsProfileImageOpen = p_PacketCSRqSetProfileImageOption.IsProfileImageOpen;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        // BinaryWriter writes a bool as a single byte, so this request is one byte long.
        output.Write( IsProfileImageOpen );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        // ReadBoolean treats any nonzero byte as true.
        IsProfileImageOpen = src.ReadBoolean();
    }
}

/// <summary>
/// Response that carries the option back: an Int16 retCode, then the bool, three bytes in all.
/// </summary>
public class PacketCSRsSetProfileImageOption
{
    public short retCode;
    public bool IsProfileImageOpen;

    public PacketCSRsSetProfileImageOption()
    {
    }

    public PacketCSRsSetProfileImageOption( short p_retCode, bool p_IsProfileImageOpen )
    {
        retCode = p_retCode;
        IsProfileImageOpen = p_IsProfileImageOpen;
    }

    public PacketCSRsSetProfileImageOption( PacketCSRsSetProfileImageOption p_PacketCSRsSetProfileImageOption )
    {
        retCode = p_PacketCSRsSetProfileImageOption.retCode;
        IsProfileImageOpen = p_PacketCSRsSetProfileImageOption.IsProfileImageOpen;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
        output.Write( IsProfileImageOpen );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
        IsProfileImageOpen = src.ReadBoolean();
    }
}

/// <summary>
/// Request with no fields; both stream methods leave the stream untouched.
/// </summary>
public class PacketCSRqMyPlayerInfo
{

    public PacketCSRqMyPlayerInfo()
    {
    }

    public PacketCSRqMyPlayerInfo( PacketCSRqMyPlayerInfo p_PacketCSRqMyPlayerInfo )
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

public class PacketCSRsMyPlayerInfo
{
    public short retCode;
    public AldaRo.KMMyPlayerInfo info;

    public PacketCSRsMyPlayerInfo()
    {
    }

    public PacketCSRsMyPlayerInfo( short p_retCode, AldaRo.KMMyPlayerInfo p_info )
    {
        retCode = p_retCode;
        // Copies the info through the KMMyPlayerInfo copy constructor, so the packet holds a new
        // instance rather than the caller's object.
        info = new AldaRo.KMMyPlayerInfo( p_info );
    }

    public PacketCSRsMyPlayerInfo( PacketCSRsMyPlayerInfo p_PacketCSRsMyPlayerInfo )
    {
        retCode = p_PacketCSRsMyPlayerInfo.retCode;
        info = new AldaRo.KMMyPlayerInfo( p_PacketCSRsMyPlayerInfo.info );
    }

    /// <summary>
    /// Shallow: the clone shares the same info object as this packet.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
        // A null info is replaced with a default KMMyPlayerInfo and stored on the packet, so a
        // response always carries an info block after retCode.
        if( info == null )
        {
            info = new AldaRo.KMMyPlayerInfo();
        }
        info.StreamEncoding( output );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
        // A fresh info object is created on every decode, so references to an earlier info object
        // are not changed by it.
        info = new AldaRo.KMMyPlayerInfo();
        info.StreamDecoding( src );
    }
}

/// <summary>
/// Request for one friend's player info: a single Int64 UID, eight bytes.
/// </summary>
public class PacketCSRqFriendPlayerInfo
{
    public long friendUserUID;

    public PacketCSRqFriendPlayerInfo()
    {
    }

    public PacketCSRqFriendPlayerInfo( long p_friendUserUID )
    {
        friendUserUID = p_friendUserUID;
    }

    public PacketCSRqFriendPlayerInfo( PacketCSRqFriendPlayerInfo p_PacketCSRqFriendPlayerInfo )
    {
        friendUserUID = p_PacketCSRqFriendPlayerInfo.friendUserUID;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( friendUserUID );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        friendUserUID = src.ReadInt64();
    }
}

public class PacketCSRsFriendPlayerInfo
{
    public short retCode;
    public long friendUserUID;
    public AldaRo.KMFriendPlayerInfo info;

    public PacketCSRsFriendPlayerInfo()
    {
    }

    public PacketCSRsFriendPlayerInfo( short p_retCode, long p_friendUserUID, AldaRo.KMFriendPlayerInfo p_info )
    {
        retCode = p_retCode;
        friendUserUID = p_friendUserUID;
        // Wraps the given info in a new KMFriendPlayerInfo through its copy constructor instead of
        // keeping the caller's reference.
        info = new AldaRo.KMFriendPlayerInfo( p_info );
    }

    public PacketCSRsFriendPlayerInfo( PacketCSRsFriendPlayerInfo p_PacketCSRsFriendPlayerInfo )
    {
        retCode = p_PacketCSRsFriendPlayerInfo.retCode;
        friendUserUID = p_PacketCSRsFriendPlayerInfo.friendUserUID;
        info = new AldaRo.KMFriendPlayerInfo( p_PacketCSRsFriendPlayerInfo.info );
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
        output.Write( friendUserUID );
        // Uses the same null replacement as PacketCSRsMyPlayerInfo, so the info block is always
        // written after retCode and friendUserUID.
        if( info == null )
        {
            info = new AldaRo.KMFriendPlayerInfo();
        }
        info.StreamEncoding( output );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
        friendUserUID = src.ReadInt64();
        // The info is decoded last, after the 2-byte retCode and the 8-byte UID, matching the
        // encoder's order.
        info = new AldaRo.KMFriendPlayerInfo();
        info.StreamDecoding( src );
    }
}

/// <summary>
/// Profile image change request: an Int64 userUID, an Int32 ProfileIndex, then ProfileURL as a byte
/// count and UTF-8 bytes.
/// </summary>
public class PacketCSRqProfileImgChange
{
    public long userUID;
    public int ProfileIndex;
    public string ProfileURL;

    public PacketCSRqProfileImgChange()
    {
    }

    public PacketCSRqProfileImgChange( long p_userUID, int p_ProfileIndex, string p_ProfileURL )
    {
        userUID = p_userUID;
        ProfileIndex = p_ProfileIndex;
        ProfileURL = p_ProfileURL;
    }

    public PacketCSRqProfileImgChange( PacketCSRqProfileImgChange p_PacketCSRqProfileImgChange )
    {
        userUID = p_PacketCSRqProfileImgChange.userUID;
        ProfileIndex = p_PacketCSRqProfileImgChange.ProfileIndex;
        ProfileURL = p_PacketCSRqProfileImgChange.ProfileURL;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( userUID );
        output.Write( ProfileIndex );
        // A null ProfileURL is stored back as empty; a URL "ab" makes the packet 8 + 4 + 4 + 2 =
        // 18 bytes.
        if( ProfileURL == null ) ProfileURL = string.Empty;
        byte[] ProfileURLBytes = System.Text.Encoding.UTF8.GetBytes( ProfileURL );
        output.Write( ProfileURLBytes.Length );
        output.Write( ProfileURLBytes );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        userUID = src.ReadInt64();
        ProfileIndex = src.ReadInt32();
        // ReadLength with element size 1 bounds the URL byte count by the bytes left on a seekable
        // stream.
        int ProfileURLBytesCount = ReadLength( src, 1 );
        byte[] ProfileURLBytes = new byte[ProfileURLBytesCount];
        src.Read( ProfileURLBytes, 0,  ProfileURLBytesCount);
        ProfileURL = System.Text.Encoding.UTF8.GetString(ProfileURLBytes);
    }

    /// <summary>
    /// Throws IOException on a negative count and, when the stream can seek, EndOfStreamException
    /// if count elements of elementSize bytes exceed what remains after the current position.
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
/// Response with only an Int16 retCode, two bytes on the wire.
/// </summary>
public class PacketCSRsProfileImgChange
{
    public short retCode;

    public PacketCSRsProfileImgChange()
    {
    }

    public PacketCSRsProfileImgChange( short p_retCode )
    {
        retCode = p_retCode;
    }

    public PacketCSRsProfileImgChange( PacketCSRsProfileImgChange p_PacketCSRsProfileImgChange )
    {
        retCode = p_PacketCSRsProfileImgChange.retCode;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
    }
}

/// <summary>
/// Notify packet holding only ProfileURL, so its whole body is the Int32 byte count and the UTF-8
/// bytes.
/// </summary>
public class PacketCSNtProfileImgChange
{
    public string ProfileURL;

    public PacketCSNtProfileImgChange()
    {
    }

    public PacketCSNtProfileImgChange( string p_ProfileURL )
    {
        ProfileURL = p_ProfileURL;
    }

    public PacketCSNtProfileImgChange( PacketCSNtProfileImgChange p_PacketCSNtProfileImgChange )
    {
        ProfileURL = p_PacketCSNtProfileImgChange.ProfileURL;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        // A null URL is written as a zero count, and the field is left as an empty string.
        if( ProfileURL == null ) ProfileURL = string.Empty;
        byte[] ProfileURLBytes = System.Text.Encoding.UTF8.GetBytes( ProfileURL );
        output.Write( ProfileURLBytes.Length );
        output.Write( ProfileURLBytes );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        // The byte count comes first because no other field precedes it; an empty URL decodes from
        // just those four bytes.
        int ProfileURLBytesCount = ReadLength( src, 1 );
        byte[] ProfileURLBytes = new byte[ProfileURLBytesCount];
        src.Read( ProfileURLBytes, 0,  ProfileURLBytesCount);
        ProfileURL = System.Text.Encoding.UTF8.GetString(ProfileURLBytes);
    }

    /// <summary>
    /// Performs the same negative and remaining-length checks as the ReadLength in
    /// PacketCSRqProfileImgChange.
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
/// Notice change request: an Int64 userUID, then ProfileNotice as a counted UTF-8 string.
/// </summary>
public class PacketCSRqNoticeChange
{
    public long userUID;
    public string ProfileNotice;

    public PacketCSRqNoticeChange()
    {
    }

    public PacketCSRqNoticeChange( long p_userUID, string p_ProfileNotice )
    {
        userUID = p_userUID;
        ProfileNotice = p_ProfileNotice;
    }

    public PacketCSRqNoticeChange( PacketCSRqNoticeChange p_PacketCSRqNoticeChange )
    {
        userUID = p_PacketCSRqNoticeChange.userUID;
        ProfileNotice = p_PacketCSRqNoticeChange.ProfileNotice;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( userUID );
        // A null notice is stored back as empty before encoding, so it travels as a zero byte
        // count.
        if( ProfileNotice == null ) ProfileNotice = string.Empty;
        byte[] ProfileNoticeBytes = System.Text.Encoding.UTF8.GetBytes( ProfileNotice );
        output.Write( ProfileNoticeBytes.Length );
        output.Write( ProfileNoticeBytes );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        userUID = src.ReadInt64();
        // The count is vetted by ReadLength before the byte array is allocated, after the 8-byte
        // userUID has been read.
        int ProfileNoticeBytesCount = ReadLength( src, 1 );
        byte[] ProfileNoticeBytes = new byte[ProfileNoticeBytesCount];
        src.Read( ProfileNoticeBytes, 0,  ProfileNoticeBytesCount);
        ProfileNotice = System.Text.Encoding.UTF8.GetString(ProfileNoticeBytes);
    }

    /// <summary>
    /// Performs the same count check as the other ReadLength copies in this file, used here for the
    /// notice byte count.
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
/// Response to the notice change, again only an Int16 retCode.
/// </summary>
public class PacketCSRsNoticeChange
{
    public short retCode;

    public PacketCSRsNoticeChange()
    {
    }

    public PacketCSRsNoticeChange( short p_retCode )
    {
        retCode = p_retCode;
    }

    public PacketCSRsNoticeChange( PacketCSRsNoticeChange p_PacketCSRsNoticeChange )
    {
        retCode = p_PacketCSRsNoticeChange.retCode;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( retCode );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        retCode = src.ReadInt16();
    }
}
