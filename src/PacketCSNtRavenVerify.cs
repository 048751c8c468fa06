/*
 * A message with no fields: encoding writes nothing and decoding reads nothing, so its body is
 * zero bytes long.
 */
using UnityEngine;
using System.IO;

public class PacketCSNtRavenVerify {
    public PacketCSNtRavenVerify() {}
    public PacketCSNtRavenVerify(PacketCSNtRavenVerify p_PacketCSNtRavenVerify)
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
