/// <summary>
/// Requests enhancing one item by consuming a list of other items, paid with the chosen price type.
/// It encodes the price byte, the target UID, an int32 count and the consumed UIDs, and
/// StreamDecoding reads them in that same order. The copy constructors copy the consumed UID array,
/// while Clone keeps the same array reference.
/// </summary>
public class PacketCSRqItemEnhance
{	//■id:91■tag:CS_RQ_ITEM_ENHANCE■zName:아이템 강화 요청 패킷■comment:선택된 재료로 선택된 아이템을 강화하는 요청
    public	byte					byPriceType;								//1 : 금액, 2 : 우정 포인트
    public	long					EnhanceItemUID;								//강화할 아이템
    public	long[]					ConsumeItemUIDLIst;							//소모 재료 리스트
    public PacketCSRqItemEnhance()
    {}
    public PacketCSRqItemEnhance(
                                    byte p_byPriceType,
                                    long p_EnhanceItemUID,
                                    long[] p_ConsumeItemUIDLIst) {
        byPriceType = p_byPriceType;
        EnhanceItemUID = p_EnhanceItemUID;
        // Copying the values keeps this packet independent of the caller's array, which must be
        // non-null.
        ConsumeItemUIDLIst = new long[p_ConsumeItemUIDLIst.Length];
        for (int i = 0; i < p_ConsumeItemUIDLIst.Length; i++)
        {
            ConsumeItemUIDLIst[i] = p_ConsumeItemUIDLIst[i];
        }			// end_for
    }

    public PacketCSRqItemEnhance(PacketCSRqItemEnhance p_PacketCSRqItemEnhance) {
        byPriceType = p_PacketCSRqItemEnhance.byPriceType;
        EnhanceItemUID = p_PacketCSRqItemEnhance.EnhanceItemUID;
        ConsumeItemUIDLIst = new long[p_PacketCSRqItemEnhance.ConsumeItemUIDLIst.Length];
        for (int i = 0; i < p_PacketCSRqItemEnhance.ConsumeItemUIDLIst.Length; i++)
        {
            ConsumeItemUIDLIst[i] = p_PacketCSRqItemEnhance.ConsumeItemUIDLIst[i];
        }			// end_for

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Validates the count it reads: a negative value fails. On a seekable stream, so does a count
    /// whose byte size exceeds what remains; that size is computed in long to avoid int overflow.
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
        output.Write(EnhanceItemUID);
        // Encoding reads ConsumeItemUIDLIst.Length, so the array must be set first; a
        // default-constructed packet leaves it null.
        output.Write(ConsumeItemUIDLIst.Length);
        for (int i = 0; i < ConsumeItemUIDLIst.Length; i++)
        {
            output.Write(ConsumeItemUIDLIst[i]);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        byPriceType = src.ReadByte();
        EnhanceItemUID = src.ReadInt64();
        int ConsumeItemUIDLIstLen = ReadLength(src, 8);
        ConsumeItemUIDLIst = new long[ConsumeItemUIDLIstLen];
        for (int i = 0; i < ConsumeItemUIDLIst.Length; i++)
        {
            ConsumeItemUIDLIst[i] = src.ReadInt64();
        }			// end_for
    }
};
