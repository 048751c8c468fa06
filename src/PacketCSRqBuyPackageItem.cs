/*
 * Carries a request to buy a package identified only by packageID, and writes or reads that one
 * int as 4 bytes.
 */
using System.IO;
public class PacketCSRqBuyPackageItem
{
    public int packageID;

    public PacketCSRqBuyPackageItem() { }


    public PacketCSRqBuyPackageItem(int p_packageID)
    {
        packageID = p_packageID;
    }

    /// <summary>
    /// Copies the ID from another request; a null argument throws.
    /// </summary>
    public PacketCSRqBuyPackageItem(PacketCSRqBuyPackageItem p_PacketCSRqBuyPackageItem)
    {
        packageID = p_PacketCSRqBuyPackageItem.packageID;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(packageID);
    }

    public void StreamDecoding(BinaryReader src)
    {
        packageID = src.ReadInt32();
    }
}
