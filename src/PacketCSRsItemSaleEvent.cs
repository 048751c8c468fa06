/*
 * Holds a sale event reply: a return code, a main tag string, a mainDC byte, an end date and an
 * array of AldaRo.KMShopItem. Encoding writes the code, the tag as an Int32 UTF-8 byte count plus
 * bytes, the two fixed fields, then an Int32 item count and each item's own encoding. Decoding
 * reads the same order, checking both counts through ReadCount before allocating. Constructors
 * deep-copy the items, while Clone shares the array.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsItemSaleEvent
{
    public short retCode;
    public string mainTag;
    public byte mainDC;
    public long endDate;
    public AldaRo.KMShopItem[] items;

    public PacketCSRsItemSaleEvent() { }
    /// <summary>
    /// mainTag is kept as the same string reference, while items are copied one by one through
    /// KMShopItem's copy constructor; p_items must be non-null.
    /// </summary>
    public PacketCSRsItemSaleEvent(short p_retCode, string p_mainTag, byte p_mainDC, long p_endDate, AldaRo.KMShopItem[] p_items)
    {
        this.retCode = p_retCode;
        this.mainTag = p_mainTag;
        this.mainDC = p_mainDC;
        this.endDate = p_endDate;

        this.items = new AldaRo.KMShopItem[p_items.Length];
        for (int i = 0; i < p_items.Length; ++i)
        {
            this.items[i] = new AldaRo.KMShopItem(p_items[i]);
        }
    }
    public PacketCSRsItemSaleEvent(PacketCSRsItemSaleEvent p_PacketCSRsItemSaleEvent)
    {
        this.retCode = p_PacketCSRsItemSaleEvent.retCode;
        this.mainTag = p_PacketCSRsItemSaleEvent.mainTag;
        this.mainDC = p_PacketCSRsItemSaleEvent.mainDC;
        this.endDate = p_PacketCSRsItemSaleEvent.endDate;

        this.items = new AldaRo.KMShopItem[p_PacketCSRsItemSaleEvent.items.Length];
        for (int i = 0; i < p_PacketCSRsItemSaleEvent.items.Length; ++i)
        {
            this.items[i] = new AldaRo.KMShopItem(p_PacketCSRsItemSaleEvent.items[i]);
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// The body is a 2-byte code, a 4-byte tag length and the tag bytes, a 1-byte mainDC, an 8-byte
    /// endDate, a 4-byte item count, then the items; an empty tag writes the count 0 and no bytes.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);
        // A null tag is stored back as empty, so encoding changes this object.
        if (null == this.mainTag)
        {
            this.mainTag = string.Empty;
        }
        byte[] tmp_mainTag = System.Text.Encoding.UTF8.GetBytes(this.mainTag);
        output.Write(tmp_mainTag.Length);
        output.Write(tmp_mainTag);
        
        output.Write(this.mainDC);
        output.Write(this.endDate);

        // items must be non-null here; only its null entries are handled.
        output.Write(this.items.Length);
        for (int i = 0; i < this.items.Length; ++i)
        {
            // Null entries are replaced in the array itself with default items, so the written
            // count matches the items that follow.
            if (null == this.items[i])
            {
                this.items[i] = new AldaRo.KMShopItem();
            }
            this.items[i].StreamEncoding(output);
        }
    }
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();

        // The tag length is checked at one byte per element before the buffer is allocated; UTF-8
        // decoding then rebuilds the string.
        int tmp_mainTagLength = ReadCount(src, 1);
        byte[] tmp_mainTag = new byte[tmp_mainTagLength];
        src.Read(tmp_mainTag, 0, tmp_mainTagLength);
        this.mainTag = System.Text.Encoding.UTF8.GetString(tmp_mainTag);
        mainDC = src.ReadByte();
        endDate = src.ReadInt64();

        // Items have no fixed size here, so elementSize 1 only ensures that one byte remains per
        // item.
        int tmp_itemsLength = ReadCount(src, 1);
        this.items = new AldaRo.KMShopItem[tmp_itemsLength];
        for (int i = 0; i < this.items.Length; ++i)
        {
            this.items[i] = new AldaRo.KMShopItem();
            this.items[i].StreamDecoding(src);
        }
    }

    /// <summary>
    /// A negative count throws InvalidDataException; on a seekable stream, a count whose elements
    /// can't fit in the remaining bytes throws EndOfStreamException, and non-seekable streams get
    /// only the sign check.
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
