/*
 * Carries the result of a special-item purchase: a result code, a serial number and one
 * KMBuyItemInfo record, encoded as two ints followed by the record's own bytes.
 */
using System.IO;
    public class PacketCSRsBuySpecialItem
    {
        /// <summary>
        /// Unlike the other response packets here, retCode is an int, so it is written and read as
        /// 4 bytes.
        /// </summary>
        public int retCode;
        public int SerialNumber;
        public AldaRo.KMBuyItemInfo SpecialItem;
        public PacketCSRsBuySpecialItem() { }


        public PacketCSRsBuySpecialItem(int p_retCode, int p_SerialNumber, AldaRo.KMBuyItemInfo p_SpecialItem)
        {
            retCode = p_retCode;
            SerialNumber = p_SerialNumber;
            SpecialItem = new AldaRo.KMBuyItemInfo(p_SpecialItem);
        }

        public PacketCSRsBuySpecialItem(PacketCSRsBuySpecialItem p_PacketCSRsBuySpecialItem) 
        {
            retCode = p_PacketCSRsBuySpecialItem.retCode;
            SerialNumber = p_PacketCSRsBuySpecialItem.SerialNumber;
            SpecialItem = new AldaRo.KMBuyItemInfo(p_PacketCSRsBuySpecialItem.SpecialItem);
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(retCode);
            output.Write(SerialNumber);

            // A null SpecialItem is replaced on the field by a default instance, so the record's
            // bytes are always written.
            if (SpecialItem == null)
            {
                SpecialItem = new AldaRo.KMBuyItemInfo();
            }

            SpecialItem.StreamEncoding(output);
        }

        public void StreamDecoding(BinaryReader src)
        {
            retCode = src.ReadInt32();
            SerialNumber = src.ReadInt32();
            SpecialItem = new AldaRo.KMBuyItemInfo();
            SpecialItem.StreamDecoding(src);
        }
    }
