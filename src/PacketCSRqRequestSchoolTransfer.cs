/*
 * A message with no data: StreamEncoding writes zero bytes and StreamDecoding reads zero bytes, so
 * the stream position is unchanged by either call.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqRequestSchoolTransfer
{
    public PacketCSRqRequestSchoolTransfer() {}
    public PacketCSRqRequestSchoolTransfer(PacketCSRqRequestSchoolTransfer p_PacketCSRqRequestSchoolTransfer)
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
