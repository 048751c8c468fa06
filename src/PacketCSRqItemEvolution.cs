/// <summary>
/// Carries the UID of the item to evolve and encodes it as one eight-byte integer, read back with
/// ReadInt64. With only a value field, Clone and the copy constructor both give equal, independent
/// copies.
/// </summary>
public class PacketCSRqItemEvolution
{	//■id:97■tag:CS_RQ_ITEM_EVOLUTION■zName:아이템 진화 요청■comment:아이템 진화 요청
    public	long					BaseItemUID;								//진화요청대상 아이템명세
    public PacketCSRqItemEvolution()
    {}
    public PacketCSRqItemEvolution(
                                    long p_BaseItemUID) {
        BaseItemUID = p_BaseItemUID;
    }

    public PacketCSRqItemEvolution(PacketCSRqItemEvolution p_PacketCSRqItemEvolution) {
        BaseItemUID = p_PacketCSRqItemEvolution.BaseItemUID;

    }

    public object Clone() {
        return MemberwiseClone();
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(BaseItemUID);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        BaseItemUID = src.ReadInt64();
    }
};
