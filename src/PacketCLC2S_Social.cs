/*
 * Serializes the social messages: searching for, adding, accepting, removing and inviting friends,
 * plus friend counts, friend lists and an experience update. Every class follows the same pattern
 * as the account packets: constructors for decoding, field-wise and copy construction, a shallow
 * Clone, and a matched StreamEncoding/StreamDecoding pair. Strings are sent as a 4-byte byte count
 * followed by UTF-8 bytes, and arrays as a 4-byte element count followed by each element's own
 * encoding. On decode, both kinds of count are checked against the bytes left in seekable streams.
 * Before writing, null fields are replaced with empty or default values, so the byte layout never
 * changes shape.
 */
using System.Text;
using System.IO;

/// <summary>
/// A 2-byte retCode is followed directly by a social info block; the block is written even when
/// there is nothing to report, because the decoder always reads one after retCode.
/// </summary>
public class PacketCSRsSearchFriend
{
    public short retCode;
    public AldaRo.KMSocialInfo socialInfo;

    public PacketCSRsSearchFriend()
    {
    }

    public PacketCSRsSearchFriend(short p_retCode, AldaRo.KMSocialInfo p_socialInfo)
    {
        retCode = p_retCode;
        socialInfo = new AldaRo.KMSocialInfo(p_socialInfo);
    }

    public PacketCSRsSearchFriend(PacketCSRsSearchFriend p_PacketCSRsSearchFriend)
    {
        retCode = p_PacketCSRsSearchFriend.retCode;
        socialInfo = new AldaRo.KMSocialInfo(p_PacketCSRsSearchFriend.socialInfo);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        // Writing a default social info for null keeps the stream aligned with the decoder, and
        // that default stays stored in the field afterwards.
        if (socialInfo == null)
        {
            socialInfo = new AldaRo.KMSocialInfo();
        }
        socialInfo.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        // Decoding always puts a newly created object in socialInfo, so a decoded packet never
        // shares its social info with one decoded earlier.
        socialInfo = new AldaRo.KMSocialInfo();
        socialInfo.StreamDecoding(src);
    }
}

public class PacketCSRqAddFriend
{
    public long friendUID;

    public PacketCSRqAddFriend()
    {
    }

    public PacketCSRqAddFriend(long p_friendUID)
    {
        friendUID = p_friendUID;
    }

    public PacketCSRqAddFriend(PacketCSRqAddFriend p_PacketCSRqAddFriend)
    {
        friendUID = p_PacketCSRqAddFriend.friendUID;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(friendUID);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUID = src.ReadInt64();
    }
}

/// <summary>
/// retCode here is a 4-byte int, not the 2-byte short of the search response, so decoding with the
/// wrong class shifts every later byte by two.
/// </summary>
public class PacketCSRsAddFriend
{
    public int retCode;

    public PacketCSRsAddFriend()
    {
    }

    public PacketCSRsAddFriend(int p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsAddFriend(PacketCSRsAddFriend p_PacketCSRsAddFriend)
    {
        retCode = p_PacketCSRsAddFriend.retCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
    }
}

/// <summary>
/// Request whose only field is a UTF-8 string framed by its byte length.
/// </summary>
public class PacketCSRqAddFriendPlatformID
{
    public string strFriendPlatformID;

    public PacketCSRqAddFriendPlatformID()
    {
    }

    public PacketCSRqAddFriendPlatformID(string p_strFriendPlatformID)
    {
        strFriendPlatformID = p_strFriendPlatformID;
    }

    public PacketCSRqAddFriendPlatformID(PacketCSRqAddFriendPlatformID p_PacketCSRqAddFriendPlatformID)
    {
        strFriendPlatformID = p_PacketCSRqAddFriendPlatformID.strFriendPlatformID;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        // Null is encoded like an empty string, as a zero length and no bytes, so the receiver
        // decodes string.Empty rather than null.
        if (strFriendPlatformID == null)
        {
            strFriendPlatformID = string.Empty;
        }
        // The prefix counts UTF-8 bytes, not characters: "abc" gives length 3 and 7 bytes in
        // total, while a single "é" gives length 2.
        byte[] array = Encoding.UTF8.GetBytes(strFriendPlatformID);
        // Writing array.Length as an int gives a fixed 4-byte prefix, not the variable-length
        // prefix that BinaryWriter.Write(string) would emit, so the reader must use ReadInt32.
        output.Write(array.Length);
        output.Write(array);
    }

