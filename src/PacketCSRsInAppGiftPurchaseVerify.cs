/*
 * Serializes a purchase verification response with the billing array first, as a 32-bit count plus
 * each entry's own encoding, and the 64-bit giftUserUID after it. Because giftUserUID follows the
 * variable-length array, decoding must consume every billing entry before it can read it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRsInAppGiftPurchaseVerify {
	public AldaRo.KMBillingData[] transactionID;
	public Int64 giftUserUID;

	//==========================================================
	public PacketCSRsInAppGiftPurchaseVerify() {}

	public PacketCSRsInAppGiftPurchaseVerify( AldaRo.KMBillingData[] p_transactionID, Int64 p_giftUserUID ) 
	{
		// Both constructors copy each billing entry through its copy constructor; the source array
		// must be non-null.
		this.transactionID = new AldaRo.KMBillingData[p_transactionID.Length];
		for( int i = 0 ; i < p_transactionID.Length ; ++i )
			this.transactionID[i] = new AldaRo.KMBillingData( p_transactionID[i] );
		this.giftUserUID = p_giftUserUID;
	}

	//==========================================================
	public PacketCSRsInAppGiftPurchaseVerify( PacketCSRsInAppGiftPurchaseVerify p_PacketCSRsInAppGiftPurchaseVerify ) {
		transactionID = new AldaRo.KMBillingData[p_PacketCSRsInAppGiftPurchaseVerify.transactionID.Length];
		for( int i = 0 ; i < p_PacketCSRsInAppGiftPurchaseVerify.transactionID.Length ; ++i )
			transactionID[i] = new AldaRo.KMBillingData( p_PacketCSRsInAppGiftPurchaseVerify.transactionID[i] );
		giftUserUID = p_PacketCSRsInAppGiftPurchaseVerify.giftUserUID;
	}

	//==========================================================
	public Object Clone() {
		// Shallow: transactionID is shared with the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( transactionID.Length );
		for( int i = 0 ; i < transactionID.Length ; ++i ) {
			// Null entries become default instances in this array before encoding, so the count
			// matches the entries written.
			if( transactionID[i] == null )
				transactionID[i] = new AldaRo.KMBillingData();
			
			transactionID[i].StreamEncoding( output );
		}
		output.Write( giftUserUID );
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		Int32 transactionIDSize = src.ReadInt32();
		// A negative count throws; with zero, giftUserUID is read immediately after the count.
		if( transactionIDSize < 0 )
			throw new OverflowException();
		List<AldaRo.KMBillingData> transactionIDList = new List<AldaRo.KMBillingData>();
		for( int i = 0 ; i < transactionIDSize ; ++i ) {
			AldaRo.KMBillingData item = new AldaRo.KMBillingData();
			item.StreamDecoding( src );
			transactionIDList.Add( item );
		}
		transactionID = transactionIDList.ToArray();
		// Read last, matching its position after the array in StreamEncoding.
		giftUserUID = src.ReadInt64();
	}
}
