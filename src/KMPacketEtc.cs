/*
 * Defines binary messages for league info, league ranking lists, daily league rewards, league
 * penalty notices, a message-type notice, a premium point notice and a latency round trip. Each
 * class writes its fields to a BinaryWriter in StreamEncoding and reads them back in the same
 * order in StreamDecoding. The byte layout is just field order, with no tags and with a length
 * prefix only for the ranking list. Nested KMLeagueInfo and KMListLeagueInfo records are written
 * and read in place by their own stream methods. Copy constructors build new nested objects, while
 * Clone is a shallow MemberwiseClone.
 */
using System.IO;

#region Packet:CSRqMyLeagueInfo_628
/// <summary>
///리그 정보 요청
///(Code:6, Type:28)
/// </summary>
public class PacketCSRqMyLeagueInfo
{
    /// <summary>
    /// The body of this request is empty: StreamEncoding writes zero bytes and StreamDecoding reads
    /// zero bytes.
    /// </summary>
    public PacketCSRqMyLeagueInfo()
    {
    }
    public PacketCSRqMyLeagueInfo(PacketCSRqMyLeagueInfo p_PacketCSRqMyLeagueInfo)
    {
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
    }
}
#endregion
#region Packet:CSRsMyLeagueInfo_596
/// <summary>
///리그 정보 응답
///(Code:5, Type:96)
/// </summary>
public class PacketCSRsMyLeagueInfo
{
    /// <summary>
    /// On the wire retCode comes first as a 4-byte int, followed by LeagueRewardState as one byte,
    /// then the two nested league records.
    /// </summary>
    public int retCode;                //결과 코드
    public byte LeagueRewardState;                //리그 보상상태
    public AldaRo.KMLeagueInfo ItemLeagueInfo;                //리그정보
    public AldaRo.KMLeagueInfo SpeedLeagueInfo;                //리그정보

    public PacketCSRsMyLeagueInfo()
    {
    }

    /// <summary>
    /// Stores new KMLeagueInfo copies made by that type's copy constructor rather than the caller's
    /// references, so later changes to the arguments don't reach this packet.
    /// </summary>
    public PacketCSRsMyLeagueInfo(int p_retCode, byte p_LeagueRewardState, AldaRo.KMLeagueInfo p_ItemLeagueInfo, AldaRo.KMLeagueInfo p_SpeedLeagueInfo)
    {
        retCode = p_retCode;
        LeagueRewardState = p_LeagueRewardState;
        ItemLeagueInfo = new AldaRo.KMLeagueInfo(p_ItemLeagueInfo);
        SpeedLeagueInfo = new AldaRo.KMLeagueInfo(p_SpeedLeagueInfo);
    }
    public PacketCSRsMyLeagueInfo(PacketCSRsMyLeagueInfo p_PacketCSRsMyLeagueInfo)
    {
        retCode = p_PacketCSRsMyLeagueInfo.retCode;
        LeagueRewardState = p_PacketCSRsMyLeagueInfo.LeagueRewardState;
        ItemLeagueInfo = new AldaRo.KMLeagueInfo(p_PacketCSRsMyLeagueInfo.ItemLeagueInfo);
        SpeedLeagueInfo = new AldaRo.KMLeagueInfo(p_PacketCSRsMyLeagueInfo.SpeedLeagueInfo);
    }
    /// <summary>
    /// MemberwiseClone is shallow: unlike the copy constructor, the clone shares the same
    /// ItemLeagueInfo and SpeedLeagueInfo objects with the original.
    /// </summary>
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(LeagueRewardState);
        // A null record is replaced by a default one before writing, which changes this packet's
        // field as a side effect. Because of this a reader always finds both records, item first
        // and speed second.
        if (ItemLeagueInfo == null) ItemLeagueInfo = new AldaRo.KMLeagueInfo();
        ItemLeagueInfo.StreamEncoding(output);
        if (SpeedLeagueInfo == null) SpeedLeagueInfo = new AldaRo.KMLeagueInfo();
        SpeedLeagueInfo.StreamEncoding(output);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
        LeagueRewardState = src.ReadByte();
        // Each decode allocates fresh records and replaces the old references instead of decoding
        // into existing instances, so a shallow clone made earlier keeps its own data.
        ItemLeagueInfo = new AldaRo.KMLeagueInfo();
        ItemLeagueInfo.StreamDecoding(src);
        SpeedLeagueInfo = new AldaRo.KMLeagueInfo();
        SpeedLeagueInfo.StreamDecoding(src);
    }
}
#endregion
#region Packet:CSRqLeagueUserList_629
/// <summary>
///리그 순위 정보 요청 -> (MyLeagueInfo<-  결과에 따라)
///(Code:6, Type:29)
/// </summary>
public class PacketCSRqLeagueUserList
{
    public byte GameMode;                //상세보기 게임모드(아이템전, 스피드전
    public byte RequestClass;                //상세보기 클래스
    public byte RequestTier;                //상세보기 티어

