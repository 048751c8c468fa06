/// <summary>
/// Holds a sale ID, a one-byte store type and a phone number, and serialises them to a BinaryWriter
/// and back. The wire layout is an Int32 saleId, one storeType byte, then phoneNumber as an Int32
/// UTF-8 byte count plus the bytes. For example, saleId 7, storeType 1 and "12" take 4 + 1 + 4 + 2
/// = 11 bytes, and the decoder must read in this exact order.
/// </summary>
public class PacketCSRqInAppGiftPurchaseTransactionID
{
    public int saleId;
    public byte storeType;
    public string phoneNumber;

    public PacketCSRqInAppGiftPurchaseTransactionID()
    {
    }

    public PacketCSRqInAppGiftPurchaseTransactionID( int p_saleId, byte p_storeType, string p_phoneNumber )
    {
        saleId = p_saleId;
        storeType = p_storeType;
        phoneNumber = p_phoneNumber;
    }

    public PacketCSRqInAppGiftPurchaseTransactionID( PacketCSRqInAppGiftPurchaseTransactionID p_PacketCSRqInAppGiftPurchaseTransactionID )
    {
        saleId = p_PacketCSRqInAppGiftPurchaseTransactionID.saleId;
        storeType = p_PacketCSRqInAppGiftPurchaseTransactionID.storeType;
        phoneNumber = p_PacketCSRqInAppGiftPurchaseTransactionID.phoneNumber;
    }

    /// <summary>
    /// MemberwiseClone gives a shallow copy; with only value-type fields and an immutable string,
    /// it matches what the copy constructor produces.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public void StreamEncoding( System.IO.BinaryWriter output )
    {
        output.Write( saleId );
        output.Write( storeType );
        // A null phone number is stored back as empty, so it encodes as a zero byte count.
        if( phoneNumber == null ) phoneNumber = string.Empty;
        byte[] phoneNumberBytes = System.Text.Encoding.UTF8.GetBytes( phoneNumber );
        output.Write( phoneNumberBytes.Length );
        output.Write( phoneNumberBytes );
    }

    public void StreamDecoding(System.IO.BinaryReader src)
    {
        saleId = src.ReadInt32();
        storeType = src.ReadByte();
        // Each element is one byte, so ReadLength rejects a negative count and, on a seekable
        // stream, any count larger than the bytes still unread.
        int phoneNumberBytesCount = ReadLength( src, 1 );
        byte[] phoneNumberBytes = new byte[phoneNumberBytesCount];
        src.Read( phoneNumberBytes, 0,  phoneNumberBytesCount);
        phoneNumber = System.Text.Encoding.UTF8.GetString(phoneNumberBytes);
    }

    private static int ReadLength( System.IO.BinaryReader src, int elementSize )
    {
        int count = src.ReadInt32();
        if( count < 0 )
        {
            throw new System.IO.IOException( "Negative length in packet" );
        }
        System.IO.Stream stream = src.BaseStream;
        if( stream.CanSeek && count > ( stream.Length - stream.Position ) / elementSize )
        {
            throw new System.IO.EndOfStreamException();
        }
        return count;
    }
}