    public void StreamDecoding(BinaryReader src)
    {
        int count = src.ReadInt32();
        // Rejects a negative length before allocating. On seekable streams it also rejects a
        // length larger than the bytes remaining: with 5 bytes left, a count of 10 throws
        // EndOfStreamException instead of allocating a 10-byte buffer. On other streams only the
        // sign is checked.
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        byte[] array = new byte[count];
        src.Read(array, 0, count);
        strFriendPlatformID = Encoding.UTF8.GetString(array);
    }
}

/// <summary>
/// Request of 9 bytes: the 8-byte friend uid, then IsAccept as a single byte.
/// </summary>
public class PacketCSRqResponseFriend
{
    public long friendUID;
    public bool IsAccept;

    public PacketCSRqResponseFriend()
    {
    }

    public PacketCSRqResponseFriend(long p_friendUID, bool p_IsAccept)
    {
        friendUID = p_friendUID;
        IsAccept = p_IsAccept;
    }

    public PacketCSRqResponseFriend(PacketCSRqResponseFriend p_PacketCSRqResponseFriend)
    {
        friendUID = p_PacketCSRqResponseFriend.friendUID;
        IsAccept = p_PacketCSRqResponseFriend.IsAccept;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(friendUID);
        output.Write(IsAccept);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUID = src.ReadInt64();
        IsAccept = src.ReadBoolean();
    }
}

/// <summary>
/// Response of two 4-byte ints, retCode then FriendCount, 8 bytes in all.
/// </summary>
public class PacketCSRsResponseFriend
{
    public int retCode;
    public int FriendCount;

    public PacketCSRsResponseFriend()
    {
    }

    public PacketCSRsResponseFriend(int p_retCode, int p_FriendCount)
    {
        retCode = p_retCode;
        FriendCount = p_FriendCount;
    }

    public PacketCSRsResponseFriend(PacketCSRsResponseFriend p_PacketCSRsResponseFriend)
    {
        retCode = p_PacketCSRsResponseFriend.retCode;
        FriendCount = p_PacketCSRsResponseFriend.FriendCount;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(FriendCount);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
        FriendCount = src.ReadInt32();
    }
}

/// <summary>
/// Requests by an 8-byte friend uid; the reply below has the same layout as the search response, a
/// short retCode and a social info block.
/// </summary>
public class PacketCSRqGetUserInfo
{
    public long friendUID;

    public PacketCSRqGetUserInfo()
    {
    }

    public PacketCSRqGetUserInfo(long p_friendUID)
    {
        friendUID = p_friendUID;
    }

    public PacketCSRqGetUserInfo(PacketCSRqGetUserInfo p_PacketCSRqGetUserInfo)
    {
        friendUID = p_PacketCSRqGetUserInfo.friendUID;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(friendUID);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUID = src.ReadInt64();
    }
}

public class PacketCSRsGetUserInfo
{
    public short retCode;
    public AldaRo.KMSocialInfo socialInfo;

    public PacketCSRsGetUserInfo()
    {
    }

    public PacketCSRsGetUserInfo(short p_retCode, AldaRo.KMSocialInfo p_socialInfo)
    {
        retCode = p_retCode;
        socialInfo = new AldaRo.KMSocialInfo(p_socialInfo);
    }

    public PacketCSRsGetUserInfo(PacketCSRsGetUserInfo p_PacketCSRsGetUserInfo)
    {
        retCode = p_PacketCSRsGetUserInfo.retCode;
        socialInfo = new AldaRo.KMSocialInfo(p_PacketCSRsGetUserInfo.socialInfo);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        if (socialInfo == null)
        {
            socialInfo = new AldaRo.KMSocialInfo();
        }
        socialInfo.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        socialInfo = new AldaRo.KMSocialInfo();
        socialInfo.StreamDecoding(src);
    }
}

/// <summary>
/// Only the 8-byte friend uid; the add and remove friend requests have the same layout, so the
/// bytes alone do not say which request they are.
/// </summary>
public class PacketCSRqRemoveRequestFriend
{
    public long friendUID;

