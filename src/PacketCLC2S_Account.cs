/*
 * Serializes fixed-layout request and response messages for logging in, logging in again, moving
 * into a game server and moving out of one. Each message is a plain class with public fields. Each
 * class has a parameterless constructor for decoding, a field-wise constructor, a copy
 * constructor, a shallow Clone, and a matched StreamEncoding/StreamDecoding pair over BinaryWriter
 * and BinaryReader. The bytes are only the fields in little-endian order, with no tag, type code
 * or length header. The receiver must therefore decode with the same class the sender encoded
 * with, reading fields in exactly the write order.
 */
using System.IO;

/// <summary>
/// Request carrying a 64-bit ticket and a 32-bit channel id; StreamEncoding emits exactly 12 bytes,
/// 8 for authTicket then 4 for uidChannel.
/// </summary>
public class PacketCSRqLoginGameServer
{
    public long authTicket;
    public uint uidChannel;

    public PacketCSRqLoginGameServer()
    {
    }

    public PacketCSRqLoginGameServer(long p_authTicket, uint p_uidChannel)
    {
        authTicket = p_authTicket;
        uidChannel = p_uidChannel;
    }

    public PacketCSRqLoginGameServer(PacketCSRqLoginGameServer p_PacketCSRqLoginGameServer)
    {
        authTicket = p_PacketCSRqLoginGameServer.authTicket;
        uidChannel = p_PacketCSRqLoginGameServer.uidChannel;
    }

    /// <summary>
    /// MemberwiseClone returns a shallow copy typed as object, so callers must cast it; value
    /// fields are copied, but a reference field would still point at the original's object.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(authTicket);
        output.Write(uidChannel);
    }

    /// <summary>
    /// Reads the same widths in the same order StreamEncoding wrote them; if the stream ends early,
    /// BinaryReader throws EndOfStreamException, and fields already read keep their new values.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        authTicket = src.ReadInt64();
        uidChannel = src.ReadUInt32();
    }
}

/// <summary>
/// Layout is retCode (2 bytes), userUid (8), then giftFlag as one byte, 11 bytes in all; reading
/// retCode as a 4-byte int would shift every following field.
/// </summary>
public class PacketCSRsLoginGameServer
{
    public short retCode;
    public long userUid;
    public bool giftFlag;

    public PacketCSRsLoginGameServer()
    {
    }

    public PacketCSRsLoginGameServer(short p_retCode, long p_userUid, bool p_giftFlag)
    {
        retCode = p_retCode;
        userUid = p_userUid;
        giftFlag = p_giftFlag;
    }

    public PacketCSRsLoginGameServer(PacketCSRsLoginGameServer p_PacketCSRsLoginGameServer)
    {
        retCode = p_PacketCSRsLoginGameServer.retCode;
        userUid = p_PacketCSRsLoginGameServer.userUid;
        giftFlag = p_PacketCSRsLoginGameServer.giftFlag;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(userUid);
        output.Write(giftFlag);
    }

    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        userUid = src.ReadInt64();
        giftFlag = src.ReadBoolean();
    }
}

/// <summary>
/// Same 12-byte layout as the login request, but the first 8 bytes hold a user uid instead of a
/// ticket, so nothing in the bytes tells the two requests apart.
/// </summary>
public class PacketCSRqReLoginGameServer
{
    public long userUid;
    public uint uidChannel;

    public PacketCSRqReLoginGameServer()
    {
    }

    public PacketCSRqReLoginGameServer(long p_userUid, uint p_uidChannel)
    {
        userUid = p_userUid;
        uidChannel = p_uidChannel;
    }

    public PacketCSRqReLoginGameServer(PacketCSRqReLoginGameServer p_PacketCSRqReLoginGameServer)
    {
        userUid = p_PacketCSRqReLoginGameServer.userUid;
        uidChannel = p_PacketCSRqReLoginGameServer.uidChannel;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(userUid);
        output.Write(uidChannel);
    }

