/// <summary>
/// Reports an element compose result: a short code, the produced item, and a list of compose-item
/// change records. Encoding writes the code, the result item's own encoding, an int32 count and
/// then each record. Decoding reads them back in that order and checks the count with ReadLength.
/// The copy constructors create new result and record objects, while Clone shares them with the
/// original.
/// </summary>
public class PacketCSRsElementCompose
{	//■id:82■tag:CS_RES_ELEMENT_COMPOSE■zName:요소합성 응답 패킷■comment:선택된 요소합성 응답
    public	short				retCode;
    public	AldaRo.KMProductItem				ResultItem;											//합성되어 나온 아이템
    public	AldaRo.KMChangeComposeItemInfo[]				ComposeItem;									//합성하고자하는 아이템리스트
    public PacketCSRsElementCompose()
    {}
    public PacketCSRsElementCompose(
            short p_retCode,
                AldaRo.KMProductItem p_ResultItem,
                AldaRo.KMChangeComposeItemInfo[] p_ComposeItem) {
        retCode = p_retCode;
        // p_ComposeItem must be non-null, because its Length is read on the next line.
        ResultItem = new AldaRo.KMProductItem(p_ResultItem);
        ComposeItem = new AldaRo.KMChangeComposeItemInfo[p_ComposeItem.Length];
        for (int i = 0; i < p_ComposeItem.Length; i++)
        {
            ComposeItem[i] = new AldaRo.KMChangeComposeItemInfo(p_ComposeItem[i]);
        }			// end_for
    }

    public PacketCSRsElementCompose(PacketCSRsElementCompose p_PacketCSRsElementCompose) {
        retCode = p_PacketCSRsElementCompose.retCode;
        ResultItem = new AldaRo.KMProductItem(p_PacketCSRsElementCompose.ResultItem);
        ComposeItem = new AldaRo.KMChangeComposeItemInfo[p_PacketCSRsElementCompose.ComposeItem.Length];
        for (int i = 0; i < p_PacketCSRsElementCompose.ComposeItem.Length; i++)
        {
            ComposeItem[i] = new AldaRo.KMChangeComposeItemInfo(p_PacketCSRsElementCompose.ComposeItem[i]);
        }			// end_for

    }

    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Throws EndOfStreamException for a negative count. On a seekable stream it also throws for a
    /// count whose minimum byte size exceeds the remaining data.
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
        // Substituting a default item keeps the stream readable, since decoding always reads a
        // result item at this point.
        if (ResultItem == null)
            ResultItem = new AldaRo.KMProductItem();		
        ResultItem.StreamEncoding(output);
        output.Write(ComposeItem.Length);
        for (int i = 0; i < ComposeItem.Length; i++)
        {
            if (ComposeItem[i] == null)
                ComposeItem[i] = new AldaRo.KMChangeComposeItemInfo();		
            ComposeItem[i].StreamEncoding(output);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = src.ReadInt16();
        ResultItem = new AldaRo.KMProductItem();
        ResultItem.StreamDecoding(src);
        // Elements are given a size of 1, so a declared count of 10 needs at least 10 bytes left.
        int ComposeItemLen = ReadLength(src, 1);
        ComposeItem = new AldaRo.KMChangeComposeItemInfo[ComposeItemLen];
        for (int i = 0; i < ComposeItem.Length; i++)
        {
            ComposeItem[i] = new AldaRo.KMChangeComposeItemInfo();
            ComposeItem[i].StreamDecoding(src);
        }			// end_for
    }
};
