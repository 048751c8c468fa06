/// <summary>
/// Purchase response: int retCode, int SerialNumber, 1-byte checkPoint, then addItem and coverItem,
/// both always present on the wire.
/// </summary>
public class PacketCSRsBuyItemSilver
{	//■id:101■tag:CS_RES_BUY_ITEM_SILVER■zName:인게임에서 일반재화(실버/우정포인트)로 구매 요청에 대한 응답■comment:일반재화로 구매를 요청할때 사용된 재화결과등에 대한 값을 알려줍니다.
    public	int					retCode;							//0: 성공 //else 시리얼넘버
    public	int					SerialNumber;						//패킷의 ID에 가까운 시리얼넘버(아이템 획득형 가챠를 위하여 tag는 같은걸 쓰지만 패킷이 여러개 일때 밸류에 따라 test UI에서 처리할수 있도 alt번호를 부여합니다.)
    public	byte				checkPoint;							//체크 포인트.
    public	AldaRo.KMUserItem				addItem;							//추가한 아이템
    public	AldaRo.KMUserItem				coverItem;							//덮힌 아이템(copyitem이 되더라도 매칭된 uid값이 있음) 장착아이템만 존재
    public PacketCSRsBuyItemSilver()
    {}
    public PacketCSRsBuyItemSilver(
                                    int p_retCode,
                                    int p_SerialNumber,
                                    byte p_checkPoint,
                                    AldaRo.KMUserItem p_addItem,
                                    AldaRo.KMUserItem p_coverItem) {
        retCode = p_retCode;
        SerialNumber = p_SerialNumber;
        checkPoint = p_checkPoint;
        addItem = new AldaRo.KMUserItem(p_addItem);
        coverItem = new AldaRo.KMUserItem(p_coverItem);
    }

    public PacketCSRsBuyItemSilver(PacketCSRsBuyItemSilver p_PacketCSRsBuyItemSilver) {
        retCode = p_PacketCSRsBuyItemSilver.retCode;
        SerialNumber = p_PacketCSRsBuyItemSilver.SerialNumber;
        checkPoint = p_PacketCSRsBuyItemSilver.checkPoint;
        addItem = new AldaRo.KMUserItem(p_PacketCSRsBuyItemSilver.addItem);
        coverItem = new AldaRo.KMUserItem(p_PacketCSRsBuyItemSilver.coverItem);

    }

    /// <summary>
    /// Shallow copy; addItem and coverItem are shared with the clone.
    /// </summary>
    public object Clone() {
        return MemberwiseClone();
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(retCode);
        output.Write(SerialNumber);
        output.Write(checkPoint);
        // Both items are always encoded. A null one is replaced by a default item, which stays
        // assigned afterwards.
        if (addItem == null)
            addItem = new AldaRo.KMUserItem();		
        addItem.StreamEncoding(output);
        if (coverItem == null)
            coverItem = new AldaRo.KMUserItem();		
        coverItem.StreamEncoding(output);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = (int)src.ReadInt32();
        SerialNumber = (int)src.ReadInt32();
        checkPoint = (byte)src.ReadByte();
        // Both items are always decoded, whatever retCode holds, so the layout stays fixed.
        addItem = new AldaRo.KMUserItem();
        addItem.StreamDecoding(src);
        coverItem = new AldaRo.KMUserItem();
        coverItem.StreamDecoding(src);
    }
};
