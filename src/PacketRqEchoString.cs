/*
 * Carries one string, written as its UTF-8 byte count (Int32) followed by the bytes, and read back
 * the same way through ReadCount. A null string is encoded as empty and the field is set to empty,
 * so decoding that body yields an empty string rather than null.
 */
using UnityEngine;
using System.IO;

public class PacketRqEchoString
{
    public string data;

    public PacketRqEchoString() {}
    public PacketRqEchoString(string p_data)
    {
        this.data = p_data;
    }
    public PacketRqEchoString(PacketRqEchoString p_PacketRqEchoString)
    {
        this.data = p_PacketRqEchoString.data;
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        if(null == this.data)
        {
            this.data = string.Empty;
        }
        byte[] tmp_data = System.Text.Encoding.UTF8.GetBytes(this.data);
        output.Write(tmp_data.Length);
        output.Write(tmp_data);
    }
    public void StreamDecoding(BinaryReader src)
    {
        // The byte count is bounded at one byte per element before the buffer is allocated; for
        // example, "héllo" arrives as the count 6 followed by 6 bytes.
        int tmp_dataLength = ReadCount(src, 1);
        byte[] tmp_data = new byte[tmp_dataLength];
        src.Read(tmp_data, 0, tmp_dataLength);
        this.data = System.Text.Encoding.UTF8.GetString(tmp_data);
    }

    /// <summary>
    /// A negative count throws InvalidDataException; on a seekable stream, a count larger than the
    /// remaining bytes divided by elementSize throws EndOfStreamException.
    /// </summary>
    private static int ReadCount(BinaryReader src, int elementSize)
    {
        int count = src.ReadInt32();
        if (count < 0)
        {
            throw new InvalidDataException();
        }
        Stream stream = src.BaseStream;
        if (stream.CanSeek && count > (stream.Length - stream.Position) / elementSize)
        {
            throw new EndOfStreamException();
        }
        return count;
    }
}
