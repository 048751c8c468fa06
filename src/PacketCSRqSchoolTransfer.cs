/*
 * Carries one Int16, transferClanCode, as a fixed two-byte little-endian body; decoding with
 * ReadInt16 restores it exactly, and the copy constructor and Clone copy the value.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqSchoolTransfer
{
    public short transferClanCode;

    public PacketCSRqSchoolTransfer() { }
    public PacketCSRqSchoolTransfer(short p_transferClanCode)
    {
        this.transferClanCode = p_transferClanCode;
    }
    public PacketCSRqSchoolTransfer(PacketCSRqSchoolTransfer p_PacketCSRqSchoolTransfer)
    {
        this.transferClanCode = p_PacketCSRqSchoolTransfer.transferClanCode;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.transferClanCode);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.transferClanCode = src.ReadInt16();
    }
}
