/*
 * Empty message body: neither StreamEncoding nor StreamDecoding touches the stream, and both copy
 * paths produce a fieldless instance.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqRequestInfo
{
    public PacketCSRqRequestInfo() {}
    public PacketCSRqRequestInfo(PacketCSRqRequestInfo p_PacketCSRqRequestInfo)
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
