/*
 * Carries an item uid and a nested AldaRo.KMProductItem, written as 8 bytes for the uid followed
 * by the product item's own encoding, and read back in that order.
 */
using System;
using System.IO;

public class PacketCSRqUpgradeItemBySilver
{
    public Int64 itemUid;
    public AldaRo.KMProductItem ProductItem;

    public PacketCSRqUpgradeItemBySilver()
    {
    }

    public PacketCSRqUpgradeItemBySilver(Int64 p_itemUid, AldaRo.KMProductItem p_ProductItem)
    {
        itemUid = p_itemUid;
        // Stores a new instance built from the argument rather than the caller's reference.
        ProductItem = new AldaRo.KMProductItem(p_ProductItem);
    }

    public PacketCSRqUpgradeItemBySilver(PacketCSRqUpgradeItemBySilver p_PacketCSRqUpgradeItemBySilver)
    {
        itemUid = p_PacketCSRqUpgradeItemBySilver.itemUid;
        ProductItem = new AldaRo.KMProductItem(p_PacketCSRqUpgradeItemBySilver.ProductItem);
    }

    public object Clone()
    {
        // The shallow copy shares the ProductItem instance with the original.
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(itemUid);

        // A null product item is replaced by a default one and kept, so the encoded layout always
        // includes a product item.
        if (ProductItem == null)
        {
            ProductItem = new AldaRo.KMProductItem();
        }

        ProductItem.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
        itemUid = src.ReadInt64();
        
        // A new instance is created for each decode instead of reusing the existing ProductItem.
        ProductItem = new AldaRo.KMProductItem();
        ProductItem.StreamDecoding(src);
    }
}
