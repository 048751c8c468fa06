/// <summary>
/// Carries the UID of one item to equip and serializes it as a single eight-byte integer.
/// StreamDecoding reads it back with ReadInt64, so the width must match on both sides.
/// </summary>
public class PacketCSRqEquipOneItem
{	//■id:85■tag:CS_RQ_EQUIP_ONE_ITEM■zName:한아이템 장착 요청 패킷■comment:한아이템 장착 요청
    public	long				itemUID;											//장착할 아이템
    public PacketCSRqEquipOneItem()
    {}
    public PacketCSRqEquipOneItem(
                                    long p_itemUID) {
        itemUID = p_itemUID;
    }

    public PacketCSRqEquipOneItem(PacketCSRqEquipOneItem p_PacketCSRqEquipOneItem) {
        itemUID = p_PacketCSRqEquipOneItem.itemUID;

    }

    public object Clone() {
        return MemberwiseClone();
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(itemUID);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        itemUID = src.ReadInt64();
    }
};
