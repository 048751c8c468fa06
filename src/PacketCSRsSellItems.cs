/// <summary>
/// Returns a sell result: an int32 code, the UIDs of the sold items, and an int32 total price. The
/// layout is the code, a count, eight bytes per UID, then the total, so selling three items takes 4
/// + 4 + 24 + 4 = 36 bytes. Decoding reads in that order. The copy constructors copy the UID array,
/// while Clone shares it.
/// </summary>
public class PacketCSRsSellItems
{	//■id:9■tag:CS_RES_SELL_ITEMS■zName:인벤토리 아이템 판매 응답■comment:인벤토리에 있는 아이템을 판매하는 응답
    public	int					retCode;
    public	long[]				SellItems;											//판매된 아이템UID 리스트
    public	int					TotalSellPrice;										//판매 후 금액(Coin). UI의 자원의 변동을 위해 count로만 보내주던것이 UID로 바뀌어 응답
    public PacketCSRsSellItems()
    {}
    public PacketCSRsSellItems(
                                    int p_retCode,
                                    long[] p_SellItems,
                                    int p_TotalSellPrice) {
        retCode = p_retCode;
        // p_SellItems must be non-null; its values are copied into a new array.
        SellItems = new long[p_SellItems.Length];
        for (int i = 0; i < p_SellItems.Length; i++)
        {
            SellItems[i] = p_SellItems[i];
        }			// end_for
        TotalSellPrice = p_TotalSellPrice;
    }

    public PacketCSRsSellItems(PacketCSRsSellItems p_PacketCSRsSellItems) {
        retCode = p_PacketCSRsSellItems.retCode;
        SellItems = new long[p_PacketCSRsSellItems.SellItems.Length];
        for (int i = 0; i < p_PacketCSRsSellItems.SellItems.Length; i++)
        {
            SellItems[i] = p_PacketCSRsSellItems.SellItems[i];
        }			// end_for
        TotalSellPrice = p_PacketCSRsSellItems.TotalSellPrice;

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Throws EndOfStreamException for a negative count. It also throws when a seekable stream has
    /// fewer bytes left than count times elementSize.
    /// </summary>
    private static int ReadLength(System.IO.BinaryReader src, int elementSize) {
        int len = src.ReadInt32();
        System.IO.Stream stream = src.BaseStream;
        if (len < 0 || (stream.CanSeek && (long)len * elementSize > stream.Length - stream.Position))
            throw new System.IO.EndOfStreamException();
        return len;
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(retCode);
        output.Write(SellItems.Length);
        for (int i = 0; i < SellItems.Length; i++)
        {
            output.Write(SellItems[i]);
        }			// end_for
        output.Write(TotalSellPrice);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = src.ReadInt32();
        int SellItemsLen = ReadLength(src, 8);
        SellItems = new long[SellItemsLen];
        for (int i = 0; i < SellItems.Length; i++)
        {
            SellItems[i] = src.ReadInt64();
        }			// end_for
        // The total comes after the UIDs, so it can only be read once the whole list has been
        // consumed.
        TotalSellPrice = src.ReadInt32();
    }
};
