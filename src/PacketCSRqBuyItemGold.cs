/*
 * Holds a gold-purchase request: serial number, item ID, whether the bought item should be
 * equipped at once, and a purchase place code. It serializes these field by field with
 * BinaryWriter and BinaryReader in one fixed order.
 */
using System.IO;

public class PacketCSRqBuyItemGold
{
    public int SerialNumber;
    public int buyItemID;
    public bool isEquip; //isEquip - 구매한아이템을 바로장착해야하는가?
    public int PurchasingPlace;
    

    public PacketCSRqBuyItemGold() { }
    
    public PacketCSRqBuyItemGold(int p_SerialNumber, int p_buyItemID, bool p_isEquip, int p_PurchasingPlace)
    {
        SerialNumber = p_SerialNumber;
        buyItemID = p_buyItemID;
        isEquip = p_isEquip;
        PurchasingPlace = p_PurchasingPlace;
    }

    public PacketCSRqBuyItemGold(PacketCSRqBuyItemGold p_PacketCSRqBuyItemGold) 
    {
        SerialNumber = p_PacketCSRqBuyItemGold.SerialNumber;
        buyItemID = p_PacketCSRqBuyItemGold.buyItemID;
        isEquip = p_PacketCSRqBuyItemGold.isEquip;
        PurchasingPlace = p_PacketCSRqBuyItemGold.PurchasingPlace;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Writes 13 bytes: three 4-byte ints, with a 1-byte bool between buyItemID and
    /// PurchasingPlace. StreamDecoding must read them in exactly this order.
    /// </summary>
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(SerialNumber);
        output.Write(buyItemID);
        output.Write(isEquip);
        output.Write(PurchasingPlace);
    }

    public void StreamDecoding(BinaryReader src)
    {
        SerialNumber = src.ReadInt32();
        buyItemID = src.ReadInt32();
        isEquip = src.ReadBoolean();
        PurchasingPlace = src.ReadInt32();
    }
}
