// Replacement for the CLZF2 compression script that RelayPacketSync packs its sync packets with: Compress/Decompress hand on to .NET's DeflateStream (both ends of a relay are this code).
using System.IO;
using System.IO.Compression;

public static class CLZF2
{
    public static byte[] Compress(byte[] inputBytes)
    {
        MemoryStream output = new MemoryStream();
        using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Fastest))
        {
            deflate.Write(inputBytes, 0, inputBytes.Length);
        }
        return output.ToArray();
    }

    public static byte[] Decompress(byte[] inputBytes)
    {
        MemoryStream output = new MemoryStream();
        using (DeflateStream inflate = new DeflateStream(new MemoryStream(inputBytes), CompressionMode.Decompress))
        {
            inflate.CopyTo(output);
        }
        return output.ToArray();
    }
}