    public PacketCSRqRemoveRequestFriend()
    {
    }

    public PacketCSRqRemoveRequestFriend(long p_friendUID)
    {
        friendUID = p_friendUID;
    }

    public PacketCSRqRemoveRequestFriend(PacketCSRqRemoveRequestFriend p_PacketCSRqRemoveRequestFriend)
    {
        friendUID = p_PacketCSRqRemoveRequestFriend.friendUID;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(friendUID);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUID = src.ReadInt64();
    }
}

/// <summary>
/// retCode is a 4-byte int, as in the add and remove responses, not the short used by the search
/// and user info responses.
/// </summary>
public class PacketCSRsRemoveRequestFriend
{
    public int retCode;

    public PacketCSRsRemoveRequestFriend()
    {
    }

    public PacketCSRsRemoveRequestFriend(int p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsRemoveRequestFriend(PacketCSRsRemoveRequestFriend p_PacketCSRsRemoveRequestFriend)
    {
        retCode = p_PacketCSRsRemoveRequestFriend.retCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
    }
}

public class PacketCSRqRemoveFriend
{
    public long friendUID;

    public PacketCSRqRemoveFriend()
    {
    }

    public PacketCSRqRemoveFriend(long p_friendUID)
    {
        friendUID = p_friendUID;
    }

    public PacketCSRqRemoveFriend(PacketCSRqRemoveFriend p_PacketCSRqRemoveFriend)
    {
        friendUID = p_PacketCSRqRemoveFriend.friendUID;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(friendUID);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUID = src.ReadInt64();
    }
}

public class PacketCSRsRemoveFriend
{
    public int retCode;

    public PacketCSRsRemoveFriend()
    {
    }

    public PacketCSRsRemoveFriend(int p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsRemoveFriend(PacketCSRsRemoveFriend p_PacketCSRsRemoveFriend)
    {
        retCode = p_PacketCSRsRemoveFriend.retCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
    }
}

/// <summary>
/// A single bool, written as one byte and read back with ReadBoolean.
/// </summary>
public class PacketCSRqSetFriendRequest
{
    public bool IsAccept;

    public PacketCSRqSetFriendRequest()
    {
    }

    public PacketCSRqSetFriendRequest(bool p_IsAccept)
    {
        IsAccept = p_IsAccept;
    }

    public PacketCSRqSetFriendRequest(PacketCSRqSetFriendRequest p_PacketCSRqSetFriendRequest)
    {
        IsAccept = p_PacketCSRqSetFriendRequest.IsAccept;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(IsAccept);
    }

    public void StreamDecoding(BinaryReader src)
    {
        IsAccept = src.ReadBoolean();
    }
}

/// <summary>
/// Response of a single 2-byte retCode.
/// </summary>
public class PacketCSRsSetFriendRequest
{
    public short retCode;

    public PacketCSRsSetFriendRequest()
    {
    }

    public PacketCSRsSetFriendRequest(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsSetFriendRequest(PacketCSRsSetFriendRequest p_PacketCSRsSetFriendRequest)
    {
        retCode = p_PacketCSRsSetFriendRequest.retCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
    }
}

/// <summary>
/// Request of 17 bytes: friend uid and room id at 8 bytes each, then IsAccept as one byte.
/// </summary>
public class PacketCSRqResponseInviteFriend
{
    public long friendUID;
    public long RoomID;
    public bool IsAccept;

    public PacketCSRqResponseInviteFriend()
    {
    }

    public PacketCSRqResponseInviteFriend(long p_friendUID, long p_RoomID, bool p_IsAccept)
    {
        friendUID = p_friendUID;
        RoomID = p_RoomID;
        IsAccept = p_IsAccept;
    }

    public PacketCSRqResponseInviteFriend(PacketCSRqResponseInviteFriend p_PacketCSRqResponseInviteFriend)
    {
        friendUID = p_PacketCSRqResponseInviteFriend.friendUID;
        RoomID = p_PacketCSRqResponseInviteFriend.RoomID;
        IsAccept = p_PacketCSRqResponseInviteFriend.IsAccept;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(friendUID);
        output.Write(RoomID);
        output.Write(IsAccept);
    }

