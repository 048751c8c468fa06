/// <summary>
/// Returns a compose result: a short code, the resulting user item, and the UIDs of the items used.
/// It encodes the code, the item's own encoding, then an int32 count and eight bytes per UID, and
/// decoding reads them in the same order. The copy constructors copy the item and the array, while
/// Clone shares both with the original.
/// </summary>
public class PacketCSRsItemCompose
{	//■id:94■tag:CS_RES_ITEM_COMPOSE■zName:아이템 합성 응답 패킷■comment:선택된 재료로 아이템을 합성하는 응답
    public	short				retCode;
    public	AldaRo.KMUserItem				ResultItem;											//합성되어 나온 아이템
    public	long[]				ComposeItemUIDList;											//합성하고자하는 아이템리스트
    public PacketCSRsItemCompose()
    {}
    public PacketCSRsItemCompose(
            short p_retCode,
                AldaRo.KMUserItem p_ResultItem,
                long[] p_ComposeItemUIDList) {
        retCode = p_retCode;
        ResultItem = new AldaRo.KMUserItem(p_ResultItem);
        // The UID array must be non-null; it is copied by value.
        ComposeItemUIDList = new long[p_ComposeItemUIDList.Length];
        for (int i = 0; i < p_ComposeItemUIDList.Length; i++)
        {
            ComposeItemUIDList[i] = p_ComposeItemUIDList[i];
        }			// end_for
    }

    public PacketCSRsItemCompose(PacketCSRsItemCompose p_PacketCSRsItemCompose) {
        retCode = p_PacketCSRsItemCompose.retCode;
        ResultItem = new AldaRo.KMUserItem(p_PacketCSRsItemCompose.ResultItem);
        ComposeItemUIDList = new long[p_PacketCSRsItemCompose.ComposeItemUIDList.Length];
        for (int i = 0; i < p_PacketCSRsItemCompose.ComposeItemUIDList.Length; i++)
        {
            ComposeItemUIDList[i] = p_PacketCSRsItemCompose.ComposeItemUIDList[i];
        }			// end_for

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Throws EndOfStreamException when the count is negative. On a seekable stream it also throws
    /// when the count's byte size passes the remaining length; the long cast keeps large counts
    /// from overflowing.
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
        // A missing result item is replaced with a default one, so the decoder still finds an item
        // before the count.
        if (ResultItem == null)
            ResultItem = new AldaRo.KMUserItem();		
        ResultItem.StreamEncoding(output);
        output.Write(ComposeItemUIDList.Length);
        for (int i = 0; i < ComposeItemUIDList.Length; i++)
        {
            output.Write(ComposeItemUIDList[i]);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = src.ReadInt16();
        ResultItem = new AldaRo.KMUserItem();
        ResultItem.StreamDecoding(src);
        int ComposeItemUIDListLen = ReadLength(src, 8);
        ComposeItemUIDList = new long[ComposeItemUIDListLen];
        for (int i = 0; i < ComposeItemUIDList.Length; i++)
        {
            ComposeItemUIDList[i] = src.ReadInt64();
        }			// end_for
    }
};
