/*
 * Carries one Int32, productID, as a four-byte little-endian body; the copy constructor and Clone
 * both give independent copies because the field is a value.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqBuyRecommandItem
{
    public int productID;

    public PacketCSRqBuyRecommandItem() { }
    public PacketCSRqBuyRecommandItem(int p_productID)
    {
        this.productID = p_productID;
    }
    public PacketCSRqBuyRecommandItem(PacketCSRqBuyRecommandItem p_PacketCSRqBuyRecommandItem)
    {
        this.productID = p_PacketCSRqBuyRecommandItem.productID;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.productID);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.productID = src.ReadInt32();
    }
}