    public void StreamDecoding(BinaryReader src)
    {
        friendUID = src.ReadInt64();
        RoomID = src.ReadInt64();
        IsAccept = src.ReadBoolean();
    }
}

/// <summary>
/// Reply to the invite response, carrying only a 2-byte retCode; the notification class that
/// follows carries the name and the decision.
/// </summary>
public class PacketCSRsResponseInviteFriend
{
    public short retCode;

    public PacketCSRsResponseInviteFriend()
    {
    }

    public PacketCSRsResponseInviteFriend(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsResponseInviteFriend(PacketCSRsResponseInviteFriend p_PacketCSRsResponseInviteFriend)
    {
        retCode = p_PacketCSRsResponseInviteFriend.retCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
    }
}

/// <summary>
/// Mixes fixed and variable fields: a 2-byte retCode, a length-prefixed UTF-8 name, then IsAccept,
/// so the offset of IsAccept depends on the name's byte length.
/// </summary>
public class PacketCSNtResponseInviteFriend
{
    public short retCode;
    public string friendName;
    public bool IsAccept;

    public PacketCSNtResponseInviteFriend()
    {
    }

    public PacketCSNtResponseInviteFriend(short p_retCode, string p_friendName, bool p_IsAccept)
    {
        retCode = p_retCode;
        friendName = p_friendName;
        IsAccept = p_IsAccept;
    }

    public PacketCSNtResponseInviteFriend(PacketCSNtResponseInviteFriend p_PacketCSNtResponseInviteFriend)
    {
        retCode = p_PacketCSNtResponseInviteFriend.retCode;
        friendName = p_PacketCSNtResponseInviteFriend.friendName;
        IsAccept = p_PacketCSNtResponseInviteFriend.IsAccept;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        if (friendName == null)
        {
            friendName = string.Empty;
        }
        byte[] array = Encoding.UTF8.GetBytes(friendName);
        output.Write(array.Length);
        output.Write(array);
        // IsAccept follows the name: with friendName "Ann" the payload is 2 + 4 + 3 + 1 = 10
        // bytes, and IsAccept sits at offset 9.
        output.Write(IsAccept);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        int count = src.ReadInt32();
        // Same bounds check as the platform id request, but the bytes remaining also include the
        // trailing IsAccept. A name that exactly fills the stream passes the check, and
        // ReadBoolean then throws.
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        byte[] array = new byte[count];
        src.Read(array, 0, count);
        friendName = Encoding.UTF8.GetString(array);
        IsAccept = src.ReadBoolean();
    }
}

/// <summary>
/// No fields; the payload is empty and the counts come back in the response below.
/// </summary>
public class PacketCSRqFriendCount
{
    public PacketCSRqFriendCount()
    {
    }

    public PacketCSRqFriendCount(PacketCSRqFriendCount p_PacketCSRqFriendCount)
    {
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
    }

    public void StreamDecoding(BinaryReader src)
    {
    }
}

/// <summary>
/// Three 2-byte shorts, 6 bytes in total: retCode, friend count and invite count, each limited to
/// -32768..32767 by its type.
/// </summary>
public class PacketCSRsFriendCount
{
    public short retCode;
    public short nFriendCnt;
    public short InviteCnt;

    public PacketCSRsFriendCount()
    {
    }

    public PacketCSRsFriendCount(short p_retCode, short p_nFriendCnt, short p_InviteCnt)
    {
        retCode = p_retCode;
        nFriendCnt = p_nFriendCnt;
        InviteCnt = p_InviteCnt;
    }

    public PacketCSRsFriendCount(PacketCSRsFriendCount p_PacketCSRsFriendCount)
    {
        retCode = p_PacketCSRsFriendCount.retCode;
        nFriendCnt = p_PacketCSRsFriendCount.nFriendCnt;
        InviteCnt = p_PacketCSRsFriendCount.InviteCnt;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(nFriendCnt);
        output.Write(InviteCnt);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        nFriendCnt = src.ReadInt16();
        InviteCnt = src.ReadInt16();
    }
}

/// <summary>
/// One bool, sent as a single byte.
/// </summary>
public class PacketCSRqKakaoFriendList
{
    public bool IsRefresh;

    public PacketCSRqKakaoFriendList()
    {
    }

    public PacketCSRqKakaoFriendList(bool p_IsRefresh)
    {
        IsRefresh = p_IsRefresh;
    }

