/// <summary>
/// Lists the UIDs of items to sell and serializes them as an int32 count followed by eight bytes
/// per UID. Decoding checks the count against the remaining stream before it allocates. The copy
/// constructors copy the array, while Clone shares it.
/// </summary>
public class PacketCSRqSellItems
{	//■id:8■tag:CS_RQ_SELL_ITEMS■zName:인벤토리 아이템 판매 요청■comment:인벤토리에 있는 아이템을 판매하는 요청
    public	long[]				SellItems;											//판매할 아이템UID 리스트
    public PacketCSRqSellItems()
    {}
    public PacketCSRqSellItems(
                                long[] p_SellItems) {
        SellItems = new long[p_SellItems.Length];
        for (int i = 0; i < p_SellItems.Length; i++)
        {
            SellItems[i] = p_SellItems[i];
        }			// end_for
    }

    public PacketCSRqSellItems(PacketCSRqSellItems p_PacketCSRqSellItems) {
        SellItems = new long[p_PacketCSRqSellItems.SellItems.Length];
        for (int i = 0; i < p_PacketCSRqSellItems.SellItems.Length; i++)
        {
            SellItems[i] = p_PacketCSRqSellItems.SellItems[i];
        }			// end_for

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Throws EndOfStreamException for a negative count. On a seekable stream it also throws for a
    /// count whose byte size exceeds the remaining bytes; for example, two UIDs need 16 bytes.
    /// </summary>
    private static int ReadLength(System.IO.BinaryReader src, int elementSize) {
        int len = src.ReadInt32();
        System.IO.Stream stream = src.BaseStream;
        if (len < 0 || (stream.CanSeek && (long)len * elementSize > stream.Length - stream.Position))
            throw new System.IO.EndOfStreamException();
        return len;
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        // An empty array writes a count of 0 and nothing after it. The array must be non-null,
        // since its Length is read here.
        output.Write(SellItems.Length);
        for (int i = 0; i < SellItems.Length; i++)
        {
            output.Write(SellItems[i]);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        int SellItemsLen = ReadLength(src, 8);
        SellItems = new long[SellItemsLen];
        for (int i = 0; i < SellItems.Length; i++)
        {
            SellItems[i] = src.ReadInt64();
        }			// end_for
    }
};
