/// <summary>
/// Returns the result of a decompose: a short result code, the UIDs of the items taken apart, and
/// the product items that came out. The wire layout is the two-byte code, then a count and
/// eight-byte UIDs, then a count and each product item's own encoding. StreamDecoding reads these
/// in the same order and checks each count with ReadLength before allocating. The copy constructors
/// deep copy both arrays, while Clone shares them.
/// </summary>
public class PacketCSRsDecomposedItem
{	//■id:77■tag:CS_RES_DECOMPOSED_ITEM■zName:분해 응답 패킷■comment:선택된 장비가 분해되어 나온 아이템 응답
    public	short				retCode;
    public	long[]				nItemUID;							//분해된 Item List
    public	AldaRo.KMProductItem[]			kResultElementItem;		//분해되어 나온 Item List
    public PacketCSRsDecomposedItem()
    {}
    public PacketCSRsDecomposedItem(
                                short p_retCode,
                                long[] p_nItemUID,
                                AldaRo.KMProductItem[] p_kResultElementItem) {
        retCode = p_retCode;
        // Both source arrays must be non-null. UIDs are copied as values, and product items
        // through their copy constructor.
        nItemUID = new long[p_nItemUID.Length];
        for (int i = 0; i < p_nItemUID.Length; i++)
        {
            nItemUID[i] = p_nItemUID[i];
        }			// end_for
        kResultElementItem = new AldaRo.KMProductItem[p_kResultElementItem.Length];
        for (int i = 0; i < p_kResultElementItem.Length; i++)
        {
            kResultElementItem[i] = new AldaRo.KMProductItem(p_kResultElementItem[i]);
        }			// end_for
    }

    public PacketCSRsDecomposedItem(PacketCSRsDecomposedItem p_PacketCSRsDecomposedItem) {
        retCode = p_PacketCSRsDecomposedItem.retCode;
        nItemUID = new long[p_PacketCSRsDecomposedItem.nItemUID.Length];
        for (int i = 0; i < p_PacketCSRsDecomposedItem.nItemUID.Length; i++)
        {
            nItemUID[i] = p_PacketCSRsDecomposedItem.nItemUID[i];
        }			// end_for
        kResultElementItem = new AldaRo.KMProductItem[p_PacketCSRsDecomposedItem.kResultElementItem.Length];
        for (int i = 0; i < p_PacketCSRsDecomposedItem.kResultElementItem.Length; i++)
        {
            kResultElementItem[i] = new AldaRo.KMProductItem(p_PacketCSRsDecomposedItem.kResultElementItem[i]);
        }			// end_for

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Throws EndOfStreamException for a negative count. On a seekable stream it also throws when
    /// count times elementSize, computed as long, is more than the bytes left.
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
        output.Write(nItemUID.Length);
        for (int i = 0; i < nItemUID.Length; i++)
        {
            output.Write(nItemUID[i]);
        }			// end_for
        output.Write(kResultElementItem.Length);
        for (int i = 0; i < kResultElementItem.Length; i++)
        {
            // A null result item is swapped in place for a default one, so the written count
            // matches the items that follow.
            if (kResultElementItem[i] == null)
                kResultElementItem[i] = new AldaRo.KMProductItem();		
            kResultElementItem[i].StreamEncoding(output);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = src.ReadInt16();
        // With 8 bytes per UID, a count of 3 needs 24 remaining bytes.
        int nItemUIDLen = ReadLength(src, 8);
        nItemUID = new long[nItemUIDLen];
        for (int i = 0; i < nItemUID.Length; i++)
        {
            nItemUID[i] = src.ReadInt64();
        }			// end_for
        // A size of 1 is used for product items, which only requires one byte left per declared
        // item.
        int kResultElementItemLen = ReadLength(src, 1);
        kResultElementItem = new AldaRo.KMProductItem[kResultElementItemLen];
        for (int i = 0; i < kResultElementItem.Length; i++)
        {
            kResultElementItem[i] = new AldaRo.KMProductItem();
            kResultElementItem[i].StreamDecoding(src);
        }			// end_for
    }
};