    public PacketCSRqKakaoFriendList(PacketCSRqKakaoFriendList p_PacketCSRqKakaoFriendList)
    {
        IsRefresh = p_PacketCSRqKakaoFriendList.IsRefresh;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(IsRefresh);
    }

    public void StreamDecoding(BinaryReader src)
    {
        IsRefresh = src.ReadBoolean();
    }
}

/// <summary>
/// An array of social profiles sits between the 2-byte retCode and two trailing bools, so the bools
/// can only be found after every profile has been decoded.
/// </summary>
public class PacketCSRsKakaoFriendList
{
    public short retCode;
    public AldaRo.KMSocialProfile[] socialInfoList;
    public bool IsRefresh;
    public bool IsEnd;

    public PacketCSRsKakaoFriendList()
    {
    }

    public PacketCSRsKakaoFriendList(
        short p_retCode,
        AldaRo.KMSocialProfile[] p_socialInfoList,
        bool p_IsRefresh,
        bool p_IsEnd)
    {
        retCode = p_retCode;
        // Each element gets a new profile built from the given one, so the packet's array is
        // separate from the caller's; Clone, by contrast, shares the same array.
        socialInfoList = new AldaRo.KMSocialProfile[p_socialInfoList.Length];
        for (int i = 0; i < p_socialInfoList.Length; i++)
        {
            socialInfoList[i] = new AldaRo.KMSocialProfile(p_socialInfoList[i]);
        }
        IsRefresh = p_IsRefresh;
        IsEnd = p_IsEnd;
    }

