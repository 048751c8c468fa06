/*
 * Carries one flag, isFirstBuy, encoded as the single byte BinaryWriter uses for a bool; on
 * decoding, ReadBoolean treats any nonzero byte as true.
 */
using UnityEngine;
using System.IO;

public class PacketCSNtFirstBuyCheckForAndroid
{
    public bool isFirstBuy;

    public PacketCSNtFirstBuyCheckForAndroid() { }
    public PacketCSNtFirstBuyCheckForAndroid(bool p_isFirstBuy)
    {
        this.isFirstBuy = p_isFirstBuy;
    }
    public PacketCSNtFirstBuyCheckForAndroid(PacketCSNtFirstBuyCheckForAndroid p_PacketCSNtFirstBuyCheckForAndroid)
    {
        this.isFirstBuy = p_PacketCSNtFirstBuyCheckForAndroid.isFirstBuy;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.isFirstBuy);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.isFirstBuy = src.ReadBoolean();
    }
}
