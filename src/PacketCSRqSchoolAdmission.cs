/*
 * Carries one Int16, clanCode, written and read as two little-endian bytes, so the body is fixed
 * at 2 bytes; the copy constructor and Clone copy the value.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqSchoolAdmission
{
    public short clanCode;

    public PacketCSRqSchoolAdmission() { }
    public PacketCSRqSchoolAdmission(short p_clanCode)
    {
        this.clanCode = p_clanCode;
    }
    public PacketCSRqSchoolAdmission(PacketCSRqSchoolAdmission p_PacketCSRqSchoolAdmission)
    {
        this.clanCode = p_PacketCSRqSchoolAdmission.clanCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.clanCode);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.clanCode = src.ReadInt16();
    }
}
