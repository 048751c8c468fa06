/*
 * Carries one Int64, nID, as an 8-byte little-endian body; ReadInt64 restores it exactly, and the
 * copy constructor and Clone copy the value.
 */
using UnityEngine;
using System.IO;

public class PacketSCNtEventGameRewardPolicyEnd
{
    public long nID;

    public PacketSCNtEventGameRewardPolicyEnd() { }
    public PacketSCNtEventGameRewardPolicyEnd(long p_nID)
    {
        this.nID = p_nID;
    }
    public PacketSCNtEventGameRewardPolicyEnd(PacketSCNtEventGameRewardPolicyEnd p_PacketSCNtEventGameRewardPolicyEnd)
    {
        this.nID = p_PacketSCNtEventGameRewardPolicyEnd.nID;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.nID);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.nID = src.ReadInt64();
    }
}
