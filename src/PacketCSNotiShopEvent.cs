/*
 * Holds a shop sale notice (a discount tag string, a rate byte, an end time and an array of
 * AldaRo.KMShopItem) and moves it through a binary stream. The string and the array are each
 * written as an Int32 count followed by their content. Decoding reads those counts back through
 * ReadCount, which bounds them before anything is allocated. The constructors deep-copy the items
 * through KMShopItem's copy constructor, while Clone shares the same array.
 */
using UnityEngine;
using System.IO;

public class PacketCSNotiShopEvent
{
    public string discuntTag;
    public byte discountRate;
    public long endDateTime;
    public AldaRo.KMShopItem[] shopItems;

    public PacketCSNotiShopEvent() { }
    /// <summary>
    /// Each item is copied through KMShopItem's own copy constructor, so later changes to the
    /// caller's array don't reach this packet; p_shopItems must be non-null.
    /// </summary>
    public PacketCSNotiShopEvent(string p_discuntTag, byte p_discountRate, long p_endDateTime, AldaRo.KMShopItem[] p_shopItems)
    {
        this.discuntTag = p_discuntTag;
        this.discountRate = p_discountRate;
        this.endDateTime = p_endDateTime;

        this.shopItems = new AldaRo.KMShopItem[p_shopItems.Length];
        for (int i = 0; i < p_shopItems.Length; ++i)
        {
            this.shopItems[i] = new AldaRo.KMShopItem(p_shopItems[i]);
        }
    }
    public PacketCSNotiShopEvent(PacketCSNotiShopEvent p_PacketCSNotiShopEvent)
    {
        this.discuntTag = p_PacketCSNotiShopEvent.discuntTag;
        this.discountRate = p_PacketCSNotiShopEvent.discountRate;
        this.endDateTime = p_PacketCSNotiShopEvent.endDateTime;

        this.shopItems = new AldaRo.KMShopItem[p_PacketCSNotiShopEvent.shopItems.Length];
        for (int i = 0; i < p_PacketCSNotiShopEvent.shopItems.Length; ++i)
        {
            this.shopItems[i] = new AldaRo.KMShopItem(p_PacketCSNotiShopEvent.shopItems[i]);
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// The tag is prefixed with its UTF-8 byte count, not its character count. For example, a
    /// 3-character tag in which one character takes 2 bytes writes the count 4 and then 4 bytes.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        // A null tag is stored back as empty, so encoding changes this object.
        if (null == this.discuntTag)
        {
            this.discuntTag = string.Empty;
        }
        byte[] tmp_discuntTag = System.Text.Encoding.UTF8.GetBytes(this.discuntTag);
        output.Write(tmp_discuntTag.Length);
        output.Write(tmp_discuntTag);

        output.Write(this.discountRate);
        output.Write(this.endDateTime);

        // shopItems itself must be non-null for its Length to be read; only its null entries are
        // replaced.
        output.Write(this.shopItems.Length);
        for (int i = 0; i < this.shopItems.Length; ++i)
        {
            // Null entries are replaced in place with default items, so the written count matches
            // the number of encoded items that follow.
            if (null == this.shopItems[i])
            {
                this.shopItems[i] = new AldaRo.KMShopItem();
            }
            this.shopItems[i].StreamEncoding(output);
        }
    }
    public void StreamDecoding(BinaryReader src)
    {
        // With elementSize 1 the count is treated as bytes, so on a seekable stream a length
        // larger than the remaining bytes throws before the buffer is allocated.
        int tmp_discuntTagLength = ReadCount(src, 1);
        byte[] tmp_discuntTag = new byte[tmp_discuntTagLength];
        src.Read(tmp_discuntTag, 0, tmp_discuntTagLength);
        this.discuntTag = System.Text.Encoding.UTF8.GetString(tmp_discuntTag);

        discountRate = src.ReadByte();
        endDateTime = src.ReadInt64();

        // An item's encoded size is not known here, so the bound only assumes at least one byte
        // per item.
        int tmp_shopItemsLength = ReadCount(src, 1);
        this.shopItems = new AldaRo.KMShopItem[tmp_shopItemsLength];
        for (int i = 0; i < this.shopItems.Length; ++i)
        {
            this.shopItems[i] = new AldaRo.KMShopItem();
            this.shopItems[i].StreamDecoding(src);
        }
    }

    /// <summary>
    /// Reads an Int32 count and throws InvalidDataException if it is negative. On a seekable stream
    /// it also throws EndOfStreamException if that many elements of elementSize bytes can't fit in
    /// what remains; for example, with 10 bytes left and elementSize 4, at most 10/4 = 2 are
    /// allowed. Non-seekable streams skip the second check.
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
