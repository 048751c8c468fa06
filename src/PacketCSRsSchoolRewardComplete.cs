/*
 * A reply holding an Int16 return code and an Int64 nextUpdateTime, encoded as a fixed 10-byte
 * body (2 + 8). Both stream methods use that same order, and the copy constructor and Clone copy
 * both values.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsSchoolRewardComplete
{
    public short retCode;
    public long nextUpdateTime;

    public PacketCSRsSchoolRewardComplete() { }
    public PacketCSRsSchoolRewardComplete(short p_retCode, long p_nextUpdateTime)
    {
        this.retCode = p_retCode;
        this.nextUpdateTime = p_nextUpdateTime;
    }
    public PacketCSRsSchoolRewardComplete(PacketCSRsSchoolRewardComplete p_PacketCSRsSchoolRewardComplete)
    {
        this.retCode = p_PacketCSRsSchoolRewardComplete.retCode;
        this.nextUpdateTime = p_PacketCSRsSchoolRewardComplete.nextUpdateTime;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);
        output.Write(this.nextUpdateTime);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.retCode = src.ReadInt16();
        this.nextUpdateTime = src.ReadInt64();
    }
}
