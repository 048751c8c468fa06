/*
 * Reply to a purchase holding a return code, a product ID, a price type, a price, and the bought
 * item IDs as an int array. Encoding writes the fixed fields (2+4+1+4 = 11 bytes), then an Int32
 * count and four bytes per ID. Decoding mirrors that order and bounds the count through ReadCount.
 * Constructors copy the array element by element, while Clone shares it.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsBuyRecommandItem
{
    public short retCode;
    public int productID;
    public byte priceType;
    public int price;
    public int[] buyItemIDs;

    public PacketCSRsBuyRecommandItem() {}
    public PacketCSRsBuyRecommandItem(short p_retCode, int p_productID, byte p_priceType, int p_price, int[] p_buyItemIDs)
    {
        this.retCode = p_retCode;
        this.productID = p_productID;
        this.priceType = p_priceType;
        this.price = p_price;

        // The element-wise copy keeps this packet's array separate from the caller's; p_buyItemIDs
        // must be non-null.
        this.buyItemIDs = new int[p_buyItemIDs.Length];
        for (int i = 0; i < p_buyItemIDs.Length; ++i)
        {
            this.buyItemIDs[i] = p_buyItemIDs[i];
        }
    }
    public PacketCSRsBuyRecommandItem(PacketCSRsBuyRecommandItem p_PacketCSRsBuyRecommandItem)
    {
        this.retCode = p_PacketCSRsBuyRecommandItem.retCode;
        this.productID = p_PacketCSRsBuyRecommandItem.productID;
        this.priceType = p_PacketCSRsBuyRecommandItem.priceType;
        this.price = p_PacketCSRsBuyRecommandItem.price;

        this.buyItemIDs = new int[p_PacketCSRsBuyRecommandItem.buyItemIDs.Length];
        for (int i = 0; i < p_PacketCSRsBuyRecommandItem.buyItemIDs.Length; ++i)
        {
            this.buyItemIDs[i] = p_PacketCSRsBuyRecommandItem.buyItemIDs[i];
        }
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);
        output.Write(this.productID);
        output.Write(this.priceType);
        output.Write(this.price);

        // For example, IDs {7, 9} write the count 2 and then 8 bytes, 12 bytes after the fixed
        // fields; buyItemIDs must be non-null here.
        output.Write(this.buyItemIDs.Length);
        for (int i = 0; i < this.buyItemIDs.Length; ++i)
        {
            output.Write(this.buyItemIDs[i]);
        }
    }
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        productID = src.ReadInt32();
        priceType = src.ReadByte();
        price = src.ReadInt32();

        // Using sizeof(int) makes the bound exact: with 12 bytes left, any count above 3 throws
        // before the array is allocated.
        int tmp_buyItemIDsLength = ReadCount(src, sizeof(int));
        this.buyItemIDs = new int[tmp_buyItemIDsLength];
        for (int i = 0; i < this.buyItemIDs.Length; ++i)
        {
            this.buyItemIDs[i] = src.ReadInt32();
        }
    }

    /// <summary>
    /// A negative count throws InvalidDataException; on a seekable stream, a count needing more
    /// than the remaining bytes at elementSize each throws EndOfStreamException.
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
