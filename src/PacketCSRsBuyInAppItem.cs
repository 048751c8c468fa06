/*
 * Carries the server's answer to an in-app item purchase: a short result code plus the serial
 * number and item ID. Encoding and decoding use matching field order.
 */
using System.IO;
    public class PacketCSRsBuyInAppItem
    {
        public short retCode;
        public int SerialNumber;
        public int buyItemID;
        public PacketCSRsBuyInAppItem() { }

        
        public PacketCSRsBuyInAppItem(short p_retCode, int p_SerialNumber, int p_buyItemID)
        {
            retCode = p_retCode;
            SerialNumber = p_SerialNumber;
            buyItemID = p_buyItemID;
        }

        public PacketCSRsBuyInAppItem(PacketCSRsBuyInAppItem p_PacketCSRsBuyInAppItem) 
        {
            retCode = p_PacketCSRsBuyInAppItem.retCode;
            SerialNumber = p_PacketCSRsBuyInAppItem.SerialNumber;
            buyItemID = p_PacketCSRsBuyInAppItem.buyItemID;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Writes 10 bytes: retCode as a 2-byte short, then SerialNumber and buyItemID as 4-byte
        /// ints. Decoding must use ReadInt16 first to stay aligned.
        /// </summary>
        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(retCode);
            output.Write(SerialNumber);
            output.Write(buyItemID);
        }

        public void StreamDecoding(BinaryReader src)
        {
            retCode = src.ReadInt16();
            SerialNumber = src.ReadInt32();
            buyItemID = src.ReadInt32();
        }
    }
