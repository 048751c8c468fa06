/*
 * Carries the server's reply with transaction details for an in-app purchase: result code, sale
 * ID, a transaction ID and an application ID. Each string is sent as a 4-byte UTF-8 byte count and
 * its bytes, transaction ID first. Decoding validates each count through ReadByteLength before
 * reading.
 */
using System.Text;
using System.IO;
    public class PacketCSRsInAppPurchaseTransactionID
    {
        public short retCode;
        public int saleId;
        public string transactionId;
        public string applicationId;


        public PacketCSRsInAppPurchaseTransactionID() { }

        
        public PacketCSRsInAppPurchaseTransactionID(short p_retCode, int p_saleId, string p_transactionId, string p_applicationId)
        {
            retCode = p_retCode;
            saleId = p_saleId;
            transactionId = p_transactionId;
            applicationId = p_applicationId;
        }

        public PacketCSRsInAppPurchaseTransactionID(PacketCSRsInAppPurchaseTransactionID p_PacketCSRsInAppPurchaseTransactionID) 
        {
            retCode = p_PacketCSRsInAppPurchaseTransactionID.retCode;
            saleId = p_PacketCSRsInAppPurchaseTransactionID.saleId;  
            transactionId = p_PacketCSRsInAppPurchaseTransactionID.transactionId; 
            applicationId = p_PacketCSRsInAppPurchaseTransactionID.applicationId; 
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(retCode);
            output.Write(saleId);

            // Null strings are turned into empty strings on the fields themselves, so they go out
            // with length 0 and decode as empty, never null.
            if (transactionId == null)
            {
                transactionId = string.Empty;
            }
            // For "tx1" and "app" the packet is 2 + 4 + (4 + 3) + (4 + 3) = 20 bytes.
            byte[] byteValues = Encoding.UTF8.GetBytes(transactionId);

            output.Write(byteValues.Length);
            output.Write(byteValues);

            if (applicationId == null)
            {
                applicationId = string.Empty;
            }
            byte[] applicationbyteValues = Encoding.UTF8.GetBytes(applicationId);

            output.Write(applicationbyteValues.Length);
            output.Write(applicationbyteValues);
        }

        public void StreamDecoding(BinaryReader src)
        {
            retCode = src.ReadInt16();
            saleId = src.ReadInt32();
            // Both lengths are read in the order the encoder wrote them; the second prefix sits
            // directly after the transaction ID's bytes.
            int transactionIdLength = ReadByteLength(src);

            byte[] byteValues = new byte[transactionIdLength];
            src.Read(byteValues, 0, transactionIdLength);

            transactionId = Encoding.UTF8.GetString(byteValues);

            int applicationLength = ReadByteLength(src);

            byte[] ApplicationIdbyteValues = new byte[applicationLength];
            src.Read(ApplicationIdbyteValues, 0, applicationLength);

            applicationId = Encoding.UTF8.GetString(ApplicationIdbyteValues);
        }

        /// <summary>
        /// Throws EndOfStreamException for a negative prefix or, on seekable streams, for one that
        /// exceeds the remaining bytes. Non-seekable streams get only the negative check.
        /// </summary>
        private static int ReadByteLength(BinaryReader src)
        {
            int length = src.ReadInt32();
            Stream stream = src.BaseStream;

            if (length < 0 || (stream.CanSeek && length > stream.Length - stream.Position))
            {
                throw new EndOfStreamException();
            }

            return length;
        }
    }