    public PacketCSRqLeagueUserList()
    {
    }

    public PacketCSRqLeagueUserList(byte p_GameMode, byte p_RequestClass, byte p_RequestTier)
    {
        GameMode = p_GameMode;
        RequestClass = p_RequestClass;
        RequestTier = p_RequestTier;
    }
    public PacketCSRqLeagueUserList(PacketCSRqLeagueUserList p_PacketCSRqLeagueUserList)
    {
        GameMode = p_PacketCSRqLeagueUserList.GameMode;
        RequestClass = p_PacketCSRqLeagueUserList.RequestClass;
        RequestTier = p_PacketCSRqLeagueUserList.RequestTier;
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        // The body is exactly three bytes, in GameMode, RequestClass, RequestTier order, and
        // StreamDecoding reads them back in that same order.
        output.Write(GameMode);
        output.Write(RequestClass);
        output.Write(RequestTier);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        GameMode = src.ReadByte();
        RequestClass = src.ReadByte();
        RequestTier = src.ReadByte();
    }
}
#endregion
#region Packet:CSRsLeagueUserList_597
/// <summary>
///리그 순위 정보 응답
///(Code:5, Type:97)
/// </summary>
public class PacketCSRsLeagueUserList
{
    public int retCode;                //결과 코드
    public AldaRo.KMListLeagueInfo[] UserList;                //해당 티어 유저리스트
    public byte LeagueClass;
    public byte LeagueTier;

    public PacketCSRsLeagueUserList()
    {
    }