    public void StreamDecoding(BinaryReader src)
    {
        userUid = src.ReadInt64();
        uidChannel = src.ReadUInt32();
    }
}

public class PacketCSRsReLoginGameServer
{
    public short retCode;

    public PacketCSRsReLoginGameServer()
    {
    }

    public PacketCSRsReLoginGameServer(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsReLoginGameServer(PacketCSRsReLoginGameServer p_PacketCSRsReLoginGameServer)
    {
        retCode = p_PacketCSRsReLoginGameServer.retCode;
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
/// Unlike the login requests, uidChannel here is a ulong and takes 8 bytes, so the fixed prefix is
/// 16 bytes before the nested device info starts.
/// </summary>
public class PacketCSRqMoveInGameServer
{
    public long movingTicket;
    public ulong uidChannel;
    public AldaRo.KMDeviceInfo UserDeviceInfo;

    public PacketCSRqMoveInGameServer()
    {
    }

    public PacketCSRqMoveInGameServer(long p_movingTicket, ulong p_uidChannel, AldaRo.KMDeviceInfo p_UserDeviceInfo)
    {
        movingTicket = p_movingTicket;
        uidChannel = p_uidChannel;
        // The constructors build a new device info object from the one given instead of keeping
        // the caller's reference, whereas Clone keeps sharing the same instance.
        UserDeviceInfo = new AldaRo.KMDeviceInfo(p_UserDeviceInfo);
    }

    public PacketCSRqMoveInGameServer(PacketCSRqMoveInGameServer p_PacketCSRqMoveInGameServer)
    {
        movingTicket = p_PacketCSRqMoveInGameServer.movingTicket;
        uidChannel = p_PacketCSRqMoveInGameServer.uidChannel;
        UserDeviceInfo = new AldaRo.KMDeviceInfo(p_PacketCSRqMoveInGameServer.UserDeviceInfo);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(movingTicket);
        output.Write(uidChannel);
        // A null device info is replaced by a default one that stays stored in the field, so
        // encoding changes the packet; the decoder always expects a device info block after
        // uidChannel.
        if (UserDeviceInfo == null)
        {
            UserDeviceInfo = new AldaRo.KMDeviceInfo();
        }
        UserDeviceInfo.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
        movingTicket = src.ReadInt64();
        uidChannel = src.ReadUInt64();
        // A fresh device info is allocated on every decode, replacing any instance the packet held
        // before.
        UserDeviceInfo = new AldaRo.KMDeviceInfo();
        UserDeviceInfo.StreamDecoding(src);
    }
}

public class PacketCSRsMoveInGameserver
{
    public short retCode;

    public PacketCSRsMoveInGameserver()
    {
    }

    public PacketCSRsMoveInGameserver(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsMoveInGameserver(PacketCSRsMoveInGameserver p_PacketCSRsMoveInGameserver)
    {
        retCode = p_PacketCSRsMoveInGameserver.retCode;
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
/// Has no fields: both stream methods do nothing, so the encoded payload is empty.
/// </summary>
public class PacketCSRqMoveOutBeforeGameServer
{
    public PacketCSRqMoveOutBeforeGameServer()
    {
    }

    public PacketCSRqMoveOutBeforeGameServer(PacketCSRqMoveOutBeforeGameServer p_PacketCSRqMoveOutBeforeGameServer)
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

public class PacketCSRsMoveOutBeforeGameServer
{
    public short retCode;

    public PacketCSRsMoveOutBeforeGameServer()
    {
    }

    public PacketCSRsMoveOutBeforeGameServer(short p_retCode)
    {
        retCode = p_retCode;
    }

    public PacketCSRsMoveOutBeforeGameServer(PacketCSRsMoveOutBeforeGameServer p_PacketCSRsMoveOutBeforeGameServer)
    {
        retCode = p_PacketCSRsMoveOutBeforeGameServer.retCode;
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
