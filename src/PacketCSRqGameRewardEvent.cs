/*
 * Has no fields, so both stream methods leave the stream untouched and the message body is empty;
 * the copy constructor and Clone copy nothing.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqGameRewardEvent
{
    public PacketCSRqGameRewardEvent() { }
    public PacketCSRqGameRewardEvent(PacketCSRqGameRewardEvent p_PacketCSRqGameRewardEvent)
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
