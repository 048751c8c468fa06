/*
 * Defines pairs of message classes whose fields are written to and read from binary streams. In
 * each pair, the Rq class carries inputs such as a stage number, race results or friend ids, and
 * the Rs class carries a short retCode, sometimes with lists of AldaRo records. Each class has a
 * default constructor, a copy constructor, a shallow Clone and a StreamEncoding/StreamDecoding
 * pair, and those with fields also have a constructor taking every field. Encoder and decoder must
 * handle the same fields in the same order, with arrays sent as an Int32 count followed by their
 * elements. On decoding, a negative count is rejected, and on a seekable stream so is a count that
 * cannot fit in the bytes left.
 */
using System.IO;
/// <summary>
/// Carries one stage number; its whole encoded form is that short, 2 bytes written little-endian by
/// BinaryWriter.
/// </summary>
public class PacketCSRqCareerRaceStart
{
    public PacketCSRqCareerRaceStart()
    {
    }

    public PacketCSRqCareerRaceStart(short p_stageNumber)
    {
        stageNumber = p_stageNumber;
    }

    /// <summary>
    /// Copies the one value field, so the new object shares nothing with the source; passing null
    /// throws NullReferenceException on the field access.
    /// </summary>
    public PacketCSRqCareerRaceStart(PacketCSRqCareerRaceStart p_PacketCSRqCareerRaceStart)
    {
        stageNumber = p_PacketCSRqCareerRaceStart.stageNumber;
    }

    /// <summary>
    /// MemberwiseClone copies fields bit for bit; with only a short field the result matches the
    /// copy constructor, but the return type is object and callers must cast.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Writes exactly 2 bytes; StreamDecoding reads them back with ReadInt16, so the two methods
    /// stay paired only if the field type and order change together.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(stageNumber);
    }

    /// <summary>
    /// Overwrites stageNumber in place, so one instance can be reused for several decodes; a stream
    /// with fewer than 2 bytes left makes ReadInt16 throw EndOfStreamException.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        stageNumber = src.ReadInt16();
    }

    public short stageNumber;
}

/// <summary>
/// Holds only a short retCode and encodes to 2 bytes; no value of retCode is given a meaning in
/// this class, so callers interpret it.
/// </summary>
public class PacketCSRsCareerRaceStart
{
    public PacketCSRsCareerRaceStart()
    {
    }

    public PacketCSRsCareerRaceStart(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsCareerRaceStart(PacketCSRsCareerRaceStart p_PacketCSRsCareerRaceStart)
    {
        retCode = p_PacketCSRsCareerRaceStart.retCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// The encoded form is the raw Int16 with no type tag or length, so the receiver must already
    /// know which class to decode from the stream.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
    }

    public short retCode;
}

/// <summary>
/// Same fields and 2-byte wire layout as PacketCSRqCareerRaceStart; the bytes alone cannot tell the
/// two apart, so the separate type is what distinguishes them.
/// </summary>
public class PacketCSRqCareerReRaceStart
{
    public PacketCSRqCareerReRaceStart()
    {
    }

    public PacketCSRqCareerReRaceStart(short p_stageNumber)
    {
        stageNumber = p_stageNumber;
    }

    public PacketCSRqCareerReRaceStart(PacketCSRqCareerReRaceStart p_PacketCSRqCareerReRaceStart)
    {
        stageNumber = p_PacketCSRqCareerReRaceStart.stageNumber;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(stageNumber);
    }

    public void StreamDecoding(BinaryReader src)
    {
        stageNumber = src.ReadInt16();
    }

    public short stageNumber;
}

/// <summary>
/// Same shape as the other retCode-only classes: one short, encoded as 2 bytes.
/// </summary>
public class PacketCSRsCareerReRaceStart
{
    public PacketCSRsCareerReRaceStart()
    {
    }

