/*
 * Carries the result of buying a package: result code, the package ID echoed from the request,
 * remaining gold and silver, the granted item records and a one-byte price type. Items are sent as
 * a count followed by each item's own encoding. PriceType comes last, after the variable-length
 * list.
 */
using System.IO;
public class PacketCSRsBuyPackageItem
{
    public short retCode;
    public int PackageID; ////C->S PacketCSRqBuyPackageItem에 있는 ID
    public int remainGold; //S->C 남은 보유 금화
    public int remainSilver; //S->C 남은 보유 은화
    public AldaRo.KMBuyItemInfo[] items;
    public byte PriceType;
    public PacketCSRsBuyPackageItem() { }

    public PacketCSRsBuyPackageItem(short p_retCode, int p_PackageID, int p_remainGold, int p_remainSilver, AldaRo.KMBuyItemInfo[] p_items, byte p_PriceType)
    {
        retCode = p_retCode;
        PackageID = p_PackageID;
        remainGold = p_remainGold;
        remainSilver = p_remainSilver;
        items = new AldaRo.KMBuyItemInfo[p_items.Length];

        //buyItem UID, itemID, 획득 방법, 보유 기간
        for (int i = 0; i < p_items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo(p_items[i]);
        }

        PriceType = p_PriceType;    
               
    }

    public PacketCSRsBuyPackageItem(PacketCSRsBuyPackageItem p_PacketCSRsBuyPackageItem)
    {
        retCode = p_PacketCSRsBuyPackageItem.retCode;
        PackageID = p_PacketCSRsBuyPackageItem.PackageID;
        remainGold = p_PacketCSRsBuyPackageItem.remainGold;
        remainSilver = p_PacketCSRsBuyPackageItem.remainSilver;
        items = new AldaRo.KMBuyItemInfo[p_PacketCSRsBuyPackageItem.items.Length];

        for (int i = 0; i < p_PacketCSRsBuyPackageItem.items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsBuyPackageItem.items[i]);
        }

        PriceType = p_PacketCSRsBuyPackageItem.PriceType;

    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Writes a 2-byte retCode and four 4-byte ints (PackageID, both balances, the item count),
    /// then the items, then 1 byte of PriceType. A reader cannot reach PriceType without decoding
    /// every item first.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(retCode);
        output.Write(PackageID);
        output.Write(remainGold);
        output.Write(remainSilver);
        output.Write(items.Length);

        for(int i = 0; i < items.Length; i++)
        {
            // Null slots are filled in place with a default instance, so the written count and the
            // item records agree.
            if (items[i] == null)
            {
                items[i] = new AldaRo.KMBuyItemInfo();
            }

            items[i].StreamEncoding(output);
        }

        output.Write(PriceType);

    }

    /// <summary>
    /// Mirrors the encoder. Each item is created empty and then reads its own fields from src, so
    /// the read position after the loop depends on KMBuyItemInfo's decoding.
    /// </summary>
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        PackageID = src.ReadInt32();
        remainGold = src.ReadInt32();
        remainSilver = src.ReadInt32();
        int itemsLength = src.ReadInt32();
        items = new AldaRo.KMBuyItemInfo[itemsLength];
        
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new AldaRo.KMBuyItemInfo();
            items[i].StreamDecoding(src);
        }
        
        PriceType = src.ReadByte();

    }
}
