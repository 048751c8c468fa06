/// <summary>
/// Holds a request for one item set, identified by SetItemID. StreamEncoding writes it as a single
/// four-byte integer, and StreamDecoding must read it back with ReadInt32 in the same position.
/// </summary>
public class PacketC2SReqExchangeItem
{	//■id:177■tag:CS_REQ_EXCHANGE_ITEM■zName:아이템셋 구매요청■comment:아이템셋에 대한 구매요청
    public	int				SetItemID;												//아이템셋ID
    public PacketC2SReqExchangeItem()
    {}
    public PacketC2SReqExchangeItem(
                                    int p_SetItemID) {
        SetItemID = p_SetItemID;
    }

    public PacketC2SReqExchangeItem(PacketC2SReqExchangeItem p_PacketC2SReqExchangeItem) {
        SetItemID = p_PacketC2SReqExchangeItem.SetItemID;

    }

    /// <summary>
    /// The only field is a value type, so the memberwise copy shares nothing with the original.
    /// </summary>
    public object Clone() {
        return MemberwiseClone();
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(SetItemID);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        SetItemID = src.ReadInt32();
    }
};