    public PacketCSRsCareerReRaceStart(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsCareerReRaceStart(PacketCSRsCareerReRaceStart p_PacketCSRsCareerReRaceStart)
    {
        retCode = p_PacketCSRsCareerReRaceStart.retCode;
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

    public short retCode;
}

/// <summary>
/// Carries a stage number, a bool array, a byte and an int. For stageNumber 3, Complete
/// {true,false,true}, RaceRanking 1 and RaceTime 95000, the encoding is 2 bytes of short, a 4-byte
/// count of 3, three 1-byte bools, 1 byte of ranking and 4 bytes of time, 14 bytes in all.
/// </summary>
public class PacketCSRqCareerRaceEnd
{
    public PacketCSRqCareerRaceEnd()
    {
    }

    /// <summary>
    /// Makes its own copy of the Complete array, so later changes to the caller's array do not
    /// reach this object; a null p_Complete throws on the Length access.
    /// </summary>
    public PacketCSRqCareerRaceEnd(short p_stageNumber, bool[] p_Complete, byte p_RaceRanking, int p_RaceTime)
    {
        stageNumber = p_stageNumber;
        Complete = new bool[p_Complete.Length];
        for (int i = 0; i < p_Complete.Length; i++)
        {
            Complete[i] = p_Complete[i];
        }
        RaceRanking = p_RaceRanking;
        RaceTime = p_RaceTime;
    }

    /// <summary>
    /// Copies Complete element by element into a new array, unlike Clone, so the copy and the
    /// source can be changed independently.
    /// </summary>
    public PacketCSRqCareerRaceEnd(PacketCSRqCareerRaceEnd p_PacketCSRqCareerRaceEnd)
    {
        stageNumber = p_PacketCSRqCareerRaceEnd.stageNumber;
        Complete = new bool[p_PacketCSRqCareerRaceEnd.Complete.Length];
        for (int i = 0; i < p_PacketCSRqCareerRaceEnd.Complete.Length; i++)
        {
            Complete[i] = p_PacketCSRqCareerRaceEnd.Complete[i];
        }
        RaceRanking = p_PacketCSRqCareerRaceEnd.RaceRanking;
        RaceTime = p_PacketCSRqCareerRaceEnd.RaceTime;
    }

    /// <summary>
    /// The clone shares the same Complete array as the original, so writing Complete[i] through
    /// either one is seen by both; use the copy constructor for an independent array.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// The count goes first as an Int32 so the decoder knows how many bools to read before
    /// RaceRanking; BinaryWriter writes each bool as one byte, 0 or 1. A null Complete throws
    /// before any array bytes are written, but stageNumber has already gone to the stream.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(stageNumber);
        output.Write(Complete.Length);
        for (int i = 0; i < Complete.Length; i++)
        {
            output.Write(Complete[i]);
        }
        output.Write(RaceRanking);
        output.Write(RaceTime);
    }

    /// <summary>
    /// Fields are assigned as they are read, so if an exception occurs part way through,
    /// stageNumber and possibly Complete already hold new values while the later fields keep old
    /// ones.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        stageNumber = src.ReadInt16();
        int count = src.ReadInt32();
        // sizeof(bool) is 1, so on a seekable stream the count may be at most the bytes remaining;
        // with 5 bytes left after the count, 5 passes and 6 throws. A non-seekable stream skips
        // this bound, and running out of data then surfaces from ReadBoolean as
        // EndOfStreamException.
        if (count < 0 || (src.BaseStream.CanSeek && count > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(bool)))
        {
            throw new EndOfStreamException();
        }
        Complete = new bool[count];
        for (int i = 0; i < Complete.Length; i++)
        {
            // ReadBoolean reads one byte and treats any non-zero value as true, so a byte of 2
            // decodes as true and re-encodes as 1.
            Complete[i] = src.ReadBoolean();
        }
        // These two reads must come after the bool array because the encoder writes them after it;
        // reordering either side shifts every later byte.
        RaceRanking = src.ReadByte();
        RaceTime = src.ReadInt32();
    }

    public short stageNumber;
    public bool[] Complete;
    public byte RaceRanking;
    public int RaceTime;
}

/// <summary>
/// Returns a retCode, two int values and two lists of AldaRo records, each list encoded as an Int32
/// count followed by each element's own encoding.
/// </summary>
public class PacketCSRsCareerRaceEnd
{
    public PacketCSRsCareerRaceEnd()
    {
    }

    /// <summary>
    /// Each element is rebuilt through its type's copy constructor, so the packet does not hold the
    /// caller's element objects; a null array throws on Length, and how a null element is handled
    /// depends on that copy constructor.
    /// </summary>
    public PacketCSRsCareerRaceEnd(short p_retCode, int p_RewardGameMoney, int p_Exp, AldaRo.KMPropertyInfo[] p_propertyInfo, AldaRo.KMCareerStageInfo[] p_openStageInfo)
    {
        retCode = p_retCode;
        RewardGameMoney = p_RewardGameMoney;
        Exp = p_Exp;
        propertyInfo = new AldaRo.KMPropertyInfo[p_propertyInfo.Length];
        for (int i = 0; i < p_propertyInfo.Length; i++)
        {
            propertyInfo[i] = new AldaRo.KMPropertyInfo(p_propertyInfo[i]);
        }
        openStageInfo = new AldaRo.KMCareerStageInfo[p_openStageInfo.Length];
        for (int i = 0; i < p_openStageInfo.Length; i++)
        {
            openStageInfo[i] = new AldaRo.KMCareerStageInfo(p_openStageInfo[i]);
        }
    }