    public PacketCSRsLeagueUserList(int p_retCode, AldaRo.KMListLeagueInfo[] p_UserList, byte p_LeagueClass, byte p_LeagueTier)
    {
        retCode = p_retCode;
        // p_UserList must not be null, since reading its Length throws. Each element is copied
        // through the KMListLeagueInfo copy constructor, so the packet owns its own array and
        // records.
        UserList = new AldaRo.KMListLeagueInfo[p_UserList.Length];
        for (int i = 0; i < p_UserList.Length; i++)
        {
            UserList[i] = new AldaRo.KMListLeagueInfo(p_UserList[i]);
        }
        LeagueClass = p_LeagueClass;
        LeagueTier = p_LeagueTier;
    }
    public PacketCSRsLeagueUserList(PacketCSRsLeagueUserList p_PacketCSRsLeagueUserList)
    {
        retCode = p_PacketCSRsLeagueUserList.retCode;
        // This copy constructor also requires a non-null UserList on the source and deep-copies
        // each entry in the same way.
        UserList = new AldaRo.KMListLeagueInfo[p_PacketCSRsLeagueUserList.UserList.Length];
        for (int i = 0; i < p_PacketCSRsLeagueUserList.UserList.Length; i++)
        {
            UserList[i] = new AldaRo.KMListLeagueInfo(p_PacketCSRsLeagueUserList.UserList[i]);
        }
        LeagueClass = p_PacketCSRsLeagueUserList.LeagueClass;
        LeagueTier = p_PacketCSRsLeagueUserList.LeagueTier;
    }
    /// <summary>
    /// The shallow clone shares the UserList array and its records with the original, so changing
    /// an entry in one is visible through the other.
    /// </summary>
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        // The layout is an int32 retCode, an int32 entry count, each entry's own encoding, then
        // one byte each for LeagueClass and LeagueTier. For example, two users give 4 + 4 + both
        // records + 2 bytes. A null UserList throws here.
        output.Write(UserList.Length);
        for (int i = 0; i < UserList.Length; i++)
        {
            // Null entries are filled with default records so that the number of records written
            // always equals the count just written.
            if (UserList[i] == null) UserList[i] = new AldaRo.KMListLeagueInfo();
            UserList[i].StreamEncoding(output);
        }
        output.Write(LeagueClass);
        output.Write(LeagueTier);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
        int _UserListSize = src.ReadInt32();
        // A negative count is rejected. On a seekable stream, a count larger than the bytes left
        // is also rejected, which allows at most one byte per entry. For example, with 10 bytes
        // left, a count of 11 throws InvalidDataException while 10 passes. On a non-seekable
        // stream only the negative check applies.
        if (_UserListSize < 0 || (src.BaseStream.CanSeek && _UserListSize > src.BaseStream.Length - src.BaseStream.Position))
            throw new InvalidDataException("UserList size out of range: " + _UserListSize);
        UserList = new AldaRo.KMListLeagueInfo[_UserListSize];
        for (int i = 0; i < UserList.Length; i++)
        {
            UserList[i] = new AldaRo.KMListLeagueInfo();
            UserList[i].StreamDecoding(src);
        }
        // Class and tier come after the list, so they can only be read once every entry has been
        // decoded.
        LeagueClass = src.ReadByte();
        LeagueTier = src.ReadByte();
    }
}
#endregion

#region Packet:CSRqTakeDailyLeagueReward_630

public class PacketCSRqTakeDailyLeagueReward
{
    /// <summary>
    /// Like the league info request, this request has no fields, and both stream methods move zero
    /// bytes.
    /// </summary>
    public PacketCSRqTakeDailyLeagueReward()
    {
    }
    public PacketCSRqTakeDailyLeagueReward(PacketCSRqTakeDailyLeagueReward p_PacketCSRqTakeDailyLeagueReward)
    {
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
    }
}
#endregion
#region Packet:CSRsTakeDailyLeagueReward_598

public class PacketCSRsTakeDailyLeagueReward
{
    /// <summary>
    /// The only field is a 4-byte int, so the whole response body is four bytes.
    /// </summary>
    public int retCode;

    public PacketCSRsTakeDailyLeagueReward()
    {
    }

    public PacketCSRsTakeDailyLeagueReward(int p_retCode)
    {
        retCode = p_retCode;
    }
    public PacketCSRsTakeDailyLeagueReward(PacketCSRsTakeDailyLeagueReward p_PacketCSRsTakeDailyLeagueReward)
    {
        retCode = p_PacketCSRsTakeDailyLeagueReward.retCode;
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt32();
    }
}
#endregion

#region Packet:CSNtLeaguePenaltyInfo_595

public class PacketCSNtLeaguePenaltyInfo
{
    public byte GameMode;                       //상세보기 게임모드(아이템전, 스피드전
    public int PenaltyPoint;                    //누적 패배 횟수 

    public PacketCSNtLeaguePenaltyInfo()
    {
    }

