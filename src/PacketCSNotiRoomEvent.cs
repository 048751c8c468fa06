/*
 * Holds a room event notice: a game mode, a track ID, three byte fields (goldMP, pointMP, expMP)
 * and an end time in ticks, all copied to and from a binary stream. The body has no tags or
 * lengths, so StreamEncoding and StreamDecoding must keep the same field order.
 */
using UnityEngine;
using System.IO;

public class PacketCSNotiRoomEvent
{
    public byte gameMode;
    public int trackID;
    public byte goldMP;
    public byte pointMP;
    public byte expMP;
    public long endDateTicks;

    public PacketCSNotiRoomEvent() { }
    public PacketCSNotiRoomEvent(byte p_gameMode, int p_trackID, byte p_goldMP, byte p_pointMP, byte p_expMP, long p_endDateTicks)
    {
        this.gameMode = p_gameMode;
        this.trackID = p_trackID;
        this.goldMP = p_goldMP;
        this.pointMP = p_pointMP;
        this.expMP = p_expMP;
        this.endDateTicks = p_endDateTicks;
    }
    public PacketCSNotiRoomEvent(PacketCSNotiRoomEvent p_PacketCSNotiRoomEvent)
    {
        this.gameMode = p_PacketCSNotiRoomEvent.gameMode;
        this.trackID = p_PacketCSNotiRoomEvent.trackID;
        this.goldMP = p_PacketCSNotiRoomEvent.goldMP;
        this.pointMP = p_PacketCSNotiRoomEvent.pointMP;
        this.expMP = p_PacketCSNotiRoomEvent.expMP;
        this.endDateTicks = p_PacketCSNotiRoomEvent.endDateTicks;
    }

    /// <summary>
    /// MemberwiseClone is enough here because every field is a value type, so the copy is
    /// independent of the original.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// Writes 1+4+1+1+1+8 = 16 bytes, with integers little-endian as BinaryWriter writes them.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.gameMode);
        output.Write(this.trackID);
        output.Write(this.goldMP);
        output.Write(this.pointMP);
        output.Write(this.expMP);
        output.Write(this.endDateTicks);
    }
    /// <summary>
    /// Reads the fields back in the order StreamEncoding wrote them; a stream with fewer than 16
    /// bytes left makes the reader throw EndOfStreamException.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        gameMode = src.ReadByte();
        trackID = src.ReadInt32();
        goldMP = src.ReadByte();
        pointMP = src.ReadByte();
        expMP = src.ReadByte();
        endDateTicks = src.ReadInt64();
    }
}