    /// <summary>
    /// Performs the same element-wise deep copy from another packet; both arrays must be non-null
    /// in the source.
    /// </summary>
    public PacketCSRsCareerRaceEnd(PacketCSRsCareerRaceEnd p_PacketCSRsCareerRaceEnd)
    {
        retCode = p_PacketCSRsCareerRaceEnd.retCode;
        RewardGameMoney = p_PacketCSRsCareerRaceEnd.RewardGameMoney;
        Exp = p_PacketCSRsCareerRaceEnd.Exp;
        propertyInfo = new AldaRo.KMPropertyInfo[p_PacketCSRsCareerRaceEnd.propertyInfo.Length];
        for (int i = 0; i < p_PacketCSRsCareerRaceEnd.propertyInfo.Length; i++)
        {
            propertyInfo[i] = new AldaRo.KMPropertyInfo(p_PacketCSRsCareerRaceEnd.propertyInfo[i]);
        }
        openStageInfo = new AldaRo.KMCareerStageInfo[p_PacketCSRsCareerRaceEnd.openStageInfo.Length];
        for (int i = 0; i < p_PacketCSRsCareerRaceEnd.openStageInfo.Length; i++)
        {
            openStageInfo[i] = new AldaRo.KMCareerStageInfo(p_PacketCSRsCareerRaceEnd.openStageInfo[i]);
        }
    }

    /// <summary>
    /// Shallow: the clone shares both arrays and every element object with the original, so
    /// changing an element through one is visible through the other.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Order on the wire is retCode, RewardGameMoney, Exp, the propertyInfo count and elements,
    /// then the openStageInfo count and elements; StreamDecoding reads in exactly this sequence.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(RewardGameMoney);
        output.Write(Exp);
        output.Write(propertyInfo.Length);
        for (int i = 0; i < propertyInfo.Length; i++)
        {
            // A null slot is replaced in the packet's own array by a default-constructed element
            // before encoding, so the count written earlier still matches the number of elements
            // that follow. This changes the array as a side effect of encoding.
            if (propertyInfo[i] == null)
            {
                propertyInfo[i] = new AldaRo.KMPropertyInfo();
            }
            propertyInfo[i].StreamEncoding(output);
        }
        output.Write(openStageInfo.Length);
        for (int i = 0; i < openStageInfo.Length; i++)
        {
            if (openStageInfo[i] == null)
            {
                openStageInfo[i] = new AldaRo.KMCareerStageInfo();
            }
            openStageInfo[i].StreamEncoding(output);
        }
    }

    /// <summary>
    /// Each nested element reads its own fields from the same reader, so the reader position after
    /// a list depends on how many bytes each element's StreamDecoding consumes.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        RewardGameMoney = src.ReadInt32();
        Exp = src.ReadInt32();
        int count = src.ReadInt32();
        // Compared with the raw byte count rather than count times an element size, this bound
        // only rejects a count larger than the bytes left; with 40 bytes left, a count of 41
        // throws and 40 is accepted. Elements that take more than one byte can still run past the
        // end, and the nested read then raises the error.
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        propertyInfo = new AldaRo.KMPropertyInfo[count];
        for (int i = 0; i < propertyInfo.Length; i++)
        {
            // A fresh element is created before decoding so each slot is filled by its own object
            // rather than one shared across the array.
            propertyInfo[i] = new AldaRo.KMPropertyInfo();
            propertyInfo[i].StreamDecoding(src);
        }
        // This second count is read only after every propertyInfo element has consumed its bytes,
        // so it lands in the right place only when each nested decoder reads exactly what its
        // encoder wrote.
        count = src.ReadInt32();
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        openStageInfo = new AldaRo.KMCareerStageInfo[count];
        for (int i = 0; i < openStageInfo.Length; i++)
        {
            openStageInfo[i] = new AldaRo.KMCareerStageInfo();
            openStageInfo[i].StreamDecoding(src);
        }
    }

    public short retCode;
    public int RewardGameMoney;
    public int Exp;
    public AldaRo.KMPropertyInfo[] propertyInfo;
    public AldaRo.KMCareerStageInfo[] openStageInfo;
}

/// <summary>
/// Carries one stage number, encoded as a 2-byte short like the other stage-number-only classes.
/// </summary>
public class PacketCSRqCareerForcedOpen
{
    public PacketCSRqCareerForcedOpen()
    {
    }

    public PacketCSRqCareerForcedOpen(short p_stageNumber)
    {
        stageNumber = p_stageNumber;
    }

