/// <summary>
/// Returns the outcome of an enhance: a short code, the enhanced item's UID, level and experience,
/// and the UIDs of the consumed items. The layout is 2 + 8 + 4 + 4 bytes, an int32 count, then 8
/// bytes per UID, so two consumed items make 38 bytes. StreamDecoding reads the fields in the same
/// order and checks the count before allocating. The copy constructors copy the array, while Clone
/// shares it.
/// </summary>
public class PacketCSRsItemEnhance
{	//■id:92■tag:CS_RES_ITEM_ENHANCE■zName:아이템 강화 응답 패킷■comment:선택된 재료로 선택된 아이템을 강화하는 요청에 대한 응답
    public	short				retCode;
    public	long				EnhanceItemUID;										//강화된 아이템
    public	int					EnhanceItemLevel;									//강화된 아이템 강화레벨
    public	int					ItemExpPoint;									//강화된 아이템 경험치
    public	long[]				ConsumeItemUIDLIst;									//소모 재료 리스트 // 고강화도시에 삭제됨.
    public PacketCSRsItemEnhance()
    {}
    public PacketCSRsItemEnhance(
                                    short p_retCode,
                                    long p_EnhanceItemUID,
                                    int p_EnhanceItemLevel,
                                    int p_ItemExpPoint,
                                    long[] p_ConsumeItemUIDLIst) {
        retCode = p_retCode;
        EnhanceItemUID = p_EnhanceItemUID;
        EnhanceItemLevel = p_EnhanceItemLevel;
        ItemExpPoint = p_ItemExpPoint;
        // The source array must be non-null. Its values are copied so the packet does not share
        // the caller's array.
        ConsumeItemUIDLIst = new long[p_ConsumeItemUIDLIst.Length];
        for (int i = 0; i < p_ConsumeItemUIDLIst.Length; i++)
        {
            ConsumeItemUIDLIst[i] = p_ConsumeItemUIDLIst[i];
        }			// end_for
    }

    public PacketCSRsItemEnhance(PacketCSRsItemEnhance p_PacketCSRsItemEnhance) {
        retCode = p_PacketCSRsItemEnhance.retCode;
        EnhanceItemUID = p_PacketCSRsItemEnhance.EnhanceItemUID;
        EnhanceItemLevel = p_PacketCSRsItemEnhance.EnhanceItemLevel;
        ItemExpPoint = p_PacketCSRsItemEnhance.ItemExpPoint;
        ConsumeItemUIDLIst = new long[p_PacketCSRsItemEnhance.ConsumeItemUIDLIst.Length];
        for (int i = 0; i < p_PacketCSRsItemEnhance.ConsumeItemUIDLIst.Length; i++)
        {
            ConsumeItemUIDLIst[i] = p_PacketCSRsItemEnhance.ConsumeItemUIDLIst[i];
        }			// end_for

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Reads the count and throws EndOfStreamException if it is negative. On a seekable stream it
    /// also throws if count times elementSize, computed as long, exceeds the bytes remaining.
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
        output.Write(EnhanceItemUID);
        output.Write(EnhanceItemLevel);
        output.Write(ItemExpPoint);
        // The array must be set before encoding. An empty array writes a count of 0 and nothing
        // after it.
        output.Write(ConsumeItemUIDLIst.Length);
        for (int i = 0; i < ConsumeItemUIDLIst.Length; i++)
        {
            output.Write(ConsumeItemUIDLIst[i]);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = src.ReadInt16();
        EnhanceItemUID = src.ReadInt64();
        EnhanceItemLevel = src.ReadInt32();
        ItemExpPoint = src.ReadInt32();
        // Each UID is 8 bytes, so a count of 5 requires 40 bytes left.
        int ConsumeItemUIDLIstLen = ReadLength(src, 8);
        ConsumeItemUIDLIst = new long[ConsumeItemUIDLIstLen];
        for (int i = 0; i < ConsumeItemUIDLIst.Length; i++)
        {
            ConsumeItemUIDLIst[i] = src.ReadInt64();
        }			// end_for
    }
};
