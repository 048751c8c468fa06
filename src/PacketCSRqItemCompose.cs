/// <summary>
/// Requests a compose from a list of item UIDs, together with a one-byte price type. The wire
/// layout is the price byte, an int32 count, then eight bytes per UID, so three UIDs take 1 + 4 +
/// 24 = 29 bytes. The copy constructors copy the UID array, while Clone shares it.
/// </summary>
public class PacketCSRqItemCompose
{	//■id:93■tag:CS_RQ_ITEM_COMPOSE■zName:아이템 합성 요청 패킷■comment:선택된 재료로 아이템을 합성하는 요청
    public	byte					byPriceType;												//1 : 금액, 2 : 우정 포인트
    public	long[]					ComposeItemUIDList;											//합성하고자하는 아이템리스트
    public PacketCSRqItemCompose()
    {}
    public PacketCSRqItemCompose(
                                    byte p_byPriceType,
                                    long[] p_ComposeItemUIDList) {
        byPriceType = p_byPriceType;
        // The source array must be non-null. Its values are copied, so later changes to the
        // caller's array do not reach this packet.
        ComposeItemUIDList = new long[p_ComposeItemUIDList.Length];
        for (int i = 0; i < p_ComposeItemUIDList.Length; i++)
        {
            ComposeItemUIDList[i] = p_ComposeItemUIDList[i];
        }			// end_for
    }

    public PacketCSRqItemCompose(PacketCSRqItemCompose p_PacketCSRqItemCompose) {
        byPriceType = p_PacketCSRqItemCompose.byPriceType;
        ComposeItemUIDList = new long[p_PacketCSRqItemCompose.ComposeItemUIDList.Length];
        for (int i = 0; i < p_PacketCSRqItemCompose.ComposeItemUIDList.Length; i++)
        {
            ComposeItemUIDList[i] = p_PacketCSRqItemCompose.ComposeItemUIDList[i];
        }			// end_for

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Before any array is allocated, throws EndOfStreamException on a negative count. On a
    /// seekable stream it also throws when the count times elementSize exceeds the remaining bytes.
    /// </summary>
    private static int ReadLength(System.IO.BinaryReader src, int elementSize) {
        int len = src.ReadInt32();
        System.IO.Stream stream = src.BaseStream;
        if (len < 0 || (stream.CanSeek && (long)len * elementSize > stream.Length - stream.Position))
            throw new System.IO.EndOfStreamException();
        return len;
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(byPriceType);
        output.Write(ComposeItemUIDList.Length);
        for (int i = 0; i < ComposeItemUIDList.Length; i++)
        {
            output.Write(ComposeItemUIDList[i]);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        byPriceType = src.ReadByte();
        // Eight is the size of each long, so a count of 4 needs 32 bytes left in the stream.
        int ComposeItemUIDListLen = ReadLength(src, 8);
        ComposeItemUIDList = new long[ComposeItemUIDListLen];
        for (int i = 0; i < ComposeItemUIDList.Length; i++)
        {
            ComposeItemUIDList[i] = src.ReadInt64();
        }			// end_for
    }
};