    public PacketCSRqCareerForcedOpen(PacketCSRqCareerForcedOpen p_PacketCSRqCareerForcedOpen)
    {
        stageNumber = p_PacketCSRqCareerForcedOpen.stageNumber;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(stageNumber);
    }

    public void StreamDecoding(BinaryReader src)
    {
        stageNumber = src.ReadInt16();
    }

    public short stageNumber;
}

/// <summary>
/// retCode-only class; its 2-byte encoding is the same as every other retCode-only class in this
/// file.
/// </summary>
public class PacketCSRsCareerForcedOpen
{
    public PacketCSRsCareerForcedOpen()
    {
    }

    public PacketCSRsCareerForcedOpen(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsCareerForcedOpen(PacketCSRsCareerForcedOpen p_PacketCSRsCareerForcedOpen)
    {
        retCode = p_PacketCSRsCareerForcedOpen.retCode;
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

    public short retCode;
}

/// <summary>
/// Has no fields: encoding writes zero bytes and decoding reads none, so this message carries no
/// payload data of its own.
/// </summary>
public class PacketCSRqLeaveCareerMap
{
    public PacketCSRqLeaveCareerMap()
    {
    }

    public PacketCSRqLeaveCareerMap(PacketCSRqLeaveCareerMap p_PacketCSRqLeaveCareerMap)
    {
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Writes nothing, so any framing or message identification around this object has to come from
    /// the caller.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
    }

    /// <summary>
    /// Reads nothing and leaves the stream position unchanged.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
    }

}

/// <summary>
/// retCode-only class, 2 bytes on the wire.
/// </summary>
public class PacketCSRsLeaveCareerMap
{
    public PacketCSRsLeaveCareerMap()
    {
    }

