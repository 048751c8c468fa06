/*
 * Carries a single Int32, sleepDay, written and read as four little-endian bytes; the copy
 * constructor and Clone both copy just that value.
 */
using UnityEngine;
using System.IO;

public class PacketCSNtReturnUserReward
{
    public int sleepDay;

    public PacketCSNtReturnUserReward() { }
    public PacketCSNtReturnUserReward(int p_sleepDay)
    {
        this.sleepDay = p_sleepDay;
    }
    public PacketCSNtReturnUserReward(PacketCSNtReturnUserReward p_PacketCSNtReturnUserReward)
    {
        this.sleepDay = p_PacketCSNtReturnUserReward.sleepDay;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.sleepDay);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.sleepDay = src.ReadInt32();
    }
}
