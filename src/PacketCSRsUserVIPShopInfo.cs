/*
 * Serializes a 16-bit retCode, a 64-bit RefreshTime and an array of sale items sent as a 32-bit
 * count followed by each item's own encoding, so the fixed part takes 14 bytes before the first
 * item. Decoding reads the same order. The copy constructors copy items one by one, while Clone
 * shares the array.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRsUserVIPShopInfo {
	public Int16 retCode;
	public Int64 RefreshTime;
	public AldaRo.VIPSaleItem[] SaleIDList;

	//==========================================================
	public PacketCSRsUserVIPShopInfo() {}

	public PacketCSRsUserVIPShopInfo( Int16 p_retCode, Int64 p_RefreshTime, AldaRo.VIPSaleItem[] p_SaleIDList ) 
	{
		this.retCode = p_retCode;
		this.RefreshTime = p_RefreshTime;
		// Requires a non-null array; each item is copied through its copy constructor.
		this.SaleIDList = new AldaRo.VIPSaleItem[p_SaleIDList.Length];
		for( int i = 0 ; i < p_SaleIDList.Length ; ++i )
			this.SaleIDList[i] = new AldaRo.VIPSaleItem( p_SaleIDList[i] );
	}

	//==========================================================
	public PacketCSRsUserVIPShopInfo( PacketCSRsUserVIPShopInfo p_PacketCSRsUserVIPShopInfo ) {
		retCode = p_PacketCSRsUserVIPShopInfo.retCode;
		RefreshTime = p_PacketCSRsUserVIPShopInfo.RefreshTime;
		SaleIDList = new AldaRo.VIPSaleItem[p_PacketCSRsUserVIPShopInfo.SaleIDList.Length];
		for( int i = 0 ; i < p_PacketCSRsUserVIPShopInfo.SaleIDList.Length ; ++i )
			SaleIDList[i] = new AldaRo.VIPSaleItem( p_PacketCSRsUserVIPShopInfo.SaleIDList[i] );
	}

	//==========================================================
	public Object Clone() {
		// Shallow: SaleIDList is shared with the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( retCode );
		output.Write( RefreshTime );
		output.Write( SaleIDList.Length );
		for( int i = 0 ; i < SaleIDList.Length ; ++i ) {
			// Null items are replaced in place by default ones before writing, which alters this
			// packet.
			if( SaleIDList[i] == null )
				SaleIDList[i] = new AldaRo.VIPSaleItem();
			
			SaleIDList[i].StreamEncoding( output );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		retCode = src.ReadInt16();
		RefreshTime = src.ReadInt64();
		Int32 SaleIDListSize = src.ReadInt32();
		// A negative count throws OverflowException; zero gives an empty array.
		if( SaleIDListSize < 0 )
			throw new OverflowException();
		List<AldaRo.VIPSaleItem> SaleIDItems = new List<AldaRo.VIPSaleItem>();
		for( int i = 0 ; i < SaleIDListSize ; ++i ) {
			AldaRo.VIPSaleItem item = new AldaRo.VIPSaleItem();
			item.StreamDecoding( src );
			SaleIDItems.Add( item );
		}
		SaleIDList = SaleIDItems.ToArray();
	}
}
