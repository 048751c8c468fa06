/*
 * Carries an item uid, a coupon flag and a nested AldaRo.KMProductItem, written as the Int64, one
 * Boolean byte, then the product item's own encoding. StreamDecoding reads them in that order and
 * always ends with a new ProductItem.
 */
using System;
using System.IO;

public class PacketCSRqUpgradeItemByGold
{
    public Int64 itemUid;
    public Boolean IsUseCoupon;
    public AldaRo.KMProductItem ProductItem;

    public PacketCSRqUpgradeItemByGold()
    {
    }

    public PacketCSRqUpgradeItemByGold(Int64 p_itemUid, Boolean p_IsUseCoupon, AldaRo.KMProductItem p_ProductItem)
    {
        itemUid = p_itemUid;
        IsUseCoupon = p_IsUseCoupon;
        // The field holds its own new instance built from the argument, not the caller's
        // reference.
        ProductItem = new AldaRo.KMProductItem(p_ProductItem);
    }

    public PacketCSRqUpgradeItemByGold(PacketCSRqUpgradeItemByGold p_PacketCSRqUpgradeItemByGold)
    {
        itemUid = p_PacketCSRqUpgradeItemByGold.itemUid;
        IsUseCoupon = p_PacketCSRqUpgradeItemByGold.IsUseCoupon;
        ProductItem = new AldaRo.KMProductItem(p_PacketCSRqUpgradeItemByGold.ProductItem);
    }

    public object Clone()
    {
        // Unlike the copy constructor, MemberwiseClone shares the same ProductItem instance with
        // the copy.
        return this.MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(itemUid);
        output.Write(IsUseCoupon);

        // A missing product item is encoded as a default instance, which stays assigned, so the
        // reader always finds one after the flag.
        if (ProductItem == null)
	    {
		      ProductItem = new AldaRo.KMProductItem();  
	    }

        ProductItem.StreamEncoding(output);
    }

    public void StreamDecoding(BinaryReader src)
    {
        itemUid = src.ReadInt64();
        IsUseCoupon = src.ReadBoolean();

        // A new instance is created before decoding, so the object previously held in ProductItem
        // is never written into.
        ProductItem = new AldaRo.KMProductItem();
        ProductItem.StreamDecoding(src);
    }
}
