/*
 * A reply of two Int16 fields, retCode then clanCode, forming a fixed 4-byte body. Decoding reads
 * them in the same order, so changing the order in only one method would swap the two values.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsRequestSchoolTransfer
{
    public short retCode;
    public short clanCode;

    public PacketCSRsRequestSchoolTransfer() {}
    public PacketCSRsRequestSchoolTransfer(short p_retCode, short p_clanCode)
    {
        this.retCode = p_retCode;
        this.clanCode = p_clanCode;
    }
    public PacketCSRsRequestSchoolTransfer(PacketCSRsRequestSchoolTransfer p_PacketCSRsRequestSchoolTransfer)
    {
        this.retCode = p_PacketCSRsRequestSchoolTransfer.retCode;
        this.clanCode = p_PacketCSRsRequestSchoolTransfer.clanCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);
        output.Write(this.clanCode);
    }
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        clanCode = src.ReadInt16();
    }
}
