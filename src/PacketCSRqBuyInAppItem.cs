/*
 * Carries a client request to buy an in-app item as two ints, a serial number and an item ID, and
 * converts it to and from a binary stream. The fields survive a round trip only while
 * StreamEncoding and StreamDecoding keep the same order.
 */
using System.IO;
    public class PacketCSRqBuyInAppItem
    {
        public int SerialNumber;
        public int buyItemID;

        public PacketCSRqBuyInAppItem() { }

        
        public PacketCSRqBuyInAppItem(int p_SerialNumber, int p_buyItemID)
        {
            SerialNumber = p_SerialNumber;
            buyItemID = p_buyItemID;

        }

        public PacketCSRqBuyInAppItem(PacketCSRqBuyInAppItem p_PacketCSRqBuyInAppItem) 
        {
            SerialNumber = p_PacketCSRqBuyInAppItem.SerialNumber;  
            buyItemID = p_PacketCSRqBuyInAppItem.buyItemID;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Writes 8 bytes: SerialNumber, then buyItemID, each as a 4-byte little-endian int.
        /// </summary>
        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(SerialNumber);
            output.Write(buyItemID);
        }

        public void StreamDecoding(BinaryReader src)
        {
            SerialNumber = src.ReadInt32();
            buyItemID = src.ReadInt32();
        }
    }
