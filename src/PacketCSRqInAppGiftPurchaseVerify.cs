/*
 * Serializes a gift purchase verification request in a fixed order: giftUserUID (8 bytes), saleId
 * (4) and storeType (1). Then phoneNumber and applicationId, each as a 32-bit byte count plus
 * UTF-8 bytes, and finally a 32-bit count of billing entries followed by each entry's own
 * encoding. StreamDecoding reads the fields back in the same order, using ReadSizedBytes for both
 * strings. Encoding replaces null strings with empty ones and null billing entries with default
 * instances, so it changes the object it writes.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRqInAppGiftPurchaseVerify {
	public Int64 giftUserUID;
	public int saleId;
	public Byte storeType;
	public String phoneNumber;
	public String applicationId;
	/// <summary>
	/// Both copy constructors copy this array element by element; Clone leaves it shared.
	/// </summary>
	public AldaRo.BillingPurchaseData[] billingData;

	//==========================================================
	public PacketCSRqInAppGiftPurchaseVerify() {}

	public PacketCSRqInAppGiftPurchaseVerify( Int64 p_giftUserUID, int p_saleId, Byte p_storeType, String p_phoneNumber, String p_applicationId, AldaRo.BillingPurchaseData[] p_billingData ) 
	{
		this.giftUserUID = p_giftUserUID;
		this.saleId = p_saleId;
		this.storeType = p_storeType;
		this.phoneNumber = p_phoneNumber;
		this.applicationId = p_applicationId;
		// Strings are immutable, so assigning their references is enough; only billingData needs
		// per-element copies, and p_billingData must be non-null.
		this.billingData = new AldaRo.BillingPurchaseData[p_billingData.Length];
		for( int i = 0 ; i < p_billingData.Length ; ++i )
			this.billingData[i] = new AldaRo.BillingPurchaseData( p_billingData[i] );
	}

	//==========================================================
	public PacketCSRqInAppGiftPurchaseVerify( PacketCSRqInAppGiftPurchaseVerify p_PacketCSRqInAppGiftPurchaseVerify ) {
		giftUserUID = p_PacketCSRqInAppGiftPurchaseVerify.giftUserUID;
		saleId = p_PacketCSRqInAppGiftPurchaseVerify.saleId;
		storeType = p_PacketCSRqInAppGiftPurchaseVerify.storeType;
		phoneNumber = p_PacketCSRqInAppGiftPurchaseVerify.phoneNumber;
		applicationId = p_PacketCSRqInAppGiftPurchaseVerify.applicationId;
		billingData = new AldaRo.BillingPurchaseData[p_PacketCSRqInAppGiftPurchaseVerify.billingData.Length];
		for( int i = 0 ; i < p_PacketCSRqInAppGiftPurchaseVerify.billingData.Length ; ++i )
			billingData[i] = new AldaRo.BillingPurchaseData( p_PacketCSRqInAppGiftPurchaseVerify.billingData[i] );
	}

	//==========================================================
	public Object Clone() {
		// Shallow: billingData is the same array in the clone and the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( giftUserUID );
		output.Write( saleId );
		output.Write( storeType );

		// A null phoneNumber is stored back as empty, so it encodes as a zero length with no bytes
		// and decodes as an empty string, not null.
		if( phoneNumber == null )
			phoneNumber = string.Empty;

		byte[] toPhoneNumber = Encoding.UTF8.GetBytes( phoneNumber );
		// The prefix is the UTF-8 byte count, not the character count: for example, a 3-character
		// string of two-byte characters writes 6.
		output.Write( toPhoneNumber.Length );
		// Write(byte[]) emits only the raw bytes, which is why the length goes out separately just
		// before them.
		output.Write( toPhoneNumber );

		if( applicationId == null )
			applicationId = string.Empty;

		byte[] toApplicationId = Encoding.UTF8.GetBytes( applicationId );
		output.Write( toApplicationId.Length );
		output.Write( toApplicationId );

		// The array itself must be non-null here; only its elements are null-checked.
		output.Write( billingData.Length );
		for( int i = 0 ; i < billingData.Length ; ++i ) {
			if( billingData[i] == null )
				billingData[i] = new AldaRo.BillingPurchaseData();
			
			billingData[i].StreamEncoding( output );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		giftUserUID = src.ReadInt64();
		saleId = src.ReadInt32();
		storeType = src.ReadByte();

		Int32 phoneNumberSize = src.ReadInt32();
		// The size comes straight from the stream, so ReadSizedBytes checks it before allocating a
		// buffer.
		Byte[] fromPhoneNumber = ReadSizedBytes( src, phoneNumberSize );
		phoneNumber = Encoding.UTF8.GetString( fromPhoneNumber );

		Int32 applicationIdSize = src.ReadInt32();
		Byte[] fromApplicationId = ReadSizedBytes( src, applicationIdSize );
		applicationId = Encoding.UTF8.GetString( fromApplicationId );

		Int32 billingDataSize = src.ReadInt32();
		// A negative count throws; zero gives an empty array.
		if( billingDataSize < 0 )
			throw new OverflowException();
		List<AldaRo.BillingPurchaseData> billingDataList = new List<AldaRo.BillingPurchaseData>();
		for( int i = 0 ; i < billingDataSize ; ++i ) {
			AldaRo.BillingPurchaseData item = new AldaRo.BillingPurchaseData();
			item.StreamDecoding( src );
			billingDataList.Add( item );
		}
		billingData = billingDataList.ToArray();
	}

	//==========================================================
	private static Byte[] ReadSizedBytes( BinaryReader src, Int32 size ) {
		// A negative size throws OverflowException before anything is allocated.
		if( size < 0 )
			throw new OverflowException();
		// On seekable streams the size is compared with the bytes left. With Length 100 and
		// Position 90, a size of 11 throws EndOfStreamException while 10 passes; non-seekable
		// streams skip this check.
		if( src.BaseStream.CanSeek && size > src.BaseStream.Length - src.BaseStream.Position )
			throw new EndOfStreamException();
		// A size of 0 gives an empty array, which decodes to an empty string.
		Byte[] bytes = new Byte[size];
		src.Read( bytes, 0, size );
		return bytes;
	}
}
