/// <summary>
/// Returns an evolution result as an int32 result, an int32 tree ID, and the evolved user item in
/// its own encoding, written and read in that order. The copy constructor makes a new item object,
/// while Clone shares the same one.
/// </summary>
public class PacketCSRsItemEvolution
{	//■id:98■tag:CS_RES_ITEM_EVOLUTION■zName:아이템 진화 응답■comment:아이템 진화응답
    public	int					Result;												//진화결과
    public	int					EvolutionTreeID;									//진화된 트리 ID
    public	AldaRo.KMUserItem				EvolutionItem;										//진화 아이템 명세
    public PacketCSRsItemEvolution()
    {}
    public PacketCSRsItemEvolution(
                                    int p_Result,
                                    int p_EvolutionTreeID,
                    AldaRo.KMUserItem p_EvolutionItem) {
        Result = p_Result;
        EvolutionTreeID = p_EvolutionTreeID;
        // The passed item goes through the KMUserItem copy constructor rather than being stored
        // directly.
        EvolutionItem = new AldaRo.KMUserItem(p_EvolutionItem);
    }

    public PacketCSRsItemEvolution(PacketCSRsItemEvolution p_PacketCSRsItemEvolution) {
        Result = p_PacketCSRsItemEvolution.Result;
        EvolutionTreeID = p_PacketCSRsItemEvolution.EvolutionTreeID;
        EvolutionItem = new AldaRo.KMUserItem(p_PacketCSRsItemEvolution.EvolutionItem);

    }

    public object Clone() {
        return MemberwiseClone();
    }

    public void StreamEncoding(System.IO.BinaryWriter output) {
        output.Write(Result);
        output.Write(EvolutionTreeID);
        // A null item is replaced in place with a default one, since the decoder always reads an
        // item after the two integers.
        if (EvolutionItem == null)
            EvolutionItem = new AldaRo.KMUserItem();		
        EvolutionItem.StreamEncoding(output);
    }

    public void StreamDecoding(System.IO.BinaryReader src) {
        Result = src.ReadInt32();
        EvolutionTreeID = src.ReadInt32();
        EvolutionItem = new AldaRo.KMUserItem();
        EvolutionItem.StreamDecoding(src);
    }
};