    public PacketCSNtLeaguePenaltyInfo(byte p_GameMode, int p_PenaltyPoint)
    {
        GameMode = p_GameMode;
        PenaltyPoint = p_PenaltyPoint;
    }
    public PacketCSNtLeaguePenaltyInfo(PacketCSNtLeaguePenaltyInfo p_PacketCSNtLeaguePenaltyInfo)
    {
        GameMode = p_PacketCSNtLeaguePenaltyInfo.GameMode;
        PenaltyPoint = p_PacketCSNtLeaguePenaltyInfo.PenaltyPoint;
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        // The body is five bytes: the GameMode byte, then PenaltyPoint as a little-endian int32,
        // which is how BinaryWriter writes an int.
        output.Write(GameMode);
        output.Write(PenaltyPoint);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        GameMode = src.ReadByte();
        PenaltyPoint = src.ReadInt32();
    }
}
#endregion

#region Packet:SCNotiMessageType_662
/// <summary>
///메시지 타입
///(Code:6, Type:62)
/// </summary>
public class PacketSCNotiMessageType
{
    /// <summary>
    /// Sent as a 4-byte int, the entire body of this notice.
    /// </summary>
    public int nType;                //메시지 타입

    public PacketSCNotiMessageType()
    {
    }

    public PacketSCNotiMessageType(int p_nType)
    {
        nType = p_nType;
    }
    public PacketSCNotiMessageType(PacketSCNotiMessageType p_PacketSCNotiMessageType)
    {
        nType = p_PacketSCNotiMessageType.nType;
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        // Writes only nType, so StreamDecoding must read exactly one Int32 to stay in step with
        // the stream.
        output.Write(nType);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        nType = src.ReadInt32();
    }
}
#endregion

#region Packet:CSNtUserPremiumPoint_593

public class PacketCSNtUserPremiumPoint
{
    /// <summary>
    /// The premium point notice carries this single int and nothing else.
    /// </summary>
    public int PremiumPoint;

    public PacketCSNtUserPremiumPoint()
    {
    }

    public PacketCSNtUserPremiumPoint(int p_PremiumPoint)
    {
        PremiumPoint = p_PremiumPoint;
    }
    public PacketCSNtUserPremiumPoint(PacketCSNtUserPremiumPoint p_PacketCSNtUserPremiumPoint)
    {
        PremiumPoint = p_PacketCSNtUserPremiumPoint.PremiumPoint;
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        // A four-byte body, read back by ReadInt32 in StreamDecoding.
        output.Write(PremiumPoint);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        PremiumPoint = src.ReadInt32();
    }
}
#endregion

#region Packet:CSReqLatency_663
/// <summary>
///핑 체크
///(Code:6, Type:63)
/// </summary>
public class PacketCSReqLatency
{
    /// <summary>
    /// nTick is a long, so it is written and read as eight bytes with Int64.
    /// </summary>
    public long nTick;                //시간

    public PacketCSReqLatency()
    {
    }

    public PacketCSReqLatency(long p_nTick)
    {
        nTick = p_nTick;
    }
    public PacketCSReqLatency(PacketCSReqLatency p_PacketCSReqLatency)
    {
        nTick = p_PacketCSReqLatency.nTick;
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        // The request body is just these eight bytes.
        output.Write(nTick);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        nTick = src.ReadInt64();
    }
}
#endregion
#region Packet:SCResLatency_531
/// <summary>
///핑응답
///(Code:5, Type:31)
/// </summary>
public class PacketSCResLatency
{
    /// <summary>
    /// The response uses the same one-field, 8-byte layout as PacketCSReqLatency, so both bodies
    /// decode with a single ReadInt64.
    /// </summary>
    public long nTick;                //시간

    public PacketSCResLatency()
    {
    }

    public PacketSCResLatency(long p_nTick)
    {
        nTick = p_nTick;
    }
    public PacketSCResLatency(PacketSCResLatency p_PacketSCResLatency)
    {
        nTick = p_PacketSCResLatency.nTick;
    }
    public object Clone() { return this.MemberwiseClone(); }
    // Encoding
    public void StreamEncoding(BinaryWriter output)
    {
        // Eight bytes written, matching ReadInt64 in StreamDecoding.
        output.Write(nTick);
    }
    // Decoding
    public void StreamDecoding(BinaryReader src)
    {
        nTick = src.ReadInt64();
    }
}
#endregion
