/// <summary>
/// Requests a compose from a list of product items plus a count. It is serialized as an int32
/// element count, then each item's own encoding, then the count. The copy constructors deep copy
/// the item array element by element, while Clone shares it. Decoding checks the declared length
/// through ReadLength before it allocates the array.
/// </summary>
public class PacketCSRqElementCompose
{	//■id:81■tag:CS_RQ_ELEMENT_COMPOSE■zName:요소합성 요청 패킷■comment:선택된 요소합성 요청
    public	AldaRo.KMProductItem[]			ComposeItem;										//합성하고자하는 아이템리스트
    public	int				ComposeCount;										//합성갯수
    public PacketCSRqElementCompose()
    {}
    public PacketCSRqElementCompose(
                                AldaRo.KMProductItem[] p_ComposeItem,
                                int p_ComposeCount) {
        // The source array must be non-null because its Length is read, and each element is copied
        // through the KMProductItem copy constructor.
        ComposeItem = new AldaRo.KMProductItem[p_ComposeItem.Length];
        for (int i = 0; i < p_ComposeItem.Length; i++)
        {
            ComposeItem[i] = new AldaRo.KMProductItem(p_ComposeItem[i]);
        }			// end_for
        ComposeCount = p_ComposeCount;
    }

    public PacketCSRqElementCompose(PacketCSRqElementCompose p_PacketCSRqElementCompose) {
        ComposeItem = new AldaRo.KMProductItem[p_PacketCSRqElementCompose.ComposeItem.Length];
        for (int i = 0; i < p_PacketCSRqElementCompose.ComposeItem.Length; i++)
        {
            ComposeItem[i] = new AldaRo.KMProductItem(p_PacketCSRqElementCompose.ComposeItem[i]);
        }			// end_for
        ComposeCount = p_PacketCSRqElementCompose.ComposeCount;

    }

    /// <summary>
    /// This is a shallow copy: the clone and the original point to the same ComposeItem array and
    /// the same items.
    /// </summary>
    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Reads an int32 count and throws EndOfStreamException if it is negative. On a seekable stream
    /// it also throws if count times elementSize is larger than the bytes left; the product is
    /// taken as long so a large count cannot overflow. For example, 5 elements of 8 bytes need 40
    /// remaining bytes.
    /// </summary>
    private static int ReadLength(System.IO.BinaryReader src, int elementSize) {
        int len = src.ReadInt32();
        System.IO.Stream stream = src.BaseStream;
        if (len < 0 || (stream.CanSeek && (long)len * elementSize > stream.Length - stream.Position))
            throw new System.IO.EndOfStreamException();
        return len;
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(ComposeItem.Length);
        for (int i = 0; i < ComposeItem.Length; i++)
        {
            // A null slot is replaced in place with a default item, so the written count still
            // matches the elements that follow. This changes the instance being encoded.
            if (ComposeItem[i] == null)
                ComposeItem[i] = new AldaRo.KMProductItem();		
            ComposeItem[i].StreamEncoding(output);
        }			// end_for
        output.Write(ComposeCount);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        // A size of 1 requires only one remaining byte per declared item, which is a loose lower
        // bound.
        int ComposeItemLen = ReadLength(src, 1);
        ComposeItem = new AldaRo.KMProductItem[ComposeItemLen];
        for (int i = 0; i < ComposeItem.Length; i++)
        {
            ComposeItem[i] = new AldaRo.KMProductItem();
            ComposeItem[i].StreamDecoding(src);
        }			// end_for
        ComposeCount = src.ReadInt32();
    }
};
