/// <summary>
/// Answers an equip request with a two-byte result code and the eight-byte item UID, ten bytes in
/// all. StreamDecoding reads ReadInt16 then ReadInt64, matching the widths and order that
/// StreamEncoding writes.
/// </summary>
public class PacketCSRsEquipOneItem
{	//■id:86■tag:CS_RES_EQUIP_ONE_ITEM■zName:한아이템 장착 응답■comment:한아이템 장착 응답
    public	short				retCode;
    public	long				itemUID;											//장착아이템 정보
    public PacketCSRsEquipOneItem()
    {}
    public PacketCSRsEquipOneItem(
            short p_retCode,
            long p_itemUID) {
        retCode = p_retCode;
        itemUID = p_itemUID;
    }

    public PacketCSRsEquipOneItem(PacketCSRsEquipOneItem p_PacketCSRsEquipOneItem) {
        retCode = p_PacketCSRsEquipOneItem.retCode;
        itemUID = p_PacketCSRsEquipOneItem.itemUID;

    }

    /// <summary>
    /// Both fields are value types, so this shallow copy is also a full copy.
    /// </summary>
    public object Clone() {
        return MemberwiseClone();
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(retCode);
        output.Write(itemUID);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        retCode = src.ReadInt16();
        itemUID = src.ReadInt64();
    }
};
