/// <summary>
/// Holds a purchase request made up of a serial number, an item ID, an equip flag and a place, and
/// converts it to and from a binary stream. On the wire it is int, int, one-byte bool, int:
/// thirteen bytes in all. StreamDecoding must read the fields in exactly the order StreamEncoding
/// writes them.
/// </summary>
public class PacketCSRqBuyItemSilver
{	//■id:100■tag:CS_RQ_BUY_ITEM_SILVER■zName:인게임에서 일반재화(실버/우정포인트)로 구매 요청■comment:일반재화로 구매를 요청할때 사용한다.
    public	int				SerialNumber;						//패킷의 ID에 가까운 시리얼넘버
    public	int				buyItemID;							//구매하려고하는 아이템의 ID
    public	bool			isEquip;							//구매자가 장착할 아이템인지 여부
    public	int				PurchasingPlace;					//구매하려는 장소
    public PacketCSRqBuyItemSilver()
    {}
    public PacketCSRqBuyItemSilver(
                                    int p_SerialNumber,
                                    int p_buyItemID,
                                    bool p_isEquip,
                                    int p_PurchasingPlace) {
        SerialNumber = p_SerialNumber;
        buyItemID = p_buyItemID;
        isEquip = p_isEquip;
        PurchasingPlace = p_PurchasingPlace;
    }

    public PacketCSRqBuyItemSilver(PacketCSRqBuyItemSilver p_PacketCSRqBuyItemSilver) {
        SerialNumber = p_PacketCSRqBuyItemSilver.SerialNumber;
        buyItemID = p_PacketCSRqBuyItemSilver.buyItemID;
        isEquip = p_PacketCSRqBuyItemSilver.isEquip;
        PurchasingPlace = p_PacketCSRqBuyItemSilver.PurchasingPlace;

    }

    /// <summary>
    /// All four fields are value types, so this shallow copy is also a full, independent copy.
    /// </summary>
    public object Clone() {
        return MemberwiseClone();
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(SerialNumber);
        output.Write(buyItemID);
        // BinaryWriter stores the bool as a single byte, which ReadBoolean reads back in
        // StreamDecoding.
        output.Write(isEquip);
        output.Write(PurchasingPlace);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        SerialNumber = (int)src.ReadInt32();
        buyItemID = (int)src.ReadInt32();
        isEquip = (bool)src.ReadBoolean();
        PurchasingPlace = (int)src.ReadInt32();
    }
};