    public PacketCSRsKakaoFriendList(PacketCSRsKakaoFriendList p_PacketCSRsKakaoFriendList)
    {
        retCode = p_PacketCSRsKakaoFriendList.retCode;
        socialInfoList = new AldaRo.KMSocialProfile[p_PacketCSRsKakaoFriendList.socialInfoList.Length];
        for (int i = 0; i < p_PacketCSRsKakaoFriendList.socialInfoList.Length; i++)
        {
            socialInfoList[i] = new AldaRo.KMSocialProfile(p_PacketCSRsKakaoFriendList.socialInfoList[i]);
        }
        IsRefresh = p_PacketCSRsKakaoFriendList.IsRefresh;
        IsEnd = p_PacketCSRsKakaoFriendList.IsEnd;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        // The element count goes out as a 4-byte int before the elements; an empty array encodes
        // as a zero count followed directly by the two bools.
        output.Write(socialInfoList.Length);
        for (int i = 0; i < socialInfoList.Length; i++)
        {
            // Null slots are filled in place with default profiles, so exactly Length elements
            // follow the count as the decoder expects; this changes the packet's array.
            if (socialInfoList[i] == null)
            {
                socialInfoList[i] = new AldaRo.KMSocialProfile();
            }
            socialInfoList[i].StreamEncoding(output);
        }
        output.Write(IsRefresh);
        output.Write(IsEnd);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        int num = src.ReadInt32();
        // On seekable streams the element count is compared with the bytes remaining, rejecting
        // counts the stream cannot hold before the array is allocated; a negative count is always
        // rejected.
        if (num < 0 || (src.BaseStream.CanSeek && num > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        // Each slot gets a new default profile that is then decoded in sequence, so after a
        // successful decode the array has no null entries.
        socialInfoList = new AldaRo.KMSocialProfile[num];
        for (int i = 0; i < socialInfoList.Length; i++)
        {
            socialInfoList[i] = new AldaRo.KMSocialProfile();
            socialInfoList[i].StreamDecoding(src);
        }
        // The bools are read only after the last profile, matching where StreamEncoding puts them.
        IsRefresh = src.ReadBoolean();
        IsEnd = src.ReadBoolean();
    }
}

/// <summary>
/// Empty request; its reply is the list info response below.
/// </summary>
public class PacketCSRqFriendListInfo
{
    public PacketCSRqFriendListInfo()
    {
    }

    public PacketCSRqFriendListInfo(PacketCSRqFriendListInfo p_PacketCSRqFriendListInfo)
    {
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
    }

    public void StreamDecoding(BinaryReader src)
    {
    }
}

public class PacketCSRsFriendListInfo
{
    public bool IsNewRequest;
    /// <summary>
    /// FriendCount and RequestCount are single bytes, 0 to 255, written separately from the array,
    /// whose own length goes out as a 4-byte count.
    /// </summary>
    public byte FriendCount;
    public byte RequestCount;
    public AldaRo.KMSocialProfile[] KakaoFriendList;

    public PacketCSRsFriendListInfo()
    {
    }

    public PacketCSRsFriendListInfo(
        bool p_IsNewRequest,
        byte p_FriendCount,
        byte p_RequestCount,
        AldaRo.KMSocialProfile[] p_KakaoFriendList)
    {
        IsNewRequest = p_IsNewRequest;
        FriendCount = p_FriendCount;
        RequestCount = p_RequestCount;
        KakaoFriendList = new AldaRo.KMSocialProfile[p_KakaoFriendList.Length];
        for (int i = 0; i < p_KakaoFriendList.Length; i++)
        {
            KakaoFriendList[i] = new AldaRo.KMSocialProfile(p_KakaoFriendList[i]);
        }
    }

    public PacketCSRsFriendListInfo(PacketCSRsFriendListInfo p_PacketCSRsFriendListInfo)
    {
        IsNewRequest = p_PacketCSRsFriendListInfo.IsNewRequest;
        FriendCount = p_PacketCSRsFriendListInfo.FriendCount;
        RequestCount = p_PacketCSRsFriendListInfo.RequestCount;
        KakaoFriendList = new AldaRo.KMSocialProfile[p_PacketCSRsFriendListInfo.KakaoFriendList.Length];
        for (int i = 0; i < p_PacketCSRsFriendListInfo.KakaoFriendList.Length; i++)
        {
            KakaoFriendList[i] = new AldaRo.KMSocialProfile(p_PacketCSRsFriendListInfo.KakaoFriendList[i]);
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Layout: IsNewRequest (1 byte), FriendCount (1), RequestCount (1), a 4-byte element count,
    /// then each profile; an empty array gives 7 bytes in all.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(IsNewRequest);
        output.Write(FriendCount);
        output.Write(RequestCount);
        output.Write(KakaoFriendList.Length);
        for (int i = 0; i < KakaoFriendList.Length; i++)
        {
            // As in the list response, null elements are replaced in the array before writing, so
            // the count and the number of elements written agree.
            if (KakaoFriendList[i] == null)
            {
                KakaoFriendList[i] = new AldaRo.KMSocialProfile();
            }
            KakaoFriendList[i].StreamEncoding(output);
        }
    }

    public void StreamDecoding(BinaryReader src)
    {
        IsNewRequest = src.ReadBoolean();
        FriendCount = src.ReadByte();
        RequestCount = src.ReadByte();
        // Checked like the other arrays: a negative count, or on seekable streams a count above
        // the bytes remaining, throws before allocation.
        int num = src.ReadInt32();
        if (num < 0 || (src.BaseStream.CanSeek && num > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        KakaoFriendList = new AldaRo.KMSocialProfile[num];
        for (int i = 0; i < KakaoFriendList.Length; i++)
        {
            KakaoFriendList[i] = new AldaRo.KMSocialProfile();
            KakaoFriendList[i].StreamDecoding(src);
        }
    }
}

/// <summary>
/// Notification of 5 bytes: Exp as a 4-byte int, then Level as one byte, so Level ranges from 0 to
/// 255.
/// </summary>
public class PacketCSNtUpdateUserExpInfo
{
    public int Exp;
    public byte Level;

    public PacketCSNtUpdateUserExpInfo()
    {
    }

    public PacketCSNtUpdateUserExpInfo(int p_Exp, byte p_Level)
    {
        Exp = p_Exp;
        Level = p_Level;
    }

    public PacketCSNtUpdateUserExpInfo(PacketCSNtUpdateUserExpInfo p_PacketCSNtUpdateUserExpInfo)
    {
        Exp = p_PacketCSNtUpdateUserExpInfo.Exp;
        Level = p_PacketCSNtUpdateUserExpInfo.Level;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(Exp);
        output.Write(Level);
    }

    public void StreamDecoding(BinaryReader src)
    {
        Exp = src.ReadInt32();
        Level = src.ReadByte();
    }
}
