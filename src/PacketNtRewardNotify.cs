/*
 * A notice with a message string and an array of item IDs. The message goes out as an Int32 UTF-8
 * byte count plus its bytes, and the IDs as an Int32 count plus four bytes each. Decoding reads
 * both back in order, bounding each count through ReadCount. Constructors copy the ID array, while
 * Clone shares it.
 */
using UnityEngine;
using System.IO;

public class PacketNtRewardNotify {
    public string NotiMessage;
    public int[] ItemID;

    public PacketNtRewardNotify() {}
    public PacketNtRewardNotify(string p_NotiMessage, int[] p_ItemID)
    {
        this.NotiMessage = p_NotiMessage;

        // p_ItemID must be non-null; its values are copied so that later edits by the caller don't
        // reach this packet.
        this.ItemID = new int[p_ItemID.Length];
        for(int i = 0; i < p_ItemID.Length; ++i)
        {
            this.ItemID[i] = p_ItemID[i];
        }
    }
    public PacketNtRewardNotify(PacketNtRewardNotify p_PacketNtRewardNotify)
    {
        this.NotiMessage = p_PacketNtRewardNotify.NotiMessage;

        this.ItemID = new int[p_PacketNtRewardNotify.ItemID.Length];
        for(int i = 0; i < p_PacketNtRewardNotify.ItemID.Length; ++i)
        {
            this.ItemID[i] = p_PacketNtRewardNotify.ItemID[i];
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        // A null message is stored back as empty, so it encodes as the count 0 and no bytes.
        if(null == this.NotiMessage)
        {
            this.NotiMessage = string.Empty;
        }
        byte[] tmp_NotiMessage = System.Text.Encoding.UTF8.GetBytes(this.NotiMessage);
        output.Write(tmp_NotiMessage.Length);
        output.Write(tmp_NotiMessage);

        // For example, the message "hi" and IDs {5} write 4+2+4+4 = 14 bytes; ItemID must be
        // non-null.
        output.Write(this.ItemID.Length);
        for(int i = 0; i < this.ItemID.Length; ++i)
        {
            output.Write(this.ItemID[i]);
        }
    }
    public void StreamDecoding(BinaryReader src)
    {
        int tmp_NotiMessageLength = ReadCount(src, 1);
        byte[] tmp_NotiMessage = new byte[tmp_NotiMessageLength];
        src.Read(tmp_NotiMessage, 0, tmp_NotiMessageLength);
        this.NotiMessage = System.Text.Encoding.UTF8.GetString(tmp_NotiMessage);

        // Four bytes per ID are checked against what remains, so on a seekable stream an oversized
        // count throws before allocation.
        int tmp_ItemIDLength = ReadCount(src, sizeof(int));
        this.ItemID = new int[tmp_ItemIDLength];
        for(int i = 0; i < this.ItemID.Length; ++i)
        {
            this.ItemID[i] = src.ReadInt32();
        }
    }

    /// <summary>
    /// A negative count throws InvalidDataException; on a seekable stream, more elements than the
    /// remaining bytes can hold at elementSize each throws EndOfStreamException.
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
