/*
 * A field-less message whose StreamEncoding writes no bytes and whose StreamDecoding consumes
 * none; the copy constructor and Clone have nothing to copy.
 */
using UnityEngine;
using System.IO;

public class PacketCSRqItemSaleEvent
{
    public PacketCSRqItemSaleEvent() { }
    public PacketCSRqItemSaleEvent(PacketCSRqItemSaleEvent p_PacketCSRqItemSaleEvent)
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
