/*
 * Reply carrying an Int16 return code and an array of Int16 values. On the wire it is the code, an
 * Int32 count, and two bytes per value. Decoding bounds the count with ReadCount before allocating
 * the array. Constructors copy the array element by element, while Clone shares it.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsRequestInfo
{
    public short retCode;
    public short[] requestInfo;

    public PacketCSRsRequestInfo() {}
    public PacketCSRsRequestInfo(short p_retCode, short[] p_requestInfo)
    {
        this.retCode = p_retCode;

        this.requestInfo = new short[p_requestInfo.Length];
        for (int i = 0; i < p_requestInfo.Length; ++i)
        {
            this.requestInfo[i] = p_requestInfo[i];
        }
    }
    public PacketCSRsRequestInfo(PacketCSRsRequestInfo p_PacketCSRsRequestInfo)
    {
        this.retCode = p_PacketCSRsRequestInfo.retCode;

        this.requestInfo = new short[p_PacketCSRsRequestInfo.requestInfo.Length];
        for (int i = 0; i < p_PacketCSRsRequestInfo.requestInfo.Length; ++i)
        {
            this.requestInfo[i] = p_PacketCSRsRequestInfo.requestInfo[i];
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);

        // For example, {1, 2, 3} writes the count 3 and then 6 bytes, 12 bytes in all with the
        // code; requestInfo must be non-null.
        output.Write(this.requestInfo.Length);
        for (int i = 0; i < this.requestInfo.Length; ++i)
        {
            output.Write(this.requestInfo[i]);
        }
    }
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();

        // With sizeof(short) as the element size, 5 remaining bytes allow at most 5/2 = 2 values,
        // so a count of 3 throws.
        int tmp_requestInfoLength = ReadCount(src, sizeof(short));
        this.requestInfo = new short[tmp_requestInfoLength];
        for (int i = 0; i < this.requestInfo.Length; ++i)
        {
            this.requestInfo[i] = src.ReadInt16();
        }
    }

    /// <summary>
    /// A negative count throws InvalidDataException; on a seekable stream, a count that would need
    /// more bytes than remain throws EndOfStreamException.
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
