/*
 * Carries a single star count in a request, written and read as one 4-byte int. Copying by
 * constructor or Clone yields an independent packet since there are no reference fields.
 */
using System.IO;
public class PacketCSRqUpdateUserStar
{
    public int star;

    public PacketCSRqUpdateUserStar() { }


    public PacketCSRqUpdateUserStar(int p_star)
    {
        star = p_star;
    }

    public PacketCSRqUpdateUserStar(PacketCSRqUpdateUserStar p_PacketCSRqUpdateUserStar)
    {
        star = p_PacketCSRqUpdateUserStar.star;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(star);
    }

    public void StreamDecoding(BinaryReader src)
    {
        star = src.ReadInt32();
    }
}
