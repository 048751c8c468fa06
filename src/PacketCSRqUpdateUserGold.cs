/*
 * Carries a single gold amount in a request and encodes it as one 4-byte int. The copy constructor
 * and Clone both give a fully independent copy because the only field is a value.
 */
using System.IO;
public class PacketCSRqUpdateUserGold
{
    public int gold;

    public PacketCSRqUpdateUserGold() { }


    public PacketCSRqUpdateUserGold(int p_gold)
    {
        gold = p_gold;
    }

    public PacketCSRqUpdateUserGold(PacketCSRqUpdateUserGold p_PacketCSRqUpdateUserGold)
    {
        gold = p_PacketCSRqUpdateUserGold.gold;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(gold);
    }

    public void StreamDecoding(BinaryReader src)
    {
        gold = src.ReadInt32();
    }
}
