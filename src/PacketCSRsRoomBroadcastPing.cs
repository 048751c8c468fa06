/*
 * Holds two bytes, slotId and status, written and read in that order as a 2-byte body. Clone and
 * the copy constructor give independent copies, since both fields are values.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsRoomBroadcastPing
{
    public byte slotId;
    public byte status;

    public PacketCSRsRoomBroadcastPing() { }
    public PacketCSRsRoomBroadcastPing(byte p_slotId, byte p_status)
    {
        this.slotId = p_slotId;
        this.status = p_status;
    }
    public PacketCSRsRoomBroadcastPing(PacketCSRsRoomBroadcastPing p_PacketCSRsRoomBroadcastPing)
    {
        this.slotId = p_PacketCSRsRoomBroadcastPing.slotId;
        this.status = p_PacketCSRsRoomBroadcastPing.status;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.slotId);
        output.Write(this.status);
    }
    public void StreamDecoding(BinaryReader src)
    {
        slotId = src.ReadByte();
        status = src.ReadByte();
    }
}
