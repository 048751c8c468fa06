/*
 * No fields are defined, so the encoded body is zero bytes, and decoding reads nothing and leaves
 * the stream position where it was.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqSchoolCompetitionInfo
{
    public PacketCSRqSchoolCompetitionInfo() { }
    public PacketCSRqSchoolCompetitionInfo(PacketCSRqSchoolCompetitionInfo p_PacketCSRqSchoolCompetitionInfo)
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
