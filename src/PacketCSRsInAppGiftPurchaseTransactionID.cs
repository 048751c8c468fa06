/*
 * Serializes retCode (2 bytes) and saleId (4 bytes), then transactionId and applicationId, each as
 * a 32-bit UTF-8 byte count followed by those bytes. Decoding reads the same order and turns each
 * byte run back into a string through ReadSizedBytes, which validates the size first.
 */
using System;
using System.IO;
using System.Text;
using AldaRo;
public class PacketCSRsInAppGiftPurchaseTransactionID {
	public short retCode;
	public int saleId;
	public String transactionId;
	public String applicationId;

	//==========================================================
	public PacketCSRsInAppGiftPurchaseTransactionID() {}

	public PacketCSRsInAppGiftPurchaseTransactionID( short p_retCode, int p_saleId, String p_transactionId, String p_applicationId ) 
	{
		this.retCode = p_retCode;
		this.saleId = p_saleId;
		// Strings are immutable, so storing the references is enough. Null values are accepted
		// here and become empty strings only when encoding.
		this.transactionId = p_transactionId;
		this.applicationId = p_applicationId;
	}

	//==========================================================
	public PacketCSRsInAppGiftPurchaseTransactionID( PacketCSRsInAppGiftPurchaseTransactionID p_PacketCSRsInAppGiftPurchaseTransactionID ) {
		retCode = p_PacketCSRsInAppGiftPurchaseTransactionID.retCode;
		saleId = p_PacketCSRsInAppGiftPurchaseTransactionID.saleId;
		transactionId = p_PacketCSRsInAppGiftPurchaseTransactionID.transactionId;
		applicationId = p_PacketCSRsInAppGiftPurchaseTransactionID.applicationId;
	}

	//==========================================================
	public Object Clone() {
		// Every field is a value or an immutable string, so this shallow copy behaves as an
		// independent one.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( retCode );
		output.Write( saleId );

		// Null is written back as empty, so a null transactionId round-trips as an empty string
		// with a zero length prefix.
		if( transactionId == null )
			transactionId = string.Empty;

		byte[] toTransactionId = Encoding.UTF8.GetBytes( transactionId );
		// The prefix counts UTF-8 bytes: an ASCII id of 10 characters writes 10, while non-ASCII
		// characters take two to four bytes each.
		output.Write( toTransactionId.Length );
		output.Write( toTransactionId );

		if( applicationId == null )
			applicationId = string.Empty;

		byte[] toApplicationId = Encoding.UTF8.GetBytes( applicationId );
		output.Write( toApplicationId.Length );
		output.Write( toApplicationId );
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		retCode = src.ReadInt16();
		saleId = src.ReadInt32();

		Int32 transactionIdSize = src.ReadInt32();
		Byte[] fromTransactionId = ReadSizedBytes( src, transactionIdSize );
		transactionId = Encoding.UTF8.GetString( fromTransactionId );

		Int32 applicationIdSize = src.ReadInt32();
		Byte[] fromApplicationId = ReadSizedBytes( src, applicationIdSize );
		applicationId = Encoding.UTF8.GetString( fromApplicationId );
	}

	//==========================================================
	private static Byte[] ReadSizedBytes( BinaryReader src, Int32 size ) {
		// A negative size throws OverflowException before allocation.
		if( size < 0 )
			throw new OverflowException();
		// Applies only to seekable streams: if 5 bytes remain, a size of 6 throws
		// EndOfStreamException.
		if( src.BaseStream.CanSeek && size > src.BaseStream.Length - src.BaseStream.Position )
			throw new EndOfStreamException();
		Byte[] bytes = new Byte[size];
		src.Read( bytes, 0, size );
		return bytes;
	}
}
