/// <summary>
/// Returns an item-set exchange result: an int32 code, the set ID, and three arrays holding gained
/// items, replaced items and modify records. Each array goes on the wire as an int32 count followed
/// by each element's own encoding, in the order gained, replaced, modified. Decoding reads them
/// back the same way, checking each count with ReadLength first. The copy constructors build new
/// element objects for all three arrays, while Clone shares the arrays with the original.
/// </summary>
public class PacketS2CResExchangeItem
{	//■id:178■tag:CS_RES_EXCHANGE_ITEM■zName:아이템셋 구매응답■comment:아이템셋에 대한 구매응답
    public	int					retCode;
    public	int					SetItemID;											//구매했던 아이템셋ID(UI에서 원하는 포맷을 위하여 반환함)
    public	AldaRo.KMUserItem[]					GainItems;											// 획득한 아이템(채워졌거나 제거된 슬롯)
    public	AldaRo.KMUserItem[]					ReplaceItems;										// 교체된 아이템
    public	AldaRo.KMModifyItemInfo[]			ModifyItems;										// 가격변동이 생긴 아이템
    public PacketS2CResExchangeItem()
    {}
    public PacketS2CResExchangeItem(
                                        int p_retCode,
                                        int p_SetItemID,
                                        AldaRo.KMUserItem[] p_GainItems,
                                        AldaRo.KMUserItem[] p_ReplaceItems,
                                        AldaRo.KMModifyItemInfo[] p_ModifyItems) {
        retCode = p_retCode;
        SetItemID = p_SetItemID;
        // All three source arrays must be non-null, since each Length is read.
        GainItems = new AldaRo.KMUserItem[p_GainItems.Length];
        for (int i = 0; i < p_GainItems.Length; i++)
        {
            GainItems[i] = new AldaRo.KMUserItem(p_GainItems[i]);
        }			// end_for
        ReplaceItems = new AldaRo.KMUserItem[p_ReplaceItems.Length];
        for (int i = 0; i < p_ReplaceItems.Length; i++)
        {
            ReplaceItems[i] = new AldaRo.KMUserItem(p_ReplaceItems[i]);
        }			// end_for
        ModifyItems = new AldaRo.KMModifyItemInfo[p_ModifyItems.Length];
        for (int i = 0; i < p_ModifyItems.Length; i++)
        {
            ModifyItems[i] = new AldaRo.KMModifyItemInfo(p_ModifyItems[i]);
        }			// end_for
    }

    public PacketS2CResExchangeItem(PacketS2CResExchangeItem p_PacketS2CResExchangeItem) {
        retCode = p_PacketS2CResExchangeItem.retCode;
        SetItemID = p_PacketS2CResExchangeItem.SetItemID;
        GainItems = new AldaRo.KMUserItem[p_PacketS2CResExchangeItem.GainItems.Length];
        for (int i = 0; i < p_PacketS2CResExchangeItem.GainItems.Length; i++)
        {
            GainItems[i] = new AldaRo.KMUserItem(p_PacketS2CResExchangeItem.GainItems[i]);
        }			// end_for
        ReplaceItems = new AldaRo.KMUserItem[p_PacketS2CResExchangeItem.ReplaceItems.Length];
        for (int i = 0; i < p_PacketS2CResExchangeItem.ReplaceItems.Length; i++)
        {
            ReplaceItems[i] = new AldaRo.KMUserItem(p_PacketS2CResExchangeItem.ReplaceItems[i]);
        }			// end_for
        ModifyItems = new AldaRo.KMModifyItemInfo[p_PacketS2CResExchangeItem.ModifyItems.Length];
        for (int i = 0; i < p_PacketS2CResExchangeItem.ModifyItems.Length; i++)
        {
            ModifyItems[i] = new AldaRo.KMModifyItemInfo(p_PacketS2CResExchangeItem.ModifyItems[i]);
        }			// end_for

    }

    /// <summary>
    /// This is a shallow copy: the clone uses the same three arrays and element objects, so changes
    /// made through one show in the other.
    /// </summary>
    public object Clone() {
        return MemberwiseClone();
    }

    /// <summary>
    /// Reads an int32 count and throws EndOfStreamException if it is negative. On a seekable stream
    /// it also throws if count times elementSize, computed as long, exceeds the remaining bytes.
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
        output.Write(SetItemID);
        // Encoding reads each array's Length, so a default-constructed packet must have all three
        // arrays set first.
        output.Write(GainItems.Length);
        for (int i = 0; i < GainItems.Length; i++)
        {
            // Null slots are replaced in place with default items, so each written count matches
            // the elements after it. The next two loops do the same.
            if (GainItems[i] == null)
                GainItems[i] = new AldaRo.KMUserItem();		
            GainItems[i].StreamEncoding(output);
        }			// end_for
        output.Write(ReplaceItems.Length);
        for (int i = 0; i < ReplaceItems.Length; i++)
        {
            if (ReplaceItems[i] == null)
                ReplaceItems[i] = new AldaRo.KMUserItem();		
            ReplaceItems[i].StreamEncoding(output);
        }			// end_for
        output.Write(ModifyItems.Length);
        for (int i = 0; i < ModifyItems.Length; i++)
        {
            if (ModifyItems[i] == null)
                ModifyItems[i] = new AldaRo.KMModifyItemInfo();		
            ModifyItems[i].StreamEncoding(output);
        }			// end_for
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = src.ReadInt32();
        SetItemID = src.ReadInt32();
        // A size of 1 is used here, which only requires one byte left per declared gained item.
        int GainItemsLen = ReadLength(src, 1);
        GainItems = new AldaRo.KMUserItem[GainItemsLen];
        for (int i = 0; i < GainItems.Length; i++)
        {
            GainItems[i] = new AldaRo.KMUserItem();
            GainItems[i].StreamDecoding(src);
        }			// end_for
        // The replaced list starts right after the last gained item, so a gained item that reads
        // too many or too few bytes shifts this count.
        int ReplaceItemsLen = ReadLength(src, 1);
        ReplaceItems = new AldaRo.KMUserItem[ReplaceItemsLen];
        for (int i = 0; i < ReplaceItems.Length; i++)
        {
            ReplaceItems[i] = new AldaRo.KMUserItem();
            ReplaceItems[i].StreamDecoding(src);
        }			// end_for
        // The same one-byte-per-element bound applies to the modify records; for example, a count
        // of 4 needs at least 4 bytes left.
        int ModifyItemsLen = ReadLength(src, 1);
        ModifyItems = new AldaRo.KMModifyItemInfo[ModifyItemsLen];
        for (int i = 0; i < ModifyItems.Length; i++)
        {
            ModifyItems[i] = new AldaRo.KMModifyItemInfo();
            ModifyItems[i].StreamDecoding(src);
        }			// end_for
    }
};