    public PacketCSRsLeaveCareerMap(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsLeaveCareerMap(PacketCSRsLeaveCareerMap p_PacketCSRsLeaveCareerMap)
    {
        retCode = p_PacketCSRsLeaveCareerMap.retCode;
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

    public short retCode;
}

/// <summary>
/// Field-less like PacketCSRqLeaveCareerMap; encode and decode are both no-ops.
/// </summary>
public class PacketCSRqCareerFriendsStageInfo
{
    public PacketCSRqCareerFriendsStageInfo()
    {
    }

    public PacketCSRqCareerFriendsStageInfo(PacketCSRqCareerFriendsStageInfo p_PacketCSRqCareerFriendsStageInfo)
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
/// Carries a retCode and a list of AldaRo.KMCareerFriendStageInfo, encoded as a short, an Int32
/// count and then each element in turn.
/// </summary>
public class PacketCSRsCareerFriendsStageInfo
{
    public PacketCSRsCareerFriendsStageInfo()
    {
    }

    public PacketCSRsCareerFriendsStageInfo(short p_retCode, AldaRo.KMCareerFriendStageInfo[] p_lFriendsStageInfos)
    {
        retCode = p_retCode;
        lFriendsStageInfos = new AldaRo.KMCareerFriendStageInfo[p_lFriendsStageInfos.Length];
        for (int i = 0; i < p_lFriendsStageInfos.Length; i++)
        {
            lFriendsStageInfos[i] = new AldaRo.KMCareerFriendStageInfo(p_lFriendsStageInfos[i]);
        }
    }

    public PacketCSRsCareerFriendsStageInfo(PacketCSRsCareerFriendsStageInfo p_PacketCSRsCareerFriendsStageInfo)
    {
        retCode = p_PacketCSRsCareerFriendsStageInfo.retCode;
        lFriendsStageInfos = new AldaRo.KMCareerFriendStageInfo[p_PacketCSRsCareerFriendsStageInfo.lFriendsStageInfos.Length];
        for (int i = 0; i < p_PacketCSRsCareerFriendsStageInfo.lFriendsStageInfos.Length; i++)
        {
            lFriendsStageInfos[i] = new AldaRo.KMCareerFriendStageInfo(p_PacketCSRsCareerFriendsStageInfo.lFriendsStageInfos[i]);
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Null elements are swapped for default instances in place before encoding, the same rule as
    /// the other list encoders here.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(lFriendsStageInfos.Length);
        for (int i = 0; i < lFriendsStageInfos.Length; i++)
        {
            if (lFriendsStageInfos[i] == null)
            {
                lFriendsStageInfos[i] = new AldaRo.KMCareerFriendStageInfo();
            }
            lFriendsStageInfos[i].StreamEncoding(output);
        }
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        // The count is bounded by the raw bytes remaining on seekable streams only; a negative
        // count always throws EndOfStreamException before any array is allocated.
        int count = src.ReadInt32();
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        lFriendsStageInfos = new AldaRo.KMCareerFriendStageInfo[count];
        for (int i = 0; i < lFriendsStageInfos.Length; i++)
        {
            lFriendsStageInfos[i] = new AldaRo.KMCareerFriendStageInfo();
            lFriendsStageInfos[i].StreamDecoding(src);
        }
    }

    public short retCode;
    public AldaRo.KMCareerFriendStageInfo[] lFriendsStageInfos;
}

/// <summary>
/// Carries a list of friend ids as longs; for two ids the encoding is a 4-byte count of 2 followed
/// by 16 bytes of ids, 20 in all.
/// </summary>
public class PacketCSRqCareerFriendsProfileInfo
{
    public PacketCSRqCareerFriendsProfileInfo()
    {
    }

    public PacketCSRqCareerFriendsProfileInfo(long[] p_lFriendUIDs)
    {
        lFriendUIDs = new long[p_lFriendUIDs.Length];
        for (int i = 0; i < p_lFriendUIDs.Length; i++)
        {
            lFriendUIDs[i] = p_lFriendUIDs[i];
        }
    }

    public PacketCSRqCareerFriendsProfileInfo(PacketCSRqCareerFriendsProfileInfo p_PacketCSRqCareerFriendsProfileInfo)
    {
        lFriendUIDs = new long[p_PacketCSRqCareerFriendsProfileInfo.lFriendUIDs.Length];
        for (int i = 0; i < p_PacketCSRqCareerFriendsProfileInfo.lFriendUIDs.Length; i++)
        {
            lFriendUIDs[i] = p_PacketCSRqCareerFriendsProfileInfo.lFriendUIDs[i];
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// A null lFriendUIDs throws on Length before anything is written, so callers should assign an
    /// array, even an empty one, before encoding.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(lFriendUIDs.Length);
        for (int i = 0; i < lFriendUIDs.Length; i++)
        {
            output.Write(lFriendUIDs[i]);
        }
    }

    public void StreamDecoding(BinaryReader src)
    {
        int count = src.ReadInt32();
        // Each long takes 8 bytes, so the bytes remaining are divided by sizeof(long); with 20
        // bytes left, 20 / 8 is 2, so a count of 2 passes and 3 throws.
        if (count < 0 || (src.BaseStream.CanSeek && count > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(long)))
        {
            throw new EndOfStreamException();
        }
        lFriendUIDs = new long[count];
        for (int i = 0; i < lFriendUIDs.Length; i++)
        {
            // ReadInt64 reads 8 bytes little-endian per id, matching BinaryWriter.Write(long) in
            // StreamEncoding.
            lFriendUIDs[i] = src.ReadInt64();
        }
    }

    public long[] lFriendUIDs;
}

/// <summary>
/// Carries a retCode and a list of AldaRo.KMCareerFriendProfileInfo, using the same
/// count-then-elements layout and null-slot replacement as the other record lists.
/// </summary>
public class PacketCSRsCareerFriendsProfileInfo
{
    public PacketCSRsCareerFriendsProfileInfo()
    {
    }

    public PacketCSRsCareerFriendsProfileInfo(short p_retCode, AldaRo.KMCareerFriendProfileInfo[] p_lFriendProfileInfos)
    {
        retCode = p_retCode;
        lFriendProfileInfos = new AldaRo.KMCareerFriendProfileInfo[p_lFriendProfileInfos.Length];
        for (int i = 0; i < p_lFriendProfileInfos.Length; i++)
        {
            lFriendProfileInfos[i] = new AldaRo.KMCareerFriendProfileInfo(p_lFriendProfileInfos[i]);
        }
    }

    public PacketCSRsCareerFriendsProfileInfo(PacketCSRsCareerFriendsProfileInfo p_PacketCSRsCareerFriendsProfileInfo)
    {
        retCode = p_PacketCSRsCareerFriendsProfileInfo.retCode;
        lFriendProfileInfos = new AldaRo.KMCareerFriendProfileInfo[p_PacketCSRsCareerFriendsProfileInfo.lFriendProfileInfos.Length];
        for (int i = 0; i < p_PacketCSRsCareerFriendsProfileInfo.lFriendProfileInfos.Length; i++)
        {
            lFriendProfileInfos[i] = new AldaRo.KMCareerFriendProfileInfo(p_PacketCSRsCareerFriendsProfileInfo.lFriendProfileInfos[i]);
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(lFriendProfileInfos.Length);
        for (int i = 0; i < lFriendProfileInfos.Length; i++)
        {
            if (lFriendProfileInfos[i] == null)
            {
                lFriendProfileInfos[i] = new AldaRo.KMCareerFriendProfileInfo();
            }
            lFriendProfileInfos[i].StreamEncoding(output);
        }
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        int count = src.ReadInt32();
        // Counts are checked against bytes left, not against any element size; an empty list,
        // count 0, passes and yields a zero-length array rather than null.
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        lFriendProfileInfos = new AldaRo.KMCareerFriendProfileInfo[count];
        for (int i = 0; i < lFriendProfileInfos.Length; i++)
        {
            lFriendProfileInfos[i] = new AldaRo.KMCareerFriendProfileInfo();
            lFriendProfileInfos[i].StreamDecoding(src);
        }
    }

    public short retCode;
    public AldaRo.KMCareerFriendProfileInfo[] lFriendProfileInfos;
}

/// <summary>
/// Field for field and byte for byte the same layout as PacketCSRqCareerRaceEnd, so the two share
/// the 14-byte example there; the class name alone separates them.
/// </summary>
public class PacketCSRqUpdateCareerResult
{
    public PacketCSRqUpdateCareerResult()
    {
    }

    public PacketCSRqUpdateCareerResult(short p_stageNumber, bool[] p_Complete, byte p_RaceRanking, int p_RaceTime)
    {
        stageNumber = p_stageNumber;
        Complete = new bool[p_Complete.Length];
        for (int i = 0; i < p_Complete.Length; i++)
        {
            Complete[i] = p_Complete[i];
        }
        RaceRanking = p_RaceRanking;
        RaceTime = p_RaceTime;
    }

    public PacketCSRqUpdateCareerResult(PacketCSRqUpdateCareerResult p_PacketCSRqUpdateCareerResult)
    {
        stageNumber = p_PacketCSRqUpdateCareerResult.stageNumber;
        Complete = new bool[p_PacketCSRqUpdateCareerResult.Complete.Length];
        for (int i = 0; i < p_PacketCSRqUpdateCareerResult.Complete.Length; i++)
        {
            Complete[i] = p_PacketCSRqUpdateCareerResult.Complete[i];
        }
        RaceRanking = p_PacketCSRqUpdateCareerResult.RaceRanking;
        RaceTime = p_PacketCSRqUpdateCareerResult.RaceTime;
    }

    /// <summary>
    /// Shares the Complete array with the original, as in PacketCSRqCareerRaceEnd.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(stageNumber);
        output.Write(Complete.Length);
        for (int i = 0; i < Complete.Length; i++)
        {
            output.Write(Complete[i]);
        }
        output.Write(RaceRanking);
        output.Write(RaceTime);
    }

    public void StreamDecoding(BinaryReader src)
    {
        stageNumber = src.ReadInt16();
        int count = src.ReadInt32();
        // The division by sizeof(bool) leaves the remaining byte count unchanged, since a bool is
        // one byte on the wire.
        if (count < 0 || (src.BaseStream.CanSeek && count > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(bool)))
        {
            throw new EndOfStreamException();
        }
        Complete = new bool[count];
        for (int i = 0; i < Complete.Length; i++)
        {
            Complete[i] = src.ReadBoolean();
        }
        RaceRanking = src.ReadByte();
        RaceTime = src.ReadInt32();
    }

    public short stageNumber;
    public bool[] Complete;
    public byte RaceRanking;
    public int RaceTime;
}

/// <summary>
/// Carries a retCode and a list of AldaRo.KMCareerStageInfo, the same element type used for
/// openStageInfo in PacketCSRsCareerRaceEnd.
/// </summary>
public class PacketCSRsUpdateCareerResult
{
    public PacketCSRsUpdateCareerResult()
    {
    }

    public PacketCSRsUpdateCareerResult(short p_retCode, AldaRo.KMCareerStageInfo[] p_stageInfo)
    {
        retCode = p_retCode;
        stageInfo = new AldaRo.KMCareerStageInfo[p_stageInfo.Length];
        for (int i = 0; i < p_stageInfo.Length; i++)
        {
            stageInfo[i] = new AldaRo.KMCareerStageInfo(p_stageInfo[i]);
        }
    }

    public PacketCSRsUpdateCareerResult(PacketCSRsUpdateCareerResult p_PacketCSRsUpdateCareerResult)
    {
        retCode = p_PacketCSRsUpdateCareerResult.retCode;
        stageInfo = new AldaRo.KMCareerStageInfo[p_PacketCSRsUpdateCareerResult.stageInfo.Length];
        for (int i = 0; i < p_PacketCSRsUpdateCareerResult.stageInfo.Length; i++)
        {
            stageInfo[i] = new AldaRo.KMCareerStageInfo(p_PacketCSRsUpdateCareerResult.stageInfo[i]);
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Encoding fails on a null stageInfo array but tolerates null elements, replacing them with
    /// default instances before writing.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(stageInfo.Length);
        for (int i = 0; i < stageInfo.Length; i++)
        {
            if (stageInfo[i] == null)
            {
                stageInfo[i] = new AldaRo.KMCareerStageInfo();
            }
            stageInfo[i].StreamEncoding(output);
        }
    }

    /// <summary>
    /// After an exception thrown mid-list, retCode has already been updated and stageInfo may point
    /// to a partly filled new array.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        int count = src.ReadInt32();
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        stageInfo = new AldaRo.KMCareerStageInfo[count];
        for (int i = 0; i < stageInfo.Length; i++)
        {
            stageInfo[i] = new AldaRo.KMCareerStageInfo();
            stageInfo[i].StreamDecoding(src);
        }
    }

    public short retCode;
    public AldaRo.KMCareerStageInfo[] stageInfo;
}

/// <summary>
/// Sends an array of longs as a count plus 8 bytes per value; an empty array encodes to just the
/// 4-byte count 0.
/// </summary>
public class PacketCSRqCareerAskFavor
{
    public PacketCSRqCareerAskFavor()
    {
    }

    public PacketCSRqCareerAskFavor(long[] p_FriendUIDArray)
    {
        FriendUIDArray = new long[p_FriendUIDArray.Length];
        for (int i = 0; i < p_FriendUIDArray.Length; i++)
        {
            FriendUIDArray[i] = p_FriendUIDArray[i];
        }
    }

    /// <summary>
    /// Builds a new array for the copy, so the copy and source can be edited independently; Clone
    /// would share the array instead.
    /// </summary>
    public PacketCSRqCareerAskFavor(PacketCSRqCareerAskFavor p_PacketCSRqCareerAskFavor)
    {
        FriendUIDArray = new long[p_PacketCSRqCareerAskFavor.FriendUIDArray.Length];
        for (int i = 0; i < p_PacketCSRqCareerAskFavor.FriendUIDArray.Length; i++)
        {
            FriendUIDArray[i] = p_PacketCSRqCareerAskFavor.FriendUIDArray[i];
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(FriendUIDArray.Length);
        for (int i = 0; i < FriendUIDArray.Length; i++)
        {
            output.Write(FriendUIDArray[i]);
        }
    }

    public void StreamDecoding(BinaryReader src)
    {
        int count = src.ReadInt32();
        // Rejects, on seekable streams, any count whose 8-byte values would not fit in the
        // remaining bytes, before the long array is allocated.
        if (count < 0 || (src.BaseStream.CanSeek && count > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(long)))
        {
            throw new EndOfStreamException();
        }
        FriendUIDArray = new long[count];
        for (int i = 0; i < FriendUIDArray.Length; i++)
        {
            FriendUIDArray[i] = src.ReadInt64();
        }
    }

    public long[] FriendUIDArray;
}

/// <summary>
/// retCode-only class, encoded as 2 bytes.
/// </summary>
public class PacketCSRsCareerAskFavor
{
    public PacketCSRsCareerAskFavor()
    {
    }

    public PacketCSRsCareerAskFavor(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsCareerAskFavor(PacketCSRsCareerAskFavor p_PacketCSRsCareerAskFavor)
    {
        retCode = p_PacketCSRsCareerAskFavor.retCode;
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

    public short retCode;
}

/// <summary>
/// Same layout as PacketCSRqCareerAskFavor: an Int32 count then 8 bytes per long.
/// </summary>
public class PacketCSRqCareerAcceptFavor
{
    public PacketCSRqCareerAcceptFavor()
    {
    }

    public PacketCSRqCareerAcceptFavor(long[] p_FriendUIDArray)
    {
        FriendUIDArray = new long[p_FriendUIDArray.Length];
        for (int i = 0; i < p_FriendUIDArray.Length; i++)
        {
            FriendUIDArray[i] = p_FriendUIDArray[i];
        }
    }

    public PacketCSRqCareerAcceptFavor(PacketCSRqCareerAcceptFavor p_PacketCSRqCareerAcceptFavor)
    {
        FriendUIDArray = new long[p_PacketCSRqCareerAcceptFavor.FriendUIDArray.Length];
        for (int i = 0; i < p_PacketCSRqCareerAcceptFavor.FriendUIDArray.Length; i++)
        {
            FriendUIDArray[i] = p_PacketCSRqCareerAcceptFavor.FriendUIDArray[i];
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(FriendUIDArray.Length);
        for (int i = 0; i < FriendUIDArray.Length; i++)
        {
            output.Write(FriendUIDArray[i]);
        }
    }

    public void StreamDecoding(BinaryReader src)
    {
        int count = src.ReadInt32();
        // Same 8-bytes-per-element bound as the other long-array decoders; with 15 bytes left only
        // a count of 0 or 1 is accepted.
        if (count < 0 || (src.BaseStream.CanSeek && count > (src.BaseStream.Length - src.BaseStream.Position) / sizeof(long)))
        {
            throw new EndOfStreamException();
        }
        FriendUIDArray = new long[count];
        for (int i = 0; i < FriendUIDArray.Length; i++)
        {
            FriendUIDArray[i] = src.ReadInt64();
        }
    }

    public long[] FriendUIDArray;
}

/// <summary>
/// retCode-only class, encoded as 2 bytes.
/// </summary>
public class PacketCSRsCareerAcceptFavor
{
    public PacketCSRsCareerAcceptFavor()
    {
    }

    public PacketCSRsCareerAcceptFavor(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsCareerAcceptFavor(PacketCSRsCareerAcceptFavor p_PacketCSRsCareerAcceptFavor)
    {
        retCode = p_PacketCSRsCareerAcceptFavor.retCode;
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

    public short retCode;
}

/// <summary>
/// Field-less: both stream methods are no-ops and the copy constructor copies nothing.
/// </summary>
public class PacketCSRqCareerFavorAskList
{
    public PacketCSRqCareerFavorAskList()
    {
    }

    public PacketCSRqCareerFavorAskList(PacketCSRqCareerFavorAskList p_PacketCSRqCareerFavorAskList)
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
/// Carries a retCode and a list of AldaRo.KMCareerFriendProfileInfo, with the same layout as
/// PacketCSRsCareerFriendsProfileInfo, so the bytes of the two cannot be told apart.
/// </summary>
public class PacketCSRsCareerFavorAskList
{
    public PacketCSRsCareerFavorAskList()
    {
    }

    public PacketCSRsCareerFavorAskList(short p_retCode, AldaRo.KMCareerFriendProfileInfo[] p_FriendsProfileArray)
    {
        retCode = p_retCode;
        FriendsProfileArray = new AldaRo.KMCareerFriendProfileInfo[p_FriendsProfileArray.Length];
        for (int i = 0; i < p_FriendsProfileArray.Length; i++)
        {
            FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo(p_FriendsProfileArray[i]);
        }
    }

    public PacketCSRsCareerFavorAskList(PacketCSRsCareerFavorAskList p_PacketCSRsCareerFavorAskList)
    {
        retCode = p_PacketCSRsCareerFavorAskList.retCode;
        FriendsProfileArray = new AldaRo.KMCareerFriendProfileInfo[p_PacketCSRsCareerFavorAskList.FriendsProfileArray.Length];
        for (int i = 0; i < p_PacketCSRsCareerFavorAskList.FriendsProfileArray.Length; i++)
        {
            FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo(p_PacketCSRsCareerFavorAskList.FriendsProfileArray[i]);
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Writes retCode first, then the count, then each element; a null slot is filled with a
    /// default instance in the packet's own array before it is written.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(FriendsProfileArray.Length);
        for (int i = 0; i < FriendsProfileArray.Length; i++)
        {
            if (FriendsProfileArray[i] == null)
            {
                FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo();
            }
            FriendsProfileArray[i].StreamEncoding(output);
        }
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        int count = src.ReadInt32();
        // A negative count, or one above the bytes left on a seekable stream, throws
        // EndOfStreamException before FriendsProfileArray is replaced, so on that failure the old
        // array stays in place.
        if (count < 0 || (src.BaseStream.CanSeek && count > src.BaseStream.Length - src.BaseStream.Position))
        {
            throw new EndOfStreamException();
        }
        FriendsProfileArray = new AldaRo.KMCareerFriendProfileInfo[count];
        for (int i = 0; i < FriendsProfileArray.Length; i++)
        {
            FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo();
            FriendsProfileArray[i].StreamDecoding(src);
        }
    }

    public short retCode;
    public AldaRo.KMCareerFriendProfileInfo[] FriendsProfileArray;
}

/// <summary>
/// Field-less like the other empty classes here: it encodes to zero bytes and its decode reads
/// nothing.
/// </summary>
public class PacketCSRqCareerFavorAcceptList
{
    public PacketCSRqCareerFavorAcceptList()
    {
    }

    public PacketCSRqCareerFavorAcceptList(PacketCSRqCareerFavorAcceptList p_PacketCSRqCareerFavorAcceptList)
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
