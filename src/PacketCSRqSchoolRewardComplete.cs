/*
 * Field-less message: both stream methods are no-ops, giving a zero-byte body, and the copy
 * constructor and Clone have nothing to copy.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqSchoolRewardComplete
{
    public PacketCSRqSchoolRewardComplete() { }
    public PacketCSRqSchoolRewardComplete(PacketCSRqSchoolRewardComplete p_PacketCSRqSchoolRewardComplete)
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
