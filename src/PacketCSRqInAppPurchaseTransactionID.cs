/*
 * Carries a request for an in-app purchase transaction ID: a sale ID, a one-byte store type and a
 * phone number string. The string goes on the wire as a 4-byte byte count followed by its UTF-8
 * bytes. Decoding checks that count through ReadByteLength before allocating the buffer.
 */
using System.Text;
using System.IO;
public class PacketCSRqInAppPurchaseTransactionID
    {
        public int saleId;
        public byte storeType;
        public string phoneNumber;

        public PacketCSRqInAppPurchaseTransactionID() { }

        
        public PacketCSRqInAppPurchaseTransactionID(int p_saleId, byte p_storeType, string p_phoneNumber)
        {
            saleId = p_saleId;
            storeType = p_storeType;
            phoneNumber = p_phoneNumber;

        }

        public PacketCSRqInAppPurchaseTransactionID(PacketCSRqInAppPurchaseTransactionID p_PacketCSRqInAppPurchaseTransactionID) 
        {
            saleId = p_PacketCSRqInAppPurchaseTransactionID.saleId;  
            storeType = p_PacketCSRqInAppPurchaseTransactionID.storeType;
            phoneNumber = p_PacketCSRqInAppPurchaseTransactionID.phoneNumber;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(saleId);
            output.Write(storeType);

            // Null is replaced by an empty string on the field itself, so it encodes as length 0
            // and decodes back as an empty string, not null.
            if (phoneNumber == null)
            {
                phoneNumber = string.Empty;
            }

            byte[] byteValues = Encoding.UTF8.GetBytes(phoneNumber);

            // The prefix counts UTF-8 bytes, not characters: "abc" writes 3, while each Hangul
            // character adds 3 bytes.
            output.Write(byteValues.Length);
            output.Write(byteValues);
        }

        public void StreamDecoding(BinaryReader src)
        {
            saleId = src.ReadInt32();
            storeType = src.ReadByte();
            int phoneNumberLength = ReadByteLength(src);

            byte[] byteValues = new byte[phoneNumberLength];
            src.Read(byteValues, 0, phoneNumberLength);

            phoneNumber = Encoding.UTF8.GetString(byteValues);
        }

        /// <summary>
        /// Reads the 4-byte length prefix. It throws EndOfStreamException if the value is negative
        /// or, on a seekable stream, larger than the bytes left after the prefix.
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
